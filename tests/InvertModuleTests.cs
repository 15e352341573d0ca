/*
 * Tests the module against the recording stubs. Each test gets a new instance: its constructor
 * writes a three-byte shader to disk and registers the module, and Dispose calls Unload. PlayFrame
 * loads a room and renders it on a fresh sprite batch, so Begun and Drawn hold only that frame's
 * calls, and it returns the effect the player was drawn with.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework.Graphics;
using Monocle;
using Xunit;

namespace Celeste.Mod.Invert.Tests;

public class InvertModuleTests : IDisposable {
    private readonly InvertModule module = new();
    private readonly Level level = new() { BackgroundColor = new(10, 20, 30) };
    private readonly GraphicsDevice device = Engine.Instance.GraphicsDevice = new();
    private const string Shader = "Effects/Invert/invert.cso";

    public InvertModuleTests() {
        Directory.CreateDirectory("Effects/Invert");
        File.WriteAllBytes(Shader, [1, 2, 3]);
        Everest.Register(module);
    }

    public void Dispose() => module.Unload();

    private Effect PlayFrame() {
        Draw.SpriteBatch = new SpriteBatch();
        level.LoadLevel(Player.IntroTypes.Respawn, false);
        level.Render();
        return Draw.SpriteBatch.Drawn[level.Player];
    }

    [Fact]
    public void LoadDrawsTheBackdropAndEachSpriteAloneUnderTheEffectUntilUnload() {
        Effect effect = PlayFrame();
        Assert.Equal([1, 2, 3], effect.Bytes);
        Assert.Same(effect, Draw.SpriteBatch.Drawn[level.DeadBody]);
        var begun = Draw.SpriteBatch.Begun;
        // Tuples compare item by item, so this shows two settings alternating: the first is
        // restored after each sprite, and each sprite is drawn under the second.
        Assert.Equal([begun[0], begun[1], begun[0], begun[1], begun[0]], begun);
        Assert.Same(GameplayBuffers.Level, device.Textures[5]);
        // Clear replaces Contents with the color and the backdrop then appends itself, so the
        // level buffer was cleared first and drawn on after.
        Assert.Equal([level.BackgroundColor, level.Background], GameplayBuffers.Level.Contents);
        module.Unload();
        device.Textures[5] = null;
        var log = new StringWriter();
        Console.SetOut(log);
        PlayFrame();
        // Only Level.Render's own Begin remains.
        Assert.Single(Draw.SpriteBatch.Begun);
        Assert.Null(device.Textures[5]);
        Assert.Empty(log.ToString());
    }

    [Fact]
    public void DisabledDrawsBothSpritesPlain() {
        Assert.True(InvertModule.Settings.Enabled);
        InvertModule.Settings.Enabled = false;
        PlayFrame();
        Assert.Equal([null, null], Draw.SpriteBatch.Drawn.Values);
    }

    [Fact]
    public void EachLevelLoadReplacesTheEffectUnlessTheShaderIsAbsent() {
        Effect first = PlayFrame();
        // The vanilla room load still ran, once.
        Assert.Equal(1, level.RoomsLoaded);
        File.WriteAllBytes(Shader, [4, 5]);
        Effect second = PlayFrame();
        Assert.True(first.IsDisposed);
        Assert.Equal([4, 5], second.Bytes);
        File.Delete(Shader);
        Assert.Same(second, PlayFrame());
        Assert.False(second.IsDisposed);
    }
}
