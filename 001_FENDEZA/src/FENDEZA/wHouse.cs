/*
 * Turns left clicks into taps on the house view. On each update, unless the view is Busy, a click
 * raycasts from the main camera. A hit goes to DoubleTouch when the same object was hit within 0.3
 * seconds, otherwise to Touch.
 */
using UnityEngine;
using DG.Tweening;

namespace FENDEZA
{
    public class wHouse : Presenter<wHouseView>
    {

        public override void Init()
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
        }

        public override void OnShow()
        {

        }

        public override void OnClose()
        {
        }

        public override void OnDestory()
        {
        }

        /// <summary>
        /// Starting at −1 puts the first click at least 1 second after the "last" one, so it can
        /// never count as a double tap.
        /// </summary>
        private double lastTime = -1.0;
        private GameObject lastObj = null;

        public override void OnUpdate()
        {
            if (_view.WinState == WindowsState.Busy)
                return;

            if (Input.GetMouseButtonDown(0))
            {

                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit))
                {
                    // Real time since startup is used, so the 0.3-second window ignores
                    // Time.timeScale.
                    if (Time.realtimeSinceStartup - lastTime <= 0.3 && lastObj == hit.collider.gameObject)
                    {
                        _view.DoubleTouch(hit.collider.gameObject);
                    } else
                    {
                        _view.Touch(hit.collider.gameObject);
                    }
                    // Recorded on every hit, double taps included, so a third quick click on the
                    // same object triggers another DoubleTouch.
                    lastTime = Time.realtimeSinceStartup;
                    lastObj = hit.collider.gameObject;
                }
            }
        }
    }

}
