using System.Windows.Forms;

namespace CalraZo.WinFormUI;

/// <summary>
/// 程序窗体的基类。
/// </summary>
public class BaseForm : Form
{
}

/// <summary>
/// 对话框窗体的基类。
/// </summary>
public class BaseDialogForm : Form
{
}
