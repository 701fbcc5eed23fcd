/*
 * Runs the asset hot update when the window is shown: it compares the local and server version
 * numbers, fetches the file list, downloads each listed file into a staging folder, copies the
 * files over persistent data, and then writes the new version and restarts. Each stage runs as a
 * coroutine on GameController and reports failure, or matching versions, through isOver, after
 * which the main scene loads instead. Only a full run rewrites the local version file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;


namespace FENDEZA
{
    public class wUpdate : Presenter<wUpdateView>
    {
        //本地版本
        private double localVersion;
        //服务器版本
        private double serverVersion;
        //是否结束
        private bool isOver = false;
        //文件列表
        private List<string> downloadList = new List<string>();

        public wUpdate()
        {
        }

        public override void Init()
        {
            
        }
        public override void OnClose()
        {
            
        }
        public override void OnDestory()
        {
           
        }
        public override void OnExit()
        {
            
        }
        public override void OnHide()
        {
            
        }
        public override void OnRefresh()
        {
            
        }
        /// <summary>
        /// The sequence runs on GameController's MonoBehaviour, because this presenter has none to
        /// host coroutines.
        /// </summary>
        public override void OnShow()
        {
            //启动热更流程
            QMonoSingleton<GameController>.I.StartCoroutine(UpdateLogic());
        }
        public override void OnUpdate()
        {
            
        }

        /// <summary>
        /// hot logic
        /// </summary>
        /// <returns></returns>
        IEnumerator UpdateLogic()
        {
            // Each stage is awaited before isOver is checked; isOver is true when the versions
            // match or a stage failed, and either way the main scene loads.
            yield return QMonoSingleton<GameController>.I.StartCoroutine(CheckVersion());
            if (isOver)
            {
                ScenesManager.LoadMainScene();
                yield break;
            }
            else
            {
                yield return QMonoSingleton<GameController>.I.StartCoroutine(DownLoadList());
            }
            if (isOver)
            {
                ScenesManager.LoadMainScene();
                yield break;
            }
            else
            {
                yield return QMonoSingleton<GameController>.I.StartCoroutine(DownLoadAssets());
            }
            if (isOver)
            {
                ScenesManager.LoadMainScene();
                yield break;
            }
            else
            {
                // No isOver check follows CopyAssets, so after a successful download stage the
                // version write and restart follow directly.
                yield return QMonoSingleton<GameController>.I.StartCoroutine(CopyAssets());
            }
            yield return QMonoSingleton<GameController>.I.StartCoroutine(UpdateComplete());
        }

        /// <summary>
        /// 版本检测
        /// </summary>
        /// <returns></returns>
        IEnumerator CheckVersion()
        {
            // The local version is plain number text in the file named by LOCAL_VERSION_PATH; a
            // read error ends the update before the server is contacted.
            WWW www = new WWW(TPath.GetWWWPath(LOCAL_VERSION_PATH));
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                Debuger.Log(www.error);
                isOver = true;
                www.Dispose();
                yield break;
            }
            // Invariant culture makes a text such as 1.5 parse as 1.5 on any device locale,
            // matching how UpdateComplete writes it.
            localVersion = Convert.ToDouble(www.text, System.Globalization.CultureInfo.InvariantCulture);
            Debug.Log(localVersion);
            www.Dispose();
            www = new WWW(SERVER_VERSION_URL);
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                Debuger.Log(www.error);
                isOver = true;
                www.Dispose();
                yield break;
            }
            serverVersion = Convert.ToDouble(www.text, System.Globalization.CultureInfo.InvariantCulture);
            www.Dispose();
            Debug.Log(serverVersion);
            // Only exact equality skips the update; a server number lower than the local one still
            // runs it.
            isOver = serverVersion == localVersion;
        }

        //设置远程路径链接
        private const string LOCAL_VERSION_PATH = "ver";
        private const string SERVER_VERSION_URL = "http://updates.example:41401/FileServer/ver/ver";
        private const string SERVER_LIST_URL = "http://updates.example:41401/FileServer/ver/List.txt";


        /// <summary>
        /// 下载文件列表
        /// </summary>
        /// <returns></returns>
        IEnumerator DownLoadList()
        {
            WWW www = new WWW(SERVER_LIST_URL);
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                Debuger.Log(www.error);
                isOver = true;
                www.Dispose();
                yield break;
            }
            //接受文件列表
            string listText = www.text;
            // Splitting on both CR and LF with empty entries removed gives one entry per line for
            // either CRLF or LF endings.
            string[] arr = listText.Split(System.Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            downloadList = new List<string>(arr);
            // Each line must be source|folder|name, but only the first line is checked; an empty
            // list also ends the update.
            if (downloadList.Count == 0 || downloadList[0].Split('|').Length != 3)
            {
                isOver = true;
                www.Dispose();
                yield break;
            }
            www.Dispose();
        }


        /// <summary>
        /// 下载Ab资源文件
        /// </summary>
        /// <returns></returns>
        IEnumerator DownLoadAssets()
        {
            string downloadFilePath;
            string saveFilePath;
            string saveFileName;
            TPath.CreateDirectory(TPath.DownloadPath);
            Directory.Delete(TPath.DownloadPath, true);
            WWW www = null;
            for (int i = 0; i < downloadList.Count; i++)
            {
                // For an entry like A/|ab/|ui, the file is fetched from A/ui and saved as ab/ui
                // under DownloadPath, so source and folder need trailing separators.
                downloadFilePath = downloadList[i].Split('|')[0];
                saveFilePath = TPath.DownloadPath + downloadList[i].Split('|')[1];
                saveFileName = downloadList[i].Split('|')[2];

                // An entry whose folder and name resolve outside DownloadPath stops the whole
                // update before it is fetched.
                if (!IsInsideFolder(TPath.DownloadPath, saveFilePath + saveFileName))
                {
                    Debuger.Log("Invalid download path: " + saveFilePath + saveFileName);
                    if (www != null)
                        www.Dispose();
                    isOver = true;
                    yield break;
                }

                // Only one request is held at a time; the previous one is disposed before the next
                // starts.
                if (www != null)
                    www.Dispose();
                www = new WWW(downloadFilePath + saveFileName);

                yield return www;
                if (!string.IsNullOrEmpty(www.error))
                {
                    Debuger.Log(www.error);
                    www.Dispose();
                    isOver = true;
                    yield break;
                }
                CreateFile(www.bytes, saveFilePath, saveFileName);
                yield return new WaitForEndOfFrame();
            }
            // DownLoadList only lets this stage run with at least one entry, so www is set here.
            www.Dispose();
        }

        private static bool IsInsideFolder(string baseFolder, string filePath)
        {
            try
            {
                // An empty base resolves to the current directory, and a separator is appended so
                // that a sibling such as dl2 does not match a base of dl.
                string basePath = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
                if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()) && !basePath.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
                    basePath += Path.DirectorySeparatorChar;
                string fullPath = Path.GetFullPath(filePath);
                // Ordinal prefix test on fully resolved paths: with a base of /d/dl, the path
                // /d/dl/../x resolves to /d/x and fails; any path error also returns false.
                return fullPath.StartsWith(basePath, StringComparison.Ordinal);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 拷贝文件
        /// </summary>
        IEnumerator CopyAssets()
        {
            string[] allFilePath = Directory.GetFiles(TPath.DownloadPath, "*", SearchOption.AllDirectories);
            foreach (string path in allFilePath)
            {
                // Paths are switched to forward slashes before the DownloadPath prefix is
                // replaced, so the prefix only matches if DownloadPath uses forward slashes too.
                string filePath = path.Replace('\\', '/');
                string localPath = filePath.Replace(TPath.DownloadPath, TPath.Sys_persistentDataPath);
                TPath.CreateDirectory(localPath, false);

                // Existing files are overwritten, and the staging folder is deleted once every
                // file is copied.
                File.Copy(filePath, localPath, true);
            }

            Directory.Delete(TPath.DownloadPath, true);
            yield return null;
        }

        /// <summary>
        /// 更新完毕
        /// </summary>
        /// <returns></returns>
        IEnumerator UpdateComplete()
        {
            //创建Ver
            CreateFile(serverVersion.ToString(System.Globalization.CultureInfo.InvariantCulture), TPath.Sys_persistentDataPath, LOCAL_VERSION_PATH);
            // The version text just written uses invariant culture to match CheckVersion's parse;
            // RestartGame follows after the end of the frame.
            yield return new WaitForEndOfFrame();
            QMonoSingleton<GameController>.I.RestartGame();
        }

        /// <summary>
        /// 创建文件
        /// </summary>
        /// <param name="bytes"></param>
        /// <param name="savePath"></param>
        /// <param name="fileName"></param>
        void CreateFile(byte[] bytes, string savePath, string fileName)
        {
            //创建本地目录
            TPath.CreateDirectory(savePath);
            //创建本地文件
            FileStream fileStream = File.Create(savePath + fileName);
            // savePath and fileName are joined by plain concatenation, so savePath must end with a
            // separator; File.Create truncates an existing file.
            fileStream.Write(bytes, 0, bytes.Length);
            fileStream.Close();
            fileStream.Dispose();
        }

        /// <summary>
        /// 创建文件
        /// </summary>
        /// <param name="text"></param>
        /// <param name="savePath"></param>
        /// <param name="fileName"></param>
        void CreateFile(string text, string savePath, string fileName)
        {
            // Unlike the byte overload, this one does not create the folder; FileMode.Create
            // replaces any existing file, and StreamWriter writes UTF-8.
            FileStream f = new FileStream(savePath + fileName, FileMode.Create);
            StreamWriter s = new StreamWriter(f);
            s.Write(text);
            s.Flush();
            s.Close();
            f.Close();
        }
    }
}
