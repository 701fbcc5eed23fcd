/*
 * Wraps Unity's Debug logging so that each message, warning or error is forwarded only while the
 * static isDebug flag is true; the single-argument overloads pass a null context.
 */
using UnityEngine;
namespace FENDEZA
{
	public class Debuger
	{
		static bool isDebug = true;

		public static void Log(object message)
		{
			Log(message, null);
		}

		public static void Log(object message, UnityEngine.Object context)
		{
			if (isDebug)
			{
				Debug.Log(message, context);
			}
		}

		public static void LogError(object message)
		{
			LogError(message, null);
		}

		public static void LogError(object message, UnityEngine.Object context)
		{
			if (isDebug)
			{
				Debug.LogError(message, context);
			}
		}

		public static void LogWarning(object message)
		{
			LogWarning(message, null);
		}

		public static void LogWarning(object message, UnityEngine.Object context)
		{
			if (isDebug)
			{
				Debug.LogWarning(message, context);
			}
		}
	}
}
