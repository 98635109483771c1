using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using CalraZo.Base;
using CalraZo.Base.Attributes;
using CalraZo.Base.Model;
using CalraZo.WinFormUI.Controls;
using CalraZo.WinFormUI.Controls.Enums;

namespace CalraZo;

/// <summary>
/// 主窗口：列出全部任务文档，编辑所选文档的参数与输入文件，并运行其任务。
/// </summary>
public class MainForm : Form
{
    private readonly TreeView documentTree = new() { Dock = DockStyle.Fill, HideSelection = false };
    private readonly Label titleLabel = new() { Dock = DockStyle.Top, Height = 48, Padding = new Padding(6), Font = new Font(SystemFonts.DefaultFont.FontFamily, 10) };
    private readonly PropertyGrid propertyGrid = new() { Dock = DockStyle.Fill, ToolbarVisible = false };
    private readonly FileListViewExt fileList = new() { Dock = DockStyle.Fill };
    private readonly LogListBox logList = new() { Dock = DockStyle.Fill };
    private readonly ProgressBar progressBar = new() { Dock = DockStyle.Fill };
    private readonly Button addButton = new() { Text = "添加文件", AutoSize = true };
    private readonly Button removeButton = new() { Text = "移除文件", AutoSize = true };
    private readonly Button runButton = new() { Text = "运行", AutoSize = true };
    private readonly Button cancelButton = new() { Text = "取消", AutoSize = true, Enabled = false };

    private IRuleDocument document;
    private volatile bool cancelRequested;

    public MainForm()
    {
        Text = "CalraZo - Excel/Word 文件批量处理";
        Size = new Size(1200, 800);
        StartPosition = FormStartPosition.CenterScreen;

        var buttons = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
        buttons.Controls.AddRange([addButton, removeButton, runButton, cancelButton]);
        var filePanel = new Panel { Dock = DockStyle.Fill };
        filePanel.Controls.Add(fileList);
        filePanel.Controls.Add(buttons);

        var work = new SplitContainer { Dock = DockStyle.Fill };
        work.Panel1.Controls.Add(propertyGrid);
        work.Panel2.Controls.Add(filePanel);

        var bottom = new TableLayoutPanel { Dock = DockStyle.Fill, RowCount = 2 };
        bottom.RowStyles.Add(new RowStyle(SizeType.Absolute, 24));
        bottom.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
        bottom.Controls.Add(progressBar, 0, 0);
        bottom.Controls.Add(logList, 0, 1);

        var right = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
        right.Panel1.Controls.Add(work);
        right.Panel1.Controls.Add(titleLabel);
        right.Panel2.Controls.Add(bottom);

        var main = new SplitContainer { Dock = DockStyle.Fill };
        main.Panel1.Controls.Add(documentTree);
        main.Panel2.Controls.Add(right);
        Controls.Add(main);
        Load += (_, _) => (main.SplitterDistance, right.SplitterDistance, work.SplitterDistance) = (260, 500, 480);

        foreach (var group in FindDocuments().GroupBy(d => d.Group.Group))
        {
            var groupNode = documentTree.Nodes.Add(group.Key);
            foreach (var entry in group)
            {
                groupNode.Nodes.Add(new TreeNode(entry.Task.Title) { Tag = entry, ToolTipText = entry.Task.Description });
            }
        }
        documentTree.ExpandAll();
        documentTree.AfterSelect += (_, e) => SelectDocument(e.Node.Tag as DocumentEntry);
        addButton.Click += (_, _) => AddFiles();
        removeButton.Click += (_, _) => fileList.RemoveFiles(fileList.SelectFiles);
        runButton.Click += (_, _) => Run();
        cancelButton.Click += (_, _) => cancelRequested = true;
        SetWorkEnabled(false);
    }

    /// <summary>
    /// 一个任务文档及其特性。
    /// </summary>
    public record DocumentEntry(Type Type, DocumentTaskAttribute Task, DocumentGroupAttribute Group);

