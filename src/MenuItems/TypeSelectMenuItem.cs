/*
 * Declares a menu item that carries a Type, readable through ItemType().
 */
using System;
using System.Windows.Forms;

namespace MenuItems
{
    internal class TypeSelectMenuItem : ToolStripMenuItem
    {
        private Type itemType;

        public Type ItemType() => itemType;
    }
}
