using CalraZo.Editor.ExtendCollectionEditors;
using System.Drawing;

namespace CalraZo.Editor
{
    /// <summary>
    /// Five end-position kinds are offered, and the array order sets the order of the choices.
    /// </summary>
    public class ReadTextRuleCollectionEditor : ExtendCollectionEditor
    {
        protected override Type[] CreateNewItemTypes()
        {
            return new Type[]
            {
                typeof(EndPositionCharRuleExt),
                typeof(EndPositionSignExt),
                typeof(EndPositionTableGroupIndexExt),
                typeof(EndPositionTableIndexExt),
                typeof(EndPositionFlagExt),
            };
        }
        /// <summary>
        /// The getter always returns 800 by 600, whatever was assigned.
        /// </summary>
        protected override Size FormSize { get => new Size(800, 600); set => base.FormSize = value; }
    }
}
