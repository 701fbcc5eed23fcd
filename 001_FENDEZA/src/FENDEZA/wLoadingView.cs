/*
 * View for the loading window; Init only runs the base setup.
 */
using UnityEngine.UI;
using UnityEngine;

namespace FENDEZA
{
    public class wLoadingView : View
    {
        private GameObject Go_Text;
        public override void Init(GameObject view)
        {
            base.Init(view);

        }
    }
}
