/*
 * Presenter for the card album. On refresh it reloads the card lists and clears the tabs; on show
 * it turns on the tab for the stored star rank, and that tab's change handler then builds the
 * pages.
 */
using UnityEngine;
namespace FENDEZA
{

public class wAlbum : Presenter<wAlbumView>
{
    public override void Init()
    {

    }

    public override void OnClose()
    {

    }

    public override void OnDestory()
    {

    }

    public override void OnExit()
    {

    }

    public override void OnHide()
    {

    }

    public override void OnRefresh()
    {
        _view.GetCardData();
        _view.ResetAlbum();
    }

    public override void OnShow()
    {
        _view.isFirst = true;
        // The tab's change handler runs only when this assignment actually flips the tab from off
        // to on.
        switch (wAlbumView.rank)
        {
            case 1:
                _view.Toggle_OneStar.isOn = true;
                break;
            case 2:
                _view.Toggle_TwoStar.isOn = true;
                break;
            case 3:
                _view.Toggle_ThreeStar.isOn = true;
                break;
        }
     }

    public override void OnUpdate()
    {

    }
}
}
