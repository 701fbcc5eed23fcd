/*
 * Hooks a callback to the end of an animation and restarts Animator states. An end hook wipes the
 * clip's existing events, adds an AnimEvent component that holds the callback, and adds one event
 * at the given time. Unity dispatches that event by method name to scripts on the object.
 */
using UnityEngine;

namespace FENDEZA
{
    public class TAnim
    {
        public static void SetAnimEndEvent(Animation ani, System.Action action, float time, string functionName = "AnimEnd")
        {
            // Replacing the event array removes every earlier event on the clip, so only the
            // newest hook remains.
            ani.clip.events = new AnimationEvent[0];
            AnimEvent animEvent = ani.gameObject.AddComponent<AnimEvent>();
            animEvent.animEnd = action;
            AnimationEvent ani_evt = new AnimationEvent();
            ani_evt.time = time;
            ani_evt.functionName = functionName;
            ani.clip.AddEvent(ani_evt);
        }

        public static void SetAnimEndEvent(AnimationClip clip, GameObject go, System.Action action, float time, string functionName = "AnimEnd")
        {
            clip.events = new AnimationEvent[0];
            AnimEvent animEvent = go.AddComponent<AnimEvent>();
            animEvent.animEnd = action;
            AnimationEvent ani_evt = new AnimationEvent();
            ani_evt.time = time;
            ani_evt.functionName = functionName;
            clip.AddEvent(ani_evt);
        }


        public static bool SwitchActionAnim(Animator animator, bool canRepeat, string stateName)
        {
            AnimatorStateInfo animatorInfo = animator.GetCurrentAnimatorStateInfo(0);
            // Checks layer 0 only. With canRepeat false, a state that is already playing is not
            // restarted and the method returns false.
            if (!canRepeat && animatorInfo.IsName(stateName))
                return false;
            // Normalized time 0 restarts the state from its beginning.
            animator.Play(stateName, 0, 0);
            return true;
        }

        public static bool SwitchActionAnim(Animator animator, bool canRepeat, string stateName, string animationName, System.Action action, string functionName = "AnimEnd")
        {
            RuntimeAnimatorController rac = animator.runtimeAnimatorController;
            AnimatorStateInfo animatorInfo = animator.GetCurrentAnimatorStateInfo(0);
            foreach (AnimationClip clip in rac.animationClips)
            {
                if (clip.name == animationName)
                {
                    // clip.length places the event at the clip's end. The hook is set before the
                    // repeat check, so it is attached even when the method then returns false.
                    SetAnimEndEvent(clip, animator.gameObject, action, clip.length, functionName);
                    break;
                }
            }
            if (!canRepeat && animatorInfo.IsName(stateName))
                return false;
            animator.Play(stateName, 0, 0);
            return true;
        }

    }
}
