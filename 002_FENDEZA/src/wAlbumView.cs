/*
 * Album window that pages through the player's owned cards, split into three rank albums. Each
 * album is a fixed grid of toggle slots, and all three share one row of page-indicator toggles.
 * Init finds the widgets and registers listeners, and GetCardData buckets the profile's card ids
 * by rank. Picking a rank toggle sets the static rank, shows that album and calls SetPoint, which
 * sizes the indicators and switches the first one on; that toggle's listener, SelectPoint, records
 * the page and fills the grid through SetAlbum. Tapping a one- or two-star slot enlarges its
 * picture and a three-star slot loads the card's scene; handlers ignore input while WinState is
 * Busy, which covers the hide animation.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace FENDEZA
{
    /// <summary>
    /// wAlbum界面（相册窗口
    /// </summary>
    public class wAlbumView : View
    {
        /// <summary>
        /// 退出按钮
        /// </summary>
        private Button Btn_Exit;

        /// <summary>
        /// 分享按钮
        /// </summary>
        private Button Btn_Share;

        /// <summary>
        /// 删除一张图片的按钮
        /// </summary>
        private Button Btn_Del;

        /// <summary>
        /// 向左按钮
        /// </summary>
        private Button Button_Left;

        /// <summary>
        /// 向右按钮
        /// </summary>
        private Button Button_Right;

        /// <summary>
        /// 选择父物体的Toggle
        /// </summary>
        public Toggle Toggle_OneStar;

        /// <summary>
        /// 选择父物体的Toggle
        /// </summary>
        public Toggle Toggle_TwoStar;

        /// <summary>
        /// 选择父物体的Toggle
        /// </summary>
        public Toggle Toggle_ThreeStar;

        /// <summary>
        /// 父物体 用于选中改变背景图片
        /// </summary>
        private ToggleGroup Toggle_Group;

        /// <summary>
        /// The three album panels; a rank toggle activates one of them and deactivates the other
        /// two.
        /// </summary>
        private GameObject OneStarAlbum;

        private GameObject TwoStarAlbum;

        private GameObject ThreeStarAlbum;

        /// <summary>
        /// 格子父物体
        /// </summary>
        private GameObject Grid_OneStar;

        /// <summary>
        /// Slot parents for the two- and three-star albums; their children are read once by
        /// InitTwoStar and InitThreeStar.
        /// </summary>
        private GameObject Grid_TwoStar;
        private GameObject Grid_ThreeStar;

        /// <summary>
        /// 指示点父物体
        /// </summary>
        private GameObject Grid_Point;

        /// <summary>
        /// Slot objects of each album in sibling order, so a slot's list position equals the
        /// GetSiblingIndex that the photo handlers use to pick its card.
        /// </summary>
        private List<GameObject> OneStar_Items = new List<GameObject>();
        private List<GameObject> TwoStar_Items = new List<GameObject>();
        private List<GameObject> ThreeStar_Items = new List<GameObject>();

        /// <summary>
        /// 一星数据
        /// </summary>
        private List<XCard> OneStarList = new List<XCard>();
        /// <summary>
        /// Owned cards of rank two and three, filled by GetCardData in profile order.
        /// </summary>
        private List<XCard> TwoStarList = new List<XCard>();
        private List<XCard> ThreeStarList = new List<XCard>();

        /// <summary>
        /// 当前页第一张卡片的索引
        /// </summary>
        private int nowCardIndex = 0;

        /// <summary>
        /// Zero-based page shown, equal to the sibling index of the active indicator toggle.
        /// </summary>
        private int nowPageIndex = 0;
        /// <summary>
        /// Visible indicator count from the last SetPoint, between 1 and maxPageCount.
        /// </summary>
        private int pageCount = 0;

        /// <summary>
        /// Page cap: with 9 slots, cards past the 72nd of a rank get no page, and the right button
        /// stops at page 8.
        /// </summary>
        private int maxPageCount = 8;
        /// <summary>
        /// Lets the first SelectPoint that passes its checks skip the click sound, then clears
        /// itself.
        /// </summary>
        public bool isFirst = true;


        /// <summary>
        /// 放大镜
        /// </summary>
        private GameObject BigPicture;


        /// <summary>
        /// 页数
        /// </summary>
        private List<Toggle> points = new List<Toggle>();

        /// <summary>
        /// Selected album rank, 1 to 3; it is static, so every instance shares it and it keeps its
        /// value between calls.
        /// </summary>
        public static int rank = 1;

        /// <summary>
        /// References to the current rank's slot list and card list, not copies, reassigned by
        /// SetPoint and SetAlbumGrid.
        /// </summary>
        private List<GameObject> now_go_cards = new List<GameObject>();
        private List<XCard> nowCards = new List<XCard>();


        public override void Init(GameObject view)
        {
            base.Init(view);

            // Each lookup is a path under the window root; if a child is renamed, Find returns
            // null and the GetComponent call throws.
            Btn_Exit = _view.transform.Find("Btn_Exit").GetComponent<Button>();
            Btn_Share = _view.transform.Find("Btn_Share").GetComponent<Button>();
            Btn_Del = _view.transform.Find("Btn_Del").GetComponent<Button>();
            Button_Left = _view.transform.Find("Button_Left").GetComponent<Button>();
            Button_Right = _view.transform.Find("Button_Right").GetComponent<Button>();
            Toggle_Group = _view.transform.Find("Toggle_Group").GetComponent<ToggleGroup>();

            Toggle_OneStar = _view.transform.Find("Toggle_OneStar").GetComponent<Toggle>();
            Toggle_TwoStar = _view.transform.Find("Toggle_TwoStar").GetComponent<Toggle>();
            Toggle_ThreeStar = _view.transform.Find("Toggle_ThreeStar").GetComponent<Toggle>();

            OneStarAlbum = _view.transform.Find("OneStarAlbum").gameObject;
            TwoStarAlbum = _view.transform.Find("TwoStarAlbum").gameObject;
            ThreeStarAlbum = _view.transform.Find("ThreeStarAlbum").gameObject;

            Grid_OneStar = _view.transform.Find("OneStarAlbum/Grid_OneStar").gameObject;
            Grid_TwoStar = _view.transform.Find("TwoStarAlbum/Grid_TwoStar").gameObject;
            Grid_ThreeStar = _view.transform.Find("ThreeStarAlbum/Grid_ThreeStar").gameObject;

            Grid_Point = _view.transform.Find("Grid_Point").gameObject;

            BigPicture = _view.transform.Find("BigPicture").gameObject;

            InitAlbum();
        }

        /// <summary>
        /// 初始化相册
        /// </summary>
        private void InitAlbum()
        {
            // Listeners are registered and the slot and indicator lists are filled here once,
            // before any rank is selected.
            SetBtnEvent();
            InitOneStar();
            InitTwoStar();
            InitThreeStar();
            InitPoint();
        }

        private void SetBtnEvent()
        {
            Btn_Exit.onClick.AddListener(onExitClick);

            Btn_Share.onClick.AddListener(onShareClick);

            Btn_Del.onClick.AddListener(onDelClick);

            Button_Left.onClick.AddListener(onLeftClick);

            Button_Right.onClick.AddListener(onRightClick);

            Toggle_OneStar.onValueChanged.AddListener(ToggleOneStarChange);
            Toggle_TwoStar.onValueChanged.AddListener(ToggleTwoStarChange);
            Toggle_ThreeStar.onValueChanged.AddListener(ToggleThreeStarChange);

            BigPicture.GetComponent<Button>().onClick.AddListener(onShowImageClick);
        }

        /// <summary>
        /// 获取图鉴的数据
        /// </summary>
        public void GetCardData()
        {
            // Clearing first makes a repeat call rebuild the lists rather than append to them.
            OneStarList.Clear();
            TwoStarList.Clear();
            ThreeStarList.Clear();
            List<int> Cards = GameProfile.Profile.cards;
            // A card id that appears twice in the profile is listed twice, and cards whose Rank is
            // not 1 to 3 are dropped.
            foreach (int item in Cards)
            {
                XCard card = GameData.Data.Card[item];
                switch (card.Rank)
                {
                    case 1:
                        OneStarList.Add(card);
                        break;
                    case 2:
                        TwoStarList.Add(card);
                        break;
                    case 3:
                        ThreeStarList.Add(card);
                        break;
                }
            }
        }

        /// <summary>
        /// 设置相册(轮播)
        /// </summary>
        private void SetAlbum()
        {
            // Turning the current grid's toggles off first stops a slot chosen on the previous
            // page from staying on, so the next tap fires its handler with isOn true.
            switch (rank) {
                case 1:
                    Grid_OneStar.GetComponent<ToggleGroup>().SetAllTogglesOff();
                    break;
                case 2:
                    Grid_TwoStar.GetComponent<ToggleGroup>().SetAllTogglesOff();
                    break;
                case 3:
                    Grid_ThreeStar.GetComponent<ToggleGroup>().SetAllTogglesOff();
                    break;
            }

            SetAlbumGrid();
        }
        
        /// <summary>
        /// 设置相册的九宫格
        /// </summary>
        private void SetAlbumGrid()
        {
            // The offset uses the slot count of now_go_cards on entry, which SetPoint has already
            // set for this rank; with 9 slots and nowPageIndex 2, the page starts at card 18.
            nowCardIndex = nowPageIndex * now_go_cards.Count;
            
            switch (rank) {
                case 1:
                    now_go_cards = OneStar_Items;
                    nowCards = OneStarList;
                    break;
                case 2:
                    now_go_cards = TwoStar_Items;
                    nowCards = TwoStarList;
                    break;
                case 3:
                    now_go_cards = ThreeStar_Items;
                    nowCards = ThreeStarList;
                    break;
            }

            // Every slot is cleared before filling, so slots past the last card stay blank.
            for (int i = 0; i < now_go_cards.Count; i++)
            {
                ResetCard(now_go_cards[i]);
            }
            // Example: 12 cards, 9 slots and page index 1 give offset 9; slots 0 to 2 get cards 9
            // to 11, and the loop returns at slot 3.
            for (int i = 0; i < now_go_cards.Count; i++)
            {
                //这里的判断是为了最后一页固定给+，不然会超出索引
                if (nowCardIndex + i > nowCards.Count - 1) return;
                XCard card = nowCards[nowCardIndex + i];
                SetCard(card, now_go_cards[i]);
            }
        }

        /// <summary>
        /// 设置单个的卡片
        /// </summary>
        /// <param name="card"></param>
        /// <param name="go_card"></param>
        private void SetCard(XCard card, GameObject go_card)
        {
            Image img = go_card.transform.Find("Image").GetComponent<Image>();
            // Slots show the card's thumbnail keyed by ThumbnailID, while the enlarged view loads
            // by card Name.
            TImage.SetSprite(img, card.ThumbnailID.ToString(),"Thumbnail", 1);
        }

        private void ResetCard(GameObject card)
        {
            Image img = card.transform.Find("Image").GetComponent<Image>();
            TImage.ResetSprite(img);
        }

        /// <summary>
        /// 设置指示点
        /// </summary>
        private void SetPoint()
        {
            switch (rank) {
                case 1:
                    now_go_cards = OneStar_Items;
                    nowCards = OneStarList;
                    break;
                case 2:
                    now_go_cards = TwoStar_Items;
                    nowCards = TwoStarList;
                    break;
                case 3:
                    now_go_cards = ThreeStar_Items;
                    nowCards = ThreeStarList;
                    break;
            }

            // Indicators are switched off first so that turning the first one on below is a real
            // change and fires SelectPoint.
            Grid_Point.GetComponent<ToggleGroup>().SetAllTogglesOff();
            int perPageCardCount = now_go_cards.Count; //每页卡片张数

            //根据卡片总张数等情况生成相应的指示点
            int ownCard = nowCards.Count;         //拥有的卡片张数
            // Ceiling division: 20 cards over 9 slots is 2 full pages plus 1 for the 2 left over,
            // so 3 pages.
            pageCount = ownCard / perPageCardCount + (ownCard % perPageCardCount > 0 ? 1 : 0);    //总页数(向上取整)
            // An empty rank still shows one page, and 100 cards over 9 slots (12 pages) are cut to
            // 8.
            if (pageCount <= 0)                      //至少显示1页
                pageCount = 1;
            else if (pageCount > maxPageCount)   //最多显示8页
                pageCount = maxPageCount;

            // Indicators past pageCount are hidden, not destroyed, so a later rank can show them
            // again; the row is then shifted left by half of (pageCount - 1) cells to centre it,
            // so 3 pages with 40-wide cells sit at x -40.
            for (int i = 0; i < points.Count; i++)
            {
                if (i + 1 <= pageCount) //需要生成的指示点
                {
                    points[i].gameObject.SetActive(true);
                }
                else
                {
                    points[i].gameObject.SetActive(false);
                }
            }
            //调整一下Grid_Point的位置
            Grid_Point.gameObject.transform.localPosition = new Vector3(-1 * (pageCount - 1) * Grid_Point.GetComponent<GridLayoutGroup>().cellSize.x / 2, Grid_Point.gameObject.transform.localPosition.y, Grid_Point.gameObject.transform.localPosition.z);

            // Switching indicator 0 on runs SelectPoint through its listener, which loads page
            // one; this is how the grid is filled after a rank change.
            nowPageIndex = 0;
            points[nowPageIndex].isOn = true;
        }

        /// <summary>
        /// 点击相册上的卡片显示的大图片
        /// 播放显示大图片的动画
        /// </summary>
        /// <param name="card"></param>
        private void ShowBigPicture(XCard card)
        {
            // Busy lasts only for this method: WinState returns to Show as soon as the 0.2 s scale
            // and fade tweens start, so input is accepted while they run.
            WinState = WindowsState.Busy;
            float t = 0.2f;
            TImage.LoadAndSetSprite(BigPicture.GetComponent<Image>(), card.Name.ToString(), card.Name.ToString(), 0);
            // From zero scale the picture grows to full size while its image alpha goes to 1.
            BigPicture.transform.localScale = Vector3.zero;
            BigPicture.SetActive(true);
            BigPicture.transform.DOScale(Vector3.one, t);
            BigPicture.GetComponent<Image>().DOColor(new Color(1f, 1f, 1f, 1f), t);
            WinState = WindowsState.Show;
        }

        /// <summary>
        /// 隐藏大卡片的显示动画
        /// </summary>
        /// <returns></returns>
        public IEnumerator HideBigPictureAni()
        {
            float t = 0.2f;
            // Busy holds through the whole wait, so the paging, rank and slot handlers ignore
            // input until the shrink and fade finish.
            WinState = WindowsState.Busy;
            BigPicture.transform.DOScale(Vector3.zero, t);
            BigPicture.GetComponent<Image>().DOColor(new Color(1f, 1f, 1f, 0f), t);
            yield return new WaitForSeconds(t);
            // The sprite is released and the object hidden only after the tweens have had their
            // 0.2 s.
            TImage.ResetSprite(BigPicture.GetComponent<Image>());
            BigPicture.SetActive(false);
            // Clearing the one- and two-star selections lets the same slot be tapped again, since
            // a slot opens a picture only when it changes to on.
            Grid_OneStar.GetComponent<ToggleGroup>().SetAllTogglesOff();
            Grid_TwoStar.GetComponent<ToggleGroup>().SetAllTogglesOff();
            WinState = WindowsState.Show;
        }

        /// <summary>
        /// 隐藏大图片
        /// </summary>
        public void HideBigPicture()
        {
            // Instant variant with no tween and no WinState change, used by ResetAlbum.
            TImage.ResetSprite(BigPicture.GetComponent<Image>());
            BigPicture.SetActive(false);
        }


        /// <summary>
        /// 初始化Poing，注册事件
        /// </summary>
        private void InitPoint()
        {
            // Indicators are collected in sibling order, so points[i] is page i; each listener
            // passes its own toggle so SelectPoint can read the page from it.
            points.Clear();
            foreach (Transform child in Grid_Point.transform)
            {
                child.GetComponent<Toggle>().onValueChanged.AddListener(b => SelectPoint(child.GetComponent<Toggle>()));
                points.Add(child.GetComponent<Toggle>());
            }
        }
        /// <summary>
        /// 初始化图片，添加事件
        /// </summary>
        private void InitOneStar()
        {
            foreach (Transform child in Grid_OneStar.transform)
            {
                child.GetComponent<Toggle>().onValueChanged.AddListener(b => SelectedOneStarPhoto(child.GetComponent<Toggle>()));
                OneStar_Items.Add(child.gameObject);
            }
            // Slots start unselected so that the first tap turns one on.
            Grid_OneStar.GetComponent<ToggleGroup>().SetAllTogglesOff();
        }
        private void InitTwoStar()
        {
            foreach (Transform child in Grid_TwoStar.transform)
            {
                child.GetComponent<Toggle>().onValueChanged.AddListener(b => SelectedTwoStarPhoto(child.GetComponent<Toggle>()));
                TwoStar_Items.Add(child.gameObject);
            }
            Grid_TwoStar.GetComponent<ToggleGroup>().SetAllTogglesOff();
        }
        private void InitThreeStar()
        {
            foreach (Transform child in Grid_ThreeStar.transform)
            {
                // Three-star slots go to a handler that loads a scene rather than enlarging the
                // picture.
                child.GetComponent<Toggle>().onValueChanged.AddListener(b => SelectedThreeStarPhoto(child.GetComponent<Toggle>()));
                ThreeStar_Items.Add(child.gameObject);
            }
            Grid_ThreeStar.GetComponent<ToggleGroup>().SetAllTogglesOff();
        }

        /// <summary>
        /// 重置相册页面：取消星级选择并隐藏大图片
        /// </summary>
        public void ResetAlbum()
        {
            // The rank handlers return when a toggle goes off, so this clears the rank choice
            // without redrawing any album.
            Toggle_Group.SetAllTogglesOff();
            HideBigPicture();
        }

        #region 回调函数
        private void onExitClick()
        {
            QMonoSingleton<AudioController>.I.PlayClickEffect();
            WindowsController.HideWin("wAlbum");
        }

        private void onShareClick()
        {
            QMonoSingleton<AudioController>.I.PlayClickEffect();
        }

        private void onDelClick()
        {
            QMonoSingleton<AudioController>.I.PlayClickEffect();
        }

        /// <summary>
        /// 分页按钮(向右)
        /// </summary>
        private void onRightClick()
        {
            if (WinState == WindowsState.Busy)
                return;
            // At the last page the button only plays the click sound; on a real move the sound
            // comes from SelectPoint, which the indicator toggle triggers.
            if (pageCount <= nowPageIndex + 1)
            {
                QMonoSingleton<AudioController>.I.PlayClickEffect();
                return;
            }
            nowPageIndex++;
            

            // Turning the indicator on is what redraws the grid when it changes: its listener runs
            // SelectPoint, which calls SetAlbum.
            points[nowPageIndex].isOn = true;
        }

        /// <summary>
        /// 分页按钮(向左)
        /// </summary>
        private void onLeftClick()
        {
            if (WinState == WindowsState.Busy)
                return;
            // Page zero is the left bound, with the same sound-only response.
            if (nowPageIndex <= 0)
            {
                QMonoSingleton<AudioController>.I.PlayClickEffect();
                return;
            }
            nowPageIndex--;
          
            points[nowPageIndex].isOn = true;
        }

        /// <summary>
        /// 选择指示点回调函数
        /// </summary>
        /// <param name="toggle"></param>
        private void SelectPoint(Toggle toggle)
        {
            if (WinState == WindowsState.Busy)
                return;
            // Calls with isOn false, such as those from SetAllTogglesOff, are ignored.
            if (!toggle.isOn)
                return;

            if (!isFirst)
                QMonoSingleton<AudioController>.I.PlayClickEffect();
            else
                isFirst = false;
            // The indicator's sibling index is the page, so indicator 2 shows cards starting at 2
            // times the slot count.
            nowPageIndex = toggle.gameObject.transform.GetSiblingIndex();
            SetAlbum();
        }

        private void ToggleOneStarChange(bool isOn)
        {
            if (WinState == WindowsState.Busy)
                return;
            if (!isOn)
                return;
            // Only the turn-on call acts: it records the rank, shows just this album and rebuilds
            // the indicators, which then shows page one.
            rank = 1;
            OneStarAlbum.SetActive(isOn);
            TwoStarAlbum.SetActive(!isOn);
            ThreeStarAlbum.SetActive(!isOn);
            SetPoint();
        }
        private void ToggleTwoStarChange(bool isOn)
        {
            if (WinState == WindowsState.Busy)
                return;
            if (!isOn)
                return;
            rank = 2;
            OneStarAlbum.SetActive(!isOn);
            TwoStarAlbum.SetActive(isOn);
            ThreeStarAlbum.SetActive(!isOn);
            SetPoint();
        }
        private void ToggleThreeStarChange(bool isOn)
        {
            if (WinState == WindowsState.Busy)
                return;
            if (!isOn)
                return;
            rank = 3;
            OneStarAlbum.SetActive(!isOn);
            TwoStarAlbum.SetActive(!isOn);
            ThreeStarAlbum.SetActive(isOn);
            SetPoint();
        }

        /// <summary>
        /// 放大图片
        /// </summary>
        /// <param name="toggle"></param>
        private void SelectedOneStarPhoto(Toggle toggle)
        {
            if (WinState == WindowsState.Busy)
                return;
            // The sibling index maps the slot to the card at nowCardIndex + index; a blank slot
            // past the last card does nothing.
            int index = toggle.gameObject.transform.GetSiblingIndex();
            if (!toggle.isOn)
                return;
            if (nowCardIndex + index > nowCards.Count - 1)
                return;

            XCard card =  nowCards[nowCardIndex + index];
            ShowBigPicture(card);
        }
        private void SelectedTwoStarPhoto(Toggle toggle)
        {
            if (WinState == WindowsState.Busy)
                return;
            int index = toggle.gameObject.transform.GetSiblingIndex();
            if (!toggle.isOn)
                return;
            if (nowCardIndex + index > nowCards.Count - 1)
                return;

            XCard card =  nowCards[nowCardIndex + index];
            ShowBigPicture(card);
        }
        private void SelectedThreeStarPhoto(Toggle toggle)
        {
            if (WinState == WindowsState.Busy)
                return;
            int index = toggle.gameObject.transform.GetSiblingIndex();
            if (!toggle.isOn)
                return;
            if (nowCardIndex + index > nowCards.Count - 1)
                return;

            XCard card =  nowCards[nowCardIndex + index];
            // Three-star cards open their scene instead of the enlarged picture.
            ScenesManager.LoadingScene(card.Scenename);
        }

        private void onShowImageClick()
        {
            if (WinState == WindowsState.Busy)
                return;
            // StartCoroutine is a MonoBehaviour method, so the hide animation runs on the
            // GameController singleton.
            QMonoSingleton<GameController>.I.StartCoroutine(HideBigPictureAni());
        } 
        #endregion
    }
}
