/*
 * Starts the app. On Awake it keeps itself across scenes, caps the frame rate at 60, requests a
 * windowed 1080x1920 resolution and initialises TPath. On Start it picks how game logic is loaded
 * from the static mode: IOS interprets the HotFix_Project dll and pdb with ILRuntime, Android
 * loads the dll bytes as a regular assembly, and Developing uses the logic already compiled in. In
 * every mode the logic starts by invoking FENDEZA.GameLogic.GameLogicStart through TCross, which
 * depends on this mode and on the Appdomain or Assembly set here.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.CLR.Method;
using System.IO;
using Mono.Cecil.Pdb;
using Mono.Cecil.Cil;
using System.Reflection;

namespace FENDEZA
{
	public class GameController : QMonoSingleton<GameController>
	{
		public ILRuntime.Runtime.Enviorment.AppDomain Appdomain;
		public Assembly Assembly;
		/// <summary>
		/// TCross chooses how it looks types up by this value, so it has to match what Start
		/// actually loaded.
		/// </summary>
		public static AppMode mode = AppMode.Developing;
		public bool isStarted = false;

		void Awake()
		{
			gameObject.AddComponent<DontDestroyOnLoad>();
			AppInit();
		}

		void Start()
		{
			if (mode == AppMode.IOS)
			{
				StartCoroutine(LoadILRuntime("HotFix_Project"));
			}else if(mode == AppMode.Android)
			{
				StartCoroutine(LoadAssembly("HotFix_Project"));
			}else if(mode ==AppMode.Developing)
			{
				StartGameLogic();
			}
		}


		void Update()
		{
			
		}

		void OnApplicationFocus(bool focus)
		{
		}

		void AppInit()
		{
			// Assigned first because QMonoSingleton.I does not find instances itself;
			// AudioController and TCross reach this object through I.
			mInstance = this;
			//保持60帧
			Application.targetFrameRate = 60;
			//适配分辨率
			int width = 1080;
			int height = 1920;
			// The false argument requests windowed mode.
			Screen.SetResolution(width,height,false);

			TPath.Init();
		}

		void ScriptInit()
		{
		}

		/// <summary>
		/// Fetches the dll and then its pdb through WWW, logs and stops at the first error, and
		/// loads both into the ILRuntime domain with a pdb reader. OnLoadedDll registers the
		/// adaptor and delegates before game logic starts in the interpreted domain.
		/// </summary>
		IEnumerator LoadILRuntime(string dllName)
		{
			Appdomain = new ILRuntime.Runtime.Enviorment.AppDomain();

			string path = "Dll/" + dllName;
			WWW dll = new WWW(TPath.GetWWWPath(path + ".dll"));
			while (!dll.isDone)
				yield return null;
			if (!string.IsNullOrEmpty(dll.error))
			{
				Debuger.LogError(dll.error);
				dll.Dispose();
				yield break;
			}
			byte[] dllBytes = dll.bytes;
			dll.Dispose();

			dll = new WWW(TPath.GetWWWPath(path + ".pdb"));
			while (!dll.isDone)
				yield return null;
			if (!string.IsNullOrEmpty(dll.error))
			{
				Debuger.LogError(dll.error);
				dll.Dispose();
				yield break;
			}
			byte[] pdbBytes = dll.bytes;
			dll.Dispose();

			using (MemoryStream fs = new MemoryStream(dllBytes))
			{
				using (MemoryStream p = new MemoryStream(pdbBytes))
				{
					Appdomain.LoadAssembly(fs,p, new PdbReaderProvider());
				}
			}
			OnLoadedDll();
			StartGameLogic();
		}

		/// <summary>
		/// Loads the dll bytes with Assembly.Load and starts game logic; no pdb is fetched in this
		/// path.
		/// </summary>
		IEnumerator LoadAssembly(string dllName)
		{
			string path = "Dll/" + dllName;
			WWW dll = new WWW(TPath.GetWWWPath(path + ".dll"));
			while (!dll.isDone)
				yield return null;
			if (!string.IsNullOrEmpty(dll.error))
			{
				Debuger.LogError(dll.error);
				dll.Dispose();
				yield break;
			}
			byte[] dllBytes = dll.bytes;
			dll.Dispose();

			Assembly = Assembly.Load(dllBytes);
			StartGameLogic();
		}

		/// <summary>
		/// Registers with ILRuntime the coroutine cross-binding adaptor and the delegate signatures
		/// listed here; the convertors wrap interpreted Action and Action&lt;float&gt; delegates as
		/// UnityAction and UnityAction&lt;float&gt;.
		/// </summary>
		void Register()
		{
			Appdomain.RegisterCrossBindingAdaptor(new CoroutineAdapter());
			Appdomain.DelegateManager.RegisterMethodDelegate<UnityEngine.AsyncOperation>();
			Appdomain.DelegateManager.RegisterFunctionDelegate<System.Boolean>();
			Appdomain.DelegateManager.RegisterMethodDelegate<float>();
			Appdomain.DelegateManager.RegisterDelegateConvertor<UnityEngine.Events.UnityAction>((act) =>
			{
				return new UnityEngine.Events.UnityAction(() =>
				{
					((Action)act)();
				});
			});

			Appdomain.DelegateManager.RegisterDelegateConvertor<UnityEngine.Events.UnityAction<float>>((act) => 
			{
				return new UnityEngine.Events.UnityAction<float>((arg0) =>
				{
					((Action<float>)act)(arg0);
				});
			});
		}

		void OnLoadedDll()
		{
			Register();
			ScriptInit();
		}

		void StartGameLogic()
		{
			TCross.RunStaticMethod("FENDEZA.GameLogic","GameLogicStart");
		}

		void ComeBack()
		{
			TCross.RunStaticMethod("FENDEZA.GameLogic","ComeBack");
		}

		/// <summary>
		/// Destroys both persistent objects immediately, which clears their singletons through
		/// OnDestroy, then loads the Start scene.
		/// </summary>
		public void RestartGame()
		{
			DestroyImmediate(I.gameObject);
			DestroyImmediate(AudioController.I.gameObject);
			isStarted = false;
			UnityEngine.SceneManagement.SceneManager.LoadScene("Start");
		}
	}
}
