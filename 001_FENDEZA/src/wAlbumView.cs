/*
 * Album window that splits the player's cards into one-, two- and three-star lists and shows them
 * one page at a time in fixed grids of slots. Picking a star tab sets the static rank, shows that
 * album and rebuilds the page dots; turning on a dot redraws the slots for that page. A picked
 * slot enlarges its card with a scale-and-fade tween, except in the three-star grid, where it
 * loads the card's scene. The shared WinState makes every handler ignore input while it is Busy,
 * and it stays Busy while the enlarged picture shrinks away.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
namespace FENDEZA
{

public class wAlbumView : View
{
    private Button Btn_Exit;
    private Button Btn_Share;
    private Button Btn_Del;

    private Button Button_Left;
    private Button Button_Right;
    /// <summary>
    /// Static, so the chosen tab outlives the window being reopened; wAlbum.OnShow turns that tab
    /// back on.
    /// </summary>
    public static int rank = 1;

    public Toggle Toggle_OneStar;
    public Toggle Toggle_TwoStar;
    public Toggle Toggle_ThreeStar;
    private ToggleGroup Toggle_Group;

    private GameObject OneStarAlbum;
    private GameObject TwoStarAlbum;
    private GameObject ThreeStarAlbum;

    private GameObject Grid_OneStar;
    private GameObject Grid_TwoStar;
    private GameObject Grid_ThreeStar;
    private GameObject Grid_Point;

    private GameObject BigPicture;

    private List<GameObject> OneStar_Items = new List<GameObject>();
    private List<GameObject> TwoStar_Items = new List<GameObject>();
    private List<GameObject> ThreeStar_Items = new List<GameObject>();

    private List<XCard> OneStarList = new List<XCard>();
    private List<XCard> TwoStarList = new List<XCard>();
    private List<XCard> ThreeStarList = new List<XCard>();

    /// <summary>
    /// Number of page dots in use for the current rank, from 1 to maxPageCount.
    /// </summary>
    private int pageCount;
    /// <summary>
    /// Index in nowCards of the card shown in the first slot of the current page.
    /// </summary>
    private int nowCardIndex = 0;
    private int nowPageIndex = 0;
    /// <summary>
    /// Upper bound for pageCount, so the dot row never shows more than eight dots.
    /// </summary>
    private int maxPageCount = 8;

    /// <summary>
    /// True right after the window is shown, so the first page selection, which the code triggers
    /// itself, plays no click sound.
    /// </summary>
    public bool isFirst = true;

    public override void Init(GameObject view)
    {
        base.Init(view);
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
    /// Page dots under Grid_Point, kept in child order, so points[i] selects page i.
    /// </summary>
    private List<Toggle> points = new List<Toggle>();
    /// <summary>
    /// Slot objects and card data for the current rank; SetPoint and SetAlbumGrid point these at
    /// the matching per-rank lists.
    /// </summary>
    private List<GameObject> now_go_cards = new List<GameObject>();
    private List<XCard> nowCards = new List<XCard>();

    /*********************************      初始化相册    *******************/

    private void InitAlbum()
    {
        SetBtnEvent();
        // Each grid's slots are collected in child order, so a slot's sibling index is its
        // position within a page.
        InitOneStar(); InitTwoStar(); InitThreeStar();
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

    public void GetCardData()
    {
        OneStarList.Clear();
        TwoStarList.Clear();
        ThreeStarList.Clear();
        // Card ids from the player's profile are looked up in the game's card table. Each list
        // keeps the profile's order, and ranks other than 1 to 3 are dropped.
        var list = GameProfile.Profile.cards;
        foreach (var card_id in list)
        {
            XCard card = GameData.Data.Card[card_id];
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

    private void SetAlbum()
    {
        switch (rank)
        {
            case 1:
                // Clears the previously highlighted slot; the slot listeners see isOn false and do
                // nothing.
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

    private void SetAlbumGrid()
    {
        // The start index uses the slot count of the list set by the last SetPoint call; for
        // example, with 6 slots, page index 2 starts at card 12.
        nowCardIndex = nowPageIndex * now_go_cards.Count;
        switch (rank)
        {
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
        // All slots are cleared first, so on a short page the slots past the last card stay empty.
        for (int i = 0; i < now_go_cards.Count; i++)
        {
            ResetCard(now_go_cards[i]);
        }
        for (int i = 0; i < now_go_cards.Count; i++)
        {
            //当前是第几张卡
            if (nowCardIndex + i > nowCards.Count - 1) return;
            XCard nowCard = nowCards[nowCardIndex + i];
            SetCard(nowCard, now_go_cards[i]);
        }
    }

    //设置格子里的卡片
    private void SetCard(XCard card, GameObject go_card)
    {
        Image Pic_Card = go_card.transform.Find("Image").GetComponent<Image>();
        TImage.SetSprite(Pic_Card, card.ThumbnailID.ToString(), "Thumbnail", 1.0f);
    }

    //重置格子里的卡片
    private void ResetCard(GameObject card)
    {
        Image Pic_Card = card.transform.Find("Image").GetComponent<Image>();
        TImage.ResetSprite(Pic_Card);
    }

    private void SetPoint()
    {
        switch (rank)
        {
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
        // All dots are switched off first, so turning the first dot on below always raises its
        // change event.
        Grid_Point.GetComponent<ToggleGroup>().SetAllTogglesOff();

        int onePageCount = now_go_cards.Count;
        int nowCardCount = nowCards.Count;
        // Ceiling division: 13 cards in 6 slots give 2 + 1 = 3 pages, and 12 cards give exactly 2.
        // The grid must have at least one slot, because its count is the divisor.
        pageCount = nowCardCount / onePageCount + (nowCardCount % onePageCount > 0 ? 1 : 0);
        // No cards still gives one empty page, and more than maxPageCount pages are cut down to
        // that limit.
        if(pageCount<=0) pageCount = 1;
        else if (pageCount > maxPageCount) pageCount = maxPageCount;

        for (int i=0;i<points.Count;i++)
        {
            if (i + 1 > pageCount)
            {
                points[i].gameObject.SetActive(false);
            }
            else
            {
                points[i].gameObject.SetActive(true);
            }
        }
        // Shifts the dot row left by half its extra width to centre it; 3 pages with 40-unit cells
        // move it to x = -40.
        Grid_Point.gameObject.transform.localPosition = new Vector3(-1* (pageCount-1) * Grid_Point.GetComponent<GridLayoutGroup>().cellSize.x/2, Grid_Point.gameObject.transform.localPosition.y, Grid_Point.gameObject.transform.localPosition.z);
        nowPageIndex = 0;
        // This raises the dot's change event, which runs SelectPoint and draws page 0.
        points[nowPageIndex].isOn = true;
    }


    private void ShowBigPicture(XCard card)
    {
        WinState = WindowsState.Busy;
        float time = 0.2f;
        TImage.LoadAndSetSprite(BigPicture.GetComponent<Image>(), card.Name.ToString(), card.Name.ToString(), 0.0f);
        // The picture starts at zero scale and grows to full size while its colour fades to opaque
        // white over 0.2 seconds.
        BigPicture.transform.localScale = Vector3.zero;
        BigPicture.SetActive(true);
        BigPicture.transform.DOScale(Vector3.one, time);
        BigPicture.GetComponent<Image>().DOColor(new Color(1, 1, 1, 1), time);
        WinState = WindowsState.Show;
    }

    /// <summary>
    /// Runs as a coroutine on GameController because View is not a MonoBehaviour. WinState stays
    /// Busy for the 0.2-second shrink, so every handler ignores input until the sprite is released
    /// and the picture is hidden.
    /// </summary>
    public IEnumerator HideBigPictureAni()
    {
        WinState = WindowsState.Busy;
        float time = 0.2f;
        BigPicture.transform.DOScale(Vector3.zero, time);
        BigPicture.GetComponent<Image>().DOColor(new Color(1, 1, 1, 0), time);
        yield return new WaitForSeconds(time);
        TImage.ResetSprite(BigPicture.GetComponent<Image>());
        BigPicture.SetActive(false);
        Grid_OneStar.GetComponent<ToggleGroup>().SetAllTogglesOff();
        Grid_TwoStar.GetComponent<ToggleGroup>().SetAllTogglesOff();
        WinState = WindowsState.Show;
    }

    /// <summary>
    /// Instant form of HideBigPictureAni, with no tween and no Busy state; ResetAlbum uses it.
    /// </summary>
    public void HideBigPicture()
    {
        TImage.ResetSprite(BigPicture.GetComponent<Image>());
        BigPicture.SetActive(false);
    }

    private void InitPoint()
    {
        points.Clear();
        foreach (Transform child in Grid_Point.transform)
        {
            // Fires for both on and off; SelectPoint ignores the off case.
            child.GetComponent<Toggle>().onValueChanged.AddListener((bool isOn) => {
                SelectPoint(child.GetComponent<Toggle>());
            });
            points.Add(child.GetComponent<Toggle>());
        }
    }

    #region 按钮初始化
    private void InitOneStar()
    {
        foreach (Transform child in Grid_OneStar.transform)
        {
            // Each slot's listener passes its own toggle, and the toggle's sibling index tells the
            // handler which card of the page it holds.
            child.GetComponent<Toggle>().onValueChanged.AddListener((bool isOn) => {
                SelectedOneStarPhoto(child.GetComponent<Toggle>());
            });
            OneStar_Items.Add(child.gameObject);
        }
        Grid_OneStar.GetComponent<ToggleGroup>().SetAllTogglesOff();
    }

    private void InitTwoStar()
    {
        foreach (Transform child in Grid_TwoStar.transform)
        {
            child.GetComponent<Toggle>().onValueChanged.AddListener((bool isOn) => {
                SelectedTwoStarPhoto(child.GetComponent<Toggle>());
            });
            TwoStar_Items.Add(child.gameObject);
        }
        Grid_TwoStar.GetComponent<ToggleGroup>().SetAllTogglesOff();
    }

    private void InitThreeStar()
    {
        foreach (Transform child in Grid_ThreeStar.transform)
        {
            child.GetComponent<Toggle>().onValueChanged.AddListener((bool isOn) => {
                SelectedThreeStarPhoto(child.GetComponent<Toggle>());
            });
            ThreeStar_Items.Add(child.gameObject);
        }
        Grid_ThreeStar.GetComponent<ToggleGroup>().SetAllTogglesOff();
    }

    public void ResetAlbum()
    {
        // Turning all tabs off and dropping any enlarged picture leaves the window blank until a
        // tab is chosen.
        Toggle_Group.SetAllTogglesOff();
        HideBigPicture();
    }


    //退出按钮
    private void onExitClick()
    {
        QMonoSingleton<AudioController>.I.PlayClickEffect(null);
        WindowsController.HideWin("wAlbum");
    }

    //分享按钮
    private void onShareClick()
    {
        QMonoSingleton<AudioController>.I.PlayClickEffect(null);
    }

    //删除按钮
    private void onDelClick()
    {
        QMonoSingleton<AudioController>.I.PlayClickEffect(null);
    }

    //向右箭头
    private void onRightClick()
    {
        if (WinState == WindowsState.Busy) return;
        // On the last page the arrow only plays the click sound; for example, with 3 pages and
        // index 2 it stops here.
        if (pageCount <= nowPageIndex + 1)
        {
            QMonoSingleton<AudioController>.I.PlayClickEffect(null);
            return;
        }
        nowPageIndex++;
        // Turning the dot on runs SelectPoint, which redraws the page.
        points[nowPageIndex].isOn = true;
    }

    //向左箭头
    private void onLeftClick()
    {
        if (WinState == WindowsState.Busy) return;
        // On the first page the arrow only plays the click sound.
        if (nowPageIndex <= 0)
        {
            QMonoSingleton<AudioController>.I.PlayClickEffect(null);
            return;
        }
        nowPageIndex--;
        points[nowPageIndex].isOn = true;
    }

    //选择第几页
    private void SelectPoint(Toggle toggle)
    {
        if (WinState == WindowsState.Busy) return;
        if (toggle.isOn == false) return;
        if (!isFirst)
            QMonoSingleton<AudioController>.I.PlayClickEffect(null);
        else isFirst = false;
        // The dot's position among Grid_Point's children is the page index.
        nowPageIndex = toggle.gameObject.transform.GetSiblingIndex();
        SetAlbum();
    }
    #endregion
    #region toggle改变委托
    private void ToggleOneStarChange(bool isOn)
    {
        if (WinState == WindowsState.Busy) return;
        if (!isOn) return;
        rank = 1;
        // Only the chosen rank's album stays active; isOn is true here, so the other two albums
        // get false.
        OneStarAlbum.SetActive(isOn);
        TwoStarAlbum.SetActive(!isOn);
        ThreeStarAlbum.SetActive(!isOn);
        // Rebuilding the dots resets the view to page 0 of the new rank.
        SetPoint();
    }

    private void ToggleTwoStarChange(bool isOn)
    {
        if (WinState == WindowsState.Busy) return;
        if (!isOn) return;
        rank = 2;
        OneStarAlbum.SetActive(!isOn);
        TwoStarAlbum.SetActive(isOn);
        ThreeStarAlbum.SetActive(!isOn);
        SetPoint();
    }

    private void ToggleThreeStarChange(bool isOn)
    {
        if (WinState == WindowsState.Busy) return;
        if (!isOn) return;
        rank = 3;
        OneStarAlbum.SetActive(!isOn);
        TwoStarAlbum.SetActive(!isOn);
        ThreeStarAlbum.SetActive(isOn);
        SetPoint();
    }
    #endregion


    #region toggle委托
    private void SelectedOneStarPhoto(Toggle toggle)
    {
        if (WinState == WindowsState.Busy) return;
        if (!toggle.isOn) return;
        int cardIndex = toggle.gameObject.transform.GetSiblingIndex();
        // Slots past the last card on a short page hold no card, so picking them does nothing.
        // With 13 cards and 6 slots, slot 2 on page index 2 would need card index 14, which is
        // past 12, so it is ignored.
        if (nowCardIndex + cardIndex > nowCards.Count - 1) return;
        XCard card = nowCards[nowCardIndex + cardIndex];
        ShowBigPicture(card);
    }

    private void SelectedTwoStarPhoto(Toggle toggle)
    {
        if (WinState == WindowsState.Busy) return;
        int cardIndex = toggle.gameObject.transform.GetSiblingIndex();
        if (!toggle.isOn) return;
        if (nowCardIndex + cardIndex > nowCards.Count - 1) return;
        XCard card = nowCards[nowCardIndex + cardIndex];
        ShowBigPicture(card);
    }

    private void SelectedThreeStarPhoto(Toggle toggle)
    {
        if (WinState == WindowsState.Busy) return;
        int cardIndex = toggle.gameObject.transform.GetSiblingIndex();
        if (!toggle.isOn) return;
        if (nowCardIndex + cardIndex > nowCards.Count - 1) return;
        XCard card = nowCards[nowCardIndex + cardIndex];
        // Three-star cards open their own scene instead of the enlarged picture.
        ScenesManager.LoadingScene(card.Scenename, null);
    }

    private void onShowImageClick()
    {
        if (WinState == WindowsState.Busy) return;
        // The Busy check blocks a second close while the shrink is still running.
        QMonoSingleton<GameController>.I.StartCoroutine(HideBigPictureAni());
    }

    #endregion

}
}
