using System.Drawing;

namespace CalraZo;

/// <summary>
/// 文件图标。
/// </summary>
public static class IconExtractor
{
    /// <summary>
    /// 文件关联的图标（小图标为16×16），文件不存在或取不到图标时为 null。
    /// </summary>
    public static Icon ExtractIcon(string path, bool LargeIcon)
    {
        try
        {
            var icon = File.Exists(path) ? Icon.ExtractAssociatedIcon(path) : null;
            return icon == null || LargeIcon ? icon : new Icon(icon, 16, 16);
        }
        catch (Exception)
        {
            return null;
        }
    }
}
