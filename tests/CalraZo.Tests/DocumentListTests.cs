using CalraZo.ConvertFile.Addin;
using Xunit;

namespace CalraZo.Tests;

public class DocumentListTests
{
    [Fact]
    public void FormatConversionDocumentsAreListedInTheirGroupAndOrder()
    {
        var group = MainForm.FindDocuments().Where(d => d.Group.Group == "格式转换").ToList();

        // Order within the group is asserted, not just membership.
        Assert.Equal([typeof(CsvConvertDocument), typeof(FileConvertDocument)], group.Select(d => d.Type));
        Assert.Equal(["CSV转Excel文件", "XLS转XLSX"], group.Select(d => d.Task.Title));
        Assert.All(group, d => Assert.Equal(7, d.Group.GroupOrder));
    }
}

public class DocumentTaskTests
{
    [Fact]
    public void EveryListedDocumentCreatesItsTaskWithTheFilesAndItsParam()
    {
        var documents = MainForm.FindDocuments();
        // These totals change whenever a document type is added or removed and must be updated
        // with it.
        Assert.Equal(24, documents.Count);
        Assert.Equal(8, documents.Select(d => d.Group.GroupOrder).Distinct().Count());

        Assert.All(documents, d =>
        {
            var document = (Base.IRuleDocument)Activator.CreateInstance(d.Type);
            string[] files = ["a.xlsx"];
            document.Param.CoverOutputFile = false;
            var task = document.CreateTask(files);

            Assert.NotNull(task);
            Assert.Equal(files, task.SrcFiles);
            Assert.Same(document, task.Document);
            // The property is found by name because task types differ. It is compared as JSON, so
            // the check is by value and not by reference.
            var param = task.GetType().GetProperties().First(p => p.Name == "Param").GetValue(task);
            Assert.Equal(Newtonsoft.Json.JsonConvert.SerializeObject(document.Param), Newtonsoft.Json.JsonConvert.SerializeObject(param));
        });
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
        // The message text is compared exactly.
        Assert.Equal(["CSV文件分割字符必须设置。"], messages);
    }
}
