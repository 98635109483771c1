namespace CalraZo.Utils.File;

/// <summary>
/// 路径与单元格名称常量。
/// </summary>
public static class Path
{
    /// <summary>默认列名。</summary>
    public const string CELL_NAME_A = "A";
}
