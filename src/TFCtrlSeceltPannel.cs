/*
 * Player-choice screen. Each frame it acts on one key press: OK toggles player 1 or player 2,
 * right moves on when at least one player is chosen, and escape returns to the home page.
 */
using UnityEngine;

public class TFCtrlSeceltPannel : MonoBehaviour {
	public static TFCtrlSeceltPannel Instance;
	public GameObject SelectPlayerPanel;
	public UISprite[] SelectPic = new UISprite[Playernum];
	public GameObject ArowPanel;
	public GameObject HomePagePanel;
	public bool[] Selected = new bool[Playernum];
	const int Playernum=2;
	public NetData keydata;
	// Use this for initialization
	void Start () {
		keydata=NetData.Instance;
		Instance=this;
		// Player 1 starts out chosen, so pressing right straight away continues with a single
		// player.
		Selected[0] = true;
	}

	// Update is called once per frame
	void Update () {

		// The branches form an else-if chain, so at most one action runs per frame. Joystick
		// button 0 also toggles player 1.
		if (Input.GetKeyDown(KeyCode.JoystickButton0) || keydata.Player1KeyDown(true)==NetKeyCode.keyok)
		{
			if (Selected[0] == true)
			{
				SelectPic[0].enabled = false;
				Selected[0] = false;
			}
			else
			{
				SelectPic[0].enabled = true;
				Selected[0] = true;
			}
		}
		else if (keydata.Player2KeyDown(true) == NetKeyCode.keyok)
		{
			if (Selected[1] == true)
			{
				SelectPic[1].enabled = false;
				Selected[1] = false;
			}
			else
			{
				SelectPic[1].enabled = true;
				Selected[1] = true;
			}
		}
		else if (keydata.Player1KeyDown(true) == NetKeyCode.keyright)
		{
			// Right does nothing while neither player is chosen.
			if (SelectNum() == 0)
				return ;
            SelectPlayerPanel.SetActive(true);
            ArowPanel.SetActive(true);
			this.gameObject.SetActive( false);
			NetData.Player1pActive = Selected[0];
			NetData.Player2pActive= Selected[1];
			TFGameManager.CtrlId = new int[]{-1,-1};
			// Packs the chosen player indices to the front of CtrlId. With only player 2 chosen it
			// becomes {1,-1}, and with both chosen it becomes {0,1}.
			int n = 0;
			for (int i = 0; i < Playernum; ++i)
				if (Selected[i]) TFGameManager.CtrlId[n++] = i;
		}
		else if (keydata.Player1KeyDown(true) == NetKeyCode.keyesc)
		{
                HomePagePanel.SetActive(true);
                this.gameObject.SetActive(false);
		}
	}
	private int SelectNum()
	{

		int num = 0;
		for (int i = 0; i < Playernum; ++i)
		{
			if (Selected[i] == true)
				num++;

		}

		return num;
	}
}
