using UnityEngine;

public class UmengManager : MonoBehaviour
{
	/// <summary>
	/// Starts true and flips on every call, so the calls alternate pause and resume, beginning with
	/// pause.
	/// </summary>
	private bool isPause = true;

	private void Awake()
	{
		DontDestroyOnLoad(this.transform.gameObject);

		Umeng.Analytics.onResume(Umeng.Analytics.AppKey, Umeng.Analytics.ChannelId);
	}

	void OnApplicationPause()
	{
		if(isPause)
			Umeng.Analytics.onPause();
		else
			Umeng.Analytics.onResume(Umeng.Analytics.AppKey, Umeng.Analytics.ChannelId);
		
		isPause = !isPause;
	}
	
	void OnApplicationQuit()
	{
		Umeng.Analytics.onKillProcess();
	}
}
