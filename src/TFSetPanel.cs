/*
 * Settings panel with two sliders. Audios drives the global AudioListener.volume, and Volume
 * drives the BgAudio source. Both values are saved to PlayerPrefs under "audio" and "volume" and
 * restored in Start, defaulting to 1. Up or down switches which slider is active, and left or
 * right changes it by 0.1 within 0 to 1. OK or esc resets TFHomePagePanel.SetSate to 0 and
 * destroys the panel.
 */
using UnityEngine;

public class TFSetPanel : MonoBehaviour 
{
	private bool Key_sure = false;
	public bool Key_left = false;
	public bool Key_right = false;
	private bool Key_up = false;
	private bool Key_down = false;
	private bool Key_back = false;
	
	/// <summary>
	/// 0 selects the Audios slider and 1 selects the Volume slider.
	/// </summary>
	public int SelectState = 0;
	
	private AudioSource BgAudio;
	
	public UISlider Audios;
	public UISlider Volume;
	

	
	public UISprite SelectSprite;
	public UISprite AudiosThum;
	public UISprite VolumeThum;
	
	public NetData keydata;


	void Start () 
	{
		keydata = NetData.Instance;
		// The scene must contain a GameObject named BgAudio with an AudioSource, otherwise this
		// line throws.
		BgAudio = GameObject.Find("BgAudio").GetComponent<AudioSource>();
		
		Volume.value = PlayerPrefs.GetFloat("volume",1.0f);
		Audios.value = PlayerPrefs.GetFloat("audio",1.0f);
		AudioListener.volume = Audios.value;
		BgAudio.volume = Volume.value;

	}
	
	// Update is called once per frame
	void Update ()
	{
		Key_sure = keydata.Player1KeyDown(false)==NetKeyCode.keyok
		|| keydata.Player2KeyDown(false)==NetKeyCode.keyok||Input.GetKeyDown(KeyCode.JoystickButton0);
		
		Key_left = keydata.Player1KeyDown(false)==NetKeyCode.keyleft 
		|| keydata.Player2KeyDown(false)==NetKeyCode.keyleft;
		Key_right = keydata.Player1KeyDown(false)==NetKeyCode.keyright 
		|| keydata.Player2KeyDown(false)==NetKeyCode.keyright;
		Key_up = keydata.Player1KeyDown(false)==NetKeyCode.keyup
		|| keydata.Player2KeyDown(false)==NetKeyCode.keyup;
		Key_down = keydata.Player1KeyDown(false)==NetKeyCode.keydown 
		|| keydata.Player2KeyDown(false)==NetKeyCode.keydown;
		Key_back = keydata.Player1KeyDown(false)==NetKeyCode.keyesc 
		|| keydata.Player2KeyDown(false)==NetKeyCode.keyesc;
		
		// Because this is an else-if chain, only one action happens per frame, in the order left,
		// right, up or down, then confirm or back.
		if(Key_left)
		{
			if(SelectState == 0)
			{
				// Example: 0.05 minus 0.1 gives -0.05, which is clamped to 0. Each step is saved
				// right away.
				Audios.value -= 0.1f;
				if(Audios.value < 0f)
				Audios.value = 0f;
				AudioListener.volume = Audios.value;
				PlayerPrefs.SetFloat("audio",Audios.value);
			}
			else if(SelectState == 1)
			{
				Volume.value -= 0.1f;
				if(Volume.value < 0f)
				Volume.value = 0f;
				BgAudio.volume = Volume.value;
				PlayerPrefs.SetFloat("volume",Volume.value);
			}
		}
		else if(Key_right)
		{
			if(SelectState == 0)
			{
				Audios.value += 0.1f;
				if(Audios.value > 1f)
				Audios.value = 1f;
				AudioListener.volume = Audios.value;
				PlayerPrefs.SetFloat("audio",Audios.value);
			}
			else if(SelectState == 1)
			{
			
				Volume.value += 0.1f;
				if(Volume.value > 1f)
				Volume.value = 1f;
				BgAudio.volume = Volume.value;
				PlayerPrefs.SetFloat("volume",Volume.value);
			}	
		}
		else if(Key_down || Key_up)
		{
			// There are only two rows, so up and down both flip the selection.
			SelectState = (SelectState == 0) ? 1 : 0;
		}
		else if(Key_sure || Key_back)
		{
			TFHomePagePanel.SetSate = 0;
			Destroy(this.gameObject);
		}
		
		
		// The selection marker sits 0.05 units above the thumb of the active slider.
		if(SelectState == 0)
		SelectSprite.transform.position = AudiosThum.transform.position + new Vector3(0,0.05f,0);
		else if(SelectState == 1)
		SelectSprite.transform.position = VolumeThum.transform.position + new Vector3(0,0.05f,0);

	}
	
	
	private void SetGameVolume()
	{
	
	}
	private void SetGameAudio()
	{
	
	}
	
}
