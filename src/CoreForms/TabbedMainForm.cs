/*
 * Dialog form whose single piece of outside state is a file path. The constructor writes the path
 * into FilePath_TextBox, and FilePath reads it back from there. The rest is a row of toolbar
 * buttons, a multiline text box and one tab page with name and path fields. OK, Cancel and Exit
 * close the form through their DialogResult settings, and the caller reads FilePath afterwards.
 */
using System.Windows.Forms;
using System.Drawing;
using CalraZo.WinFormUI;

namespace CoreForms
{
    /// <summary>
    /// 带选项卡页的文件路径编辑窗体
    /// </summary>
    internal class TabbedMainForm : BaseForm
    {
        /// <summary>
        /// Stays empty in InitializeComponent, because no component is created with it; Dispose
        /// still releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private TextBox Content_TextBox;
        private Button AddRule_Button;
        private Button OpenFile_Button;
        private Button Save_Button;
        private Button Copy_Button;
        private Button Paste_Button;
        private Button Delete_Button;
        private Button Up_Button;
        private Button Down_Button;
        private Button Apply_Button;
        private Button Clear_Button;
        private Button Refresh_Button;
        private Button Exit_Button;
        private TabControl Main_TabControl;
        private TabPage General_TabPage;
        private Label Title_Label;
        private Label Name_Label;
        private TextBox Name_TextBox;
        private Label FilePath_Label;
        private TextBox FilePath_TextBox;
        private Button Browse_Button;
        private Button OK_Button;
        private Button Cancel_Button;

        /// <summary>
        /// 构造函数，接收初始文件路径。
        /// </summary>
        /// <param name="filePath">初始文件路径。</param>
        public TabbedMainForm(string filePath)
        {
            // The controls must exist before the initial path is written into FilePath_TextBox.
            this.InitializeComponent();
            // Null becomes an empty box, since TextBox.Text treats null as empty.
            this.FilePath_TextBox.Text = filePath;
        }

        /// <summary>
        /// 窗体中编辑的文件路径
        /// </summary>
        public string FilePath
        {
            // This reads the text box directly, so it reflects whatever the box holds, even after
            // the dialog was cancelled.
            get
            {
                return this.FilePath_TextBox.Text;
            }
        }

        /// <summary>
        /// 应用按钮的点击事件处理方法。
        /// </summary>
        /// <param name="sender">触发事件的源对象。</param>
        /// <param name="e">事件参数。</param>
        private void Apply_Button_Click(object? sender, EventArgs e)
        {
        }

        private void Browse_Button_Click(object? sender, EventArgs e)
        {
        }

        /// <summary>
        /// OK_Button also has DialogResult.OK, so after this handler returns the form closes with
        /// OK.
        /// </summary>
        private void OK_Button_Click(object? sender, EventArgs e)
        {
        }

