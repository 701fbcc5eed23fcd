/*
 * Loading-window presenter that starts an asynchronous scene load and lets the scene activate once
 * loading is nearly done. LoadingWithNone shows the wLoading window and loads the scene's asset
 * bundle if it isn't loaded yet. It then starts the load through ScenesManager. The AsyncOperation
 * is kept in a static field that OnUpdate polls each frame.
 */
using UnityEngine;

namespace FENDEZA
{
    public class wLoading : Presenter<wLoadingView>
    {
        public override void Init() { }

        public override void OnClose() { }

        public override void OnDestory() { }

        public override void OnExit() { }

        public override void OnHide() { }

        public override void OnRefresh() { }

        public override void OnShow() { }

        /// <summary>
        /// Static, so a load started through the static methods is seen by the presenter's
        /// OnUpdate. One operation is tracked at a time, and a new load replaces it.
        /// </summary>
        private static AsyncOperation loadScene;

        public override void OnUpdate()
        {
            if (loadScene == null)
                return;
            // While allowSceneActivation is false, Unity holds progress at 0.9. Reaching 0.9 means
            // loading is done and only activation remains.
            if (loadScene.progress >= 0.9f)
            {
                loadScene.allowSceneActivation = true;
            }
        }

        public static void LoadingWithNone(string sceneName, System.Action<AsyncOperation> onLoadCompleted = null)
        {
            WindowsController.ShowWin("wLoading");
            //场景AB包存在
            if (ABManager.LoadedAssetBundle.ContainsKey("sc_" + sceneName.ToLower() + ".ab"))
            {
                LoadingScene(sceneName, false, onLoadCompleted);
            }
            else
            {
                LoadAB("sc_" + sceneName.ToLower() + ".ab");
                // A bundle loaded here is unloaded in the completion callback before the caller's
                // callback runs. A bundle that was already loaded is left in place.
                LoadingScene(sceneName, false, (e) => { ABManager.UnLoadAB("sc_" + sceneName.ToLower() + ".ab"); onLoadCompleted?.Invoke(e); });
            }
        }
        /// <summary>
        /// 加载AB包
        /// </summary>
        public static void LoadAB(string abName, System.Action<AsyncOperation> onLoadCompleted = null)
        {
            // Wraps the single name in a list, since ABManager.LoadAssetBundles takes a list of
            // names.
            var list = new System.Collections.Generic.List<string>();
            list.Add(abName);
            ABManager.LoadAssetBundles(list);
        }

        /// <summary>
        /// 加载场景不锁屏，不变换窗口
        /// </summary>
        public static void LoadingScene(string sceneName, bool allowSceneActivation = false, System.Action<AsyncOperation> onLoadCompleted = null)
        {
            // Replaces any earlier tracked operation; OnUpdate then allows this one to activate.
            loadScene = ScenesManager.LoadSceneAsync(sceneName, allowSceneActivation, onLoadCompleted);
        }

    }
}