    /// <summary>
    /// 程序中全部任务文档，按分组顺序、组内顺序排列。
    /// </summary>
    public static List<DocumentEntry> FindDocuments()
    {
        return typeof(MainForm).Assembly.GetTypes()
            .Where(t => !t.IsAbstract && typeof(IRuleDocument).IsAssignableFrom(t))
            .Select(t => new DocumentEntry(t, t.GetCustomAttribute<DocumentTaskAttribute>(), t.GetCustomAttribute<DocumentGroupAttribute>()))
            .Where(d => d.Task != null && d.Group != null)
            .OrderBy(d => d.Group.GroupOrder).ThenBy(d => d.Group.Group).ThenBy(d => d.Task.ItemOrder).ThenBy(d => d.Task.Title)
            .ToList();
    }

    private void SelectDocument(DocumentEntry entry)
    {
        if (entry == null) return;
        document = (IRuleDocument)Activator.CreateInstance(entry.Type);
        titleLabel.Text = $"{entry.Task.Title}：{entry.Task.Description}";
        propertyGrid.SelectedObject = document.Param;
        fileList.ClearObjects();
        SetWorkEnabled(true);
    }

    private void AddFiles()
    {
        using var dialog = new OpenFileDialog { Multiselect = true, Filter = document.AddFileFilter ?? "所有文件(*.*)|*.*" };
        if (dialog.ShowDialog(this) != DialogResult.OK) return;
        var allowed = document.AllowAddFileType;
        var files = dialog.FileNames
            .Where(f => allowed == null || !allowed.StartsWith(".") || allowed.Split(';').Any(ext => f.EndsWith(ext, StringComparison.OrdinalIgnoreCase)))
            .Where(f => !fileList.Files.Contains(f))
            .ToArray();
        foreach (var file in files)
        {
            fileList.AddFile(file);
        }
        document.AddFiles(files, p => BeginInvoke(new Action(() => ShowProgress(p))));
    }

    private void Run()
    {
        if (!document.CheckParam(message => Log(message, LogType.Error))) return;
        var task = document.CreateTask(fileList.Files.ToArray());
        if (task == null)
        {
            Log("该功能没有可运行的任务。", LogType.Warn);
            return;
        }
        cancelRequested = false;
        SetRunning(true);
        Log($"任务开始，共 {task.SrcFiles?.Length ?? 0} 个文件。", LogType.Info);
        System.Threading.Tasks.Task.Run(() =>
        {
            string message;
            LogType type;
            try
            {
                var done = task.Start(p =>
                {
                    BeginInvoke(new Action(() => ShowProgress(p)));
                    return !cancelRequested;
                });
                (message, type) = done ? ("任务完成。", LogType.Success) : cancelRequested ? ("任务已取消。", LogType.Warn) : ("任务未完成。", LogType.Error);
            }
            catch (Exception ex)
            {
                (message, type) = ($"任务失败：{ex.Message}", LogType.Error);
            }
            BeginInvoke(new Action(() =>
            {
                Log(message, type);
                SetRunning(false);
            }));
        });
    }

    private void ShowProgress(ReportProgress progress)
    {
        progressBar.Maximum = Math.Max(progress.Maximum, 1);
        progressBar.Value = Math.Min(Math.Max(progress.Value, 0), progressBar.Maximum);
        if (!string.IsNullOrEmpty(progress.Message)) Log(progress.Message, LogType.Info);
    }

    private void Log(string message, LogType type)
    {
        logList.Items.Add(new LogListBoxItem($"{DateTime.Now:HH:mm:ss} {message}", type, DateTime.Now));
        logList.TopIndex = logList.Items.Count - 1;
    }

    private void SetRunning(bool running)
    {
        SetWorkEnabled(!running);
        documentTree.Enabled = !running;
        cancelButton.Enabled = running;
    }

    private void SetWorkEnabled(bool enabled)
    {
        addButton.Enabled = removeButton.Enabled = runButton.Enabled = enabled;
    }
}
