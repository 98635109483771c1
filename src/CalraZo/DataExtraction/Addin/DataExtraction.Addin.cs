/*
 * Declares three rule documents: Excel data extraction, Word data extraction and Excel text
 * extraction. Each document is registered through attributes with a title, id, icon, order and the
 * shared group. Each one's CreateTask returns a new task of its matching type, built with the
 * document and the added files, with its Param and SrcFiles set in an object initializer after the
 * constructor runs. The Word document limits added files to *.docx through AddFileFilter.
 */
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using CalraZo.Base;
using CalraZo.Base.Attributes;
using CalraZo.Base.Model;
using CalraZo.Core;
using CalraZo.Core.Params;
using CalraZo.Core.Rules.ContentMatchRules;
using CalraZo.WinFormUI;
using App.DataExtracting;
using App.DataExtractingDoc;
using App.RuleText;

namespace CalraZo.DataExtraction.Addin;

/// <summary>
/// 抓取Excel文件数据文档
/// </summary>
[DocumentTask(Title = "批量抓取Excel文件数据", Id = "F3DF238B1429", Name = "DataExractDocument", Icon = "DataExractDocument", ItemOrder = 3, Description = "根据属性面板设置的规则批量抓取文件数据，形成一个文件一行数据，最终将提取的数据输出为一个工作表。")]
[DocumentUpgrade(OldTypeNames = new[] { "CalraZo.TaskDocument.DataExractDocument" })]
[DocumentGroup(Group = "数据抓取", GroupOrder = 1)]
public class DataExractDocument : SingleFileRuleParamDocument<DataExtractParam>
{
    /// <summary>
    /// 创建任务
    /// </summary>
    /// <param name="files"></param>
    /// <returns></returns>
    public override IDataAnalysisTask CreateTask(string[] files)
    {
        // Each run gets a new task that holds the document's current rule parameters and the added files.
        return new DataExtractExcelTask(this, files)
        {
            Param = Param,
            SrcFiles = files
        };
    }
}

/// <summary>
/// 抓取Word文件数据文档
/// </summary>
[DocumentTask(Title = "批量抓取Word文件数据", Id = "E133F368F15A", Name = "DataExractWordDocument", Icon = "DataExractWordDocument", ItemOrder = 4, Description = "根据属性面板设置的规则批量抓取Word文件数据，形成一个文件一行数据，最终将提取的数据输出为一个Excel工作表，仅支持DOCX文件。")]
[DocumentUpgrade(OldTypeNames = new[] { "CalraZo.TaskDocument.DataExractWordDocument" })]
[DocumentGroup(Group = "数据抓取", GroupOrder = 1)]
public class DataExractWordDocument : SingleFileRuleParamDocument<DataExtractDocParam>
{
    /// <summary>
    /// 允许添加文件类型描述
    /// </summary>
    public override string AllowAddFileType => "Word文档";

    /// <summary>
    /// 可添加的文件类型
    /// </summary>
    public override string AddFileFilter => "Word文档|*.docx";

    /// <summary>
    /// 创建任务
    /// </summary>
    /// <param name="files"></param>
    /// <returns></returns>
    public override IDataAnalysisTask CreateTask(string[] files)
    {
        // The Word task reads each file as an XWPFDocument. Files of other formats are kept out by
        // the filter above, not by the task.
        return new DataExtractDocExcelTask(this, files)
        {
            Param = Param,
            SrcFiles = files
        };
    }
}

/// <summary>
/// 批量抓取Excel文本文档
/// </summary>
[DocumentTask(Title = "批量提取Excel文本内容", Id = "26BC0ACDDA22", Name = "RuleTextDocument", Icon = "RuleTextDocument", ItemOrder = 2, Description = "根据属性面板设置的规则批量提取文本内容，形成一张数据表格，最终将提取的数据合并输出为一个工作表。")]
[DocumentUpgrade(OldTypeNames = new[] { "CalraZo.TaskDocument.RuleTextDocument" })]
[DocumentGroup(Group = "数据抓取", GroupOrder = 1)]
public class RuleTextDocument : SingleFileRuleParamDocument<RuleTextParam>
{
    /// <summary>
    /// 创建任务
    /// </summary>
    public override IDataAnalysisTask CreateTask(string[] files)
    {
        // The files reach this task twice: through the constructor and again through SrcFiles. The
        // initializer runs last, so SrcFiles ends up holding this same array.
        return new RuleTextExtractTask(this, files)
        {
            SrcFiles = files,
            Param = Param
        };
    }
}
