namespace EMRAgent.Properties
{
    /// <summary>
    /// Strongly typed access to the images of Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("EMRAgent.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        private static global::System.Drawing.Bitmap GetBitmap(string name)
        {
            return (global::System.Drawing.Bitmap)ResourceManager.GetObject(name);
        }

        internal static global::System.Drawing.Bitmap bopermission_16x16 => GetBitmap("bopermission_16x16");
        internal static global::System.Drawing.Bitmap cancel_32x321 => GetBitmap("cancel_32x321");
        internal static global::System.Drawing.Bitmap clearpivottable_16x16 => GetBitmap("clearpivottable_16x16");
        internal static global::System.Drawing.Bitmap next_32x32 => GetBitmap("next_32x32");
        internal static global::System.Drawing.Bitmap refresh_16x16 => GetBitmap("refresh_16x16");
        internal static global::System.Drawing.Bitmap save_32x32 => GetBitmap("save_32x32");
        internal static global::System.Drawing.Bitmap stop_32x32 => GetBitmap("stop_32x32");
        internal static global::System.Drawing.Bitmap wifi_16x16 => GetBitmap("wifi_16x16");
    }
}
