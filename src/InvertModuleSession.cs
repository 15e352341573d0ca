/*
 * Holds no session fields; the module registers it as its session type.
 */
namespace Celeste.Mod.Invert;

public class InvertModuleSession : EverestModuleSession {
}
