/*
 * Lists the windows the House scene may open and the ones it opens by default. WindowsInfo.Init
 * stores these same list objects, so changes made through its maps show up here.
 */
using System.Collections.Generic;

namespace FENDEZA
{
    public class HouseInfo
    {
        public static List<string> windows = new List<string>() {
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
        public static List<string> DefaultWin = new List<string>() {
            WindowsInfo.wHouse,
           WindowsInfo.wMenu,
            WindowsInfo.wLoadingMask
        };
    }
}
