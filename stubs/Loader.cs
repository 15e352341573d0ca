// Stand-in for the game's mod loader: module types, registration, the logger and the mod's files.
using System;
using System.IO;

namespace Celeste.Mod;

public abstract class EverestModule {
    public EverestModuleSettings _Settings;
    public EverestModuleSession _Session;
    public EverestModuleSaveData _SaveData;
    public abstract Type SettingsType { get; }
    public abstract Type SessionType { get; }
    public abstract Type SaveDataType { get; }
    public abstract void Load();
    public abstract void Unload();
}

public class EverestModuleSettings {}
public class EverestModuleSession {}
public class EverestModuleSaveData {}
public enum LogLevel { Verbose }

public static class Logger {
    /// <summary>
    /// This is empty here, while Everest's Logger uses it to set the lowest level logged for that
    /// tag.
    /// </summary>
    public static void SetLogLevel(string tag, LogLevel minimumLevel) {}
    public static void Info(string tag, string message) => Console.WriteLine($"[{tag}] {message}");
}

public class ModAsset {
    public byte[] Data;
}

public static class Everest {
    public static void Register(EverestModule module) {
        module._Settings = (EverestModuleSettings) Activator.CreateInstance(module.SettingsType);
        module._Session = (EverestModuleSession) Activator.CreateInstance(module.SessionType);
        module._SaveData = (EverestModuleSaveData) Activator.CreateInstance(module.SaveDataType);
        module.Load();
    }

    public static class Content {
        public static string Folder = ".";

        public static bool TryGet(string path, out ModAsset asset, bool includeDirs) {
            string file = Path.Combine(Folder, path);
            asset = File.Exists(file) ? new ModAsset { Data = File.ReadAllBytes(file) } : null;
            return asset != null;
        }
    }
}
