/*
 * Keeps one shared instance that stores a parsed player number and uses two static flags to count
 * active players. It also turns this frame's key presses for each player into a NetKeyCode,
 * returning keynone when that player is inactive or no mapped key was pressed.
 */
using UnityEngine;
using System.Net.Sockets;

public class NetData
{
	
	private static NetData _instance;
	public int PlayerNum;
	public static bool Player1pActive = true;
	public static bool Player2pActive = false;

	/// <summary>
	/// Created on the first read and reused after that.
	/// </summary>
	public static NetData Instance {
		get {
			if (_instance == null) {
				_instance = new NetData (); 
			}
			return _instance;
		}
	}
	
	public void RecievePlayerNum (string num)
	{
		// int.Parse throws on null or non-numeric text; "2" stores 2.
		PlayerNum = int.Parse (num);
	}

	/// <summary>
	/// Counts the true flags: both give 2, neither gives 0, exactly one gives 1.
	/// </summary>
	public int JugePlayerNum(){
		if (Player1pActive == true && Player2pActive == true) {
			return 2;
		} else if (Player1pActive == false && Player2pActive == false) {
			return 0;
		} else {
			return 1;
		}
	}

	public NetKeyCode Player1KeyDown(bool active){
		// The active argument overrides the flag, so input is read when either one is true.
		if(Player1pActive == false && !active){
			return NetKeyCode.keynone;
		}

		// Enter also counts when the first character typed this frame is a newline.
		if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.JoystickButton0) || (Input.inputString.Length > 0 && Input.inputString.ToCharArray()[0] == "\n"[0])) {
			return NetKeyCode.keyok;
		} else if (Input.GetKeyDown(KeyCode.UpArrow)) {
			return NetKeyCode.keyup;
		} else if (Input.GetKeyDown(KeyCode.DownArrow)) {
			return NetKeyCode.keydown;
		} else if (Input.GetKeyDown(KeyCode.LeftArrow)) {
			return NetKeyCode.keyleft;
		} else if (Input.GetKeyDown(KeyCode.RightArrow)) {
			return NetKeyCode.keyright;
		} else if (Input.GetKeyDown(KeyCode.Escape)) {
			return NetKeyCode.keyesc;
		}
		return NetKeyCode.keynone;
	}

	public NetKeyCode Player2KeyDown(bool active){
		if(Player2pActive == false && active == false){
			return NetKeyCode.keynone;
		}

		// Keys are checked in order and the first match wins, so Space beats W when both are
		// pressed in the same frame.
		if (Input.GetKeyDown(KeyCode.Space)) {
			return NetKeyCode.keyok;
		} else if (Input.GetKeyDown(KeyCode.W)) {
			return NetKeyCode.keyup;
		} else if (Input.GetKeyDown(KeyCode.S)) {
			return NetKeyCode.keydown;
		} else if (Input.GetKeyDown(KeyCode.A)) {
			return NetKeyCode.keyleft;
		} else if (Input.GetKeyDown(KeyCode.D)) {
			return NetKeyCode.keyright;
		} else if (Input.GetKeyDown(KeyCode.Escape)) {
			return NetKeyCode.keyesc;
		}
		return NetKeyCode.keynone;
	}
}
