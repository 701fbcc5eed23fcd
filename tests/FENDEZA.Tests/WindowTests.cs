// The windows of the courtyard, house and sunset scenes, run through the game's own path (boot, scene
// change through Loading, WindowsController, Windows_Develop, presenter and view), clicking their buttons
// and touching the scene as a player does.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static FENDEZA.Tests.Scenes;

namespace FENDEZA.Tests
{
    public class WindowTests
    {
        /// <summary>
        /// Opens the menu's Go_Three submenu with Btn_Three, then clicks the named button inside
        /// it.
        /// </summary>
        static void MenuItem(string button)
        {
            Click("Canvas/wMenu/Btn_Three");
            Click("Canvas/wMenu/Go_Three/" + button);
        }

        [Fact]
        public void SoundSlidersSetTheVolumesAndExitSavesTheConfig()
        {
            ToCourtyard();
            MenuItem("Btn_Setting");
            Assert.True(Open("wSound"));
            Slider sound = Get<Slider>("Canvas/wSound/Slider_Sound"), music = Get<Slider>("Canvas/wSound/Slider_Music");
            // Both sliders open at 0.5.
            Assert.Equal(0.5f, sound.value);
            Assert.Equal(0.5f, music.value);

            sound.value = 0.8f;
            music.value = 0.3f;
            // The music volume is the slider value scaled by 0.2 (0.3 × 0.2 = 0.06), while the
            // effect volume equals its slider. Both are compared to four decimals.
            Assert.Equal(0.3f * 0.2f, Music.volume, 4);
            Assert.Equal(0.8f, Effect.volume, 4);

            Click("Canvas/wSound/Btn_Mask");
            Assert.False(Open("wSound"));
            // Clearing Config and loading it again shows that clicking the mask closed the window
            // and saved both volumes.
            GameProfile.Config = null;
            GameProfile.LoadConfig();
            Assert.Equal(0.8, GameProfile.Config.soundVolume, 4);
            Assert.Equal(0.3, GameProfile.Config.musicVolume, 4);
        }

        [Fact]
        public void BagShowsTheSeedsOnTheTreasureTabAndOpensOnItAgain()
        {
            ToCourtyard();
            MenuItem("Btn_Items");
            Transform bag = Get<Transform>("Canvas/wItems/Bag");
            Assert.True(bag.Find("Treasure").gameObject.activeSelf);
            Assert.False(bag.Find("Article").gameObject.activeSelf);
            Transform slots = bag.Find("Treasure/Grid_Treasure");
            Image first = slots.GetChild(0).Find("Image").GetComponent<Image>();
            // The first slot holds the icon of seed 10050001 at full alpha. Slot 7 shows a count
            // of 99, and slot 8 is empty with alpha 0.
            Assert.Equal(GameData.Data.Seed[10050001].IconID.ToString(), first.sprite.name);
            Assert.Equal(1f, first.color.a);
            Assert.Equal("99", slots.GetChild(7).Find("Num").GetComponent<Text>().text);
            Assert.Equal(0f, slots.GetChild(8).Find("Image").GetComponent<Image>().color.a);

            bag.Find("Toggle_Article").GetComponent<Toggle>().isOn = true;
            Assert.True(bag.Find("Article").gameObject.activeSelf);
            Assert.False(bag.Find("Treasure").gameObject.activeSelf);

            Click("Canvas/wItems/Btn_Exit");
            Assert.False(Open("wItems"));
            MenuItem("Btn_Items");
            // After exiting from the Article tab and opening the bag again, it is back on
            // Treasure.
            Assert.True(bag.Find("Toggle_Treasure").GetComponent<Toggle>().isOn);
            Assert.True(bag.Find("Treasure").gameObject.activeSelf);
        }

