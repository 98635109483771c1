/*
 * Abstract base for merge documents whose parameter type derives from FileMergeParam; its output
 * filter, add-file filter and allowed file-type properties return the base values unchanged.
 */
using CalraZo.Core.Params;
using CalraZo.WinFormUI;

namespace CalraZo.MergeFile.Addin;

public abstract class MergeFileDocument<T> : SingleFileRuleParamDocument<T> where T : FileMergeParam, new()
{
    public override string OutFileFilter
    {
        get
        {
            return base.OutFileFilter;
        }
    }

    public override string AddFileFilter
    {
        get
        {
            return base.AddFileFilter;
        }
    }

    public override string AllowAddFileType
    {
        get
        {
            return base.AllowAddFileType;
        }
    }

    /// <summary>
    /// Any parameter passes this check.
    /// </summary>
    protected override bool CheckParam()
    {
        return true;
    }
}
