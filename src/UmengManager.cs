using UnityEngine;

public class UmengManager : MonoBehaviour
{
	/// <summary>
	/// The pause state the engine last reported: true sends pause, false resume.
	/// </summary>
	private bool isPause = true;

	private void Awake()
	{
		DontDestroyOnLoad(gameObject);

		Umeng.Analytics.onResume(Umeng.Analytics.AppKey, Umeng.Analytics.ChannelId);
	}

	void OnApplicationPause(bool pauseStatus)
	{
		isPause = pauseStatus;
		if(isPause)
			Umeng.Analytics.onPause();
		else
			Umeng.Analytics.onResume(Umeng.Analytics.AppKey, Umeng.Analytics.ChannelId);
	}
	
	void OnApplicationQuit()
	{
		Umeng.Analytics.onKillProcess();
	}
}
