using System.Runtime.CompilerServices;
using CalraZo.Core.RuleInterface;
using CalraZo.Core.Rules.ContentReadRules;

namespace CalraZo.Core.Providers
{
    /// <summary>
    /// 文本匹配抽象Provider
    /// </summary>
    /// <typeparam name="T">文本匹配规则类型参数</typeparam>
    public abstract class TextMatchProvider<T> : ITextMatchProvider
        where T : ContentReadRule, new()
    {
        /// <summary>
        /// 文本匹配规则
        /// </summary>
        private T _rule;
        
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="rule">文本匹配规则</param>
        protected TextMatchProvider(T rule)
        {
            // Assignment runs before any subclass constructor body, so CheckArgument-style
            // validation cannot run here.
            MatchRule = rule;
        }

        /// <summary>
        /// 匹配结果方法
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        public abstract string MatchResult(string content);
        
        /// <summary>
        /// 获取文本匹配规则
        /// </summary>
        public T MatchRule
        {
            get => _rule;
            set => _rule = value;
        }
        
        /// <summary>
        /// 虚方法，检查规则参数
        /// </summary>
        protected virtual void CheckArgument()
        {
            
        }
    }
}
