using NPOI.SS.UserModel;
using CalraZo.Core.Providers;
using CalraZo.Core.Rules.ContentValidateRule;

namespace SheetRules;

/// <summary>
/// Base class for sheet-level validation.
/// </summary>
internal abstract class SheetValidateProvider<T> : ContentValidateProvider<T>
    where T : SheetValidateRule, new()
{
    protected SheetValidateProvider(T rule) : base(rule)
    {
    }

    /// <summary>
    /// The only check here is that the sheet exists.
    /// </summary>
    protected bool ValidateSheet(ISheet? sheet)
    {
        if (sheet == null)
            return false;

        return true;
    }
}
