using UnityEngine;

public class TFAnimCallBack : MonoBehaviour {
    public TFWaterHeroCtrl ctrl;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// Animation event receiver; only state 1 forwards to the controller, and only if one is
    /// assigned.
    /// </summary>
    public void AnimBack(int state)
    {
        if (state == 1)
        {
            if (ctrl != null)
            {
                ctrl.FlyAnim();
            }
        }
    }
}
