// Stand-in for Unity (UnityEngine): application paths and platform, logging, input and JSON.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine {

    public enum RuntimePlatform { OSXPlayer, IPhonePlayer, Android, LinuxPlayer }

    public enum KeyCode { Escape }

    public static class Application {
        /// <summary>The folder of the built game, where StreamingAssets and Resources are copied.</summary>
        public static string dataPath {
            get { return Path.GetDirectoryName(new Uri(typeof(Application).Assembly.CodeBase).LocalPath); }
        }

        public static string streamingAssetsPath {
            get { return Path.Combine(dataPath, "StreamingAssets"); }
        }

        /// <summary>The folder that PERSISTENT_DATA_PATH names, else PersistentData beside the game.</summary>
        public static string persistentDataPath {
            get {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path)) {
                    path = Path.Combine(dataPath, "PersistentData");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static RuntimePlatform platform {
            get { return RuntimePlatform.LinuxPlayer; }
        }

        public static void OpenURL(string url) {
            StandIn.Report("url " + url);
        }

        public static void Quit() {
            StandIn.Report("quit");
        }
    }

    public static class Debug {
        public static void Log(object message) {
            StandIn.Report("log " + message);
        }

        public static void LogWarning(object message) {
            StandIn.Report("warning " + message);
        }
    }

    public static class Input {
        public static bool multiTouchEnabled { get; set; }

        /// <summary>True in the one frame after example/ pressed the key.</summary>
        public static bool GetKeyDown(KeyCode key) {
            return StandIn.keysDown.Contains(key);
        }
    }

    public static class JsonUtility {
        public static T FromJson<T>(string json) {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
