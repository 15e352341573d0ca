/*
 * Module settings; Enabled, on by default, switches the player and dead-body effect.
 */
namespace Celeste.Mod.Invert;

public class InvertModuleSettings : EverestModuleSettings {
    public bool Enabled { get; set; } = true;
}