        /// <summary>
        /// Cancel_Button has DialogResult.Cancel, so the form closes with Cancel after this runs.
        /// </summary>
        private void Cancel_Button_Click(object? sender, EventArgs e)
        {
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源为 true，否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Managed parts are released only on an explicit dispose; a finalizer call goes
            // straight to the base.
            if(disposing)
            {
                // 释放组件容器和其内部的所有组件
                this.components?.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AcceptButton and CancelButton map Enter to OK and Esc to Cancel. Exit_Button also closes
        /// with Cancel. The tab page and tab control are resumed before the form, so child layout
        /// settles first.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Content_TextBox = new TextBox();
            this.AddRule_Button = new Button();
            this.OpenFile_Button = new Button();
            this.Save_Button = new Button();
            this.Copy_Button = new Button();
            this.Paste_Button = new Button();
            this.Delete_Button = new Button();
            this.Up_Button = new Button();
            this.Down_Button = new Button();
            this.Apply_Button = new Button();
            this.Clear_Button = new Button();
            this.Refresh_Button = new Button();
            this.Exit_Button = new Button();
            this.Main_TabControl = new TabControl();
            this.General_TabPage = new TabPage();
            this.Title_Label = new Label();
            this.Name_Label = new Label();
            this.Name_TextBox = new TextBox();
            this.FilePath_Label = new Label();
            this.FilePath_TextBox = new TextBox();
            this.Browse_Button = new Button();
            this.OK_Button = new Button();
            this.Cancel_Button = new Button();
            this.Main_TabControl.SuspendLayout();
            this.General_TabPage.SuspendLayout();
            this.SuspendLayout();
            //
            // 工具按钮
            //
            this.AddRule_Button.Image = CalraZo.Editor.Properties.Resources.addrule;
            this.AddRule_Button.Location = new Point(12, 12);
            this.AddRule_Button.Name = "AddRule_Button";
            this.AddRule_Button.Size = new Size(32, 32);
            this.AddRule_Button.TabIndex = 0;
            this.OpenFile_Button.Image = CalraZo.Editor.Properties.Resources.openFile;
            this.OpenFile_Button.Location = new Point(50, 12);
            this.OpenFile_Button.Name = "OpenFile_Button";
            this.OpenFile_Button.Size = new Size(32, 32);
            this.OpenFile_Button.TabIndex = 1;
            this.Save_Button.Image = CalraZo.Editor.Properties.Resources.save;
            this.Save_Button.Location = new Point(88, 12);
            this.Save_Button.Name = "Save_Button";
            this.Save_Button.Size = new Size(32, 32);
            this.Save_Button.TabIndex = 2;
            this.Copy_Button.Image = CalraZo.Editor.Properties.Resources.copy;
            this.Copy_Button.Location = new Point(126, 12);
            this.Copy_Button.Name = "Copy_Button";
            this.Copy_Button.Size = new Size(32, 32);
            this.Copy_Button.TabIndex = 3;
            this.Paste_Button.Image = CalraZo.Editor.Properties.Resources.paster;
            this.Paste_Button.Location = new Point(164, 12);
            this.Paste_Button.Name = "Paste_Button";
            this.Paste_Button.Size = new Size(32, 32);
            this.Paste_Button.TabIndex = 4;
            this.Delete_Button.Image = CalraZo.Editor.Properties.Resources.delete;
            this.Delete_Button.Location = new Point(202, 12);
            this.Delete_Button.Name = "Delete_Button";
            this.Delete_Button.Size = new Size(32, 32);
            this.Delete_Button.TabIndex = 5;
            this.Up_Button.Image = CalraZo.Editor.Properties.Resources.up;
            this.Up_Button.Location = new Point(240, 12);
            this.Up_Button.Name = "Up_Button";
            this.Up_Button.Size = new Size(32, 32);
            this.Up_Button.TabIndex = 6;
            this.Down_Button.Image = CalraZo.Editor.Properties.Resources.down;
            this.Down_Button.Location = new Point(278, 12);
            this.Down_Button.Name = "Down_Button";
            this.Down_Button.Size = new Size(32, 32);
            this.Down_Button.TabIndex = 7;
            this.Apply_Button.Location = new Point(316, 12);
            this.Apply_Button.Name = "Apply_Button";
            this.Apply_Button.Size = new Size(64, 32);
            this.Apply_Button.TabIndex = 8;
            this.Apply_Button.Text = "应用";
            this.Apply_Button.Click += this.Apply_Button_Click;
            this.Clear_Button.Location = new Point(386, 12);
            this.Clear_Button.Name = "Clear_Button";
            this.Clear_Button.Size = new Size(64, 32);
            this.Clear_Button.TabIndex = 9;
            this.Clear_Button.Text = "清空";
            this.Refresh_Button.Location = new Point(456, 12);
            this.Refresh_Button.Name = "Refresh_Button";
            this.Refresh_Button.Size = new Size(64, 32);
            this.Refresh_Button.TabIndex = 10;
            this.Refresh_Button.Text = "刷新";
            this.Exit_Button.DialogResult = DialogResult.Cancel;
            this.Exit_Button.Image = CalraZo.Editor.Properties.Resources.exit;
            this.Exit_Button.Location = new Point(526, 12);
            this.Exit_Button.Name = "Exit_Button";
            this.Exit_Button.Size = new Size(32, 32);
            this.Exit_Button.TabIndex = 11;
            //
            // Content_TextBox
            //
            this.Content_TextBox.Location = new Point(12, 50);
            this.Content_TextBox.Multiline = true;
            this.Content_TextBox.Name = "Content_TextBox";
            this.Content_TextBox.ScrollBars = ScrollBars.Vertical;
            this.Content_TextBox.Size = new Size(546, 80);
            this.Content_TextBox.TabIndex = 12;
            //
            // Main_TabControl
            //
            this.Main_TabControl.Controls.Add(this.General_TabPage);
            this.Main_TabControl.Location = new Point(12, 136);
            this.Main_TabControl.Name = "Main_TabControl";
            this.Main_TabControl.SelectedIndex = 0;
            this.Main_TabControl.Size = new Size(546, 150);
            this.Main_TabControl.TabIndex = 13;
            //
            // General_TabPage
            //
            this.General_TabPage.Controls.Add(this.Title_Label);
            this.General_TabPage.Controls.Add(this.Name_Label);
            this.General_TabPage.Controls.Add(this.Name_TextBox);
            this.General_TabPage.Controls.Add(this.FilePath_Label);
            this.General_TabPage.Controls.Add(this.FilePath_TextBox);
            this.General_TabPage.Controls.Add(this.Browse_Button);
            this.General_TabPage.Location = new Point(4, 26);
            this.General_TabPage.Name = "General_TabPage";
            this.General_TabPage.Padding = new Padding(3);
            this.General_TabPage.Size = new Size(538, 120);
            this.General_TabPage.TabIndex = 0;
            this.General_TabPage.Text = "常规";
            this.General_TabPage.UseVisualStyleBackColor = true;
            //
            // Title_Label
            //
            this.Title_Label.AutoSize = true;
            this.Title_Label.Location = new Point(8, 8);
            this.Title_Label.Name = "Title_Label";
            this.Title_Label.TabIndex = 0;
            this.Title_Label.Text = "基本信息";
            //
            // Name_Label
            //
            this.Name_Label.AutoSize = true;
            this.Name_Label.Location = new Point(8, 40);
            this.Name_Label.Name = "Name_Label";
            this.Name_Label.TabIndex = 1;
            this.Name_Label.Text = "名称：";
            //
            // Name_TextBox
            //
            this.Name_TextBox.Location = new Point(80, 36);
            this.Name_TextBox.Name = "Name_TextBox";
            this.Name_TextBox.Size = new Size(440, 23);
            this.Name_TextBox.TabIndex = 2;
            //
            // FilePath_Label
            //
            this.FilePath_Label.AutoSize = true;
            this.FilePath_Label.Location = new Point(8, 76);
            this.FilePath_Label.Name = "FilePath_Label";
            this.FilePath_Label.TabIndex = 3;
            this.FilePath_Label.Text = "文件路径：";
            //
            // FilePath_TextBox
            //
            this.FilePath_TextBox.Location = new Point(80, 72);
            this.FilePath_TextBox.Name = "FilePath_TextBox";
            this.FilePath_TextBox.Size = new Size(360, 23);
            this.FilePath_TextBox.TabIndex = 4;
            //
            // Browse_Button
            //
            this.Browse_Button.Location = new Point(446, 70);
            this.Browse_Button.Name = "Browse_Button";
            this.Browse_Button.Size = new Size(74, 27);
            this.Browse_Button.TabIndex = 5;
            this.Browse_Button.Text = "浏览...";
            this.Browse_Button.Click += this.Browse_Button_Click;
            //
            // OK_Button
            //
            this.OK_Button.DialogResult = DialogResult.OK;
            this.OK_Button.Location = new Point(402, 296);
            this.OK_Button.Name = "OK_Button";
            this.OK_Button.Size = new Size(75, 30);
            this.OK_Button.TabIndex = 14;
            this.OK_Button.Text = "确定";
            this.OK_Button.Click += this.OK_Button_Click;
            //
            // Cancel_Button
            //
            this.Cancel_Button.DialogResult = DialogResult.Cancel;
            this.Cancel_Button.Location = new Point(483, 296);
            this.Cancel_Button.Name = "Cancel_Button";
            this.Cancel_Button.Size = new Size(75, 30);
            this.Cancel_Button.TabIndex = 15;
            this.Cancel_Button.Text = "取消";
            this.Cancel_Button.Click += this.Cancel_Button_Click;
            //
            // TabbedMainForm
            //
            this.AcceptButton = this.OK_Button;
            this.CancelButton = this.Cancel_Button;
            this.ClientSize = new Size(570, 338);
            this.Controls.Add(this.AddRule_Button);
            this.Controls.Add(this.OpenFile_Button);
            this.Controls.Add(this.Save_Button);
            this.Controls.Add(this.Copy_Button);
            this.Controls.Add(this.Paste_Button);
            this.Controls.Add(this.Delete_Button);
            this.Controls.Add(this.Up_Button);
            this.Controls.Add(this.Down_Button);
            this.Controls.Add(this.Apply_Button);
            this.Controls.Add(this.Clear_Button);
            this.Controls.Add(this.Refresh_Button);
            this.Controls.Add(this.Exit_Button);
            this.Controls.Add(this.Content_TextBox);
            this.Controls.Add(this.Main_TabControl);
            this.Controls.Add(this.OK_Button);
            this.Controls.Add(this.Cancel_Button);
            this.Name = "TabbedMainForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "选项";
            this.General_TabPage.ResumeLayout(false);
            this.General_TabPage.PerformLayout();
            this.Main_TabControl.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
