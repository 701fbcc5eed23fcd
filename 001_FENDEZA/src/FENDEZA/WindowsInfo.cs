/*
 * Defines window name constants and maps each scene name to the windows it can open and to those
 * it opens by default. Init fills both maps with the list objects from the scene Info classes.
 * AddDefaultWinBeforeMask edits a default list in place, which changes the Info class's list too.
 */
using System.Collections.Generic;

namespace FENDEZA
{
    public class WindowsInfo
    {
        //静态的窗口对象

        public static CourtyardInfo CourtyardInfo;
        public static HouseInfo HouseInfo;
        public static LoadingInfo LoadingInfo;


      
        #region 写死场景和非场景窗口的名称 为了运行效率

        //不是任何场景、一直存活的窗口
        public const string wHouse = "wHouse";
        public const string wMenu = "wMenu";
        public const string wLoadingMask = "wLoadingMask";

        //庭院场景专属UI
        public const string wCourtyard = "wCourtyard";
        public const string wAlbum = "wAlbum";
        public const string wEquipments = "wEquipments";
        public const string wItems = "wItems";
        public const string wPlant = "wPlant";
        public const string wMails = "wMails";
        public const string wPopup = "wPopup";
        public const string wSound = "wSound";
        public const string wStore = "wStore";
        public const string wUpdate = "wUpdate";
        public const string wLoading = "wLoading";

        public const string wBack = "wBack";

        public const string wSunset = "wSunset";


        #endregion

        #region 包含所有窗口 可以使用string打开 主要用于窗口链状跳转

        //所有窗口名的字符串
        public static Dictionary<string, List<string>> AllWindows = new Dictionary<string, List<string>>();

        //进入各场景会自动打开的窗口
        public static Dictionary<string, List<string>> DefaultWindows = new Dictionary<string, List<string>>();
        /// <summary>
        /// Clearing first lets Init run again without Add throwing on an existing scene key. Both
        /// maps stay empty until Init runs.
        /// </summary>
        public static void Init()
        {
            AllWindows.Clear();
            DefaultWindows.Clear();
            AllWindows.Add(ScenesInfo.Courtyard, CourtyardInfo.windows);
            AllWindows.Add(ScenesInfo.House, HouseInfo.windows);
            AllWindows.Add(ScenesInfo.Loading, LoadingInfo.windows);
            AllWindows.Add(ScenesInfo.Update, UpdateInfo.windows);
            AllWindows.Add(ScenesInfo.Sunset, SunsetInfo.windows);

            DefaultWindows.Add(ScenesInfo.Courtyard, CourtyardInfo.DefaultWin);
            DefaultWindows.Add(ScenesInfo.House, HouseInfo.DefaultWin);
            DefaultWindows.Add(ScenesInfo.Loading, LoadingInfo.DefaultWin);
            DefaultWindows.Add(ScenesInfo.Update, UpdateInfo.DefaultWin);
            DefaultWindows.Add(ScenesInfo.Sunset, SunsetInfo.DefaultWin);




        }

        /// <summary>
        /// Keeps wLoadingMask last. Example: the Courtyard defaults [wCourtyard, wMenu, wCrop,
        /// wLoadingMask] with win wPlant become [wCourtyard, wMenu, wCrop, wPlant, wLoadingMask].
        /// On a list without the mask, such as Loading's, the mask is appended after win. A win
        /// that is already present is added again.
        /// </summary>
        public static void AddDefaultWinBeforeMask(List<string> DefaultWin, string win)
        {
            DefaultWin.Remove(WindowsInfo.wLoadingMask);
            DefaultWin.Add(win);
            DefaultWin.Add(WindowsInfo.wLoadingMask);
        }
        #endregion

    }
}
