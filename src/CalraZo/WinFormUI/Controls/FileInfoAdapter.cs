using System.Windows.Forms;
using BrightIdeasSoftware;

namespace CalraZo.WinFormUI.Controls;

/// <summary>
/// 由文件路径生成 <see cref="FileListViewItemExt"/> 行对象。
/// </summary>
public class FileInfoAdapter(string fileName)
{
    public FileListViewItemExt AsFileListViewItem()
    {
        var info = new FileInfo(fileName);
        return new FileListViewItemExt(fileName)
        {
            Name = info.Name,
            ExtName = info.Extension,
            Size = info.Exists ? info.Length.ToString() : null,
            LastWriteTime = info.Exists ? info.LastWriteTime.ToString("yyyy-MM-dd HH:mm") : null,
            NonExist = !info.Exists
        };
    }
}

public static class ObjectListViewExtensions
{
    /// <summary>文件列表的基本显示设置。</summary>
    public static void SetBaseExtSetting(this ObjectListView listView)
    {
        listView.View = View.Details;
        listView.FullRowSelect = true;
        listView.HideSelection = false;
        listView.MultiSelect = true;
    }
}
