/*
 * Loads scenes asynchronously. When a load completes, it sets up that scene's windows and shows
 * its default windows. LoadingScene first loads the "Loading" scene, then hands the target scene
 * and callback to wLoading. NowLoadingScene is shared state that the default completion handler
 * reads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace FENDEZA
{
    public class ScenesManager
    {
        public static string NowLoadingScene;

        public static AsyncOperation LoadSceneAsync(string name, bool allowSceneActivation = false, System.Action<AsyncOperation> onLoadCompleted = null)
        {
            // The default handler reads this field at completion time. If a second load starts
            // before the first completes, both handlers use the later name.
            NowLoadingScene = name;
            AsyncOperation res = SceneManager.LoadSceneAsync(name);
            // With false, Unity does not activate the scene, and completed does not fire until
            // allowSceneActivation is set true.
            res.allowSceneActivation = allowSceneActivation;
            //添加场景完成回调
            res.completed += onLoadCompleted_Default;
            if (onLoadCompleted != null)
            {
                res.completed += onLoadCompleted;//可设定回调函数
            }
            return res;
        }
        public static void LoadingScene(string name, System.Action<AsyncOperation> onLoadCompleted = null)
        {
            //关闭音效 
            if (QMonoSingleton<AudioController>.I)
                QMonoSingleton<AudioController>.I.StopEffect();
            // The coroutine runs on GameController because this class is not a MonoBehaviour.
            QMonoSingleton<GameController>.I.StartCoroutine(LoadSceneAsyncNone(name, onLoadCompleted));
        }

        static IEnumerator LoadSceneAsyncNone(string name, System.Action<AsyncOperation> onLoadCompleted = null)
        {
            //显示loading界面  
            var loadScene = LoadSceneAsync("Loading", true, null);
            // The Loading scene's windows are set up only after its load is done.
            yield return new WaitUntil(() => loadScene.isDone);
            WindowsController.InitController("Loading");
            wLoading.LoadingWithNone(name, onLoadCompleted);
        }
        /// <summary>
        /// 异步加载默认处理
        /// </summary>
        /// <param name="obj"></param>
        public static void onLoadCompleted_Default(AsyncOperation obj)
        {
            WindowsController.InitController(NowLoadingScene);
            //显示默认的 Windows
            List<string> defaultWin = WindowsInfo.DefaultWindows[NowLoadingScene];
            for (int i = 0; i < defaultWin.Count; i++)
            {
                WindowsController.ShowWin(defaultWin[i]);
            }
        }

        /// <summary>
        /// 加载场景
        /// </summary>
        public static void LoadMainScene()
        {
            LoadingScene("Courtyard");
        }
    }
}
