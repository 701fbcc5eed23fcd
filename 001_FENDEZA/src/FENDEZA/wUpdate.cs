/*
 * Hot-update flow run when the update window is shown. OnShow starts UpdateLogic on the
 * GameController singleton, which runs five steps in order: compare local and server version
 * numbers, fetch the file list, download each listed file into TPath.DownloadPath, copy everything
 * from there into the persistent data path, then write the new version and restart the game. The
 * steps share the isOver flag and downloadList. Any step that fails, or finds nothing to do, sets
 * isOver, and UpdateLogic then loads the main scene instead of going on.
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
        double localVersion;
        double serverVersion;
        /// <summary>
        /// Set by any step to stop the update. It is also true when the two versions are equal, so
        /// it means "skip to the main scene" rather than only "error".
        /// </summary>
        bool isOver = false;
        /// <summary>
        /// Each entry is one list line in the form url|folder|file.
        /// </summary>
        List<string> downloadList = new List<string>();


        /// <summary>
        /// 本地版本号
        /// </summary>
        const string LOCAL_VERSION_PATH = "ver";
        /// <summary>
        /// 服务器版本号
        /// </summary>
        private const string SERVER_VERSION_URL = "http://files.example:41401/FileServer/ver/ver";
        /// <summary>
        /// 服务器下载地址
        /// </summary>
        private const string SERVER_LIST_URL = "http://files.example:41401/FileServer/ver/List.txt";
        #region IPresenter member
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

        public override void OnShow()
        {
            // The coroutine runs on the GameController instance, so it does not depend on this
            // presenter's own lifetime.
            QMonoSingleton<GameController>.I.StartCoroutine(UpdateLogic());
        }

        public override void OnUpdate()
        {

        }
        #endregion

        /// <summary>
        /// Each step is awaited before isOver is checked. The copy and completion steps have no
        /// check because neither of them sets the flag.
        /// </summary>
        private IEnumerator UpdateLogic()
        {
            //检查版本号
            yield return QMonoSingleton<GameController>.I.StartCoroutine(CheckVersion());
            if (isOver)
            {
                ScenesManager.LoadMainScene();
                yield break;
            }
            //下载列表
            yield return QMonoSingleton<GameController>.I.StartCoroutine(DownLoadList());
            if (isOver)
            {
                ScenesManager.LoadMainScene();
                yield break;
            }
            //下载资源
            yield return QMonoSingleton<GameController>.I.StartCoroutine(DownLoadAssets());
            if (isOver)
            {
                ScenesManager.LoadMainScene();
                yield break;
            }
            //复制到本地
            yield return QMonoSingleton<GameController>.I.StartCoroutine(CopyAssets());
            //更新完成
            yield return QMonoSingleton<GameController>.I.StartCoroutine(UpdateComplete());
        }

        /// <summary>
        /// 检查版本
        /// </summary>
        IEnumerator CheckVersion()
        {
            // The local version is read first. If it cannot be read, the update is skipped and the
            // main scene loads.
            WWW www = new WWW(TPath.GetWWWPath(LOCAL_VERSION_PATH));
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                Debuger.Log(www.error);
                isOver = true;
                www.Dispose();
                yield break;
            }
            // The text is parsed with the invariant culture, so a decimal point is always
            // expected. For example, "1.2" gives 1.2 on any device locale.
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
            // Only an exact match stops the update. Local 1.2 and server 1.3 give false, so the
            // download goes ahead, and so does a server version lower than the local one.
            isOver = (serverVersion == localVersion);
        }

        /// <summary>
        /// 下载列表文件
        /// </summary>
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
            string file = www.text;
            // The line breaks are split on each character, so both "\r" and "\n" act as separators
            // and blank pieces are dropped.
            string[] list = file.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            downloadList = new List<string>(list);
            // Only the first line's format is checked. An empty list or a first line without
            // exactly three parts stops the update.
            if (downloadList.Count == 0 || downloadList[0].Split('|').Length != 3)
            {
                isOver = true;
                www.Dispose();
                yield break;
            }
            www.Dispose();
        }

        /// <summary>
        /// 下载资源
        /// </summary>
        IEnumerator DownLoadAssets()
        {

            string url = "";
            string downloadPath = "";
            string fileName = "";
            // The folder is created and then deleted, so no files from an earlier download are
            // left. CreateFile recreates each folder it needs.
            TPath.CreateDirectory(TPath.DownloadPath, true);
            Directory.Delete(TPath.DownloadPath, true);
            WWW www = null;
            for (int i = 0; i < downloadList.Count; i++)
            {
                // The URL is built from part 0 plus part 2. The save folder is DownloadPath plus
                // part 1.
                url = downloadList[i].Split('|')[0];
                downloadPath = TPath.DownloadPath + downloadList[i].Split('|')[1];
                fileName = downloadList[i].Split('|')[2];
                // Both the target folder and the full file path must resolve inside DownloadPath.
                // Otherwise the whole update stops before anything more is downloaded.
                if (!IsInsideFolder(TPath.DownloadPath, downloadPath) || !IsInsideFolder(TPath.DownloadPath, downloadPath + fileName))
                {
                    Debuger.Log("Invalid download path: " + downloadList[i]);
                    if (www != null)
                    {
                        www.Dispose();
                    }
                    isOver = true;
                    yield break;
                }
                // The previous request is disposed only when the next one starts, so one WWW stays
                // open across loop passes. The last one is disposed after the loop.
                if (www != null)
                {
                    www.Dispose();
                }
                www = new WWW(url + fileName);
                yield return www;
                if (!string.IsNullOrEmpty(www.error))
                {
                    Debuger.Log(www.error);
                    www.Dispose();
                    isOver = true;
                    yield break;
                }
                CreateFile(www.bytes, downloadPath, fileName);
                // Waits a frame between files, which spreads the file writes over several frames.
                yield return new WaitForEndOfFrame();
            }
            www.Dispose();
        }

        /// <summary>
        /// 将下载到的资源拷贝到本地持久化路径
        /// </summary>
        IEnumerator CopyAssets()
        {
            // Every file under the download folder is collected, including files in subfolders.
            string[] files = Directory.GetFiles(TPath.DownloadPath, "*", SearchOption.AllDirectories);
            for (int i = 0; i < files.Length; i++)
            {
                string sourcePath = files[i].Replace('\\', '/');
                // The persistent path is substituted for the download folder in the forward-slash
                // path, which keeps the same relative layout. For this to work, TPath.DownloadPath
                // must appear in that same forward-slash form.
                string filePath = sourcePath.Replace(TPath.DownloadPath, TPath.Sys_persistentDataPath);
                TPath.CreateDirectory(filePath, false);
                File.Copy(sourcePath, filePath, true);
            }
            // The download folder is removed once everything has been copied.
            Directory.Delete(TPath.DownloadPath, true);
            yield return null;
        }
        /// <summary>
        /// 更新版本
        /// </summary>
        IEnumerator UpdateComplete()
        {
            // The new version is written only after the copy has finished, so an update that stops
            // earlier keeps the old number and runs again next time.
            CreateFile(serverVersion.ToString(System.Globalization.CultureInfo.InvariantCulture), TPath.Sys_persistentDataPath, LOCAL_VERSION_PATH);
            yield return new WaitForEndOfFrame();
            QMonoSingleton<GameController>.I.RestartGame();
        }

        /// <summary>
        /// Resolves both paths to full paths with forward slashes and checks whether the path
        /// starts with the base folder. An empty base folder means the current directory, and an
        /// empty path means the base folder itself.
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string path)
        {
            string basePath = string.IsNullOrEmpty(baseFolder) ? Directory.GetCurrentDirectory() : baseFolder;
            // The trailing slash on the root blocks look-alike siblings. With base "/d/dl", the
            // path "/d/dlx" becomes "/d/dlx/", which does not start with "/d/dl/", so the result
            // is false.
            string root = Path.GetFullPath(basePath).Replace('\\', '/').TrimEnd('/') + "/";
            string full = Path.GetFullPath(string.IsNullOrEmpty(path) ? basePath : path).Replace('\\', '/');
            // A slash is added so that the base folder itself counts as inside. "/d/dl" becomes
            // "/d/dl/" and matches, while "/d/dl/../a" resolves to "/d/a/" and is rejected.
            if (!full.EndsWith("/"))
            {
                full += "/";
            }
            return full.StartsWith(root, StringComparison.Ordinal);
        }

        /// <summary>
        /// Creates the target folder first, then overwrites any existing file with the downloaded
        /// bytes. The file path is formed by simple concatenation, so savePath must end with a
        /// separator.
        /// </summary>
        void CreateFile(byte[] bytes, string savePath, string fileName)
        {
            TPath.CreateDirectory(savePath, true);
            FileStream stream = File.Create(savePath + fileName);
            stream.Write(bytes, 0, bytes.Length);
            stream.Close();
            stream.Dispose();
        }

        /// <summary>
        /// Overwrites the file with the text. Unlike the byte overload, it does not create the
        /// folder.
        /// </summary>
        void CreateFile(string text, string savePath, string fileName)
        {
            FileStream stream = new FileStream(savePath + fileName, FileMode.Create);
            StreamWriter sw = new StreamWriter(stream);
            sw.Write(text);
            sw.Flush();
            sw.Close();
            stream.Close();
        }

    }

}
