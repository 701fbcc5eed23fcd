/*
 * Lists the window names registered for the Courtyard scene in WindowsInfo.Init: every window the
 * scene can open, and the smaller set it opens by default.
 */
using System.Collections.Generic;

namespace FENDEZA
{
    public class CourtyardInfo
    {
        public static List<string> windows = new List<string>() {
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

        /// <summary>
        /// wLoadingMask stays last here, because WindowsInfo.AddDefaultWinBeforeMask inserts extra
        /// windows just ahead of it.
        /// </summary>
        public static List<string> DefaultWin = new List<string>() {
            WindowsInfo.wCourtyard,
            WindowsInfo.wMenu,
            "wCrop",
            WindowsInfo.wLoadingMask
        };

    }
}
