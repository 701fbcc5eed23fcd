/*
 * Background window whose button plays the logo's action animation. When that clip ends, the
 * Courtyard scene loads with wAlbum entered as a default window. Init finds the button and the
 * Animator, then wires the click listener and an end-of-clip event, so the scene change waits for
 * the animation rather than the click.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace FENDEZA
{
    /// <summary>
    /// wBack界面（背景
    /// </summary>
    public class wBackView : View
    {
        /// <summary>
        /// 背景按钮
        /// </summary>
        private Button Btn_Back;

        /// <summary>
        /// 背景Logo动画
        /// </summary>
        private Animator Ani_BackLogo;

        public override void Init(GameObject view)
        {
            base.Init(view);

            Btn_Back = view.transform.Find("Btn_Back").GetComponent<Button>();
            Ani_BackLogo = view.transform.Find("Ani_BackLogo").GetComponent<Animator>();

            InitBack();
        }

        private void InitBack()
        {
            SetWidgetEvent();
            SetAniEvent();
        }

        private void SetWidgetEvent()
        {
            Btn_Back.onClick.AddListener(onBackClick);
        }

        private void SetAniEvent()
        {
            AnimationClip[] acs = Ani_BackLogo.runtimeAnimatorController.animationClips;
            AnimationClip ac = null;
            foreach(AnimationClip item in acs)
            {
                // The clip name comes from the Animator object's name: "Ani_BackLogo" splits to
                // "BackLogo", so the clip sought is "BackLogo_Action".
                if (item.name == Ani_BackLogo.name.Split('_')[1] + "_Action")
                    ac = item;
            }
            TAnim.SetAnimEndEvent(ac, Ani_BackLogo.gameObject, onAniEnd, ac.length, "AnimEnd");
        }

        private void onBackClick()
        {
            TAnim.SwitchActionAnim(Ani_BackLogo, false, Ani_BackLogo.name.Split('_')[1] + "_Action");
        }

        private void onAniEnd()
        {
            // wAlbum stays in CourtyardInfo.DefaultWin only while the Courtyard loads; the
            // completion callback removes it, so later loads of that scene don't carry it.
            WindowsInfo.AddDefaultWinBeforeMask(CourtyardInfo.DefaultWin, "wAlbum");
            ScenesManager.LoadingScene("Courtyard", (e) =>
            {
                CourtyardInfo.DefaultWin.Remove("wAlbum");
            });
        }
    }
}
