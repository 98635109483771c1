/*
 * Edits a caller's list of path strings in a modal dialog. The constructor builds the controls,
 * then loads the list into a details-view list view with one row per path, skipping paths that
 * repeat when case is ignored, and gives each row a file icon. The add, remove, clear, move and
 * copy buttons act on the view alone. btn_OK_Click is the only code here that changes the list's
 * contents: it refills the same instance in view order. Cancel leaves the list as it was, and
 * activating a row launches the first selected file.
 */
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using CalraZo;
using CalraZo.WinFormUI;
using CalraZo.WinFormUI.Controls;

namespace CalraZo.Editor
{
    /// <summary>
    /// 用于 List&lt;string&gt; 文件列表的简易编辑器
    /// </summary>
    public class FileListForm : BaseDialogForm
    {
        #region 控件
        /// <summary>
        /// Owns FileIcon_ImageList, because the image list is created with this container, so
        /// disposing it in Dispose also releases the collected icon images.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Button OK_Button;
        private Button Cancel_Button;
        private Button SelectFile_Button;
        private System.Windows.Forms.OpenFileDialog OpenFileDialog;
        /// <summary>
        /// Each row holds one path in its item Text, which is the value read back by OK, copy and
        /// activation.
        /// </summary>
        private FileListView File_ListView;
        private ColumnHeader FileName_ColumnHeader;
        private ColumnHeader EXName_ColumnHeader;
        private ColumnHeader Size_ColumnHeader;
        private ColumnHeader Type_ColumnHeader;
        private ColumnHeader CreateTime_ColumnHeader;
        private ColumnHeader ModifyTime_ColumnHeader;
        private ColumnHeader Directory_ColumnHeader;
        private ColumnHeader OpenCmd_ColumnHeader;
        /// <summary>
        /// Small-icon source for the list view. It gains one image per added path that yields an
        /// icon, plus one shared default image.
        /// </summary>
        private ImageList FileIcon_ImageList;
        private Button Clear_Button;
        private Button Up_Button;
        private Button Down_Button;
        private Button Remove_Button;
        private Button Copy_Button;
        #endregion

        #region 构造函数
        /// <summary>
        /// 根据传入的列表初始化窗体
        /// </summary>
        public FileListForm(List<string> initialFiles)
        {
            // This must run before LoadFileList, because adding rows needs File_ListView and
            // FileIcon_ImageList to exist.
            this.InitializeComponent();
            // 保存传入的列表引用
            this.FileList = initialFiles;
            // FileList must be assigned first, because LoadFileList reads it.
            this.LoadFileList();
        }

        /// <summary>
        /// 将传入的列表显示到 ListView 中
        /// </summary>
        private void LoadFileList()
        {
            // A null list leaves the view empty.
            if(this.FileList == null)
            {
                return;
            }
            // The view is filled from a copy. Entries that repeat while ignoring case appear only
            // once. FileList itself is rewritten only in btn_OK_Click.
            this.AppendFilesToView([.. this.FileList]);
        }
        #endregion

        #region 属性
        /// <summary>
        /// 编辑后得到的列表
        /// </summary>
        public List<string> FileList
        {
            // Holds the caller's list instance itself, not a copy, so rewriting its contents on OK
            // is how the edit reaches the caller.
            get; set;
        }
        #endregion

        #region 事件
        /// <summary>
        /// 清空列表
        /// </summary>
        private void BtnClear_Click(object? sender, EventArgs e)
        {
            // Only the view is cleared. FileList is untouched until OK is pressed.
            this.File_ListView.Items.Clear();
        }

        /// <summary>
        /// 上移选定文件
        /// </summary>
        private void btnUp_Click(object? sender, EventArgs e)
        {
            // Moves the selected rows one place towards the top, using the view's own method;
            // FileList is not touched until OK.
            this.File_ListView.MoveSelectedItems(-1);
        }

        /// <summary>
        /// 将所选文件复制到剪贴板
        /// </summary>
        private void btn_Copy_Click(object? sender, EventArgs e)
        {
            // With nothing selected there is nothing to copy.
            if(this.File_ListView.SelectedItems?.Count == 0)
            {
                return;
            }

            // Paths are gathered in the order SelectedItems yields them, each taken from the row's
            // Text.
            List<string> filePaths = [];
            foreach(ListViewItem item in this.File_ListView.SelectedItems)
            {
                filePaths.Add(item.Text);
            }
            // Two selected items "a.txt" and "b.txt" give "a.txt" and "b.txt" on separate lines,
            // joined by Environment.NewLine.
            this.CopyFilesToClipboard(string.Join(Environment.NewLine, filePaths));
        }
        /// <summary>
        /// 点击确定按钮
        /// </summary>
        private void btn_OK_Click(object? sender, EventArgs e)
        {
            // 将当前 ListView 中的所有文件路径回写到 FileList
            this.FileList.Clear();
            // The caller's own list instance is refilled in the current view order, so the caller
            // sees the edit through the same reference. Cancel never reaches this, so the list
            // stays as it was.
            foreach(ListViewItem item in this.File_ListView.Items)
            {
                this.FileList.Add(item.Text);
            }
        }
        /// <summary>
        /// 下移选定文件
        /// </summary>
        private void btnDown_Click(object sender, EventArgs e)
        {
            // Same as moving up, with the offset reversed so rows move one place down.
            this.File_ListView.MoveSelectedItems(1);
        }

