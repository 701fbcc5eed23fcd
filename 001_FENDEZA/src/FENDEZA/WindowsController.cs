/*
 * Tracks a scene's windows in three static dictionaries by state: not yet opened, open, and closed
 * or hidden. InitController finds "Root" and its "Canvas" child, clears all three dictionaries,
 * and registers every window listed for the scene as not yet opened. Where a window has no
 * Windows_Base component, it first adds a platform-specific one. ShowWin moves a window to the
 * open set and runs full setup only the first time. CloseWin and HideWin move an open window to
 * the closed set. These methods keep each window name in at most one dictionary.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

namespace FENDEZA
{
    public class WindowsController
    {

        public static Dictionary<string, Windows_Base> m_notWin = new Dictionary<string, Windows_Base>();//没有创建的windows
        public static Dictionary<string, Windows_Base> m_openWin = new Dictionary<string, Windows_Base>();//已经打开的windows
        public static Dictionary<string, Windows_Base> m_closeWin = new Dictionary<string, Windows_Base>();//关闭的windows  包括隐藏和关闭的
        /// <summary>
        /// Set by FindRoot on each InitController call. Both point into the current scene.
        /// </summary>
        public static GameObject Root;
        public static GameObject Canvas;
        public static void InitController(string sceneName)
        {
            FindRoot();
            InitAllWindows(sceneName);
        }
        private static void FindRoot()
        {
            Root = GameObject.Find("Root");
            // Transform.Find searches by name or path under Root, so Canvas must sit directly
            // under Root.
            Canvas = Root.transform.Find("Canvas").gameObject;
        }
        private static void InitAllWindows(string sceneName)
        {
            m_openWin.Clear();
            m_closeWin.Clear();
            m_notWin.Clear();
            List<string> allWin = WindowsInfo.AllWindows[sceneName];
            for (int i = 0; i < allWin.Count; i++)
            {
                Transform reqTrans = null;
                // Looks under Root first, then under Canvas. Each listed window must be found
                // under one of them, or the next line fails on a null transform.
                if (!(reqTrans = Root.transform.Find(allWin[i])))
                    reqTrans = Canvas.transform.Find(allWin[i]);
                if (reqTrans.GetComponent<Windows_Base>() == null)
                {
                    // For any other AppMode no component is added, so the value stored below is
                    // null.
                    if (GameController.mode == AppMode.Android)
                    {
                        reqTrans.gameObject.AddComponent<Windows_Android>();
                    }
                    else if (GameController.mode == AppMode.IOS)
                    {
                        reqTrans.gameObject.AddComponent<Windows_IOS>();
                    }
                    else if (GameController.mode == AppMode.Developing)
                    {
                        reqTrans.gameObject.AddComponent<Windows_Develop>();
                    }
                }
                // Keyed by the found object's name, which ShowWin uses for lookup. A repeated name
                // in the list makes Add throw ArgumentException.
                m_notWin.Add(reqTrans.name, reqTrans.GetComponent<Windows_Base>());
            }
        }
        public static void ShowWin(string windowName)
        {
            Windows_Base win = null;
            // An already-open window is not refreshed or shown again.
            if (m_openWin.ContainsKey(windowName))
            {
                return;
            }
            else if (m_notWin.ContainsKey(windowName))
            {
                win = m_notWin[windowName];
                m_notWin.Remove(windowName);
                // The move to m_openWin happens before setup, so the window counts as open while
                // its Init runs.
                m_openWin.Add(windowName, win);
                //初始化绑定Presenter    必须处于绑定上面  因为每个Init()调用了相应的Presenter的事件
                win.InitPresenter(windowName);
                //初始化bindveiw;
                win.BindView();
                //处于第一次打开 初始化事件
                win.Init();
                //刷新
                win.OnRefresh();
                //执行显示
                win.Show();
                win.OnShow();
            }
            else if (m_closeWin.ContainsKey(windowName))
            {
                // Reopening skips InitPresenter, BindView and Init; only refresh and show run.
                win = m_closeWin[windowName];
                m_closeWin.Remove(windowName);
                m_openWin.Add(windowName, win);
                //刷新
                win.OnRefresh();
                //执行显示
                win.Show();
                win.OnShow();
            }
        }
        /// <summary>
        /// 销毁窗口
        /// </summary>
        /// <param name="windowName"></param>
        public static void CloseWin(string windowName)
        {
            // Names that are not open are ignored.
            Windows_Base win = null;
            //运行中的  转移到彻底关闭中
            if (m_openWin.ContainsKey(windowName))
            {
                win = m_openWin[windowName];
                m_openWin.Remove(windowName);
                // Closed and hidden windows share m_closeWin, so ShowWin reopens both the same
                // way.
                m_closeWin.Add(windowName, win);
                win.OnExit();
                win.Close();
                win.OnClose();
            }
        }
        /// <summary>
        /// Same move as CloseWin; it differs only in calling Hide and OnHide.
        /// </summary>
        public static void HideWin(string windowName)
        {
            Windows_Base win = null;
            if (m_openWin.ContainsKey(windowName))
            {
                win = m_openWin[windowName];
                m_openWin.Remove(windowName);
                m_closeWin.Add(windowName, win);
                win.OnExit();
                win.Hide();
                win.OnHide();
            }
        }
    }
}
