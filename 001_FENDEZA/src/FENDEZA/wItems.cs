/*
 * Presents the items window: showing it switches Toggle_Treasure on, and exiting calls the view's
 * ResetItems; the other hooks are empty.
 */
using UnityEngine;
using DG.Tweening;
namespace FENDEZA
{
    public class wItems : Presenter<wItemsView>
    {
        public override void Init()
        {
        }

        public override void OnExit()
        {
            _view.ResetItems();
        }

        public override void OnHide()
        {

        }

        public override void OnRefresh()
        {
        }

        public override void OnShow()
        {
            // Setting isOn fires the toggle's onValueChanged only when the value actually changes
            // from off to on.
            _view.Toggle_Treasure.isOn = true;
        }

        public override void OnClose()
        {
        }

        public override void OnDestory()
        {
        }

        public override void OnUpdate()
        {

        }
    }
}