        /// <summary>
        /// 删除选定文件
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            // Removes the selected rows from the view only; the list passed in changes only when
            // OK is pressed.
            if(this.File_ListView.SelectedItems.Count > 0)
            {
                foreach(ListViewItem item in this.File_ListView.SelectedItems)
                {
                    this.File_ListView.Items.Remove(item);
                }
            }
        }
        /// <summary>
        /// 选择文件
        /// </summary>
        private void BtnSelectFile_Click(object sender, EventArgs e)
        {
            // Multiselect is on, so FileNames may hold several paths.
            if(this.OpenFileDialog.ShowDialog() == DialogResult.OK)
            {
                // Picked files go through the same case-insensitive duplicate check as the initial
                // load, so a path already shown is skipped.
                this.AppendFilesToView(this.OpenFileDialog.FileNames);
            }
        }
        /// <summary>
        /// 将多个文件路径添加到 ListView 中
        /// </summary>
        /// <param name="filePaths">要添加的文件路径数组</param>
        private void AppendFilesToView(string[] filePaths)
        {
            // 如果列表为空，或者传入null，直接返回
            if(filePaths == null || filePaths.Length == 0)
            {
                return;
            }

            // Each path is checked against rows already present, and also against earlier paths in
            // this same batch, since every accepted path is added before the next is checked. The
            // check ignores case.
            foreach(string path in filePaths)
            {
                // 如果该路径已存在，则跳过（防止重复添加）
                if(this.File_ListView.Items.Cast<ListViewItem>()
                                    .Any(it => it.Text.Equals(path, StringComparison.OrdinalIgnoreCase)))
                {
                    continue;
                }

                // 获取图标
                Icon? icon = IconExtractor.ExtractIcon(path, LargeIcon: false);

                // 构造 ListView 项
                ListViewItem lvi = new (path);

                // 如果有图标则使用，否则用默认“文件图标”
                if(icon != null)
                {
                    // String hash codes in .NET are only stable within one process run, so these
                    // keys are for this session only.
                    string resKey = "resKey" + path.GetHashCode();
                    // ToBitmap makes a separate image, which lets the icon be disposed on the next
                    // line.
                    this.FileIcon_ImageList.Images.Add(resKey, icon.ToBitmap());
                    icon.Dispose();
                    lvi.ImageKey = resKey;
                }
                else
                {
                    // The default image is added the first time it is needed, then shared by every
                    // row whose file gave no icon.
                    if(!this.FileIcon_ImageList.Images.ContainsKey("FileDefaultIcon"))
                        this.FileIcon_ImageList.Images.Add("FileDefaultIcon", SystemIcons.Application);
                    lvi.ImageKey = "FileDefaultIcon";
                }

                // 添加一行后，根据列数设置子项
                for(int i = 1; i < this.File_ListView.Columns.Count; i++)
                {
                    // SubItems starts with only the path cell and each pass adds one cell, so here
                    // SubItems.Count equals i and valTxt comes out empty; with eight columns a row
                    // ends with seven added cells.
                    string valTxt = i < lvi.SubItems.Count ? lvi.SubItems[i].Text : string.Empty;
                    string colHeader = this.File_ListView.Columns[i].Text;

                    // 如果是“扩展名”
                    if(colHeader.Equals(this.EXName_ColumnHeader.Text))
                    {
                        // The extension column gets a ListViewSubItem owned by lvi; its text is
                        // the same valTxt used by the other branch.
                        ListViewItem.ListViewSubItem item = new (lvi, valTxt);
                        lvi.SubItems.Add(item);
                    }
                    else
                    {
                        lvi.SubItems.Add(valTxt);
                    }
                }
                // 添加到 ListView
                this.File_ListView.Items.Add(lvi);
            }
        }

