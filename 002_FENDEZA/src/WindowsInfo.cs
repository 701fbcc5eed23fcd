/*
 * Holds UI window names and, for each scene, every window it may open plus the subset it opens by
 * default. Each scene class builds its two lists in a static constructor. Init then gathers them
 * into two dictionaries keyed by scene name. The dictionaries hold the same list objects, so later
 * edits to a scene's DefaultWin list show through DefaultWindows.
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

            DefaultWindows.Add(ScenesInfo.Courtyard, CourtyardInfo.DefaultWin);
            DefaultWindows.Add(ScenesInfo.House, HouseInfo.DefaultWin);
            DefaultWindows.Add(ScenesInfo.Loading, LoadingInfo.DefaultWin);
            DefaultWindows.Add(ScenesInfo.Update, UpdateInfo.DefaultWin);
            DefaultWindows.Add(ScenesInfo.Sunset, SunsetInfo.DefaultWin);
        }

        /// <summary>
        /// Keeps wLoadingMask as the last entry: the first mask is removed, the new window is
        /// appended, then the mask is appended again. For example, House's [wHouse, wMenu,
        /// wLoadingMask] with wStore becomes [wHouse, wMenu, wStore, wLoadingMask]. A list without
        /// the mask ends with it afterwards, and a window already present is added a second time.
        /// </summary>
        public static void AddDefaultWinBeforeMask(List<string> DefaultWin, string win)
        {
            DefaultWin.Remove(WindowsInfo.wLoadingMask);
            DefaultWin.Add(win);
            DefaultWin.Add(WindowsInfo.wLoadingMask);
        }
    }

    public class CourtyardInfo
    {
        public static List<string> windows;
        public static List<string> DefaultWin;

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


            // wLoadingMask sits last here, which is the position AddDefaultWinBeforeMask keeps
            // when it inserts a window.
            DefaultWin = new List<string>()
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
        public static List<string> DefaultWin;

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


            DefaultWin = new List<string>()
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
        public static List<string> DefaultWin;

        static LoadingInfo()
        {
            windows = new List<string>()
            {
                WindowsInfo.wLoading,
            };
            // Empty, so Loading has no default windows and no wLoadingMask entry.
            DefaultWin = new List<string>()
            {

            };
        }
    }

    public class UpdateInfo
    {
        public static List<string> windows;
        public static List<string> DefaultWin;

        static UpdateInfo()
        {
            // Update's only window is also its only default.
            windows = new List<string>()
            {
                WindowsInfo.wUpdate
            };
            DefaultWin = new List<string>()
            {
                WindowsInfo.wUpdate
            };
        }
    }
}
