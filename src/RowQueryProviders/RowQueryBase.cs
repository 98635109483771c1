/*
 * Serves as the base for providers that test whether a spreadsheet row meets a query rule of type
 * T. Match first checks that a rule is set, then either tests every existing cell or tests one
 * column's cell. The value test is left to MatchResult, which subclasses implement. Text and
 * Compare help subclasses turn a cell into text and check a comparison result against the rule's
 * condition.
 */
using NPOI.SS.UserModel;
using CalraZo.Core;
using CalraZo.Core.Providers;
using CalraZo.Core.RuleInterface;
using CalraZo.Core.Rules.QueryRules;

namespace RowQueryProviders;

/// <summary>
/// 查询操作抽象类。
/// </summary>
internal abstract class RowQueryBase<T> : IRowQueryProvider<T>, IContentQueryProvider where T : ContentQueryRule, new()
{
    public T? Rule { get; private set; }

    /// <summary>
    /// 规则句柄模式构造函数。
    /// </summary>
    protected RowQueryBase(T? rule)
    {
        Rule = rule;
    }

    /// <summary>
    /// 检查参数是否齐备，以及是否匹配。
    /// </summary>
    protected virtual void CheckArgument()
    {
        // Match calls this check first, so a missing rule throws here rather than causing a null
        // error later.
        if (Rule == null) throw new ArgumentException("规则属性为空。");
    }

    /// <summary>
    /// 判断一行Excel数据是否满足规则要求
    /// </summary>
    /// <param name="row">Excel行数据。</param>
    /// <returns>满足规则返回true,否则false。</returns>
    /// <summary>
    /// 查询列为空或 '*' 时行中任一单元格匹配即可，否则只看该列的单元格。
    /// </summary>
    public virtual bool Match(IRow row)
    {
        CheckArgument();
        if (row == null) return false;
        // "*" maps to -1. A letter is converted to a column index, and any negative result also
        // falls into the any-cell mode.
        var column = Rule!.Col == "*" ? -1 : MatchHelper.LetterToNumber(Rule.Col);
        // row.Cells holds only existing cells. In single-column mode a missing cell reaches
        // MatchResult as null.
        return column < 0 ? row.Cells.Any(MatchResult) : MatchResult(row.GetCell(column));
    }

    /// <summary>
    /// 单元格或值的文本。
    /// </summary>
    protected static string? Text(object? value) => value is ICell cell ? cell.ToString() : value?.ToString();

    /// <summary>
    /// 比较结果（小于0、0、大于0）是否满足查询条件。
    /// </summary>
    protected static bool Compare(int result, QueryRuleValueCondition condition) => condition switch
    {
        QueryRuleValueCondition.Equal => result == 0,
        QueryRuleValueCondition.NotEqual => result != 0,
        QueryRuleValueCondition.GreaterThan => result > 0,
        QueryRuleValueCondition.GreaterThanEqual => result >= 0,
        QueryRuleValueCondition.LessThan => result < 0,
        _ => result <= 0
    };

    /// <summary>
    /// 已获取内容是否满足规则。
    /// </summary>
    public abstract bool MatchResult(object? queryValue);
}
