using UnityEngine;

public static class SimpleLoader
{
    /// <summary>
    /// The icon of a tank id such as "1001", or null when there is none.
    /// </summary>
    public static Sprite LoadTankIcon(string tankId)
    {
        return Resources.Load<Sprite>("UI/tank/" + tankId);
    }
}
