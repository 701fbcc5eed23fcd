/*
 * Presenter for the popup window. Every lifecycle hook is empty, so it does no work of its own
 * when shown, refreshed or closed.
 */
using UnityEngine.UI;
using UnityEngine;

namespace FENDEZA
{
    public class wPopup : Presenter<wPopupView>
    {
        public override void Init() { }

        public override void OnClose() { }

        public override void OnDestory() { }

        public override void OnExit() { }

        public override void OnHide() { }

        public override void OnRefresh() { }

        public override void OnShow() { }

        public override void OnUpdate() { }
    }
}
