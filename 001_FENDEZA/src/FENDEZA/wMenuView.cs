/*
 * Main menu view with scene-switch buttons, a currency display and a slide-out group of three
 * buttons (settings, items, album) opened by Btn_Three. Init finds controls by path, hides the
 * button for the scene already active, and wires handlers. The handlers play the click sound and
 * then open a window or load a scene. WinState gates input: first-open mode and scene switches set
 * it to Busy, and the first-open animation's end sets it back to Show. isThreeAppear records
 * whether the group is out, so showing and hiding each move it only once.
 */
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

namespace FENDEZA
{
    public class wMenuView : View
    {
        private Button Btn_House;
        private Button Btn_Courtyard;
        private Button Btn_Three;

        public GameObject Go_Three;
        private GameObject Go_Seed;

        private Button Btn_Equipments;
        private Button Btn_Store;
        private Button Btn_Setting;
        private Button Btn_Items;
        private Button Btn_Album;

        private Text Currency;

        private Sprite notice;
        /// <summary>
        /// True while the group is slid out; ShowThree and HideThree flip it so their relative
        /// moves stay paired.
        /// </summary>
        public bool isThreeAppear = false;

        public override void Init(GameObject view)
        {
            base.Init(view);
            Go_Three = _view.transform.Find("Go_Three").gameObject;
            Go_Seed = _view.transform.Find("Go_Seed").gameObject;

            Btn_House = _view.transform.Find("Btn_House").GetComponent<Button>();
            Btn_Courtyard = _view.transform.Find("Btn_Courtyard").GetComponent<Button>();
            Btn_Three = _view.transform.Find("Btn_Three").GetComponent<Button>();
            Btn_Equipments = _view.transform.Find("Btn_Equipments").GetComponent<Button>();
            Btn_Store = _view.transform.Find("Btn_Store").GetComponent<Button>();
            Btn_Setting = Go_Three.transform.Find("Btn_Setting").GetComponent<Button>();
            Btn_Items = Go_Three.transform.Find("Btn_Items").GetComponent<Button>();
            Btn_Album = Go_Three.transform.Find("Btn_Album").GetComponent<Button>();

            Currency = Go_Seed.transform.Find("Num").GetComponent<Text>();




            InitMenu();
        }

        private void InitMenu()
        {
            // Only the House and Courtyard scenes hide a button; in any other scene both remain
            // visible.
            switch (SceneManager.GetActiveScene().name)
            {
                case "House":
                    Btn_House.gameObject.SetActive(false);
                    break;
                case "Courtyard":
                    Btn_Courtyard.gameObject.SetActive(false);
                    break;
            }

            SetBtnEvent();
        }


        private void SetBtnEvent()
        {
            Btn_House.onClick.AddListener(onHouseClick);
            Btn_Courtyard.onClick.AddListener(onCourtyardClick);

            Btn_Three.onClick.AddListener(onThreeClick);
            Btn_Equipments.onClick.AddListener(onEquipmentsClick);
            Btn_Store.onClick.AddListener(onStoreClick);
            Btn_Setting.onClick.AddListener(onSettingClick);
            Btn_Items.onClick.AddListener(onItemsClick);
            Btn_Album.onClick.AddListener(onAlbumClick);
        }

        public void SetCurrency()
        {
            // Called from the presenter's OnRefresh to show the profile's Currency as plain text.
            Currency.text = GameProfile.Profile.Currency.ToString();
        }

        public void SetFirstOpen()
        {
            // Busy blocks the scene buttons and background clicks until AnimEnd. Alpha 0 and no
            // interactivity keep the menu hidden and inert until PlayFirstAnim starts the
            // animation.
            WinState = WindowsState.Busy;
            _view.gameObject.GetComponent<CanvasGroup>().alpha = 0;
            _view.gameObject.GetComponent<CanvasGroup>().interactable = false;

            // AnimEnd is bound at the clip's length. It resets interactable and WinState, but not
            // alpha.
            TAnim.SetAnimEndEvent(_view.gameObject.GetComponent<Animation>(), AnimEnd, _view.gameObject.GetComponent<Animation>().clip.length, "AnimEnd");
        }

        public void PlayFirstAnim()
        {
            _view.gameObject.GetComponent<Animation>().Play();
        }

        private void AnimEnd()
        {
            _view.gameObject.GetComponent<CanvasGroup>().interactable = true;
            WinState = WindowsState.Show;
        }


        #region buttonEvent
        private void onHouseClick()
        {
            // Checking and then setting Busy makes further clicks be ignored while the first is
            // pending. The load is passed as the click effect's callback rather than started
            // directly.
            if (WinState == WindowsState.Busy)
                return;
            WinState = WindowsState.Busy;
            QMonoSingleton<AudioController>.I.PlayClickEffect(() =>
            {
                ScenesManager.LoadingScene("House");
            });
        }

        private void onCourtyardClick()
        {
            // Guarded by Busy in the same way as the House button.
            if (WinState == WindowsState.Busy)
                return;
            WinState = WindowsState.Busy;
            QMonoSingleton<AudioController>.I.PlayClickEffect(() =>
            {
                ScenesManager.LoadingScene("Courtyard");
            });
        }

        private void onThreeClick()
        {
            QMonoSingleton<AudioController>.I.PlayClickEffect(null);
            // Only slides the group out; HideThree, reached through a background click, slides it
            // back.
            ShowThree();
        }

        public void HideThree()
        {
            if (isThreeAppear)
            {
                isThreeAppear = false;
                // The moves are relative and tweened over 0.2 seconds: the button goes down 200
                // units and the group up 200, exactly reversing ShowThree.
                Btn_Three.transform.DOBlendableLocalMoveBy(new Vector3(0, -200, 0), 0.2f);
                Go_Three.transform.DOBlendableLocalMoveBy(new Vector3(0, 200, 0), 0.2f);
            }
        }

        public void ShowThree()
        {
            if (!isThreeAppear)
            {
                isThreeAppear = true;
                // Button up 200, group down 200. The isThreeAppear guard keeps repeated calls from
                // stacking offsets.
                Btn_Three.transform.DOBlendableLocalMoveBy(new Vector3(0, 200, 0), 0.2f);
                Go_Three.transform.DOBlendableLocalMoveBy(new Vector3(0, -200, 0), 0.2f);
            }



        }

        private void onEquipmentsClick()
        {
            QMonoSingleton<AudioController>.I.PlayClickEffect(null);
            // The window buttons here all play the click sound and show a window by name;
            // Btn_Setting opens wSound.
            WindowsController.ShowWin("wEquipments");
        }

        private void onStoreClick()
        {
            QMonoSingleton<AudioController>.I.PlayClickEffect(null);
            WindowsController.ShowWin("wStore");
        }

        private void onAlbumClick()
        {
            QMonoSingleton<AudioController>.I.PlayClickEffect(null);
            WindowsController.ShowWin("wAlbum");
        }

        private void onItemsClick()
        {
            QMonoSingleton<AudioController>.I.PlayClickEffect(null);
            WindowsController.ShowWin("wItems");
        }

        private void onSettingClick()
        {
            QMonoSingleton<AudioController>.I.PlayClickEffect(null);
            WindowsController.ShowWin("wSound");
        }
        #endregion
    }
}
