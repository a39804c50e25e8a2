namespace ConfiguratorV2.Properties
{
    /// <summary>
    /// Strongly typed access to the program's pictures in Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("ConfiguratorV2.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        private static global::System.Drawing.Bitmap GetBitmap(string name)
        {
            return (global::System.Drawing.Bitmap)ResourceManager.GetObject(name);
        }

        internal static global::System.Drawing.Bitmap folder { get { return GetBitmap("folder"); } }
        internal static global::System.Drawing.Bitmap filesave { get { return GetBitmap("filesave"); } }
        internal static global::System.Drawing.Bitmap fileopen { get { return GetBitmap("fileopen"); } }
        internal static global::System.Drawing.Bitmap encrypted { get { return GetBitmap("encrypted"); } }
        internal static global::System.Drawing.Bitmap db_comit { get { return GetBitmap("db_comit"); } }
        internal static global::System.Drawing.Bitmap mail_delete { get { return GetBitmap("mail_delete"); } }
        internal static global::System.Drawing.Bitmap connect_creating { get { return GetBitmap("connect_creating"); } }
        internal static global::System.Drawing.Bitmap advancedsettings { get { return GetBitmap("advancedsettings"); } }
        internal static global::System.Drawing.Bitmap connect_established { get { return GetBitmap("connect_established"); } }
        internal static global::System.Drawing.Bitmap connect_no { get { return GetBitmap("connect_no"); } }
        internal static global::System.Drawing.Bitmap help { get { return GetBitmap("help"); } }
        internal static global::System.Drawing.Bitmap kcmpci { get { return GetBitmap("kcmpci"); } }
        internal static global::System.Drawing.Bitmap hwinfo { get { return GetBitmap("hwinfo"); } }
        internal static global::System.Drawing.Bitmap remote { get { return GetBitmap("remote"); } }
        internal static global::System.Drawing.Bitmap folder_sent_mail { get { return GetBitmap("folder_sent_mail"); } }
        internal static global::System.Drawing.Bitmap new_window { get { return GetBitmap("new_window"); } }
        internal static global::System.Drawing.Bitmap quick_restart { get { return GetBitmap("quick_restart"); } }
        internal static global::System.Drawing.Bitmap add_user { get { return GetBitmap("add_user"); } }
        internal static global::System.Drawing.Bitmap edit { get { return GetBitmap("edit"); } }
        internal static global::System.Drawing.Bitmap delete { get { return GetBitmap("delete"); } }
    }
}
