/*
 * The Loading scene registers only wLoading, and its default list starts empty.
 */
using System.Collections.Generic;

namespace FENDEZA
{
    public class LoadingInfo
    {
        public static List<string> windows = new List<string>() {
            WindowsInfo.wLoading
        };
        public static List<string> DefaultWin = new List<string>() {
        };
    }
}
