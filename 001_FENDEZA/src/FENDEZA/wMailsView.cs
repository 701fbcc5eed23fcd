/*
 * View for the mails window; Init only runs the base setup.
 */
using UnityEngine.UI;
using UnityEngine;

namespace FENDEZA
{
    public class wMailsView : View
    {
        public override void Init(GameObject view)
        {
            base.Init(view);
        }
    }
}
