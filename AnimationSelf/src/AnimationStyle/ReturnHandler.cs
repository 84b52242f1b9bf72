namespace AnimationSelf.AnimationStyle
{
    /// <summary>
    /// 自定义事例,没有参数返回方法
    /// </summary>
    public delegate void ReturnHandler();
}
