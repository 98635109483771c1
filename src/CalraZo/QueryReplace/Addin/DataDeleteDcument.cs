using CalraZo.Core.Params;
using CalraZo.WinFormUI;
using CalraZo.Base.Model;
using System.Windows.Forms;
using CalraZo.Base;
using CalraZo.Base.Attributes;
using DataDeletion;

namespace CalraZo.QueryReplace.Addin
{
    /// <summary>
    /// 批量删除Excel文件的行数据
    /// </summary>
    [DocumentTaskAttribute(Title = "批量删除Excel数据", Icon = "DataDeleteDcument", Id = "B3465994FD82", Name = "DataDeleteDcument", ItemOrder = 0,
        Description = "根据属性面板设置的规则条件批量删除文件数据。")]
    [DocumentGroup(Group = "数据删除", GroupOrder = 4)]
    public class DataDeleteDcument : MultiFileRuleParamDocument<DataDeleteParam>
    {
        /// <summary>
        /// Builds the delete task: the chosen files go in as its list and the delete rules are
        /// copied from Param.
        /// </summary>
        public override IDataAnalysisTask CreateTask(string[] files)
        {
            var task = new DataDeleteTask(this, files);
            // Files are added before the parameters are copied, in the same order as the simple
            // replace job.
            task.SrcFiles = files;//文件列表
            task.Param = Param;//复制具体参数
            return task;
        }
    }
}
