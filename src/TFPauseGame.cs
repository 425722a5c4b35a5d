/*
 * Escape from either player pauses the run: it opens a pause panel, sets the shared pause flag,
 * pauses the back audio and stops time. Any panel button undoes all of this, and BackMenu also
 * loads GameWelcome.
 */
using UnityEngine;


public class TFPauseGame : MonoBehaviour {

	
	public AudioSource  Audio_Back;
	
	public TFJoysitckBase CurrentJoystick;
	
	private GameObject PausePanel;
		
	private GameObject pfbPausePanel;
	
	void Start()
	{
		keydata=NetData.Instance;
		pfbPausePanel = TFGameTool.LoadUIObject("PausePanel");
	}
	
	bool Key_back;
	
	public NetData keydata;
	
	
	void Update () {
		
		Key_back=keydata.Player1KeyDown(false)==NetKeyCode.keyesc||keydata.Player2KeyDown(false)==NetKeyCode.keyesc;
		// The timeScale check keeps a second panel from opening while the game is already paused.
		if((Key_back) && Time.timeScale == 1)
		{
			ClickOpenPausePanel();
		}
		
	}
	
	public void ClickOpenPausePanel()
	{
		TFWaterHelpManager.Game_Pause = true;
		if (Audio_Back != null)
		Audio_Back.Pause();
		PausePanel = TFGameTool.InstantiateUIObject(pfbPausePanel,transform.parent);
		UIButton[]	Buttons=PausePanel.GetComponentsInChildren<UIButton>();
		foreach(UIButton button in Buttons)
		{
			// Each button is wired when the panel is spawned, so every click reaches the resume
			// code below.
			EventDelegate.Add(button.onClick,ClickPausePanelButton);
		}
		
		Time.timeScale = 0;
	}
	
	
	public void ClickPausePanelButton()
	{
		
		UIButton curUIButton=UIButton.current;
		if(curUIButton.name == "BackMenu")
		{
			Application.LoadLevel("GameWelcome");
		}

		// Also runs for BackMenu, because timeScale and the pause flag carry over into the loaded scene.
		TFWaterHelpManager.Game_Pause = false;
		Time.timeScale = 1;
		if (Audio_Back != null)
		Audio_Back.Play();
		CurrentJoystick.SetJoystickInstance();
		Destroy(PausePanel);
	}
	
}
