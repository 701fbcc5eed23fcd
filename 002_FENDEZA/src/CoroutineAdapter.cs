/*
 * Coroutine adaptor: BaseCLRType is null, and its three listed types (IEnumerator<object>,
 * IEnumerator and IDisposable) are what an AppDomain registers it under.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ILRuntime.Runtime.Enviorment;

namespace FENDEZA
{
	/// <summary>
	/// ILRuntime适配器：热更代码中的协程
	/// </summary>
	public class CoroutineAdapter : CrossBindingAdaptor
	{
		public override Type BaseCLRType
		{
			get { return null; }
		}

		public override Type[] BaseCLRTypes
		{
			get { return new Type[] { typeof(IEnumerator<object>), typeof(IEnumerator), typeof(IDisposable) }; }
		}
	}
}