        [Fact]
        public void StoreSelectsOneItemAndClearsItOnExit()
        {
            ToCourtyard();
            Click("Canvas/wMenu/Btn_Store");
            Assert.True(Open("wStore"));
            Transform grid = Get<Transform>("Canvas/wStore/Store/Grid_Store");
            Toggle a = grid.GetChild(0).GetComponent<Toggle>(), b = grid.GetChild(1).GetComponent<Toggle>();
            a.isOn = true;
            b.isOn = true;
            // The store's toggles act as one group: turning b on turns a off.
            Assert.False(a.isOn);

            Click("Canvas/wStore/Btn_Exit");
            Assert.False(b.isOn);
            Assert.False(Open("wStore"));
            // Exiting clears the selection and fades the window's CanvasGroup to 0.
            Assert.Equal(0f, Get<CanvasGroup>("Canvas/wStore").alpha);
        }

        [Fact]
        public void AlbumPagesRanksShowsTheBigPictureAndAThreeStarCardLoadsItsScene()
        {
            ToCourtyard();
            // The static rank is set before opening so that the album starts on the one-star page.
            wAlbumView.rank = 1;
            MenuItem("Btn_Album");
            Transform album = Get<Transform>("Canvas/wAlbum");
            Transform cards = album.Find("OneStarAlbum/Grid_OneStar"), points = album.Find("Grid_Point");
            List<XCard> ones = GameProfile.Profile.cards.Select(id => GameData.Data.Card[id]).Where(c => c.Rank == 1).ToList();
            Assert.Equal(4, ones.Count);
            Assert.True(album.Find("OneStarAlbum").gameObject.activeSelf);
            Assert.False(album.Find("TwoStarAlbum").gameObject.activeSelf);
            // With three cards per page, four one-star cards fill two pages. So the first two page
            // points are active and the third is not, and ones[2] sits in slot 2.
            Assert.Equal(new[] { true, true, false }, points.Cast<Transform>().Take(3).Select(p => p.gameObject.activeSelf));
            Assert.Equal(ones[2].ThumbnailID.ToString(), cards.GetChild(2).Find("Image").GetComponent<Image>().sprite.name);

            Click("Canvas/wAlbum/Button_Right");
            Assert.True(points.GetChild(1).GetComponent<Toggle>().isOn);
            Assert.Equal(ones[3].ThumbnailID.ToString(), cards.GetChild(0).Find("Image").GetComponent<Image>().sprite.name);
            // On page two, ones[3] moves to slot 0 and slot 1 has no sprite.
            Assert.Null(cards.GetChild(1).Find("Image").GetComponent<Image>().sprite);

            cards.GetChild(0).GetComponent<Toggle>().isOn = true;
            GameObject big = album.Find("BigPicture").gameObject;
            Assert.True(big.activeSelf);
            Assert.Equal(ones[3].Name.ToString(), big.GetComponent<Image>().sprite.name);
            Assert.Equal(Vector3.one, big.transform.localScale);
            Click("Canvas/wAlbum/BigPicture");
            // The big picture hides over several frames, not at once, so the test runs frames
            // until it is gone.
            Game.RunUntil(() => !big.activeSelf);

            album.Find("Toggle_ThreeStar").GetComponent<Toggle>().isOn = true;
            Assert.True(album.Find("ThreeStarAlbum").gameObject.activeSelf);
            XCard three = GameProfile.Profile.cards.Select(id => GameData.Data.Card[id]).Single(c => c.Rank == 3);
            album.Find("ThreeStarAlbum/Grid_ThreeStar").GetChild(0).GetComponent<Toggle>().isOn = true;
            // Picking the one three-star card loads the scene named by that card, which arrives
            // with wBack open.
            Arrive(three.Scenename, "wBack");
        }

