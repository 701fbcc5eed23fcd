/*
 * Loads scenes and sets up their windows once loading finishes. Every load started by
 * LoadSceneAsync stores the scene name in a shared static field and registers a completion
 * handler. That handler initializes the window controller for the named scene and shows its
 * default windows in list order. LoadingScene stops sound effects, switches to the Loading scene
 * first, then hands the target scene to the loading window.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

namespace FENDEZA
{
    public class ScenesManager
    {
        public static string NowLoadingScene = null;

        public static void onLoadCompleted_Default(AsyncOperation e)
        {
            WindowsController.InitController(NowLoadingScene);
            List<string> windows = WindowsInfo.DefaultWindows[NowLoadingScene];
            for(int i = 0 ; i < windows.Count ; i ++)
            {
                WindowsController.ShowWin(windows[i]);
            }
        }

        public static AsyncOperation LoadSceneAsync(string name, bool allowSceneActivation = false,
            Action<AsyncOperation> onLoadCompleted = null)
        {
            NowLoadingScene = name;
            AsyncOperation operation = SceneManager.LoadSceneAsync(name, LoadSceneMode.Single);
            // With false, Unity holds the load at 0.9 progress and does not complete until
            // allowSceneActivation is set to true, so the completion handlers wait for that as
            // well.
            operation.allowSceneActivation = allowSceneActivation;
            operation.completed += onLoadCompleted_Default;
            if (null != onLoadCompleted)
            {
                // The caller's handler is added after the default one, so it runs once the scene's
                // windows are already shown.
                operation.completed += onLoadCompleted;
            }

            return operation;
        }

        public static void LoadingScene(string name, Action<AsyncOperation> onLoadCompleted = null)
        {
            if(AudioController.I != null) AudioController.I.StopEffect();
            GameController.I.StartCoroutine(LoadSceneAsyncNone(name, onLoadCompleted));
        }
        private static IEnumerator LoadSceneAsyncNone(string name, Action<AsyncOperation> onLoadCompleted = null)
        {
            // The Loading scene activates at once. WaitUntil polls isDone each frame before the
            // loading window receives the target scene.
            AsyncOperation loadScene = LoadSceneAsync("Loading", true);
            yield return new WaitUntil(() => loadScene.isDone);
            WindowsController.InitController("Loading");
            wLoading.LoadingWithNone(name, onLoadCompleted);
        }

        public static void LoadMainScene()
        {
            ScenesManager.LoadingScene("Courtyard");
        }
    }
}
