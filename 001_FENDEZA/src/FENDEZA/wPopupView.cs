/*
 * View for the popup window; Init only runs the base setup.
 */
using UnityEngine.UI;
using UnityEngine;

namespace FENDEZA
{
    public class wPopupView : View
    {
        public override void Init(GameObject view)
        {
            base.Init(view);
        }
    }
}
