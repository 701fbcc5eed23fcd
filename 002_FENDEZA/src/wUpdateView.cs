/*
 * Update screen view that only stores its root object.
 */
using UnityEngine;

namespace FENDEZA
{
    public class wUpdateView : View
    {
        public wUpdateView()
        {
            
        }

        public override void Init(GameObject view)
        {
            base.Init(view);
        }
    }
}
