using UnityEngine;

/// <summary>
/// 窗口状态
/// </summary>
public enum WindowsState
{
    NoStart,      //没有开始
    Show,         //正在显示
    Close,        //隐藏消失了
    Hide,         //隐藏
    Busy,         //忙碌
}
