/*
 * Drives a bag window with two tabbed panels, Treasure and Article, each holding a grid of toggle
 * slots. Init finds every control by its path under the view root and takes the a_seed.ab bundle
 * for icons. It then wires the button and toggle listeners and collects the grid children into
 * Article_Items and Treasure_Items. Switching tabs shows one panel, hides the other and redraws
 * that tab's grid. The treasure grid is filled from GameProfile.Profile.seeds, packing seeds with
 * a nonzero count into consecutive slots. Share, delete and research only play the click sound,
 * and Exit also hides the wItems window.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

namespace FENDEZA
{
    public class wItemsView : View
    {
        #region buttons
        private Button Btn_Exit;

        private Button Btn_ArticleShare;
        private Button Btn_ArticleDel;

        private Button Btn_TreasureResearch;
        private Button Btn_TreasureDel;
        private Button Btn_TreasureShare;

        private Button Button_ArticleLeft;
        private Button Button_ArticleRight;
        private Button Button_TreasureLeft;
        private Button Button_TreasureRight;
        #endregion

        private ToggleGroup Toggle_Group;
        public Toggle Toggle_Treasure;
        public Toggle Toggle_Article;

        private GameObject Treasure;
        private GameObject Article;

        private GameObject Grid_Article;
        private GameObject Grid_Treasure;

        private GameObject Grid_ArticlePoint;
        private GameObject Grid_TreasurePoint;

        /// <summary>
        /// Icon source for the treasure grid; SetTreasure loads sprites from it by IconID, so it
        /// must be set before any tab switch redraws that grid.
        /// </summary>
        private AssetBundle TreasureAB;

        /// <summary>
        /// Slot objects in the child order of their grids, filled once during Init.
        /// SetTreasureGroup writes into Treasure_Items by position, so the treasure grid needs at
        /// least as many children as there are seeds with a nonzero count.
        /// </summary>
        List<GameObject> Article_Items = new List<GameObject>();
        List<GameObject> Treasure_Items = new List<GameObject>();

        public override void Init(GameObject view)
        {
            base.Init(view);

            // The paths are fixed relative to the view root, and Transform.Find returns null for a
            // missing path, so a renamed child fails here with a null reference.
            Treasure = _view.transform.Find("Bag/Treasure").gameObject;
            Article = _view.transform.Find("Bag/Article").gameObject;

            Btn_TreasureResearch = _view.transform.Find("Bag/Treasure/Btn_TreasureResearch").GetComponent<Button>();
            Btn_TreasureDel = _view.transform.Find("Bag/Treasure/Btn_TreasureDel").GetComponent<Button>();
            Btn_TreasureShare = _view.transform.Find("Bag/Treasure/Btn_TreasureShare").GetComponent<Button>();
            Btn_ArticleShare = _view.transform.Find("Bag/Article/Btn_ArticleShare").GetComponent<Button>();
            Btn_ArticleDel = _view.transform.Find("Bag/Article/Btn_ArticleDel").GetComponent<Button>();

            Btn_Exit = _view.transform.Find("Btn_Exit").GetComponent<Button>();

            Button_ArticleLeft = Article.transform.Find("Button_ArticleLeft").GetComponent<Button>();
            Button_ArticleRight = Article.transform.Find("Button_ArticleRight").GetComponent<Button>();
            Button_TreasureLeft = Treasure.transform.Find("Button_TreasureLeft").GetComponent<Button>();
            Button_TreasureRight = Treasure.transform.Find("Button_TreasureRight").GetComponent<Button>();

            Toggle_Group = _view.transform.Find("Bag/Toggle_Group").GetComponent<ToggleGroup>();
            Toggle_Treasure = _view.transform.Find("Bag/Toggle_Treasure").GetComponent<Toggle>();
            Toggle_Article = _view.transform.Find("Bag/Toggle_Article").GetComponent<Toggle>();

            Grid_Article = _view.transform.Find("Bag/Article/Grid_Article").gameObject;
            Grid_Treasure = _view.transform.Find("Bag/Treasure/Grid_Treasure").gameObject;

            Grid_ArticlePoint = Article.transform.Find("Grid_ArticlePoint").gameObject;
            Grid_TreasurePoint = Treasure.transform.Find("Grid_TreasurePoint").gameObject;

            // Indexes the loaded-bundle table directly, so a_seed.ab has to be loaded before this
            // window is initialized.
            TreasureAB = ABManager.LoadedAssetBundle["a_seed.ab"];

            // Runs only after every reference above is resolved, because the listener wiring and
            // grid collection use them.
            InitItems();
        }

        private void InitItems()
        {
            SetBtnEvent();
            InitArticleGroup();
            InitTreasureGroup();
        }

        private void SetBtnEvent()
        {
            Btn_Exit.onClick.AddListener(onExitClick);

            Btn_TreasureResearch.onClick.AddListener(onTreasureResearchClick);
            Btn_TreasureDel.onClick.AddListener(onTreasureDelClick);
            Btn_TreasureShare.onClick.AddListener(onTreasureShareClick);

            Btn_ArticleShare.onClick.AddListener(onArticleShareClick);
            Btn_ArticleDel.onClick.AddListener(onArticleDelClick);

            // Each tab handler runs on both on and off changes. Turning a tab off therefore also
            // flips the panels and redraws that tab's grid.
            Toggle_Treasure.onValueChanged.AddListener(ToggleTreasureChange);
            Toggle_Article.onValueChanged.AddListener(ToggleArticleChange);

        }

        private void InitArticleGroup()
        {
            for (int i = 0; i < Grid_Article.transform.childCount; i++)
            {
                Transform item = Grid_Article.transform.GetChild(i);
                // item is declared inside the loop, so each closure keeps its own slot. The bool
                // from the event is ignored, and the toggle is read again when the handler runs.
                item.GetComponent<Toggle>().onValueChanged.AddListener((e) => { SelectedArticleChange(item.GetComponent<Toggle>()); });
                Article_Items.Add(item.gameObject);
            }
        }

        private void InitTreasureGroup()
        {
            for (int i = 0; i < Grid_Treasure.transform.childCount; i++)
            {
                Transform item = Grid_Treasure.transform.GetChild(i);
                item.GetComponent<Toggle>().onValueChanged.AddListener((e) => { SelectedArticleChange(item.GetComponent<Toggle>()); });
                Treasure_Items.Add(item.gameObject);
            }
        }


        private void SetArticleGroup()
        {
            // Clears the selection in the grid's own ToggleGroup, then blanks each slot icon by
            // setting its alpha to 0. Article slots get no content here.
            Grid_Article.GetComponent<ToggleGroup>().SetAllTogglesOff();
            //清空
            for (int i = 0; i < Article_Items.Count; i++)
            {
                Article_Items[i].transform.Find("Image").GetComponent<Image>().color = new Color(1, 1, 1, 0);
            }
        }

        private void SetTreasureGroup()
        {
            Grid_Treasure.GetComponent<ToggleGroup>().SetAllTogglesOff();
            //清空
            for (int i = 0; i < Treasure_Items.Count; i++)
            {
                // Every slot is blanked first, because the fill below only touches as many slots
                // as there are non-empty seeds.
                Treasure_Items[i].transform.Find("Image").GetComponent<Image>().color = new Color(1, 1, 1, 0);
                Treasure_Items[i].transform.Find("Num").GetComponent<Text>().text = "";
            }
            // slotIndex advances only for seeds that are drawn, so empty seeds leave no gaps.
            // Example: counts 2, 0, 5 put seed 0 in slot 0 and seed 2 in slot 1, and slot 2 stays
            // blank.
            int slotIndex = 0;
            for (int seedIndex = 0; seedIndex < GameProfile.Profile.seeds.Count; seedIndex++)
            {
                if (GameProfile.Profile.seeds[seedIndex].Count == 0) continue;
                SetTreasure(Treasure_Items[slotIndex], GameProfile.Profile.seeds[seedIndex].ID, GameProfile.Profile.seeds[seedIndex].Count);
                slotIndex++;
            }
        }

        private void SetTreasure(GameObject item, int TreasureID, int TreasureCount)
        {
            Image Img_Treasure = item.transform.Find("Image").GetComponent<Image>();
            Text TreasureNum = item.transform.Find("Num").GetComponent<Text>();

            // The seed's ID is a key into GameData.Data.Seed. Its IconID, turned into a string, is
            // the asset name looked up in the bundle.
            int iconid = GameData.Data.Seed[TreasureID].IconID;
            Img_Treasure.sprite = TreasureAB.LoadAsset<Sprite>(iconid.ToString());
            // SetNativeSize resizes the image to the sprite, and the alpha of 1 undoes the
            // blanking done in SetTreasureGroup.
            Img_Treasure.SetNativeSize();
            Img_Treasure.color = new Color(1, 1, 1, 1);

            // A count of -1 is shown as N/A. SetTreasureGroup skips only zero counts, so a -1
            // entry still gets a slot.
            TreasureNum.text = TreasureCount == -1 ? "N/A" : TreasureCount.ToString();
        }


        public void ResetItems()
        {
            // Turns off every toggle registered with the group found at Bag/Toggle_Group.
            Toggle_Group.SetAllTogglesOff();
        }

        private void ToggleTreasureChange(bool isOn)
        {
            Treasure.SetActive(isOn);
            Article.SetActive(!isOn);
            SetTreasureGroup();
        }

        private void ToggleArticleChange(bool isOn)
        {
            Article.SetActive(isOn);
            Treasure.SetActive(!isOn);
            SetArticleGroup();
        }

        private void SelectedArticleChange(Toggle toggle)
        {
            if (!toggle.isOn)
                return;
        }

        private void SelectedTreasureChange(Toggle toggle)
        {
            if (!toggle.isOn)
                return;
        }

        private void onExitClick()
        {
            QMonoSingleton<AudioController>.I.PlayClickEffect(null);
            // Hides the window rather than closing it, using its registered name wItems.
            WindowsController.HideWin("wItems");
        }

        private void onTreasureResearchClick()
        {
            // The research, delete and share handlers below play only the click sound; nothing
            // else is wired to these buttons.
            QMonoSingleton<AudioController>.I.PlayClickEffect(null);
        }

        private void onTreasureDelClick()
        {
            QMonoSingleton<AudioController>.I.PlayClickEffect(null);
        }

        private void onTreasureShareClick()
        {
            QMonoSingleton<AudioController>.I.PlayClickEffect(null);
        }

        private void onArticleShareClick()
        {
            QMonoSingleton<AudioController>.I.PlayClickEffect(null);
        }

        private void onArticleDelClick()
        {
            QMonoSingleton<AudioController>.I.PlayClickEffect(null);
        }
    }
}
