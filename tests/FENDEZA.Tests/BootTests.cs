// The boot in Developing mode (save files, tables, bundles, the Update scene), the save's backups,
// the data tables, the asset bundles and the restart.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace FENDEZA.Tests
{
    public class BootTests
    {
        /// <summary>
        /// Path of a file in the Save folder under the tests' data folder, where the boot writes
        /// the saves and their backups.
        /// </summary>
        static string Save(string name) { return Path.Combine(Game.Data, "Save", name); }

        static void BootToUpdate()
        {
            Game.Boot();
            Game.RunUntil(() => SceneManager.GetActiveScene().name == "Update");
        }

        [Fact]
        public void BootSavesTheProfileLoadsTablesAndBundlesAndLoadsTheUpdateScene()
        {
            Game.Fresh();
            // Cleared first, so the IsCompleted assertion below can only pass if this boot loaded
            // the tables.
            GameData.Data.IsCompleted = false;
            BootToUpdate();

            // Each of the two saves must exist along with both of its backup copies, six files in
            // all, from GameProfile to GameConfig_BACKUP_LOAD.
            foreach (string file in new[] { "GameProfile", "GameConfig" })
                foreach (string copy in new[] { "", "_BACKUP_SAVE", "_BACKUP_LOAD" })
                    Assert.True(File.Exists(Save(file + copy)), file + copy);
            GameProfileData saved = JsonMapper.ToObject<GameProfileData>(File.ReadAllText(Save("GameProfile")));
            Assert.True(GameData.Data.IsCompleted);
            // The saved profile lists the same seed and card IDs, in the same order, as the loaded
            // tables.
            Assert.Equal(saved.seeds.Select(s => s.ID), GameData.Data.Seeds.Select(s => s.ID));
            Assert.Equal(saved.cards, GameData.Data.Cards.Select(c => c.ID));
            // Ranks of the seven shipped cards, in table order.
            Assert.Equal(new[] { 1, 1, 1, 1, 2, 2, 3 }, GameData.Data.Cards.Select(c => c.Rank));
            Assert.Equal("Sunset", GameData.Data.Card[20030001].Scenename);
            Assert.Empty(GameData.Data.PreLoads);
            // The boot loads exactly these five bundles, in this key order, and queues no
            // preloads.
            Assert.Equal(new[] { "sc_update.ab", "sc_loading.ab", "a_seed.ab", "a_crop.ab", "a_thumbnail.ab" }, ABManager.LoadedAssetBundle.Keys);
            Assert.NotNull(AudioController.I);
        }

        [Fact]
        public void DamagedSavesFallBackToTheirBackups()
        {
            Game.Fresh();
            Directory.CreateDirectory(Path.Combine(Game.Data, "Save"));
            GameProfileData profile = new GameProfileData { Currency = 77 };
            GameConfigData config = new GameConfigData { musicVolume = 0.8 };
            // The profile's JSON is cut off, so the profile has to come from its BACKUP_SAVE copy,
            // which holds Currency 77.
            File.WriteAllText(Save("GameProfile"), "{\"Currency\":");
            File.WriteAllText(Save("GameProfile_BACKUP_SAVE"), JsonMapper.ToJson(profile));
            // The config is empty and its BACKUP_SAVE copy is broken too, so only the BACKUP_LOAD
            // copy, with musicVolume 0.8, can supply it.
            File.WriteAllText(Save("GameConfig"), "");
            File.WriteAllText(Save("GameConfig_BACKUP_SAVE"), "[1,");
            File.WriteAllText(Save("GameConfig_BACKUP_LOAD"), JsonMapper.ToJson(config));
            BootToUpdate();

            Assert.Equal(77, GameProfile.Profile.Currency);
            Assert.Equal(0.8, GameProfile.Config.musicVolume);
            // The loaded saves are written back over the damaged ones.
            Assert.Equal(77, JsonMapper.ToObject<GameProfileData>(File.ReadAllText(Save("GameProfile"))).Currency);
            // The broken config backup is also rewritten from the loaded config.
            Assert.Equal(0.8, JsonMapper.ToObject<GameConfigData>(File.ReadAllText(Save("GameConfig_BACKUP_SAVE"))).musicVolume);
        }

        [Fact]
        public void UpdatedTableIsReadColumnByColumnUpToABadRow()
        {
            Game.Fresh();
            // A table in the save folder (where the hot update puts it) is read instead of the shipped one.
            string xml = Path.Combine(Game.Data, "Data", "XML");
            Directory.CreateDirectory(xml);
            // Rows are split on CRLF and fields on ▃, in the column order checked below. Bean
            // fills every field. Pea leaves Price and Note empty. Bad has x in the third, integer
            // column. After comes after Bad.
            File.WriteAllText(Path.Combine(xml, "XSeed.xml"), string.Join("\r\n",
                "1▃Bean▃11▃12▃13▃Green▃14▃15▃16▃17▃note",
                "2▃Pea▃21▃22▃▃Round▃24▃25▃26▃27▃",
                "3▃Bad▃x▃32▃33▃Row▃34▃35▃36▃37▃",
                "4▃After▃41▃42▃43▃Lost▃44▃45▃46▃47▃"));
            GameData.Data.IsCompleted = false;
            Game.Boot();
            Game.RunUntil(() => GameData.Data.IsCompleted);

            // Reading stops at the Bad row, so the After row is lost with it.
            Assert.Equal(new[] { 1, 2 }, GameData.Data.Seeds.Select(s => s.ID));
            XSeed bean = GameData.Data.Seed[1];
            Assert.Equal(new object[] { 1, "Bean", 11, 12, 13, "Green", 14, 15, 16, 17, "note" },
                new object[] { bean.ID, bean.Name, bean.ExID, bean.IconID, bean.Price, bean.Des, bean.OutPut, bean.SourceMod, bean.Source, bean.BagType, bean.Note });
            // An empty integer field reads as int.MinValue, and an empty text field reads as an
            // empty string.
            Assert.Equal(int.MinValue, GameData.Data.Seed[2].Price);
            Assert.Equal("", GameData.Data.Seed[2].Note);
            // The card table is still the shipped one, with seven rows.
            Assert.Equal(7, GameData.Data.Cards.Count);

            // Under de-DE, a culture-bound parse would not read 1.5 from "1.5", so this shows the
            // reader parses independently of the current culture.
            Game.WithCommaDecimals(() => Assert.Equal(1.5f, XGameConfig.ToList(DataStream.Create("XGameConfig", "k▃1▃1.5▃s"))[0].FloatValue));
        }

        [Fact]
        public void BundlesLoadAfterTheirDependenciesAndResidentBundlesStay()
        {
            Game.Fresh();
            TPath.Init();
            ABManager.Init();
            ABManager.LoadManifest("AssetBundles");
            int done = 0;
            ABManager.LoadAssetBundles(new List<string> { "sc_courtyard.ab", "a_seed.ab", "t2d_20010001.ab" }, () => done++);
            // a_crop.ab was not requested but is loaded anyway, brought in as a dependency of the
            // requested bundles.
            Assert.Equal(new[] { "a_crop.ab", "a_seed.ab", "sc_courtyard.ab", "t2d_20010001.ab" }, ABManager.LoadedAssetBundle.Keys);
            Assert.Equal(1, done);   // once, when the whole list is in
            ABManager.LoadAssetBundles(new List<string> { "a_seed.ab" }, () => done++);
            Assert.Equal(2, done);   // and when all of it was in already
            Image image = new GameObject().AddComponent<Image>();
            // The last argument becomes the image's alpha.
            TImage.SetSprite(image, "1", "Seed", 0.5f);
            Assert.Equal(0.5f, image.color.a);

            foreach (string name in new[] { "sc_courtyard.ab", "t2d_20010001.ab", "a_crop.ab" }) ABManager.UnLoadAB(name);
            // t2d_20010001.ab and a_crop.ab are unloaded. sc_courtyard.ab stays despite its own
            // UnLoadAB call, and so does a_seed.ab, which was never unloaded.
            Assert.Equal(new[] { "a_seed.ab", "sc_courtyard.ab" }, ABManager.LoadedAssetBundle.Keys);
        }

        [Fact]
        public void RestartDestroysTheControllerAndAudioAndBootsAgain()
        {
            Game.Fresh();
            BootToUpdate();
            GameController first = GameController.I;
            AudioController audio = AudioController.I;
            GameProfile.Profile.Currency = 5;
            GameProfile.SaveProfile();
            // Makes a new SpriteRenderer, loads sprite "1" from a_crop.ab into it and returns that
            // sprite; the test calls it both before and after the restart.
            Func<Sprite> sprite = () => { SpriteRenderer r = new GameObject().AddComponent<SpriteRenderer>(); TImage.SetSprite(r, "1", "a_crop.ab"); return r.sprite; };
            Assert.NotNull(sprite());

            first.RestartGame();
            // The restart finishes over several frames, so frames run until a new controller
            // exists and the Update scene is active again.
            Game.RunUntil(() => GameController.I != null && SceneManager.GetActiveScene().name == "Update");

            // Both old objects now compare equal to null through the Object == overload, because
            // they were destroyed.
            Assert.True(first == null && audio == null);
            Assert.True(AudioController.I != null);
            // The new boot reads back the currency saved before the restart.
            Assert.Equal(5, GameProfile.Profile.Currency);
            Assert.NotNull(sprite());   // from the bundles of the new boot
        }
    }
}
