/*
 * Seed picker for planting on a land slot. Fixed slot objects show a page of up to three seeds
 * from GameProfile.Profile.seeds, starting at nowSeedIndex, and the left and right buttons move
 * the page by three. When clicked, a slot's plant button finds its seed from the page start plus
 * its own position. It spends one of that seed, saves the profile, plants on landIndex and hides
 * the window. Slots past the end of the list or holding a zero count are hidden.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

namespace FENDEZA
{
    public class wPlantView : View
    {
        #region buttons
        private Button Button_Left;
        private Button Button_Right;
        private Button Btn_Exit;

        private GameObject Grid_Seed;

        List<GameObject> Seed_Items = new List<GameObject>();
        /// <summary>
        /// Index of the first seed on the current page. After Init only the paging handlers change
        /// it, always by seedCount, so it stays a multiple of three.
        /// </summary>
        public int nowSeedIndex;
        /// <summary>
        /// Page size. SetSeedGroup indexes Seed_Items up to this value, so the grid needs at least
        /// three children.
        /// </summary>
        private const int seedCount = 3;

        /// <summary>
        /// Static so that wPlant.OpenPlant can set it before the window is shown; it is read when a
        /// seed is planted.
        /// </summary>
        public static int landIndex;

        private AssetBundle seedAB;

        #endregion

        public override void Init(GameObject view)
        {
            base.Init(view);

            Btn_Exit = _view.transform.Find("Btn_Exit").GetComponent<Button>();
            Button_Left = _view.transform.Find("Button_Left").GetComponent<Button>();
            Button_Right = _view.transform.Find("Button_Right").GetComponent<Button>();

            Grid_Seed = _view.transform.Find("Grid_Seed").gameObject;

            seedAB = ABManager.LoadedAssetBundle["a_seed.ab"];

            InitPlant();
        }

        public void InitPlant()
        {
            SetBtnEvent();
            InitSeedItems();
        }

        public void ResetPlant()
        {
        }


        private void SetBtnEvent()
        {
            Btn_Exit.onClick.AddListener(onExitClick);
            Button_Left.onClick.AddListener(onLeftClick);
            Button_Right.onClick.AddListener(onRightClick);
        }

        private void InitSeedItems()
        {
            nowSeedIndex = 0;
            foreach (Transform item in Grid_Seed.transform)
            {
                // The lambda reads nowSeedIndex at click time, so after paging the same button
                // maps to another seed. Example: on the page starting at 3, the slot with sibling
                // index 1 plants seed 4.
                item.Find("Button_Plant").GetComponent<Button>().onClick.AddListener(() => { onPlantClick(item.gameObject, nowSeedIndex + item.GetSiblingIndex()); });
                Seed_Items.Add(item.gameObject);
            }
        }

        /// <summary>
        /// 设置界面
        /// </summary>
        /// <param name="seedIndex">从装配序号为seedIndex的种子开始显示</param>
        public void SetSeedGroup(int seedIndex)
        {
            // All slots are blanked first. The page is then drawn from nowSeedIndex, which is the
            // value every shown caller passes in.
            for (int i = 0; i < Seed_Items.Count; i++)
            {
                ResetSeed(Seed_Items[i]);
            }
            for (int i = 0; i < seedCount; i++)
            {
                // This test means the slot is past the last seed. Example: with five seeds and the
                // page at 3, slots 0 and 1 show seeds 3 and 4, and slot 2 is hidden since 5 < 6.
                if (GameProfile.Profile.seeds.Count < nowSeedIndex + i + 1)
                {
                    //当前窗口的种子未解锁
                    Seed_Items[i].SetActive(false);
                    continue;
                }
                // A seed with no stock keeps its slot hidden instead of being packed, so a page
                // can show gaps.
                if (GameProfile.Profile.seeds[nowSeedIndex + i].Count > 0)
                    SetSeed(nowSeedIndex + i, Seed_Items[i]);
                else
                    Seed_Items[i].SetActive(false);
            }
        }

        /// <summary>
        ///根据玩家数据json设置界面种子
        ///需要知道种子ID与设置位置
        /// </summary>
        private void SetSeed(int index, GameObject item)
        {
            // The ID from the profile entry selects the icon and name in GameData.Data.Seed; the
            // count shown comes from the profile entry.
            int ID = GameProfile.Profile.seeds[index].ID;

            Image image = item.transform.Find("Image").GetComponent<Image>();
            Text SeedNum = item.transform.Find("Num").GetComponent<Text>();
            Text SeedName = item.transform.Find("Name").GetComponent<Text>();


            int iconid = GameData.Data.Seed[ID].IconID;
            // The icon ID, as a string, is the sprite name passed to TImage.SetSprite.
            TImage.SetSprite(image, iconid.ToString(), "Seed", 1);
            SeedName.text = GameData.Data.Seed[ID].Name;
            SeedNum.text = GameProfile.Profile.seeds[index].Count.ToString();
            item.SetActive(true);
        }

        private void ResetSeed(GameObject item)
        {
            // Blanks a slot by setting icon alpha to 0 and clearing the number and name; SetSeed
            // fills them again.
            item.transform.Find("Image").GetComponent<Image>().color = new Color(1, 1, 1, 0);
            item.transform.Find("Num").GetComponent<Text>().text = "";
            item.transform.Find("Name").GetComponent<Text>().text = "";
        }


        private void onRightClick()
        {
            QMonoSingleton<AudioController>.I.PlayClickEffect(null);
            // Moves forward only when a seed exists past this page. Example: with five seeds and
            // the page at 0, 5 <= 3 is false, so the page becomes 3; at 3, 5 <= 6 stops it.
            if (GameProfile.Profile.seeds.Count <= nowSeedIndex + seedCount)
                return;
            nowSeedIndex += seedCount;
            SetSeedGroup(nowSeedIndex);
        }
        private void onLeftClick()
        {
            QMonoSingleton<AudioController>.I.PlayClickEffect(null);
            // Below seedCount the first page is showing, so nothing moves; otherwise the page goes
            // back by three.
            if (nowSeedIndex < seedCount)
                return;
            nowSeedIndex -= seedCount;
            SetSeedGroup(nowSeedIndex);
        }

        private void onPlantClick(GameObject seedItem, int index)
        {
            // index is a position in the seeds list. The ID read there is turned into a string key
            // for Profile.seed, whose Count is decremented before saving.
            int ID = GameProfile.Profile.seeds[index].ID;
            QMonoSingleton<AudioController>.I.PlayClickEffect(null);
            Debug.Log(seedItem.name);
            GameProfile.Profile.seed[ID.ToString()].Count--;
            GameProfile.SaveProfile();
            // Order of steps: spend and save, redraw the page, plant on landIndex, then hide the
            // window.
            SetSeedGroup(nowSeedIndex);
            Plant.PlantCrop(ID, landIndex);
            WindowsController.HideWin("wPlant");
        }

        private void onExitClick()
        {
            WindowsController.HideWin("wPlant");
        }
    }
}
