// Stand-in for the game's generated hook points, run around the vanilla body of the method of the same name.
using System;
using GameLevel = Celeste.Level;
using GamePlayer = Celeste.Player;

namespace On.Celeste;

public static class Level {
    public delegate void orig_LoadLevel(GameLevel self, GamePlayer.IntroTypes playerIntro, bool isFromLoader);
    public delegate void orig_Render(GameLevel self);
    public static Action<orig_LoadLevel, GameLevel, GamePlayer.IntroTypes, bool> LoadLevel;
    public static Action<orig_Render, GameLevel> Render;
}

public static class Player {
    public delegate void orig_Render(GamePlayer self);
    public static Action<orig_Render, GamePlayer> Render;
}

public static class PlayerDeadBody {
    public delegate void orig_Render(global::Celeste.PlayerDeadBody self);
    public static Action<orig_Render, global::Celeste.PlayerDeadBody> Render;
}
