/*
 * The Update scene has wUpdate as its only window and opens it by default, without wLoadingMask.
 */
using System.Collections.Generic;

namespace FENDEZA
{
    public class UpdateInfo
    {
        public static List<string> windows = new List<string>() {
            WindowsInfo.wUpdate
        };
        public static List<string> DefaultWin = new List<string>() {
             WindowsInfo.wUpdate
        };
    }
}
