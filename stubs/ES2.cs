// Stand-in for Easy Save 2 (ES2): one file per key under Application.persistentDataPath, written with
// System.Text.Json (fields included), for the saves and loads the game makes.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

public static class ES2
{
    static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

    static string PathOf(string identifier)
    {
        // The whole identifier is the file name here; Easy Save 2 reads an identifier's ?tag= part
        // as a key inside one shared file, which this stub does not.
        return Path.Combine(Application.persistentDataPath, identifier);
    }

    public static bool Exists(string identifier)
    {
        return File.Exists(PathOf(identifier));
    }

    public static void Save<T>(T param, string identifier)
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(PathOf(identifier), JsonSerializer.Serialize(param, options));
    }

    public static T Load<T>(string identifier)
    {
        return JsonSerializer.Deserialize<T>(File.ReadAllText(PathOf(identifier)), options);
    }

    public static T[] LoadArray<T>(string identifier)
    {
        return Load<T[]>(identifier);
    }

    public static List<T> LoadList<T>(string identifier)
    {
        return Load<List<T>>(identifier);
    }

    public static Dictionary<TKey, TValue> LoadDictionary<TKey, TValue>(string identifier)
    {
        return Load<Dictionary<TKey, TValue>>(identifier);
    }
}
