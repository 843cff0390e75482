// Stand-in for the analytics server that UserAttribute sends its events to: it records each event it
// receives as one JSON line in analytics.log under Application.persistentDataPath; tests read them with Records().
using System;
using System.IO;
using System.Text.Json;
using UnityEngine;

public static class AnalyticsServer
{
    static string LogPath
    {
        get { return Path.Combine(Application.persistentDataPath, "analytics.log"); }
    }

    public static void Receive(string json)
    {
        File.AppendAllText(LogPath, json + "\n");
    }

    public static JsonElement[] Records()
    {
        if (!File.Exists(LogPath)) return new JsonElement[0];
        return Array.ConvertAll(File.ReadAllLines(LogPath), line => JsonSerializer.Deserialize<JsonElement>(line));
    }
}
