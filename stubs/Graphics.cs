// Stand-in for the game's XNA-style graphics API: nothing is drawn; each call keeps what it did.
using System;
using System.Collections.Generic;

namespace Microsoft.Xna.Framework {
    public record struct Color(byte R, byte G, byte B);
    public struct Matrix {}
}

namespace Microsoft.Xna.Framework.Graphics {
    public enum SpriteSortMode { Deferred }
    public class BlendState { public static BlendState NonPremultiplied = new(), AlphaBlend = new(); }
    public class SamplerState { public static SamplerState PointWrap = new(), PointClamp = new(); }
    public class DepthStencilState { public static DepthStencilState None = new(); }
    public class RasterizerState { public static RasterizerState CullNone = new(); }
    public class RenderTarget2D { public List<object> Contents = new(); }

    public class GraphicsDevice {
        public RenderTarget2D RenderTarget;
        public object[] Textures = new object[16];
        public void SetRenderTarget(RenderTarget2D renderTarget) => RenderTarget = renderTarget;
        public void Clear(Color color) => RenderTarget.Contents = [color];
    }

    public class Effect : IDisposable {
        public byte[] Bytes;
        public bool IsDisposed;
        /// <summary>
        /// This stub ignores the device and only keeps the bytes, while XNA's Effect builds a
        /// shader on that device from them.
        /// </summary>
        public Effect(GraphicsDevice graphicsDevice, byte[] effectCode) => Bytes = effectCode;
        /// <summary>
        /// This only sets a flag, while XNA's Dispose also frees the effect's GPU resources.
        /// </summary>
        public void Dispose() => IsDisposed = true;
    }

    public class SpriteBatch {
        public List<(Effect, BlendState, SamplerState)> Begun = new();
        public Dictionary<object, Effect> Drawn = new();
        private bool running;

        public void Begin(SpriteSortMode sortMode, BlendState blendState, SamplerState samplerState, DepthStencilState depthStencilState, RasterizerState rasterizerState, Effect effect, Matrix transformMatrix) {
            running = running ? throw new InvalidOperationException() : true;
            Begun.Add((effect, blendState, samplerState));
        }

        public void End() => running = running ? false : throw new InvalidOperationException();
        public void Draw(object sprite) => Drawn[sprite] = Begun[^1].Item1;
    }
}
