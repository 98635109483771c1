using CalraZo.ConvertFile.Addin;
using Xunit;

namespace CalraZo.Tests;

public class DocumentListTests
{
    [Fact]
    public void FormatConversionDocumentsAreListedInTheirGroupAndOrder()
    {
        var group = MainForm.FindDocuments().Where(d => d.Group.Group == "格式转换").ToList();

        Assert.Equal([typeof(CsvConvertDocument), typeof(FileConvertDocument)], group.Select(d => d.Type));
        Assert.Equal(["CSV转Excel文件", "XLS转XLSX"], group.Select(d => d.Task.Title));
        Assert.All(group, d => Assert.Equal(7, d.Group.GroupOrder));
    }
}

public class DocumentCheckParamTests
{
    [Fact]
    public void EmptyCsvSeparatorIsRefusedWithItsMessage()
    {
        var document = new CsvConvertDocument();
        document.Param.SplitChar = "";
        var messages = new List<string>();

        Assert.False(document.CheckParam(messages.Add));
        Assert.Equal(["CSV文件分割字符必须设置。"], messages);
    }
}
