/*
 * Forwards a parameterless animation event to the callback stored in animEnd, and does nothing
 * when none is set.
 */
using UnityEngine;
#pragma warning disable 0649

namespace FENDEZA
{
public class AnimEvent : MonoBehaviour
{
	public System.Action animEnd = null;

	public void AnimEnd()
	{
		if(animEnd!=null)
			animEnd();
	}
}
}