        /// <summary>
        /// 释放窗体使用的组件
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit dispose; a finalizer call goes straight
            // to the base.
            if(disposing)
            {
                this.components?.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Runs when the user activates a row in the list view.
        /// </summary>
        private void File_ListView_ItemActivate(object sender, EventArgs e)
        {
            if(this.File_ListView.SelectedItems.Count == 0)
            {
                return;
            }

            // Only the first selected row is opened, even when several are selected.
            string file = this.File_ListView.SelectedItems[0].Text;
            RemoteOperate.LaunchFile(file);
        }
        #endregion

        #region 窗体布局
        /// <summary>
        /// OK_Button carries DialogResult.OK, so its Click handler writes the rows back before the
        /// dialog closes and ShowDialog returns. Cancel_Button has no handler and simply closes
        /// with Cancel. SmallImageList ties the view to FileIcon_ImageList, which is what lets the
        /// ImageKey values set on rows find their images.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.OK_Button = new Button();
            this.Cancel_Button = new Button();
            this.SelectFile_Button = new Button();
            this.OpenFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.File_ListView = new FileListView();
            this.FileName_ColumnHeader = new ColumnHeader();
            this.EXName_ColumnHeader = new ColumnHeader();
            this.Size_ColumnHeader = new ColumnHeader();
            this.Type_ColumnHeader = new ColumnHeader();
            this.CreateTime_ColumnHeader = new ColumnHeader();
            this.ModifyTime_ColumnHeader = new ColumnHeader();
            this.Directory_ColumnHeader = new ColumnHeader();
            this.OpenCmd_ColumnHeader = new ColumnHeader();
            this.FileIcon_ImageList = new ImageList(this.components);
            this.Clear_Button = new Button();
            this.Up_Button = new Button();
            this.Down_Button = new Button();
            this.Remove_Button = new Button();
            this.Copy_Button = new Button();
            this.SuspendLayout();
            //
            // File_ListView
            //
            this.File_ListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.File_ListView.Columns.AddRange(new ColumnHeader[]
            {
                this.FileName_ColumnHeader,
                this.EXName_ColumnHeader,
                this.Size_ColumnHeader,
                this.Type_ColumnHeader,
                this.CreateTime_ColumnHeader,
                this.ModifyTime_ColumnHeader,
                this.Directory_ColumnHeader,
                this.OpenCmd_ColumnHeader
            });
            this.File_ListView.FullRowSelect = true;
            this.File_ListView.HideSelection = false;
            this.File_ListView.Location = new Point(12, 12);
            this.File_ListView.Name = "File_ListView";
            this.File_ListView.Size = new Size(600, 380);
            this.File_ListView.SmallImageList = this.FileIcon_ImageList;
            this.File_ListView.TabIndex = 0;
            this.File_ListView.View = View.Details;
            this.File_ListView.ItemActivate += this.File_ListView_ItemActivate;
            //
            // 列
            //
            this.FileName_ColumnHeader.Text = "文件名";
            this.FileName_ColumnHeader.Width = 200;
            this.EXName_ColumnHeader.Text = "扩展名";
            this.EXName_ColumnHeader.Width = 60;
            this.Size_ColumnHeader.Text = "大小";
            this.Size_ColumnHeader.Width = 70;
            this.Type_ColumnHeader.Text = "类型";
            this.Type_ColumnHeader.Width = 80;
            this.CreateTime_ColumnHeader.Text = "创建时间";
            this.CreateTime_ColumnHeader.Width = 120;
            this.ModifyTime_ColumnHeader.Text = "修改时间";
            this.ModifyTime_ColumnHeader.Width = 120;
            this.Directory_ColumnHeader.Text = "所在目录";
            this.Directory_ColumnHeader.Width = 200;
            this.OpenCmd_ColumnHeader.Text = "打开方式";
            this.OpenCmd_ColumnHeader.Width = 100;
            //
            // FileIcon_ImageList
            //
            this.FileIcon_ImageList.ColorDepth = ColorDepth.Depth32Bit;
            this.FileIcon_ImageList.ImageSize = new Size(16, 16);
            //
            // OpenFileDialog
            //
            this.OpenFileDialog.Filter = "所有文件 (*.*)|*.*";
            this.OpenFileDialog.Multiselect = true;
            this.OpenFileDialog.Title = "选择文件";
            //
            // SelectFile_Button
            //
            this.SelectFile_Button.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.SelectFile_Button.Image = Properties.Resources.openFile;
            this.SelectFile_Button.Location = new Point(624, 12);
            this.SelectFile_Button.Name = "SelectFile_Button";
            this.SelectFile_Button.Size = new Size(96, 30);
            this.SelectFile_Button.TabIndex = 1;
            this.SelectFile_Button.Text = "添加文件";
            this.SelectFile_Button.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.SelectFile_Button.Click += this.BtnSelectFile_Click;
            //
            // Remove_Button
            //
            this.Remove_Button.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.Remove_Button.Image = Properties.Resources.delete;
            this.Remove_Button.Location = new Point(624, 48);
            this.Remove_Button.Name = "Remove_Button";
            this.Remove_Button.Size = new Size(96, 30);
            this.Remove_Button.TabIndex = 2;
            this.Remove_Button.Text = "删除";
            this.Remove_Button.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.Remove_Button.Click += this.btnRemove_Click;
            //
            // Clear_Button
            //
            this.Clear_Button.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.Clear_Button.Location = new Point(624, 84);
            this.Clear_Button.Name = "Clear_Button";
            this.Clear_Button.Size = new Size(96, 30);
            this.Clear_Button.TabIndex = 3;
            this.Clear_Button.Text = "清空";
            this.Clear_Button.Click += this.BtnClear_Click;
            //
            // Up_Button
            //
            this.Up_Button.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.Up_Button.Image = Properties.Resources.up;
            this.Up_Button.Location = new Point(624, 120);
            this.Up_Button.Name = "Up_Button";
            this.Up_Button.Size = new Size(96, 30);
            this.Up_Button.TabIndex = 4;
            this.Up_Button.Text = "上移";
            this.Up_Button.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.Up_Button.Click += this.btnUp_Click;
            //
            // Down_Button
            //
            this.Down_Button.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.Down_Button.Image = Properties.Resources.down;
            this.Down_Button.Location = new Point(624, 156);
            this.Down_Button.Name = "Down_Button";
            this.Down_Button.Size = new Size(96, 30);
            this.Down_Button.TabIndex = 5;
            this.Down_Button.Text = "下移";
            this.Down_Button.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.Down_Button.Click += this.btnDown_Click;
            //
            // Copy_Button
            //
            this.Copy_Button.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.Copy_Button.Image = Properties.Resources.copy;
            this.Copy_Button.Location = new Point(624, 192);
            this.Copy_Button.Name = "Copy_Button";
            this.Copy_Button.Size = new Size(96, 30);
            this.Copy_Button.TabIndex = 6;
            this.Copy_Button.Text = "复制路径";
            this.Copy_Button.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.Copy_Button.Click += this.btn_Copy_Click;
            //
            // OK_Button
            //
            this.OK_Button.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.OK_Button.DialogResult = DialogResult.OK;
            this.OK_Button.Image = Properties.Resources.save;
            this.OK_Button.Location = new Point(624, 326);
            this.OK_Button.Name = "OK_Button";
            this.OK_Button.Size = new Size(96, 30);
            this.OK_Button.TabIndex = 7;
            this.OK_Button.Text = "确定";
            this.OK_Button.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.OK_Button.Click += this.btn_OK_Click;
            //
            // Cancel_Button
            //
            this.Cancel_Button.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.Cancel_Button.DialogResult = DialogResult.Cancel;
            this.Cancel_Button.Image = Properties.Resources.exit;
            this.Cancel_Button.Location = new Point(624, 362);
            this.Cancel_Button.Name = "Cancel_Button";
            this.Cancel_Button.Size = new Size(96, 30);
            this.Cancel_Button.TabIndex = 8;
            this.Cancel_Button.Text = "取消";
            this.Cancel_Button.TextImageRelation = TextImageRelation.ImageBeforeText;
            //
            // FileListForm
            //
            this.ClientSize = new Size(732, 404);
            this.Controls.Add(this.File_ListView);
            this.Controls.Add(this.SelectFile_Button);
            this.Controls.Add(this.Remove_Button);
            this.Controls.Add(this.Clear_Button);
            this.Controls.Add(this.Up_Button);
            this.Controls.Add(this.Down_Button);
            this.Controls.Add(this.Copy_Button);
            this.Controls.Add(this.OK_Button);
            this.Controls.Add(this.Cancel_Button);
            this.Name = "FileListForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "文件列表";
            this.ResumeLayout(false);
        }
        #endregion

        #region 辅助方法
        /// <summary>
        /// 将文件路径文本添加到剪贴板
        /// </summary>
        /// <param name="filePathsString">以换行分隔的文件路径</param>
        private void CopyFilesToClipboard(string filePathsString)
        {
            //判断文件列表是否为空
            if(string.IsNullOrEmpty(filePathsString))
            {
                // An empty joined string stops here, before the clipboard is touched.
                return;
            }

            // 使用 DataObject 和 SetDataObject
            DataObject dataObject = new (DataFormats.Text, filePathsString);

            // 重试剪贴板操作
            Retry.Invoke(() =>
            {
                // Passing true keeps the text on the clipboard after this application exits.
                Clipboard.SetDataObject(dataObject, true);
            }, 3, 100);
        }
        #endregion
    }
}
