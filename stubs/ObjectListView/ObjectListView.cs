// Stand-in for the ObjectListView library (namespace BrightIdeasSoftware), which NuGet does not serve here:
// a small replacement over the WinForms ListView with only the members that FileListViewExt calls.
using System.Collections;
using System.Windows.Forms;

namespace BrightIdeasSoftware;

/// <summary>A column that shows one property (AspectName) of the row object.</summary>
public class OLVColumn : ColumnHeader
{
    public string AspectName { get; set; }

    public string ImageAspectName { get; set; }

    public Func<object, string> AspectToStringConverter { get; set; }

    internal string GetText(object rowObject)
    {
        var value = AspectName == null ? rowObject : rowObject?.GetType().GetProperty(AspectName)?.GetValue(rowObject);
        return AspectToStringConverter != null ? AspectToStringConverter(value) : value?.ToString() ?? string.Empty;
    }
}

/// <summary>A row that holds its model object.</summary>
public class OLVListItem : ListViewItem
{
    public OLVListItem(object rowObject)
    {
        RowObject = rowObject;
        Tag = rowObject;
    }

    public object RowObject { get; }
}

/// <summary>A ListView whose rows are model objects shown through <see cref="AllColumns"/>.</summary>
public class ObjectListView : ListView
{
    public List<OLVColumn> AllColumns { get; } = [];

    public void AddObject(object model)
    {
        var item = new OLVListItem(model);
        FillItem(item);
        Items.Add(item);
    }

    public void RemoveObject(object model)
    {
        foreach (var item in Items.Cast<OLVListItem>().Where(i => Equals(i.RowObject, model)).ToList())
        {
            Items.Remove(item);
        }
    }

    public void RemoveObjects(ICollection models)
    {
        foreach (var model in models)
        {
            RemoveObject(model);
        }
    }

    public void ClearObjects() => Items.Clear();

    public void RefreshItem(OLVListItem item) => FillItem(item);

    /// <summary>Called once the control's handle exists.</summary>
    protected virtual void OnControlCreated()
    {
    }

    protected override void OnCreateControl()
    {
        base.OnCreateControl();
        OnControlCreated();
    }

    private void FillItem(OLVListItem item)
    {
        item.SubItems.Clear();
        var columns = AllColumns.Count > 0 ? AllColumns : [new OLVColumn()];
        item.Text = columns[0].GetText(item.RowObject);
        foreach (var column in columns.Skip(1))
        {
            item.SubItems.Add(column.GetText(item.RowObject));
        }
        if (columns[0].ImageAspectName != null && item.RowObject?.GetType().GetProperty(columns[0].ImageAspectName)?.GetValue(item.RowObject) is int index)
        {
            item.ImageIndex = index;
        }
    }
}
