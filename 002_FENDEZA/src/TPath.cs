using System.IO;
using UnityEngine;

namespace FENDEZA
{
    public class TPath
    {
        private static string _root = "";
        /// <summary>
        /// WWW加载路径
        /// </summary>
        public static string WWW_StreamingAssets;

        /// <summary>
        /// WWW加载路径
        /// </summary>
        public static string WWW_persistentDataPath;

        /// <summary>
        /// 系统加载路径
        /// </summary>
        public static string Sys_StreamingAssets;

        /// <summary>
        /// 系统加载路径
        /// </summary>
        public static string Sys_persistentDataPath;


        public static string DownloadPath;

        /// <summary>
        /// Makes Init run its work once; later calls keep the first results.
        /// </summary>
        private static bool _isInit = false;

        public static void Init()
        {
            if (_isInit)
                return;
            switch (Application.platform)
            {
                case RuntimePlatform.OSXEditor:
                case RuntimePlatform.OSXPlayer:
                case RuntimePlatform.WindowsEditor:
                case RuntimePlatform.WindowsPlayer:
                case RuntimePlatform.IPhonePlayer:
                    WWW_StreamingAssets = "file:///" + Application.streamingAssetsPath + "/";
                    WWW_persistentDataPath = "file:///" + Application.persistentDataPath + "/";
                    Sys_StreamingAssets = Application.streamingAssetsPath + "/";
                    Sys_persistentDataPath = Application.persistentDataPath + "/";
                    break;
                case RuntimePlatform.Android:
                    // On Android only the persistent WWW path gets the prefix; the streaming
                    // assets path is used as Unity reports it.
                    WWW_StreamingAssets = Application.streamingAssetsPath + "/";
                    WWW_persistentDataPath = "file:///" + Application.persistentDataPath + "/";
                    Sys_StreamingAssets = Application.streamingAssetsPath + "/";
                    Sys_persistentDataPath = Application.persistentDataPath + "/";
                    break;
                default:
                    // Other platforms use the reported folders unchanged for both forms.
                    WWW_StreamingAssets = Application.streamingAssetsPath + "/";
                    WWW_persistentDataPath = Application.persistentDataPath + "/";
                    Sys_StreamingAssets = Application.streamingAssetsPath + "/";
                    Sys_persistentDataPath = Application.persistentDataPath + "/";
                    break;
            }
            // Downloads go to a Temp folder inside persistent data.
            DownloadPath = Sys_persistentDataPath + "Temp/";

            _isInit = true;
        }

        public static string GetDataPath(string relativePath)
        {
            var path = "";
            // Example: for AssetBundles/a_seed.ab, a copy present in persistent data is returned
            // in place of the streaming assets one.
            if (File.Exists(Sys_persistentDataPath + relativePath))
            {
                path = Sys_persistentDataPath + relativePath;
            }
            else
            {
                path = Sys_StreamingAssets + relativePath;
            }
            return path;
        }

        public static string GetWWWPath(string relativePath)
        {
            var path = "";
            // Existence is tested on the plain Sys path, since File.Exists needs a file system
            // path, but the result is built from the WWW base.
            if (File.Exists(Sys_persistentDataPath + relativePath))
            {
                path = WWW_persistentDataPath + relativePath;
            }
            else
            {
                path = WWW_StreamingAssets + relativePath;
            }
            return path;
        }

        public static void CreateDirectory(string path, bool isDir = false)
        {
            // With isDir the path itself is the folder to create. Otherwise it is a file path and
            // only its parent folder is created, and nothing happens when that file already
            // exists.
            if (isDir)
            {
                if (Directory.Exists(path))
                    return;
                Directory.CreateDirectory(path);
            }
            else
            {
                if (File.Exists(path))
                    return;
                Directory.CreateDirectory(Directory.GetParent(path).FullName);
            }
        }
    }
}
