using System.Diagnostics;

namespace CalraZo;

/// <summary>
/// 用系统关联的程序打开文件。
/// </summary>
public static class RemoteOperate
{
    public static void LaunchFile(string file)
    {
        Process.Start(new ProcessStartInfo(file) { UseShellExecute = true });
    }
}
