namespace CalraZo;

/// <summary>
/// 失败后重试的操作。
/// </summary>
public static class Retry
{
    /// <summary>
    /// 执行 action，抛出异常时等待 delayMilliseconds 后重试，最多执行 times 次；最后一次的异常照常抛出。
    /// </summary>
    public static void Invoke(Action action, int times, int delayMilliseconds)
    {
        for (int i = 1; ; i++)
        {
            try
            {
                action();
                return;
            }
            catch (Exception) when (i < times)
            {
                Thread.Sleep(delayMilliseconds);
            }
        }
    }
}
