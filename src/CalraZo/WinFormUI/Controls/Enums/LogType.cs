namespace CalraZo.WinFormUI.Controls.Enums;

/// <summary>
/// 日志级别。
/// </summary>
public enum LogType
{
    Debug,
    Info,
    Success,
    Warn,
    Error,
    Fatal
}
