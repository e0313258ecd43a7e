namespace voxMod_Fm
{
    /// <summary>
    /// What .NET 6 and later generate for Program, written out for net48: visual styles on and
    /// GDI+ text rendering off, before any form exists.
    /// </summary>
    internal static class ApplicationConfiguration
    {
        public static void Initialize()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
        }
    }
}
