/*
 * Presenter for the courtyard window. On refresh it runs the view's first-open setup while
 * wCourtyardView.firstOpen is set. Each frame, unless the view is Busy, it turns a left click into
 * a physics raycast from the main camera and hands the nearest collider's object to the view's
 * Touch.
 */
using UnityEngine;

namespace FENDEZA
{
    public class wCourtyard : Presenter<wCourtyardView>
    {
        public wCourtyard()
        {
        }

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
            if (wCourtyardView.firstOpen)
            {
                _view.SetFirstOpen();
            }
        }

        public override void OnShow()
        {
        }

        public override void OnUpdate()
        {
            if (_view.WinState == WindowsState.Busy)
            {
                return;
            }

            if (Input.GetMouseButtonDown(0))
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out var hit))
                {
                    _view.Touch(hit.collider.gameObject);
                }
            }
        }
    }
}
