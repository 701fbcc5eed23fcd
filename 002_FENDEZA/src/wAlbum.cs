/*
 * Presenter for the album window. On refresh, the view reloads card data and then resets the
 * album. On show, it sets isFirst and turns on the star toggle matching the static
 * wAlbumView.rank. Ranks other than 1 to 3 leave every toggle unchanged.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using FENDEZA;
using DG.Tweening;
using UnityEngine.EventSystems;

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
