/*
 * A lazily created singleton that vibrates the handheld through Handheld.Vibrate. In Awake it also
 * fetches the Android current activity from the Unity player class.
 */
using UnityEngine;

public class VibratorCtrl : MonoBehaviour {

    private static VibratorCtrl _instance;
    private AndroidJavaClass jc;
    private AndroidJavaObject jo;
    /// <summary>
    /// Unlike UserAttribute, the created object is not marked DontDestroyOnLoad, so a scene load
    /// destroys it and the next access creates it again.
    /// </summary>
    public static VibratorCtrl instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = new GameObject();
                go.name = "Vibrator";
                go.transform.position = Vector3.zero;
                _instance = go.AddComponent<VibratorCtrl>();
            }
            return _instance;
        }
    }

    void Awake()
    {
        jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void playVibrator()
    {
        Handheld.Vibrate();
    }
}
