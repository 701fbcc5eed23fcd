/*
 * Back button that plays the logo's action animation and, when the animation ends, loads the
 * Courtyard scene with the album window queued to open there.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace FENDEZA
{

public class wBackView : View
{
    private Button Btn_Back;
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
        AnimationClip[] clips = Ani_BackLogo.runtimeAnimatorController.animationClips;
        AnimationClip action = null;
        for (int i = 0; i < clips.Length; i++)
        {
            // The clip name comes from the animator object's name: for "Ani_BackLogo" the second
            // underscore-separated part gives "BackLogo_Action".
            if (clips[i].name == (Ani_BackLogo.name.Split('_')[1] + "_Action")) action = clips[i];
        }
        // That clip must exist, because action.length is read from it.
        TAnim.SetAnimEndEvent(action, Ani_BackLogo.gameObject, onAniEnd, action.length, "AnimEnd");
    }

    private void onBackClick()
    {
        TAnim.SwitchActionAnim(Ani_BackLogo, false, Ani_BackLogo.name.Split('_')[1] + "_Action");
    }

    private void onAniEnd()
    {
        WindowsInfo.AddDefaultWinBeforeMask(CourtyardInfo.DefaultWin, "wAlbum");
        ScenesManager.LoadingScene("Courtyard", (op) => {
            // The album entry is removed once the load finishes, so it applies only to this visit.
            CourtyardInfo.DefaultWin.Remove("wAlbum");
        });
    }

}
}
