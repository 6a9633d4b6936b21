namespace APP31.Properties
{
    /// <summary>
    /// 强类型资源类：暂停/恢复按钮的图片
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("APP31.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap pause1
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("pause1"); }
        }

        internal static global::System.Drawing.Bitmap play1
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("play1"); }
        }
    }
}
