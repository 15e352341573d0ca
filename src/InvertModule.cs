/*
 * Draws the player and the player's dead body through a shader effect loaded from the mod's
 * content, and draws the level's backdrop into the level buffer before each level render. Load
 * attaches four hooks, and Unload detaches them and disposes the effect. The effect is rebuilt
 * after each level load. The two sprite hooks use it only while the Enabled setting is on,
 * swapping the shared sprite batch into the effect and back around the original draw.
 */
using System;
using Celeste.Mod;
using Monocle;

namespace Celeste.Mod.Invert;

public class InvertModule : EverestModule {
    /// <summary>
    /// Compiled effect created by LoadEffect; null until a level load finds the asset, and disposed
    /// when replaced and in Unload.
    /// </summary>
    private Microsoft.Xna.Framework.Graphics.Effect inverteff;
    public InvertModule() {
        // Set here so the static Settings, Session and SaveData accessors can reach this module's
        // base fields.
        Instance = this;
        Logger.SetLogLevel("InvertModule", LogLevel.Verbose);
    }
    
    public static InvertModule Instance {get; private set;}
    
    public override Type SettingsType => typeof(InvertModuleSettings);
    public static InvertModuleSettings Settings => (InvertModuleSettings) Instance._Settings;
    
    public override Type SessionType => typeof(InvertModuleSession);
    public static InvertModuleSession Session => (InvertModuleSession) Instance._Session;
    
    public override Type SaveDataType => typeof(InvertModuleSaveData);
    public static InvertModuleSaveData SaveData => (InvertModuleSaveData) Instance._SaveData;
    
    public override void Load() {
        On.Celeste.Level.LoadLevel += LoadEffect;
        On.Celeste.Level.Render += PreRenderBackdrop;
        On.Celeste.Player.Render += PlayerRender;
        On.Celeste.PlayerDeadBody.Render += DeathSpriteRender;
    }

    private void DeathSpriteRender(On.Celeste.PlayerDeadBody.orig_Render orig, Celeste.PlayerDeadBody self) {
        if (Settings.Enabled) {
            Monocle.Draw.SpriteBatch.End();
            // A sprite batch takes its effect only at Begin, so the running batch is ended and
            // restarted with the effect and non-premultiplied blending before the body is drawn.
            Monocle.Draw.SpriteBatch.Begin(Microsoft.Xna.Framework.Graphics.SpriteSortMode.Deferred, Microsoft.Xna.Framework.Graphics.BlendState.NonPremultiplied, Microsoft.Xna.Framework.Graphics.SamplerState.PointWrap, Microsoft.Xna.Framework.Graphics.DepthStencilState.None, Microsoft.Xna.Framework.Graphics.RasterizerState.CullNone, inverteff, Celeste.GameplayRenderer.instance.Camera.Matrix);
            orig.Invoke(self);
            Monocle.Draw.SpriteBatch.End();
            // Restores an effect-free batch with the same settings the player hook restores.
            Monocle.Draw.SpriteBatch.Begin(Microsoft.Xna.Framework.Graphics.SpriteSortMode.Deferred, Microsoft.Xna.Framework.Graphics.BlendState.AlphaBlend, Microsoft.Xna.Framework.Graphics.SamplerState.PointClamp, Microsoft.Xna.Framework.Graphics.DepthStencilState.None, Microsoft.Xna.Framework.Graphics.RasterizerState.CullNone, null, Celeste.GameplayRenderer.instance.Camera.Matrix);
        } else {
            orig.Invoke(self);
        }
    }

    private void PlayerRender(On.Celeste.Player.orig_Render orig, Celeste.Player self) {
        if (Settings.Enabled) {
            Monocle.Draw.SpriteBatch.End();
            Monocle.Draw.SpriteBatch.Begin(Microsoft.Xna.Framework.Graphics.SpriteSortMode.Deferred, Microsoft.Xna.Framework.Graphics.BlendState.NonPremultiplied, Microsoft.Xna.Framework.Graphics.SamplerState.PointWrap, Microsoft.Xna.Framework.Graphics.DepthStencilState.None, Microsoft.Xna.Framework.Graphics.RasterizerState.CullNone, inverteff, Celeste.GameplayRenderer.instance.Camera.Matrix);
            orig.Invoke(self);
            Monocle.Draw.SpriteBatch.End();
            // Restart without an effect so later gameplay sprites draw normally; the settings here
            // match the gameplay batch.
            Monocle.Draw.SpriteBatch.Begin(Microsoft.Xna.Framework.Graphics.SpriteSortMode.Deferred, Microsoft.Xna.Framework.Graphics.BlendState.AlphaBlend, Microsoft.Xna.Framework.Graphics.SamplerState.PointClamp, Microsoft.Xna.Framework.Graphics.DepthStencilState.None, Microsoft.Xna.Framework.Graphics.RasterizerState.CullNone, null, Celeste.GameplayRenderer.instance.Camera.Matrix);
        } else {
            orig.Invoke(self);
        }
    }

    private void PreRenderBackdrop(On.Celeste.Level.orig_Render orig, Celeste.Level self) {
        // Draws the backdrop into the level buffer, cleared to the level's background colour, and
        // binds that buffer to texture slot 5 before the original render runs.
        Monocle.Engine.Instance.GraphicsDevice.SetRenderTarget(Celeste.GameplayBuffers.Level);
        Monocle.Engine.Instance.GraphicsDevice.Clear(self.BackgroundColor);
        self.Background.Render(self);
        Monocle.Engine.Graphics.GraphicsDevice.Textures[5] = Celeste.GameplayBuffers.Level;
        orig.Invoke(self);
    }
    
    public override void Unload() {
        On.Celeste.Level.LoadLevel -= LoadEffect;
        On.Celeste.Level.Render -= PreRenderBackdrop;
        On.Celeste.Player.Render -= PlayerRender;
        On.Celeste.PlayerDeadBody.Render -= DeathSpriteRender;
        inverteff?.Dispose();
    }

    private void LoadEffect(On.Celeste.Level.orig_LoadLevel orig, Celeste.Level self, Celeste.Player.IntroTypes playerIntro, bool isFromLoader) {
        // Runs the original load first, then looks up the compiled effect; a failed lookup leaves
        // any earlier effect in place.
        orig.Invoke(self, playerIntro, isFromLoader);
        ModAsset asset;
        bool found = Everest.Content.TryGet("Effects/Invert/invert.cso", out asset, true);
        Logger.Info("InvertModule", found.ToString());
        if (!found || asset == null) {
            return;
        }
        // Disposes the effect from the previous level load so each reload does not keep an old one
        // alive.
        inverteff?.Dispose();
        inverteff = new Microsoft.Xna.Framework.Graphics.Effect(Monocle.Engine.Graphics.GraphicsDevice, asset.Data);
    }
    
    
}
