/*
 * Presenter for a mask window that plays its view's animation each time it is shown and closes
 * itself when the animation ends.
 */
using UnityEngine;

namespace FENDEZA
{
    public class wLoadingMask : Presenter<wLoadingMaskView>
    {

        public override void Init() { }

        public override void OnClose() { }

        public override void OnDestory() { }

        public override void OnExit() { }

        public override void OnHide() { }

        public override void OnRefresh() { }

        public override void OnShow()
        {
            // Brings the view to the top and registers the end event before playing, so the close
            // is in place before the clip starts.
            _view.Top();
            _view.SetAnim();
            _view.StartAnim();
        }

        public override void OnUpdate() { }



    }
}
