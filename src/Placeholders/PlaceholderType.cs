using System.ComponentModel;

namespace Placeholders
{
    /// <summary>
    /// 占位类型，显示名称为“-”
    /// </summary>
    [DisplayName("-")]
    internal class PlaceholderType
    {
    }
}
