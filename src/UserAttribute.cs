/*
 * Queues analytics events tagged with app and device details, and sends each one as JSON to
 * AnalyticsServer.Receive from Update. Sending happens once Start has run, the network is
 * reachable and a device id exists. The device id is a GUID kept in PlayerPrefs, which
 * GetDeviceInfo creates on first run before Awake reads it back. OnApplicationFocus logs
 * foreground time when the app goes to the background, and a launch event on the first focus or
 * after 300 seconds. Callers reach it through a lazily created singleton.
 */
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System;
using System.Globalization;
using UnityEngine;
using Stores;

public class UserAttribute : MonoBehaviour {

    public static string app_version = string.Empty;
    private string country = "-1";
    private string device_type;
    private string device_size;
    private string device_model;
    private string platform_version;
    private string language;
    public string device_id;
    private string appid;
    private string appkey;

    public List<AnalyitcData> analyitcDatas;

    private DateTime startTime;

    private static UserAttribute instance;

    private bool isInit = false;
    DateTime usertime;

    private bool isSendLanuchEvent = false;

    /// <summary>
    /// The object is created on first access and kept across scene loads by DontDestroyOnLoad.
    /// </summary>
    public static UserAttribute _instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject();
                go.name = "UserAttribute";
                go.transform.position = Vector3.zero;
                instance = go.AddComponent<UserAttribute>();
                DontDestroyOnLoad(go);
            }
            return instance;
        }
    }

    private void Awake()
    {
        appid = Config_Android.APP_ID;
        appkey = Config_Android.APP_KEY;
        //init
        analyitcDatas = new List<AnalyitcData>();
        startTime = DateTime.Now;

        // Must run before the read below, since on first run it is what stores the GUID that
        // becomes device_id.
        GetDeviceInfo();
        device_id = PlayerPrefs.GetString("HwAnalyticsID");
    }

    private void Start() {
        // Events logged before the first frame stay queued until this flag is set.
        isInit = true;
    }

    public string GetCountryCode() {
        return country;
    }

    private void GetDeviceInfo() {
        device_model = SystemInfo.deviceModel;
        device_type = SystemInfo.deviceType.ToString();
        platform_version = SystemInfo.operatingSystem;
        device_size = Screen.width + "x" + Screen.height;
        language = Application.systemLanguage.ToString();
        app_version = Application.version;
        if (!PlayerPrefs.HasKey("HwAnalyticsID"))
        {
            // The "N" format gives 32 hex digits with no hyphens.
            PlayerPrefs.SetString("HwAnalyticsID", Guid.NewGuid().ToString("N"));
            PlayerPrefs.Save();
        }
    }
    public void LogEvent(HwAnalyticEventType eventType, string category, string action = "", string label = "")
    {
        // The country comes from GetCountryCode, and in this class it is only ever the initial
        // "-1".
        analyitcDatas.Add(new AnalyitcData { app_id = appid, cid = device_id, t = eventType, ec = category, ea = action, el = label,
            app_version = app_version, country = GetCountryCode(), device_type = device_type, device_size = device_size,
            device_model = device_model, platform_version = platform_version, language = language });
    }


    /// <summary>
    /// Waits one frame before sending. IncludeFields is needed because AnalyitcData exposes public
    /// fields, which System.Text.Json ignores by default.
    /// </summary>
    private IEnumerator LogEventProcess(AnalyitcData data)
    {
        yield return null;
        AnalyticsServer.Receive(System.Text.Json.JsonSerializer.Serialize(data, new System.Text.Json.JsonSerializerOptions { IncludeFields = true }));
    }

    private void Update() {
        // The network, start and device-id checks must all pass before anything is sent, and they
        // are checked again for each queued item.
        if (analyitcDatas.Count > 0 && Application.internetReachability != NetworkReachability.NotReachable && isInit && !string.IsNullOrEmpty(device_id))
        {
            for (int i = 0; i < analyitcDatas.Count; i++)
            {
                if (Application.internetReachability != NetworkReachability.NotReachable && isInit && !string.IsNullOrEmpty(device_id))
                {
                    StartCoroutine(LogEventProcess(analyitcDatas[i]));
                    analyitcDatas.RemoveAt(i);
                }
            }
        }
    }
    private void OnApplicationFocus(bool isFocus)
    {
        if (!isInit) return;
        if (!isFocus)
        {
            //进入后台
            TimeSpan ts = DateTime.Now - usertime;
            // Foreground stretches under 3 seconds are not logged.
            if (ts.TotalSeconds >= 3)
            {
                LogEvent(HwAnalyticEventType.basic,HwConst.usertime, string.Empty, ts.TotalSeconds.ToString(CultureInfo.InvariantCulture));

            }
            Debug.LogError("进入后台");
        }
        else
        {
            Debug.LogError("进入前台");
            //进入前台
            if ((DateTime.Now - startTime).TotalSeconds >= 300 || !isSendLanuchEvent)
            {
                isSendLanuchEvent = true;
                LogEvent(HwAnalyticEventType.basic, HwConst.lanuchkey, string.Empty, string.Empty);
                startTime = DateTime.Now;
            }

        }
        // Records the time of the last focus change, so the next background event measures the
        // time since then.
        usertime = DateTime.Now;
    }
}

/// <summary>
/// 每条数据字段所代表的意思
/// </summary>
[Serializable]
public class AnalyitcData
{
    public string app_id;
    public string cid;
    public HwAnalyticEventType t;
    public string ec;
    public string ea;
    public string el;
    public string utm_src;
    public string app_version;
    public string gp_src;
    public string country;
    public string device_type;
    public string device_size;
    public string device_model;
    public string platform_version;
    public string language;

}

public enum HwAnalyticEventType
{
    basic,
    view,
    money,
    upgrade,
}
