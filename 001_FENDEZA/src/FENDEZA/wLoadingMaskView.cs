/*
 * View for the loading mask: it holds the root's Animation and, through TAnim, ties the end of the
 * clip to closing the wLoadingMask window.
 */
using UnityEngine.UI;
using UnityEngine;

namespace FENDEZA
{
    public class wLoadingMaskView : View
    {
        public CanvasGroup canvas;

        private Animation ani;

        public override void Init(GameObject view)
        {
            base.Init(view);
            ani = _view.GetComponent<Animation>();
        }

        public void StartAnim()
        {
            ani.Play();
        }

        public void SetAnim()
        {
            // Binds AnimEnd at the clip's length under the name AnimEnd; this must run before
            // StartAnim.
            TAnim.SetAnimEndEvent(ani, AnimEnd, ani.clip.length, "AnimEnd");
        }

        private void AnimEnd()
        {
            WindowsController.CloseWin("wLoadingMask");
        }
    }
}
