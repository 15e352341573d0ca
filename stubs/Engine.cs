// Stand-in for the game's engine: graphics device, sprite batch and camera.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Monocle;

public class Engine {
    public static Engine Instance = new();
    public static Engine Graphics => Instance;
    public GraphicsDevice GraphicsDevice = new();
}

public static class Draw {
    public static SpriteBatch SpriteBatch = new();
}

public class Camera {
    public Matrix Matrix;
}
