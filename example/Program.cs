/*
 * Runs a level through three room loads and prints, after each render, whether texture slot 5
 * holds the level buffer and which effect each sprite was drawn with. Between rooms it prints
 * whether the first room's effect was disposed, then it repeats the frame with Settings.Enabled
 * off and again after Unload.
 */
using System;
using Celeste;
using Celeste.Mod;
using Celeste.Mod.Invert;
using Monocle;

Everest.Content.Folder = args.Length > 0 ? args[0] : ".";
var module = new InvertModule();
Everest.Register(module);
var level = new Level { BackgroundColor = new(16, 32, 48) };

void Frame(string title) {
    // A fresh device leaves slot 5 empty unless this frame's render fills it.
    Engine.Instance.GraphicsDevice = new();
    level.Render();
    Console.WriteLine($"{title}: slot 5 {(Engine.Instance.GraphicsDevice.Textures[5] == GameplayBuffers.Level ? $"holds the level buffer cleared to {GameplayBuffers.Level.Contents[0]}" : "is empty")}");
    foreach (var (sprite, effect) in Draw.SpriteBatch.Drawn) {
        Console.WriteLine($"  {sprite.GetType().Name} drawn with {(effect == null ? "no effect" : $"an effect from {effect.Bytes.Length} bytes")}");
    }
}

level.LoadLevel(Player.IntroTypes.Respawn, true);
Frame("room 1");
var first = Draw.SpriteBatch.Drawn[level.Player];
level.LoadLevel(Player.IntroTypes.Transition, false);
Frame("room 2");
Console.WriteLine($"  room 1's effect disposed: {first?.IsDisposed == true}");
InvertModule.Settings.Enabled = false;
Frame("room 2, Enabled off");
module.Unload();
level.LoadLevel(Player.IntroTypes.Transition, false);
Frame("room 3, after Unload");
