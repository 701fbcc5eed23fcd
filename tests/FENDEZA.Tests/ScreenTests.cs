// Windows and screens, and coming back (GameLogic.ComeBack), in Developing mode: the game boots through
// the Update and Loading scenes to the Courtyard, whose objects Scenes.Build puts in, and the tests click
// the real buttons and touch the scene.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static FENDEZA.Tests.Scenes;

namespace FENDEZA.Tests
{
    public class ScreenTests
    {
        /// <summary>
        /// True only when the active scene is the Courtyard and wCourtyard is in the open list; it
        /// is the end condition of every boot and return in these tests.
        /// </summary>
        static bool InCourtyard() { return In(ScenesInfo.Courtyard, "wCourtyard"); }

        /// <summary>
        /// Returns to the Courtyard by way of GameLogic.ComeBack, so the Courtyard is built again
        /// from the current profile, as after a restart.
        /// </summary>
        static void ComeBack()
        {
            GameLogic.ComeBack();
            // Waiting for Loading first matters: without it, InCourtyard could already hold before
            // the change begins, and the wait would end at once.
            Game.RunUntil(() => Scene == ScenesInfo.Loading);
            Game.RunUntil(InCourtyard);
        }

        [Fact]
        public void WindowsGoFromNotYetOpenToOpenAndClosedAndABusyViewStays()
        {
            // A first-open boot leaves open only the four Courtyard windows that Scenes.Build does
            // not make inactive, in build order; the eight built inactive are counted in m_notWin.
            ToCourtyard(firstOpen: true);
            Assert.Equal(new[] { "wCourtyard", "wMenu", "wCrop", "wLoadingMask" }, WindowsController.m_openWin.Keys);
            Assert.Equal(8, WindowsController.m_notWin.Count);

            GameObject win = Find("Canvas/wEquipments");
            CanvasGroup group = win.GetComponent<CanvasGroup>();
            // ShowWin activates the window, makes its CanvasGroup visible and interactable, and
            // moves it to the last sibling so it draws above the other Canvas children.
            WindowsController.ShowWin("wEquipments");
            wEquipmentsView view = Presenter<wEquipmentsView>._view;
            Assert.True(Open("wEquipments") && win.activeSelf && group.alpha == 1 && group.interactable);
            Assert.Equal(WindowsState.Show, view.WinState);
            Assert.Equal(win.transform.parent.childCount - 1, win.transform.GetSiblingIndex());

            // The mask button hides rather than closes: the window stays active but moves to y
            // -10000, its group turns fully off, and it is listed in m_closeWin.
            Click("Canvas/wEquipments/Btn_Mask");
            Assert.True(WindowsController.m_closeWin.ContainsKey("wEquipments") && win.activeSelf);
            Assert.Equal(WindowsState.Hide, view.WinState);
            Assert.Equal(new Vector3(0, -10000, 0), win.transform.localPosition);
            Assert.False(group.alpha == 1 || group.interactable || group.blocksRaycasts);

            // Showing a hidden window reuses the same view instance and puts the window back at
            // the origin.
            WindowsController.ShowWin("wEquipments");
            Assert.Same(view, Presenter<wEquipmentsView>._view);
            Assert.Equal(WindowsState.Show, view.WinState);
            Assert.True(win.transform.localPosition == Vector3.zero && group.alpha == 1);
            // Unlike hiding, CloseWin deactivates the object and sets the state to Close.
            WindowsController.CloseWin("wEquipments");
            Assert.Equal(WindowsState.Close, view.WinState);
            Assert.False(win.activeSelf);

            // The menu waits, Busy, for the intro: hiding it leaves it where it is.
            Assert.Equal(WindowsState.Busy, Presenter<wMenuView>._view.WinState);
            // Because the view is Busy, HideWin does not move it to -10000.
            WindowsController.HideWin("wMenu");
            Assert.Equal(Vector3.zero, Find("Canvas/wMenu").transform.localPosition);
        }

