/*
 * Tracks the current scene's windows in three static dictionaries keyed by name: not yet opened,
 * open, and closed or hidden. InitController must run after a scene loads. It finds the Root
 * object and its Canvas child, clears all three dictionaries, and registers each window listed for
 * the scene, adding a platform-specific Windows_Base component where none exists. ShowWin,
 * CloseWin and HideWin move a window between the dictionaries and call its lifecycle methods in a
 * fixed order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace FENDEZA
{
    public class WindowsController
    {
        // 窗口容器
        public static Dictionary<string, Windows_Base> m_notWin = new Dictionary<string, Windows_Base>();
        public static Dictionary<string, Windows_Base> m_openWin = new Dictionary<string, Windows_Base>();
        public static Dictionary<string, Windows_Base> m_closeWin = new Dictionary<string, Windows_Base>();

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
            // Requires an object named Root in the scene, with a direct child named Canvas.
            Canvas = Root.transform.Find("Canvas").gameObject;
        }
        private static void InitAllWindows( string sceneName)
        {
            m_openWin.Clear();
            m_closeWin.Clear();
            m_notWin.Clear();

            // 加载所有窗口
            List<string> allWindows = WindowsInfo.AllWindows[sceneName];
            for (int i = 0; i < allWindows.Count; i++)
            {
                Transform win = null;
                // Looks under Root first and under Canvas only if Root has no match. The
                // assignment inside the if tests the found Transform, which converts to false when
                // Find returns null.
                if (win = Root.transform.Find(allWindows[i]))
                {

                } else if (win = Canvas.transform.Find(allWindows[i]))
                {

                }

                // 对不同类型的平台做判断
                if (win.GetComponent<Windows_Base>() == null)
                {
                    // The component type follows GameController.mode. For any other mode nothing
                    // is added, and the value registered below is null.
                    if(GameController.mode == AppMode.Android)
                    {
                        win.gameObject.AddComponent<Windows_Android>();
                    } else if (GameController.mode == AppMode.IOS)
                    {
                        win.gameObject.AddComponent<Windows_IOS>();
                    }
                    else if (GameController.mode == AppMode.Developing)
                    {
                        win.gameObject.AddComponent<Windows_Develop>();
                    }

                }

                // Keyed by the GameObject's name. A name listed twice for the scene makes
                // Dictionary.Add throw ArgumentException.
                m_notWin.Add(win.name, win.GetComponent<Windows_Base>());
            }
        }
        public static void ShowWin(string windowName)
        {
            Windows_Base win = null;
            // Showing a window that is already open does nothing, and a name found in none of the
            // three dictionaries is ignored.
            if (m_openWin.ContainsKey(windowName))
            {
                // 已经打开该窗口
            } else if (m_notWin.ContainsKey(windowName))
            {
                // On first opening, the window is moved to the open set before its presenter, view
                // bindings and Init run, followed by refresh and show. Only this path runs that
                // one-time setup.
                win = m_notWin[windowName];
                m_notWin.Remove(windowName);
                m_openWin.Add(windowName, win);
                win.InitPresenter(windowName);
                win.BindView();
                win.Init();
                win.OnRefresh();
                win.Show();
                win.OnShow();
            } else if (m_closeWin.ContainsKey(windowName))
            {
                // Reopening a closed or hidden window skips the setup and only refreshes and shows
                // it.
                win = m_closeWin[windowName];
                m_closeWin.Remove(windowName);
                m_openWin.Add(windowName, win);
                win.OnRefresh();
                win.Show();
                win.OnShow();
            }
            
        }

        public static void CloseWin(string windowName)
        {
            Windows_Base win = null;
            // Closing a window that is not open has no effect. A closed window goes to the same
            // set as a hidden one, so a later ShowWin treats both alike.
            if (m_openWin.ContainsKey(windowName))
            {
                win = m_openWin[windowName];
                m_openWin.Remove(windowName);
                m_closeWin.Add(windowName, win);
                win.OnExit();
                win.Close();
                win.OnClose();
            }
            else
            {
                //并不在窗口内
            }
        }

        public static void HideWin(string windowName)
        {
            Windows_Base win = null;
            // Shares CloseWin's bookkeeping and differs only in calling Hide and OnHide after
            // OnExit instead of Close and OnClose.
            if (m_openWin.ContainsKey(windowName))
            {
                win = m_openWin[windowName];
                m_openWin.Remove(windowName);
                m_closeWin.Add(windowName, win);
                win.OnExit();
                win.Hide();
                win.OnHide();
            }
            else
            {
                //并不在窗口内
            }

        }
    }
}
