// Hot update (wUpdate) against the stand-in file server (stubs/update-server/server.py), which each test
// starts on a folder of its own and stops. The game's URLs stay as they are: this test process sends its
// http:// requests through the proxy 127.0.0.1:41401, where the stand-in answers them.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace FENDEZA.Tests
{
    public class UpdateTests : IDisposable
    {
        // Set before any request of the process: HttpClient reads the proxy once.
        [ModuleInitializer]
        internal static void UseStandInServer() { Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:41401"); }

        const string Url = "http://updates.example:41401/FileServer/ver/";
        static readonly string Served = Path.Combine(AppContext.BaseDirectory, "update-server");
        static readonly string Local = Game.Data + "/";
        readonly List<string> scenes = new List<string>();
        Process server;

        /// <summary>Starts the stand-in server on a folder holding FileServer/ver/ver, List.txt and the files.</summary>
        void Serve(string ver, string list, params (string path, string text)[] files)
        {
            if (Directory.Exists(Served)) Directory.Delete(Served, true);
            Directory.CreateDirectory(Served + "/FileServer/ver");
            File.WriteAllText(Served + "/FileServer/ver/ver", ver);
            File.WriteAllText(Served + "/FileServer/ver/List.txt", list);
            foreach (var f in files)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Served + "/" + f.path));
                File.WriteAllText(Served + "/" + f.path, f.text);
            }
            string root = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "FENDEZA.sln"))) root = Path.GetDirectoryName(root.TrimEnd('/'));
            var start = new ProcessStartInfo("python3") { RedirectStandardOutput = true, RedirectStandardError = true };
            start.ArgumentList.Add(Path.Combine(root, "stubs/update-server/server.py"));
            start.ArgumentList.Add(Served);
            server = Process.Start(start);
            Assert.StartsWith("Serving", server.StandardOutput.ReadLine()); // once it listens
        }

        /// <summary>Stops the server; returns its log of the requests it answered.</summary>
        string Stop()
        {
            server.Kill();
            server.WaitForExit();
            string log = server.StandardError.ReadToEnd();
            server = null;
            return log;
        }

        public void Dispose() { if (server != null) Stop(); }

        /// <summary>Boots the game and runs it until Courtyard, its main scene, loads. The Update and Loading
        /// scenes hold Root/Canvas and their window, where WindowsController finds them.</summary>
        void RunToMainScene(AppMode mode = AppMode.Developing)
        {
            Game.Fresh(mode);
            Game.Boot(name =>
            {
                scenes.Add(name);
                if (name == ScenesInfo.Update) Window(WindowsInfo.wUpdate);
                if (name == ScenesInfo.Loading) Window(WindowsInfo.wLoading);
            });
            Game.RunUntil(() => SceneManager.GetActiveScene().name == ScenesInfo.Courtyard);
        }

        static void Window(string name)
        {
            var canvas = new GameObject("Canvas");
            canvas.transform.SetParent(new GameObject("Root").transform);
            var win = new GameObject(name) { layer = 5 };
            win.AddComponent<CanvasGroup>();
            win.transform.SetParent(canvas.transform);
        }

        [Fact]
        public void SameVersionGoesOnToTheMainScene()
        {
            Serve(File.ReadAllText(Application.streamingAssetsPath + "/ver"), Url + "Data/XML/|Data/XML/|XSeed.xml\n");
            RunToMainScene();

            Assert.Equal(new[] { "Start", "Update", "Loading", "Courtyard" }, scenes);
            string log = Stop();
            Assert.Contains("GET " + Url + "ver ", log);
            Assert.DoesNotContain("List.txt", log);
            Assert.False(File.Exists(Local + "ver"));
        }

        // Developing runs 002's wUpdate, Android the hot-fix part's (001).
        [Theory]
        [InlineData(AppMode.Developing)]
        [InlineData(AppMode.Android)]
        public void NewerVersionDownloadsCopiesAndRestarts(AppMode mode)
        {
            string seeds = File.ReadAllText(Application.streamingAssetsPath + "/Data/XML/XSeed.xml").Replace("▃Wheat▃", "▃Rye▃");
            Serve("1.5", Url + "Data/XML/|Data/XML/|XSeed.xml\n" + Url + "AssetBundles/|AssetBundles/|a_seed.ab\n",
                ("FileServer/ver/Data/XML/XSeed.xml", seeds), ("FileServer/ver/AssetBundles/a_seed.ab", "new bundle"));
            Game.WithCommaDecimals(() => RunToMainScene(mode));

            // Boots again after the update; the second check finds the new ver and goes on.
            Assert.Equal(new[] { "Start", "Update", "Start", "Update", "Loading", "Courtyard" }, scenes);
            Assert.Equal("1.5", File.ReadAllText(Local + "ver"));
            Assert.Equal("new bundle", File.ReadAllText(Local + "AssetBundles/a_seed.ab"));
            Assert.False(Directory.Exists(Local + "Temp"));
            // The tables loaded after the restart come from persistentDataPath.
            dynamic data = mode == AppMode.Developing ? GameData.Data
                : GameController.I.Assembly.GetType("FENDEZA.GameData").GetProperty("Data").GetValue(null);
            Assert.Equal("Rye", (string)data.Seed[10050001].Name);
        }

        [Theory]
        [InlineData(AppMode.Developing)]
        [InlineData(AppMode.Android)]
        public void PathLeavingTempIsRefused(AppMode mode)
        {
            Serve("2", Url + "Data/XML/|Data/XML/|XSeed.xml\n" + Url + "|../../|evil.txt\n",
                ("FileServer/ver/Data/XML/XSeed.xml", "x"), ("FileServer/ver/evil.txt", "evil"));
            RunToMainScene(mode);

            Assert.Equal(new[] { "Start", "Update", "Loading", "Courtyard" }, scenes);
            Assert.DoesNotContain("evil.txt", Stop());
            Assert.False(File.Exists(Local + "../evil.txt"));
            Assert.False(File.Exists(Local + "Data/XML/XSeed.xml"));
            Assert.False(File.Exists(Local + "ver"));
        }

        [Fact]
        public void NoServerGoesOnToTheMainScene()
        {
            RunToMainScene();

            Assert.Equal(new[] { "Start", "Update", "Loading", "Courtyard" }, scenes);
            Assert.False(File.Exists(Local + "ver"));
        }
    }
}
