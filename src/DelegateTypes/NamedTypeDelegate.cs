namespace DelegateTypes
{
    /// <summary>
    /// 对类型进行包装，以自定义的名称呈现该类型
    /// </summary>
    internal class NamedTypeDelegate : System.Reflection.TypeDelegator
    {
        // 返回自定义的类型名称
        public override string Name
            => "属性列表编辑器";
    }
}
