/*
 * Presenter for the crop window. OnShow prepares the intro while the courtyard's firstOpen flag is
 * set, and OnRefresh redraws plots 1 to N through Plant.SetCrop, where N is the number of
 * CropNotice children. The static PlayFirstAnim lets the courtyard start this window's intro.
 */
using UnityEngine;

namespace FENDEZA
{
    public class wCrop : Presenter<wCropView>
    {
        public wCrop() { }

        public override void Init() { }
        public override void OnClose() { }
        public override void OnDestory() { }
        public override void OnExit() { }
        public override void OnHide() { }
        public override void OnRefresh() {
            int plots = _view._view.transform.Find("CropNotice").childCount;
            for (int i = 1; i <= plots; i++)
                Plant.SetCrop(i);
        }
        public override void OnShow()
        {
            if (wCourtyardView.firstOpen)
            {
                _view.SetFirstOpen();
            }
        }
        public override void OnUpdate() { }

        public static void PlayFirstAnim()
        {
            _view.PlayFirstAnim();
        }
    }
}