        [Fact]
        public void HouseTouchesPlayAndToggleAndADoubleTapSwitchesTheLayer()
        {
            ToCourtyard();
            Click("Canvas/wMenu/Btn_House");
            Arrive("House", "wHouse");

            Tap(Find("wHouse/Go_Photo"));
            Assert.True(Get<Animator>("wHouse/Go_Photo").GetCurrentAnimatorStateInfo(0).IsName("Photo_Action"));
            // Tapping the drawer hides its sprite. Half a second later its layer is 9, and a
            // second tap shows it again.
            Tap(Find("wHouse/Go_Drawer"));
            Assert.False(Get<SpriteRenderer>("wHouse/Go_Drawer").enabled);
            Engine.RunSeconds(0.5f);
            Assert.Equal(9, Find("wHouse/Go_Drawer").layer);
            Tap(Find("wHouse/Go_Drawer"));
            Assert.True(Get<SpriteRenderer>("wHouse/Go_Drawer").enabled);

            Engine.RunSeconds(0.5f);
            Tap(Find("wHouse/Go_Book"));
            // The two Book taps come with no time advanced between them. Together they move Book
            // and its child Part to layer 10 while Photo stays on 9, and a third tap at 333 puts
            // Part back on 9.
            Tap(Find("wHouse/Go_Book"));
            Assert.Equal(10, Find("wHouse/Go_Book").layer);
            Assert.Equal(10, Find("wHouse/Go_Book/Part").layer);
            Assert.Equal(9, Find("wHouse/Go_Photo").layer);
            Tap(Find("wHouse/Go_Book"));
            Assert.Equal(9, Find("wHouse/Go_Book/Part").layer);
        }

        [Fact]
        public void SunsetBackButtonReturnsToTheCourtyardWithTheAlbumOpen()
        {
            ToCourtyard();
            ScenesManager.LoadingScene("Sunset");
            Arrive("Sunset", "wBack");

            Click("Canvas/wBack/Btn_Back");
            // Clicking back plays the BackLogo_Action animation before the scene changes.
            Assert.True(Get<Animator>("Canvas/wBack/Ani_BackLogo").GetCurrentAnimatorStateInfo(0).IsName("BackLogo_Action"));
            Arrive("Courtyard", "wAlbum");
            Assert.True(Open("wMenu"));
            // wAlbum is open on return even though it is not in CourtyardInfo.DefaultWin, so
            // opening it comes from the way back from Sunset.
            Assert.DoesNotContain("wAlbum", CourtyardInfo.DefaultWin);
        }

        [Fact]
        public void MailsAndPopupOpenOnTopAndClose()   // equipments: ScreenTests' window test and menu test
        {
            ToCourtyard();
            foreach (string w in new[] { "wMails", "wPopup" })
            {
                WindowsController.ShowWin(w);
                Transform t = Get<Transform>("Canvas/" + w);
                Assert.True(t.gameObject.activeSelf);
                // ShowWin makes the window the last sibling under Canvas, which draws it on top.
                // CloseWin then deactivates it.
                Assert.Equal(t.parent.childCount - 1, t.GetSiblingIndex());
                WindowsController.CloseWin(w);
                Assert.False(t.gameObject.activeSelf);
                Assert.False(Open(w));
            }
        }

        [Fact]
        public void LoadingMaskClosesItselfAfterItsAnimation()
        {
            ToCourtyard();
            Assert.True(Open("wLoadingMask"));
            Transform mask = Get<Transform>("Canvas/wLoadingMask");
            // The loading mask is open right after arrival and is the last sibling, so it covers
            // everything else.
            Assert.Equal(mask.parent.childCount - 1, mask.GetSiblingIndex());
            float start = Time.time;
            Game.RunUntil(() => !Open("wLoadingMask"));
            // It closes on its own no sooner than about 0.5 s later, with 0.02 s allowed for frame
            // timing. After closing it stays registered in m_closeWin under its name.
            Assert.True(Time.time - start >= 0.5f - 0.02f);
            Assert.False(mask.gameObject.activeSelf);
            Assert.True(WindowsController.m_closeWin.ContainsKey("wLoadingMask"));
        }
    }
}