        [Fact]
        public void ComingBackGoesThroughLoadingWhichLetsTheSceneInAtNinetyPercent()
        {
            ToCourtyard();
            Assert.Contains("sc_courtyard.ab", ABManager.LoadedAssetBundle.Keys);   // resident: kept after the load

            // This adds wStore to the Courtyard's default windows before the mask; the finally
            // block removes it even if an assertion fails, so later tests see the usual list.
            WindowsInfo.AddDefaultWinBeforeMask(CourtyardInfo.DefaultWin, "wStore");
            try
            {
                GameLogic.ComeBack();
                Game.RunUntil(() => In(ScenesInfo.Loading, "wLoading"));
                // wLoading keeps its scene load in a private static field, read here through
                // reflection to watch its progress.
                AsyncOperation load = (AsyncOperation)typeof(wLoading).GetField("loadScene", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                Game.RunUntil(() => load.progress >= 0.9f);
                // At 0.9 the load has stopped with activation still off, so the Courtyard is not
                // yet in when progress reaches 90 percent.
                Assert.False(load.allowSceneActivation || load.isDone);
                Game.RunUntil(InCourtyard, 2);
                // The added window opens before the mask, and the mask is the last Canvas child,
                // drawn over everything.
                Assert.Equal(new[] { "wCourtyard", "wMenu", "wCrop", "wStore", "wLoadingMask" }, WindowsController.m_openWin.Keys);
                Transform mask = Find("Canvas/wLoadingMask").transform;
                Assert.Equal(mask.parent.childCount - 1, mask.GetSiblingIndex());
            }
            finally { CourtyardInfo.DefaultWin.Remove("wStore"); }

            // A scene whose bundle isn't resident: loaded for the change, unloaded once the scene is in.
            bool done = false;
            // The callback sets done, so the later wait needs both the scene and the callback.
            ScenesManager.LoadingScene(ScenesInfo.Sunset, e => done = true);
            Game.RunUntil(() => In(ScenesInfo.Loading, "wLoading"));
            // While Loading shows, the Sunset bundle is loaded; after arrival it is gone, while
            // the resident Courtyard bundle stays.
            Assert.Contains("sc_sunset.ab", ABManager.LoadedAssetBundle.Keys);
            Game.RunUntil(() => In(ScenesInfo.Sunset, "wBack") && done);
            Assert.DoesNotContain("sc_sunset.ab", ABManager.LoadedAssetBundle.Keys);
            Assert.Contains("sc_courtyard.ab", ABManager.LoadedAssetBundle.Keys);
        }

        [Fact]
        public void FirstOpenIntroThenTouchingTheBoat()
        {
            // On a first open, the intro object is active and the menu cannot be used until the
            // intro ends.
            ToCourtyard(firstOpen: true);
            GameObject first = Find("wCourtyard/Go_First");
            wMenuView menu = Presenter<wMenuView>._view;
            Assert.True(first.activeSelf);
            Assert.False(Get<CanvasGroup>("Canvas/wMenu").interactable);

            // Touching the intro makes the Courtyard view Busy and starts the FirstLoad music.
            Tap(first);
            Assert.Equal(WindowsState.Busy, Presenter<wCourtyardView>._view.WinState);
            Assert.Equal("FirstLoad", Music.clip.name);
            // Go_First has a 3-second Animation from Scenes.Build; the wait ends when the intro
            // turns it off.
            Game.RunUntil(() => !first.activeSelf);
            // After the intro, the first-open flag is cleared, the game counts as started, the
            // menu and crop windows are shown and usable, and the looping Music clip plays.
            Assert.False(wCourtyardView.firstOpen);
            Assert.True(GameController.I.isStarted);
            Assert.Equal(WindowsState.Show, menu.WinState);
            Assert.Equal(WindowsState.Show, Presenter<wCropView>._view.WinState);
            Assert.True(Get<CanvasGroup>("Canvas/wMenu").interactable && Get<CanvasGroup>("Canvas/wCrop").interactable);
            Assert.True(Music.clip.name == "Music" && Music.isPlaying && Music.loop);

            GameObject boat = Find("wCourtyard/Go_Boat");
            Tap(boat);
            // The state name comes from Scenes.Build: "Go_Boat" split at '_' gives "Boat", plus
            // "_Action".
            Assert.True(boat.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Boat_Action"));
            Assert.Equal("Boat", Effect.OneShots.Last().name);
        }

        [Fact]
        public void APlotNoticeOpensTheSeedsByPagesOfThreeAndPlantsOne()
        {
            ToCourtyard();
            // Notice2 belongs to the second plot, and landIndex keeps that number, 2.
            Click("Canvas/wCrop/CropNotice/Notice2/Btn_PlantNotice");
            Assert.True(Open("wPlant"));
            Assert.Equal(2, wPlantView.landIndex);

            // name(k) is the table name of the profile's k-th seed; page reads the Name texts of
            // the three slots.
            Func<int, string> name = k => GameData.Data.Seed[GameProfile.Profile.seeds[k].ID].Name;
            Func<string[]> page = () => Enumerable.Range(1, 3).Select(i => Get<Text>("Canvas/wPlant/Grid_Seed/Seed" + i + "/Name").text).ToArray();
            Assert.Equal(new[] { name(0), name(1), name(2) }, page());
            Assert.Equal(GameData.Data.Seed[GameProfile.Profile.seeds[0].ID].IconID.ToString(), Get<Image>("Canvas/wPlant/Grid_Seed/Seed1/Image").sprite.name);
            // Left on the first page stays on the first page.
            Click("Canvas/wPlant/Button_Left");
            Assert.Equal(name(0), page()[0]);
            Click("Canvas/wPlant/Button_Right");
            Click("Canvas/wPlant/Button_Right");
            // After two Rights, the third page holds seeds 6 and 7 only; its third slot is empty
            // and inactive.
            Assert.Equal(new[] { name(6), name(7), "" }, page());
            Assert.False(Find("Canvas/wPlant/Grid_Seed/Seed3").activeSelf);
            // Right on the last page does nothing, so one Left returns to page two: seeds 3, 4 and
            // 5.
            Click("Canvas/wPlant/Button_Right");
            Click("Canvas/wPlant/Button_Left");
            Assert.Equal(new[] { name(3), name(4), name(5) }, page());

            // Slot 2 of page two is seed index 4, whose ID is kept to check its count.
            int id = GameProfile.Profile.seeds[4].ID;
            Click("Canvas/wPlant/Grid_Seed/Seed2/Button_Plant");
            // After planting, the count reads 98 in the profile and on the slot, and the window is
            // hidden.
            Assert.Equal(98, GameProfile.Profile.seed[id.ToString()].Count);
            Assert.Equal("98", Get<Text>("Canvas/wPlant/Grid_Seed/Seed2/Num").text);
            Assert.True(WindowsController.m_closeWin.ContainsKey("wPlant"));

            // Reloading the saved profile checks that the planting was written to disk, with 3
            // harvests to come and a plant time close to now.
            Assert.True(GameProfile.LoadProfile(TPath.Sys_persistentDataPath + "Save/GameProfile"));   // as saved
            Crop crop = GameProfile.Profile.crop["2"];
            Assert.True(crop.seedID == id && crop.times == 3);
            Assert.InRange((DateTime.Now - crop.plantTime).TotalSeconds, -1, 60);
            Assert.Equal(98, GameProfile.Profile.seed[id.ToString()].Count);

            // GetChild(1) is the second plot: its seed shows, its image and collider are off, and
            // its notice is hidden.
            Transform land = Find("wCourtyard/Go_CropLand").transform.GetChild(1);
            Assert.True(land.Find("Seed").gameObject.activeSelf);
            Assert.False(land.Find("Image").gameObject.activeSelf || land.GetComponent<BoxCollider>().enabled);
            Assert.False(Find("Canvas/wCrop/CropNotice/Notice2/Btn_PlantNotice").activeSelf);
        }

        [Fact]
        public void ACropGivesThreeHarvestsAfterThreeMinutesAndItsCoinsOnTheLast()
        {
            ToCourtyard();
            int id = GameProfile.Profile.seeds[0].ID;
            // Plot 1 was planted 2.5 minutes ago and plot 3 three minutes ago; ComeBack rebuilds
            // the scene from these entries.
            Crop crop = new Crop(id, DateTime.Now.AddMinutes(-2.5));
            GameProfile.Profile.crop.Add("1", crop);
            GameProfile.Profile.crop.Add("3", new Crop(id, DateTime.Now.AddMinutes(-3)));
            ComeBack();
            Assert.True(Find("wCourtyard/Go_CropLand").transform.GetChild(2).Find("Mature").gameObject.activeSelf);   // every plot, not only 1
            Assert.False(Find("Canvas/wCrop/CropNotice/Notice3/Btn_PlantNotice").activeSelf);
            Func<GameObject> plot = () => Find("wCourtyard/Go_CropLand").transform.GetChild(0).gameObject;
            GameObject land = plot();
            Assert.Equal("2", land.transform.Find("Image").GetComponent<SpriteRenderer>().sprite.name);   // growing: two minutes
            // Neither a tap nor HarvestCrop on the growing plot takes a harvest: times stays 3.
            Tap(land);
            Plant.HarvestCrop(1);
            Assert.Equal(3, crop.times);

            crop.plantTime = crop.plantTime.AddMinutes(-1);   // the stored time, moved: three minutes have passed
            ComeBack();
            land = plot();
            GameObject mature = land.transform.Find("Mature").gameObject;
            // The mature plot shows its crops and takes touches again.
            Assert.True(mature.activeSelf && land.GetComponent<BoxCollider>().enabled);
            Tap(land);
            // The first tap plays the first crop's animation.
            Assert.True(mature.transform.GetChild(0).GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Crop1_Action"));
            Tap(land);
            // After two taps, one harvest is left and no coins have been paid yet.
            Assert.True(crop.times == 1 && GameProfile.Profile.Currency == 0);
            Tap(land);

            // The third tap is the last harvest: it pays the seed's OutPut once, removes plot 1
            // from the profile, and updates the menu's number.
            int coins = GameData.Data.Seed[id].OutPut;
            Assert.True(coins > 0);
            Assert.Equal(coins, GameProfile.Profile.Currency);
            Assert.False(GameProfile.Profile.crop.ContainsKey("1"));
            Assert.Equal(coins.ToString(), Get<Text>("Canvas/wMenu/Go_Seed/Num").text);
            Game.RunUntil(() => !mature.activeSelf);   // when the last harvest's animation ends
            // Once the plot is cleared, its collider and image are off and its plant notice shows
            // again.
            Assert.False(land.GetComponent<BoxCollider>().enabled || land.transform.Find("Image").gameObject.activeSelf);
            Assert.True(Find("Canvas/wCrop/CropNotice/Notice1/Btn_PlantNotice").activeSelf);
        }

        [Fact]
        public void TheMenuOpensItsWindowsAndSubMenuAndChangesSceneAfterTheClick()
        {
            ToCourtyard();
            // In the Courtyard, the button that leads to the Courtyard is hidden.
            Assert.False(Find("Canvas/wMenu/Btn_Courtyard").activeSelf);
            Transform three = Find("Canvas/wMenu/Go_Three").transform;
            // After two clicks, the sub-menu Go_Three sits at y -200 and the Three button at 200.
            Click("Canvas/wMenu/Btn_Three");
            Click("Canvas/wMenu/Btn_Three");
            Assert.Equal(-200, three.localPosition.y);
            Assert.Equal(200, Find("Canvas/wMenu/Btn_Three").transform.localPosition.y);
            // The background's large collider behind everything catches the tap, and the sub-menu
            // goes back to 0.
            Tap(Find("wCourtyard/Go_Background"));
            Assert.Equal(0, three.localPosition.y);

            foreach (var (button, win) in new[] { ("Btn_Equipments", "wEquipments"), ("Btn_Store", "wStore"),
                ("Go_Three/Btn_Setting", "wSound"), ("Go_Three/Btn_Items", "wItems"), ("Go_Three/Btn_Album", "wAlbum") })
            {
                // Each menu button opens its window active; the window name is the assertion
                // message when one fails.
                Click("Canvas/wMenu/" + button);
                Assert.True(Open(win) && Find("Canvas/" + win).activeSelf, win);
            }

            // The 30 coins are added before leaving, to check that the House menu shows the same
            // amount.
            Currency.Add(30);
            Click("Canvas/wMenu/Btn_House");
            Assert.Equal("ButtonClick", Effect.OneShots.Last().name);
            Assert.Equal(ScenesInfo.Courtyard, Scene);   // the scene changes once the click's sound ends
            Game.RunUntil(() => In(ScenesInfo.House, "wHouse"));
            Assert.Equal("30", Get<Text>("Canvas/wMenu/Go_Seed/Num").text);
            Assert.False(Find("Canvas/wMenu/Btn_House").activeSelf);

            // From the House, the Courtyard button leads back to the Courtyard.
            Click("Canvas/wMenu/Btn_Courtyard");
            Game.RunUntil(InCourtyard);
        }
    }
}
