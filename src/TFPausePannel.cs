/*
 * Runs a two-option pause menu driven by either player's one-frame key presses. Start highlights
 * option 2. Left or right moves the highlight to the other option. Confirming clears the pause
 * flag and restores the time scale. Option 1 then loads the welcome scene, and option 2 restarts
 * the background music and removes the panel.
 */
using UnityEngine;

public class TFPausePannel : MonoBehaviour 
{
	public UIButton[] SelectButtons;
	/// <summary>
	/// The index is 1-based, so 2 starts the highlight on the second button; CheckSelect subtracts
	/// 1 to reach the array slot.
	/// </summary>
	private int SelectIndex = 2;
	private bool Key_sure = false;
	private bool Key_left = false;
	private bool Key_right = false;
	public NetData keydata;
	
	void Start () 
	{
		keydata = NetData.Instance;
		CheckSelect(SelectIndex);
	}
	
	//按键反馈
    void Update () 
	{
		Key_sure = keydata.Player1KeyDown(false)==NetKeyCode.keyok 
		|| keydata.Player2KeyDown(false)==NetKeyCode.keyok;
		Key_left = keydata.Player1KeyDown(false)==NetKeyCode.keyleft 
		|| keydata.Player2KeyDown(false)==NetKeyCode.keyleft;
		Key_right = keydata.Player1KeyDown(false)==NetKeyCode.keyright  
		|| keydata.Player2KeyDown(false)==NetKeyCode.keyright;
		
		if(Key_right)
		{
			// With only two options, left and right both flip between 1 and 2.
			SelectIndex = SelectIndex == 1 ?  2 : 1;
			CheckSelect(SelectIndex);
			
		}
		else if(Key_left)
		{
			SelectIndex = SelectIndex == 1 ?  2 : 1;
			CheckSelect(SelectIndex);
		}
		else if(Input.GetKeyDown(KeyCode.JoystickButton0) || Key_sure)
		{
			SelectEnter(SelectIndex);
		}
	}
	
	private void CheckSelect(int index)
	{
		// Both buttons are reset to Normal before one is set to Hover, so only one is ever
		// highlighted.
		SelectButtons[0].SetState(UIButtonColor.State.Normal, false);
		SelectButtons[1].SetState(UIButtonColor.State.Normal, false);
		SelectButtons[index-1].SetState(UIButtonColor.State.Hover, false);
	}
	
	private void SelectEnter(int index)
	{
		TFWaterHelpManager.Game_Pause = false;
		// Time.timeScale is a global setting, so it has to be restored before either leaving the
		// scene or closing the panel.
		Time.timeScale = 1;
		if(index == 1)
			Application.LoadLevel( "GameWelcome" );
		else
		{
			var bgAudio = GameObject.Find("BgAudio").GetComponent<AudioSource>();
			bgAudio.Play();
			Destroy(this.gameObject);
		}
	}
}
