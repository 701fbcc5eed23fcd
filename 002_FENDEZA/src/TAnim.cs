/*
 * Helpers for Unity animation. SwitchActionAnim plays an Animator state from time 0 on layer 0, or
 * returns false without playing when repeats are off and that state is already current.
 * SetAnimEndEvent wires a single callback to a clip: it clears the clip's events, adds an
 * AnimEvent component holding the Action, and adds an AnimationEvent that calls the named function
 * at the given time.
 */
using UnityEngine;
using System;

namespace FENDEZA
{
	public class TAnim
	{

		//给动画添加事件
		public static void SetAnimEndEvent(Animation ani, Action action,float time, string functionName = "AnimEnd")
		{
			// Clearing first leaves only the new event on the clip. Each call still adds another
			// AnimEvent component to the object.
			ani.clip.events = new AnimationEvent[0];
			AnimEvent evt = ani.gameObject.AddComponent<AnimEvent>();
			evt.animEnd = action;
			AnimationEvent eve = new AnimationEvent();
			eve.time = time;
			eve.functionName = functionName;
			ani.clip.AddEvent(eve);
		}
		//给动画添加事件
		public static void SetAnimEndEvent(AnimationClip clip,GameObject go, Action action,float time, string functionName = "AnimEnd")
		{
			clip.events = new AnimationEvent[0];
			AnimEvent evt = go.AddComponent<AnimEvent>();
			evt.animEnd = action;
			AnimationEvent eve = new AnimationEvent();
			eve.time = time;
			eve.functionName = functionName;
			clip.AddEvent(eve);
		}

		/// <summary>
		/// 播放动画
		/// 1 : 动画名字不能和状态名相同
		/// </summary>
		/// <param name="animator">Animator.</param>
		/// <param name="canRepeat">If set to <c>true</c> can repeat.</param>
		/// <param name="stateName">State name.</param>
		public static bool SwitchActionAnim(Animator animator, bool canRepeat, string stateName)
		{
			AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);


			//是否可以重复播放
			if (!canRepeat)
				if (info.IsName(stateName))
					return false;
			animator.Play(stateName, 0, 0);
			return true;
		}

		/// <summary>
		/// 播放动画,需要结束回调
		/// 1 : 动画名字不能和状态名相同
		/// </summary>
		/// <param name="animator">Animator.</param>
		/// <param name="canRepeat">If set to <c>true</c> can repeat.</param>
		/// <param name="stateName">State name.</param>
		public static bool SwitchActionAnim(Animator animator, bool canRepeat, string stateName, string animationName,Action action, string functionName = "AnimEnd")
		{
			RuntimeAnimatorController rac = animator.runtimeAnimatorController; 
			AnimationClip[] clips = rac.animationClips;

			AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);
			// The first controller clip whose name matches animationName gets the callback at
			// clip.length, its end. If no clip matches, the state still plays without a callback.
			// The event is attached before the repeat check, so it is added even when false is
			// returned.
			foreach (var clip in clips) {
				if (clip.name == animationName) {
					SetAnimEndEvent(clip,animator.gameObject, action, clip.length, functionName);

					break;
				}
			}
			//是否可以重复播放
			if (!canRepeat)
				if (info.IsName(stateName))
					return false;
			animator.Play(stateName, 0, 0);
			return true;
		}
	}
}
