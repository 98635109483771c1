namespace CalraZo.Core.Extensions;

public static class ObjectExtensions
{
    /// <summary>
    /// 以 init 初始化对象并返回该对象。
    /// </summary>
    public static T Add<T>(this T target, Action<T> init)
    {
        init(target);
        return target;
    }
}
