/*
 * Base class for components that expose one static instance per subclass. The getter never
 * searches for or creates an instance, so each subclass must assign mInstance itself, and
 * OnDestroy clears it.
 */
using UnityEngine;

namespace FENDEZA
{
	public abstract class QMonoSingleton<T> : MonoBehaviour where T : QMonoSingleton<T>
	{
		protected static T mInstance = null;
		public static T I
		{
			get
			{
				if (mInstance == null)
				{
					return null;
				}

				return mInstance;
			}
			set
			{
				mInstance = value;
			}
		}

		protected virtual void OnDestroy()
		{
			mInstance = null;
		}
	}
}
