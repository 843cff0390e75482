namespace Stores
{
    /// <summary>
    /// Analytics category names of UserAttribute's own events.
    /// </summary>
    public static class HwConst
    {
        public static string usertime = "usertime";
        public static string lanuchkey = "lanuch";
    }
}
