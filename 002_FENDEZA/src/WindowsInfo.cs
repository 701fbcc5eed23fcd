/*
 * Holds UI window names and, for each scene, every window it may open plus the subset it opens by
 * default. Each scene class builds its two lists in a static constructor. Init then gathers them
 * into two dictionaries keyed by scene name. The dictionaries hold the same list objects, so later
 * edits to a scene's DefauleWin list show through DefaultWindows.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FENDEZA
{
    public class WindowsInfo
    {
        public static CourtyardInfo CourtyardInfo;
        public static HouseInfo HouseInfo;
        public static LoadingInfo LoadingInfo;

        public const string
            wHouse = "wHouse",
            wMenu = "wMenu",
            wLoadingMask = "wLoadingMask",

            wCourtyard = "wCourtyard",

            wAlbum = "wAlbum",
            wEquipments = "wEquipments",
            wItems = "wItems",
            wPlant = "wPlant",
            wMails = "wMails",
            wPopup = "wPopup",
            wSound = "wSound",
            wStore = "wStore",
            wUpdate = "wUpdate",
            wLoading = "wLoading",
            wBack = "wBack",
            wSunset = "wSunset";

        /// <summary>
        /// Maps a scene name to every window that scene can open; it is filled only by Init.
        /// </summary>
        public static Dictionary<string, List<string>> AllWindows = new Dictionary<string, List<string>>();
        public static Dictionary<string, List<string>> DefaultWindows = new Dictionary<string, List<string>>();

        /// <summary>
        /// The clears let Init run more than once. Dictionary.Add throws on a key that is already
        /// present, so a second call without them would fail on the first scene.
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

            DefaultWindows.Add(ScenesInfo.Courtyard, CourtyardInfo.DefauleWin);
            DefaultWindows.Add(ScenesInfo.House, HouseInfo.DefauleWin);
            DefaultWindows.Add(ScenesInfo.Loading, LoadingInfo.DefauleWin);
            DefaultWindows.Add(ScenesInfo.Update, UpdateInfo.DefauleWin);
            DefaultWindows.Add(ScenesInfo.Sunset, SunsetInfo.DefauleWin);
        }

        /// <summary>
        /// Keeps wLoadingMask as the last entry: the first mask is removed, the new window is
        /// appended, then the mask is appended again. For example, House's [wHouse, wMenu,
        /// wLoadingMask] with wStore becomes [wHouse, wMenu, wStore, wLoadingMask]. A list without
        /// the mask ends with it afterwards, and a window already present is added a second time.
        /// </summary>
        public static void AddDefauleWinBeforeMask(List<string> DefauleWin, string win)
        {
            DefauleWin.Remove(WindowsInfo.wLoadingMask);
            DefauleWin.Add(win);
            DefauleWin.Add(WindowsInfo.wLoadingMask);
        }
    }

    public class CourtyardInfo
    {
        public static List<string> windows;
        public static List<string> DefauleWin;

        /// <summary>
        /// Runs once, before CourtyardInfo is first used, so both lists exist by the time Init
        /// reads them.
        /// </summary>
        static CourtyardInfo()
        {
            windows = new List<string>()
            {
                WindowsInfo.wAlbum,
                WindowsInfo.wEquipments,
                WindowsInfo.wItems,
                 WindowsInfo.wPlant,
                 WindowsInfo.wMails,
                 WindowsInfo.wPopup,
                 WindowsInfo.wSound,
                 WindowsInfo.wStore,
                 WindowsInfo.wCourtyard,
                 WindowsInfo.wMenu,
                 WindowsInfo.wLoadingMask,
                 "wCrop"
             };


            // wLoadingMask sits last here, which is the position AddDefauleWinBeforeMask keeps
            // when it inserts a window.
            DefauleWin = new List<string>()
            {
                WindowsInfo.wCourtyard,
                WindowsInfo.wMenu,
                "wCrop",
                WindowsInfo.wLoadingMask
            };
        }
    }

    public class HouseInfo
    {
        public static List<string> windows;
        public static List<string> DefauleWin;

        static HouseInfo()
        {
            windows = new List<string>()
            {
                WindowsInfo.wHouse,
                WindowsInfo.wMenu,
                WindowsInfo.wAlbum,
                WindowsInfo.wEquipments,
                WindowsInfo.wItems,
                WindowsInfo.wPopup,
                WindowsInfo.wSound,
                WindowsInfo.wStore,
                WindowsInfo.wLoadingMask
             };


            DefauleWin = new List<string>()
            {
                WindowsInfo.wHouse,
                WindowsInfo.wMenu,
                WindowsInfo.wLoadingMask
            };
        }
    }

    public class LoadingInfo
    {
        public static List<string> windows;
        public static List<string> DefauleWin;

        static LoadingInfo()
        {
            windows = new List<string>()
            {
                WindowsInfo.wLoading,
            };
            // Empty, so Loading has no default windows and no wLoadingMask entry.
            DefauleWin = new List<string>()
            {

            };
        }
    }

    public class UpdateInfo
    {
        public static List<string> windows;
        public static List<string> DefauleWin;

        static UpdateInfo()
        {
            // Update's only window is also its only default.
            windows = new List<string>()
            {
                WindowsInfo.wUpdate
            };
            DefauleWin = new List<string>()
            {
                WindowsInfo.wUpdate
            };
        }
    }
}
