// Test helper: each test starts a fresh player with an empty save folder of the tests' own, and boots
// the game the way the Start scene does.
using System;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using FENDEZA;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FENDEZA.Tests
{
    public static class Game
    {
        public static readonly string Data = Path.Combine(AppContext.BaseDirectory, "test-data");

        [ModuleInitializer]
        internal static void SetDataFolder() { Environment.SetEnvironmentVariable("FENDEZA_DATA", Data); }

        /// <summary>A fresh player in the given mode, its save folder emptied.</summary>
        public static void Fresh(AppMode mode = AppMode.Developing)
        {
            Engine.Reset();
            if (Directory.Exists(Data)) Directory.Delete(Data, true);
            Directory.CreateDirectory(Data);
            GameController.mode = mode;
        }

        /// <summary>Loads the Start scene with its GameController (again at each load), and scene puts in
        /// the objects of each scene as it loads.</summary>
        public static void Boot(Action<string> scene = null)
        {
            Engine.SceneLoading += name =>
            {
                if (name == "Start") new GameObject("GameController").AddComponent<GameController>();
            };
            if (scene != null) Engine.SceneLoading += scene;
            SceneManager.LoadScene("Start");
        }

        /// <summary>Runs run as on a device whose culture writes decimals with a comma (de-DE).</summary>
        public static void WithCommaDecimals(Action run)
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try { run(); }
            finally { CultureInfo.CurrentCulture = culture; }
        }

        /// <summary>Runs frames until done() holds, failing after maxFrames.</summary>
        public static void RunUntil(Func<bool> done, int maxFrames = 600)
        {
            Engine.Run(done, maxFrames);
            Assert.True(done(), "not reached within " + maxFrames + " frames");
        }
    }
}
