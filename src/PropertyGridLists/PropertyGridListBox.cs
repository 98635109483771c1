using System.Drawing;
using System;
using System.Linq;
using System.Windows.Forms;

namespace PropertyGridLists
{
    /// <summary>
    /// 集合编辑窗口中的列表框，
    /// 与同一容器中的属性网格面板配合，显示所选元素的属性信息
    /// </summary>
    internal class PropertyGridListBox : ListBox
    {
        // 这是一个属性网格面板，用来显示所选元素的属性信息
        private PropertyGrid? propertyGrid;
        private Message lastMessage;

        /// <summary>
        /// 获取同一容器中的属性网格面板
        /// </summary>
        private PropertyGrid? PropertyGrid
        {
            get
            {
                if(this.propertyGrid == null && this.Parent != null)
                {
                    // The grid is looked up once the list box has a parent, then cached. A grid
                    // added later, or a change of parent, is not picked up. When none is found,
                    // the lookup is repeated on the next access.
                    this.propertyGrid = this.Parent.Controls.OfType<PropertyGrid>().FirstOrDefault();
                }
                return this.propertyGrid;
            }
        }

        /// <summary>
        /// 滚动列表，使指定索引的元素位于顶部
        /// </summary>
        /// <param name="index">元素索引</param>
        public void ScrollToIndex(int index)
        {
            // Out-of-range indexes are ignored. With 5 items, an index of 5 or of -1 does nothing.
            if(index >= 0 && index < this.Items.Count)
            {
                this.TopIndex = index;
            }
        }
    }
}
