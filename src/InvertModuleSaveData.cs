/*
 * Holds no save data fields; the module registers it as its save data type.
 */
namespace Celeste.Mod.Invert;

public class InvertModuleSaveData : EverestModuleSaveData {
}
