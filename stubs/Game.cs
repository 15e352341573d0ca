// Stand-in for the game: a level, its backdrop, player, dead body and buffer.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Monocle;

namespace Celeste;

public static class GameplayBuffers {
    public static RenderTarget2D Level = new();
}

public class GameplayRenderer {
    public static GameplayRenderer instance = new();
    public Camera Camera = new();
}

public class BackdropRenderer {
    public void Render(Level level) => Engine.Instance.GraphicsDevice.RenderTarget.Contents.Add(this);
}

public class Level {
    public Color BackgroundColor;
    public BackdropRenderer Background = new();
    public Player Player = new();
    public PlayerDeadBody DeadBody = new();
    public int RoomsLoaded;

    /// <summary>
    /// In this stub the vanilla body only counts the load in RoomsLoaded, while the game's
    /// LoadLevel builds the room, its entities and the player.
    /// </summary>
    public void LoadLevel(Player.IntroTypes playerIntro, bool isFromLoader) =>
        (On.Celeste.Level.LoadLevel ?? ((orig, self, intro, fromLoader) => orig(self, intro, fromLoader)))((self, _, _) => self.RoomsLoaded++, this, playerIntro, isFromLoader);

    public void Render() => (On.Celeste.Level.Render ?? ((orig, self) => orig(self)))(self => {
        Draw.SpriteBatch.Begin(default, BlendState.AlphaBlend, SamplerState.PointClamp, null, null, null, GameplayRenderer.instance.Camera.Matrix);
        self.Player.Render();
        self.DeadBody.Render();
        Draw.SpriteBatch.End();
    }, this);
}

public class Player {
    public enum IntroTypes { Respawn, Transition }

    public void Render() => (On.Celeste.Player.Render ?? ((orig, self) => orig(self)))(Draw.SpriteBatch.Draw, this);
}

public class PlayerDeadBody {
    public void Render() => (On.Celeste.PlayerDeadBody.Render ?? ((orig, self) => orig(self)))(Draw.SpriteBatch.Draw, this);
}
