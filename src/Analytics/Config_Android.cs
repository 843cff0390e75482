namespace Stores
{
    /// <summary>
    /// The Android build's analytics app settings.
    /// </summary>
    public static class Config_Android
    {
        public static string APP_ID = "tank_android";
        public static string APP_KEY = "tank_android_key";
    }
}
