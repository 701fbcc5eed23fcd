/*
 * Presenter for the menu window. It refreshes the currency on refresh and puts the view into its
 * first-open state when wCourtyardView.firstOpen is set. It also slides the three-button group
 * back in when a click hits the background. Init keeps the view in a static field so the static
 * PlayFirstAnim can reach it.
 */
using UnityEngine;

namespace FENDEZA
{
    public class wMenu : Presenter<wMenuView>
    {
        /// <summary>
        /// Set only in Init, so PlayFirstAnim needs the menu to be initialized first.
        /// </summary>
        private static wMenuView view = null;
        public override void Init()
        {
            view = _view;
        }

        public override void OnClose() { }

        public override void OnDestory() { }

        public override void OnExit() { }

        public override void OnHide() { }

        public override void OnRefresh()
        {
            _view.SetCurrency();
        }

        public override void OnShow()
        {
            if (wCourtyardView.firstOpen)
            {
                _view.SetFirstOpen();
            }
        }

        public override void OnUpdate()
        {
            // No background clicks are handled while the view is Busy, such as during the
            // first-open animation or a scene change.
            if (_view.WinState == WindowsState.Busy)
                return;
            if (Input.GetMouseButtonDown(0))
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                // A 3D physics raycast from the main camera. Only a collider tagged Background
                // closes the group, so hits on other colliders leave it out.
                if (Physics.Raycast(ray, out hit))
                {
                    if (hit.collider.gameObject.transform.tag == "Background")
                        _view.HideThree();
                }
            }
        }

        public static void PlayFirstAnim()
        {
            view.PlayFirstAnim();
        }
    }
}
