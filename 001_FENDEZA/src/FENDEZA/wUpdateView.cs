/*
 * View for the update window. It only runs the base View setup on the window's root object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FENDEZA
{
    public class wUpdateView : View
    {
        public override void Init(GameObject view)
        {
            base.Init(view);
        }
    }
}
