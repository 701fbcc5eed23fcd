/*
 * Two separate static lists of window names that start with the same two entries.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

namespace FENDEZA
{
	public class SunsetInfo
	{
        public static List<string> windows = new List<string>() { "wBack", "wLoadingMask" };//要卸载的窗口集合
        public static List<string> DefaultWin= new List<string>() { "wBack", "wLoadingMask" };//要卸载的窗口集合
	}
}
