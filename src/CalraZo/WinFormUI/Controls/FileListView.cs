using System.Windows.Forms;

namespace CalraZo.WinFormUI.Controls;

/// <summary>
/// 可上下移动选中行的文件列表。
/// </summary>
public class FileListView : ListView
{
    /// <summary>
    /// 选中的行整体上移（offset 为 -1）或下移（为 1）一位，已到顶端或末端时不动。
    /// </summary>
    public void MoveSelectedItems(int offset)
    {
        var items = SelectedItems.Cast<ListViewItem>().OrderBy(i => offset < 0 ? i.Index : -i.Index).ToList();
        if (items.Count == 0 || items.Any(i => i.Index + offset < 0 || i.Index + offset >= Items.Count)) return;
        foreach (var item in items)
        {
            var index = item.Index + offset;
            Items.Remove(item);
            Items.Insert(index, item);
            item.Selected = true;
        }
    }
}
