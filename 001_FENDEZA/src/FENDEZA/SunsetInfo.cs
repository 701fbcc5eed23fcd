/*
 * The Sunset scene can open only wBack and wLoadingMask, and it opens both by default with the
 * mask last.
 */
using System.Collections.Generic;

namespace FENDEZA
{
     public class SunsetInfo
        {
            public static List<string> windows = new List<string>() {
                WindowsInfo.wBack,
                WindowsInfo.wLoadingMask
            };
            public static List<string> DefaultWin = new List<string>() {
                    WindowsInfo.wBack,
                WindowsInfo.wLoadingMask
            };
        }
    }
