namespace APP31
{
    /// <summary>
    /// 退出程序 回调 函数
    /// </summary>
    public delegate void exitCallBack();
}
