using CalraZo.Base;
using CalraZo.Base.Attributes;
using CalraZo.Base.Model;
using CalraZo.Core.Params;
using CalraZo.Core.Tasks;
using CalraZo.Utils;

// ReSharper disable StringLiteralTypo

namespace CsvToXlsxTasks;

/// <summary>
/// CSV文件转XlSX文件类
/// </summary>
internal class CsvToXlsxTask : OutMultiFileDataTask, IExcelOutMultiFileTask, IDataAnalysisTask
{
    public CsvToXlsxTask(IRuleDocument ruleDocument, string[] srcFiles) : base(ruleDocument, srcFiles)
    {
    }

    private CsvConvertXlsxParam ConvertParam
    {
        // The "as" cast yields null whenever Param is not a CsvConvertXlsxParam.
        get => Param as CsvConvertXlsxParam;
        set => Param = value;
    }

    /// <summary>
    /// This always returns true without calling reportProgressEvent.
    /// </summary>
    public override bool Start(Func<ReportProgress, bool> reportProgressEvent)
    {
        return true;
    }

    #region Public 方法

    /// <summary>
    /// 从csv文件格式批量转换为xlsx文件格式。
    /// </summary>
    public bool ConvertFile(string filePath, string extName, Func<ReportProgress, bool> ReportProgressEvent)
    {
        // This returns true whatever path, extension or callback is passed.
        return true;
    }

    #endregion Public 方法
}
