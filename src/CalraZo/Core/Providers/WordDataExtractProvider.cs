using NPOI.XWPF.UserModel;
using CalraZo.Core.RuleInterface;
using CalraZo.Core.Rules;

namespace CalraZo.Core.Providers
{
    /// <summary>
    /// Word文件数据读取抽象Provider
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class WordDataExtractProvider<T> : IWordDataExtractProvider<T>, IWordDataExtractProvider
        where T : OutputColumnBaseRule, new()
    {
        /// <summary>
        /// 数据读取规则
        /// </summary>
        private readonly T _rule;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="rule">数据读取规则</param>
        protected WordDataExtractProvider(T rule)
        {
            // The rule is stored in a readonly field, so overriding ReadRule can change what is
            // returned but not the stored rule.
            _rule = rule;
        }

        /// <summary>
        /// 抽象方法，提取数据结果
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        public abstract dynamic ExtractValue(XWPFDocument doc);
            

        /// <summary>
        /// Virtual so subclasses may expose a derived rule; the base returns the constructor
        /// argument unchanged.
        /// </summary>
        public virtual T ReadRule => _rule;
    }
}
