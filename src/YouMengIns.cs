using UnityEngine;

/// <summary>
/// Starts Umeng analytics once when this object starts; the key and channel are passed verbatim.
/// </summary>
public class YouMengIns : MonoBehaviour {


	// Use this for initialization
	void Start () {
		Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", "xiaomi");
	}

	void Update () {
	
	}
}
