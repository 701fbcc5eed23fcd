// The game started from HotFix_Project.dll, loaded with Assembly.Load (Android) and into
// ILRuntime's AppDomain with its pdb (IOS); the hot-fix part then runs the game.
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;
using FENDEZA;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace FENDEZA.Tests
{
    public class HotFixTests : IDisposable
    {
        /// <summary>
        /// mode is static and each Theory case sets it, so it is put back to Developing for the
        /// tests that follow.
        /// </summary>
        public void Dispose() { GameController.mode = AppMode.Developing; }

        /// <summary>A type of the hot-fix part, as the game reaches it in the current mode.</summary>
        static Type HotFix(string name)
        {
            // In IOS mode, hot-fix types live in ILRuntime's AppDomain and are reached through
            // ReflectionType. In the other modes they come from the loaded assembly.
            return GameController.mode == AppMode.IOS
                ? GameController.I.Appdomain.LoadedTypes[name].ReflectionType
                : GameController.I.Assembly.GetType(name);
        }

        [Theory]
        [InlineData(AppMode.Android)]
        [InlineData(AppMode.IOS)]
        public void BootRunsTheHotFixGameAndItsWindows(AppMode mode)
        {
            Game.Fresh(mode);
            Directory.CreateDirectory(Path.Combine(Game.Data, "Save"));
            // Music is at 1.0 with a source volume of 0.5, so the music source is expected to play
            // at 0.5.
            File.WriteAllText(Path.Combine(Game.Data, "Save", "GameConfig"),
                "{\"soundVolume\":1.0,\"musicVolume\":1.0,\"soundSourceVolume\":0.3,\"musicSourceVolume\":0.5}");
            GameObject window = null;
            // Builds Root/Canvas/wUpdate when the Update scene loads; the hot-fix wUpdate view is
            // checked below to have bound to this window object.
            Game.Boot(scene =>
            {
                if (scene != "Update") return;
                GameObject root = new GameObject("Root");
                new GameObject("Canvas").transform.SetParent(root.transform);
                window = new GameObject("wUpdate");
                window.transform.SetParent(root.transform.Find("Canvas"));
            });
            // Runs until the hot-fix part has added a Windows_Base component to the window.
            Game.RunUntil(() => window != null && window.GetComponent<Windows_Base>() != null);

            Type gameData = HotFix("FENDEZA.GameData");
            Assert.Equal("HotFix_Project", gameData.Assembly.GetName().Name);
            // Reads GameData.Data.IsCompleted by reflection: first the static Data property, then
            // IsCompleted on the object it returns.
            Assert.True((bool)gameData.GetProperty("IsCompleted").GetValue(gameData.GetProperty("Data").GetValue(null)));
            Assert.True(File.Exists(Path.Combine(Game.Data, "Save", "GameProfile")));
            Assert.NotNull(HotFix("FENDEZA.GameProfile").GetField("Profile").GetValue(null));
            AudioSource music = AudioController.I.GetComponent<AudioSource>();
            Assert.Equal(0.5f, music.volume, 3);

            // The platform window component follows the mode: Windows_IOS for IOS and
            // Windows_Android for Android.
            Assert.IsType(mode == AppMode.IOS ? typeof(Windows_IOS) : typeof(Windows_Android), window.GetComponent<Windows_Base>());
            // _view is a static field declared on wUpdate's base type. It holds the View whose own
            // _view must be the window built above.
            View view = (View)HotFix("FENDEZA.wUpdate").BaseType.GetField("_view").GetValue(null);
            Assert.Equal("HotFix_Project", view.GetType().Assembly.GetName().Name);
            Assert.Same(window, view._view);
            Assert.Equal(WindowsState.Show, view.WinState);

            // The hot-fix part's own bundle, sprite, table and settings helpers.
            int done = 0;
            // a_seed.ab was already loaded at boot, so the callback runs once, within the call
            // itself.
            HotFix("FENDEZA.ABManager").GetMethod("LoadAssetBundles").Invoke(null, new object[] { new List<string> { "a_seed.ab" }, (Action)(() => done++) });
            Assert.Equal(1, done);   // loaded at the boot already
            Image image = new GameObject().AddComponent<Image>();
            HotFix("FENDEZA.TImage").GetMethod("SetSprite", new[] { typeof(Image), typeof(string), typeof(string), typeof(float) })
                .Invoke(null, new object[] { image, "1", "Seed", 0.5f });
            Assert.Equal(0.5f, image.color.a);
            Game.WithCommaDecimals(() =>
            {
                // Create is called with a third argument, passed as null.
                object table = HotFix("FENDEZA.DataStream").GetMethod("Create").Invoke(null, new object[] { "XGameConfig", "k▃1▃1.5▃s", null });
                // The result is dynamic because the row type belongs to the hot-fix part.
                dynamic rows = HotFix("FENDEZA.XGameConfig").GetMethod("ToList").Invoke(null, new[] { table });
                Assert.Equal(1.5f, (float)rows[0].FloatValue);
            });
            Type tjson = HotFix("FENDEZA.TJson");
            // Two settings objects are made; reading fa from the first one must give its own [0.5,
            // 2], not the [1] of the second.
            object settings = Activator.CreateInstance(tjson, JsonMapper.ToObject("{\"fa\":[0.5,2]}"));
            Activator.CreateInstance(tjson, JsonMapper.ToObject("{\"fa\":[1]}"));   // another file
            object[] args = { null, "fa" };
            // args[0] receives the by-ref float[] after the call.
            tjson.GetMethod("LoadData", new[] { typeof(float[]).MakeByRefType(), typeof(string) }).Invoke(settings, args);
            Assert.Equal(new[] { 0.5f, 2f }, (float[])args[0]);
            // The remaining checks concern ILRuntime and apply to IOS only.
            if (mode != AppMode.IOS) return;
            // In IOS mode, the boot registers Action<float> with the DelegateManager and a
            // CoroutineAdapter as the cross-binding adaptor for IEnumerator.
            Assert.Contains(typeof(Action<float>), GameController.I.Appdomain.DelegateManager.Registered);
            Assert.IsType<CoroutineAdapter>(GameController.I.Appdomain.CrossBindingAdaptors[typeof(System.Collections.IEnumerator)]);
        }

        [Fact]
        public void TheHotFixDllInTheSaveFolderIsTheOneLoaded()
        {
            Game.Fresh(AppMode.Android);
            Directory.CreateDirectory(Path.Combine(Game.Data, "Dll"));
            // A file that is not an assembly goes into Dll, so if the boot loads from there, the
            // load has to fail.
            File.WriteAllText(Path.Combine(Game.Data, "Dll", "HotFix_Project.dll"), "not an assembly");   // where a hot update copies it
            TextWriter console = Console.Error;
            StringWriter log = new StringWriter();
            // Console.Error is captured so the failure's log can be seen, and it is restored in
            // finally whatever happens.
            Console.SetError(log);
            try { Game.Boot(); Game.RunUntil(() => log.ToString().Contains("BadImageFormatException")); }   // its load failed
            finally { Console.SetError(console); }
            // After the failed load, the controller holds no assembly.
            Assert.Null(GameController.I.Assembly);
        }
    }
}
