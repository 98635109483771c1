/*
 * Abstract output parameter for tasks that write one result file. It adds an observable OutputFile
 * property, which is picked in the grid through a file-select editor and saved under OutputFile in
 * JSON, and its validation requires that property.
 */
using CalraZo.Base.Attributes;
using CalraZo.Core.ParamInterface;
using CommunityToolkit.Mvvm.ComponentModel;
using ExpandableConverters;
using System.ComponentModel;
using Newtonsoft.Json;

namespace CalraZo.Core.Params
{
    [TypeConverter(typeof(ParamExpandableConverter))]
    [JsonObject]
    public abstract partial class SingleFileOutputQueryParam:OutputParam,ISingleFileOutputParam
    {
        [property: DisplayName("成果输出文件"), Editor("CalraZo.Editor.FileSelectEditor, CalraZo.Editor, PublicKeyToken=741841825403d492", "System.Drawing.Design.UITypeEditor, System.Drawing, PublicKeyToken=b03f5f7f11d50a3a")]
        [ObservableProperty]
        [property: PropertyOrder(10)]
        [property: DefaultValue("")]
        [property: Category("输出参数")]
        [property: Description("选择任务成果输出文件。")]
        [property: Browsable(true)]
        [property: JsonProperty(PropertyName = "OutputFile")]
        private string _outputFile;
        /// <summary>
        /// 必须设置成果输出文件。
        /// </summary>
        public override bool CheckParam(Action<string> action)
        {
            // Whitespace-only paths count as unset, so "  " fails like null or empty, and the
            // message goes to action before false is returned.
            if (!string.IsNullOrWhiteSpace(OutputFile)) return true;
            action("成果输出文件必须设置。");
            return false;
        }
    }



}
