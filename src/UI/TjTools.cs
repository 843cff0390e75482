using System;
using UnityEngine;
using UnityEngine.UI;

public class TjTools : Singleton<TjTools>
{
    /// <summary>
    /// Seconds from from to to; negative when to is earlier.
    /// </summary>
    public float GetSeconds(DateTime from, DateTime to)
    {
        return (float)(to - from).TotalSeconds;
    }

    /// <summary>
    /// Sizes the image to its sprite's shape, as large as fits in the box.
    /// </summary>
    public void SetTextureFit(Image img, Vector2 size)
    {
        img.SetNativeSize();
        Vector2 native = img.rectTransform.sizeDelta;
        float scale = Math.Min(size.x / native.x, size.y / native.y);
        img.rectTransform.sizeDelta = new Vector2(native.x * scale, native.y * scale);
    }

    public T LoadES2<T>(string key, T defaultValue)
    {
        return ES2.Exists(key) ? ES2.Load<T>(key) : defaultValue;
    }
}
