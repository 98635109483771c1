using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using CalraZo.Base;
using CalraZo.Base.Attributes;
using CalraZo.Base.Model;
using CalraZo.Core;
using CalraZo.Core.Params;
using CalraZo.Core.Rules.ContentMatchRules;
using CalraZo.WinFormUI;
using App.DataMatching;

namespace CalraZo.DataExtraction.Addin;

/// <summary>
/// 数据匹配文档
/// </summary>
[DocumentTask(Title = "匹配抓取Excel文件数据", Id = "D33423251EDA", Name = "DataMatchDocument", Icon = "DataMatchDocument", ItemOrder = 6, Description = "Vlookup的高级应用版本，根据属性面板设置的规则批量匹配文件数据，最终将匹配的数据输出为工作表。")]
[DocumentGroup(Group = "数据抓取", GroupOrder = 1)]
public class DataMatchDocument : SingleFileRuleParamDocument<DataMatchParam>
{
    /// <summary>
    /// 创建任务
    /// </summary>
    /// <param name="files"></param>
    /// <returns></returns>
    public override IDataAnalysisTask CreateTask(string[] files)
    {
        // The match task gets the same Param reference the property panel edits, plus the added files.
        // Param must be fully set before the task starts.
        return new DataMatchExcelTask(this, files)
        {
            Param = Param,
            SrcFiles = files
        };
    }
}
