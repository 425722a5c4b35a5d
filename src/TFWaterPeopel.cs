using UnityEngine;
/// <summary>
/// The trigger callbacks need this collider.
/// </summary>
[RequireComponent(typeof(BoxCollider))] 
public class TFWaterPeopel : MonoBehaviour {
	//人掉到水里后 用来播放的声音
	public AudioClip clip;
	//这是用 用来控制 时候跟随了钩子 让两者同时自己的轨迹前行
	private bool isFollow;
	//钩子 的 位置
	private Transform  Target;
	//出生是的 高度（打不开unity检测范围没找到 所以自己手调）
	public float StartPosy;
	//动画控制器
	public Animator animator;
	//这个是 水面的效果 用于区分是人还是岩石
	public GameObject Waters;
	public Vector3 [] FollowPos=new Vector3[4];
	// Use this for initialization
	void Start () {
		transform.position = new Vector3 (transform.position.x, StartPosy, transform.position.z);
		animator = GetComponent<Animator>();
	}
	void OnTriggerEnter(Collider other) {
		//如果钩到人了
		if (this.gameObject.tag == "Man") {
			if(Waters!=null)
				Destroy(Waters);
			animator.SetBool("over",true);
			TFWaterHeroCtrl tc = other.GetComponent<TFWaterHeroCtrl>(); 
			//如果此时人不是出来状态的话 就不起任何作用  而且交互由碰撞引发，所以打的当前的碰撞不响应
			if(tc.curStatus!= TFWaterHeroCtrl.PLayerStatus.Out)
				return;
			// Only a hero that is out takes the person along.
			Target = other.transform;
			isFollow=true;
			//携带着人返回
			tc.GoBackOut();
			//让人的挂件 没有碰撞
			tc.GetComponent<Collider> ().enabled = false;
			//自己也没有碰撞 这是为了避免出现 返回的时候 又钩到别人 但 是人还没有到位情况
			GetComponent<Collider> ().enabled = false;
			// Both colliders are already off, so each person lowers HelpCount only once.
			TFWaterHelpManager.instance.HelpCount--;

			AudioSource.PlayClipAtPoint(clip,Camera.main.transform.position);
		} else if (this.gameObject.tag == "Stone") {
			//判断单钩子上的状态
			TFWaterHeroCtrl tc = other.GetComponent<TFWaterHeroCtrl>(); 
			if(tc.curStatus!= TFWaterHeroCtrl.PLayerStatus.Out)
				return;
			//钩到石头就播放 跟石头相关的动画
			tc.YiedColStone(transform.position);
			//声音
			AudioSource.PlayClipAtPoint(clip,Camera.main.transform.position);
			//删除这个岩石
			Destroy(this.gameObject);
		}
	}
	// Update is called once per frame
	void Update () {
		if (Waters != null) {
			Waters.transform.position = new Vector3 (transform.position.x, 16.8f, transform.position.z);
		}
		if (isFollow) {
			TFWaterHeroCtrl tc = Target.GetComponent<TFWaterHeroCtrl> ();
			transform.parent = Target;
			// PlayerId indexes FollowPos, so it must be 0 to 3.
			transform.localPosition = FollowPos [tc.PlayerId];
			transform.eulerAngles=Target.root.eulerAngles+new Vector3(0,90,0);
			// Back follows the BackOut carry, so reaching it counts as delivered. The person is
			// removed after the award check.
			if (tc.curStatus == TFWaterHeroCtrl.PLayerStatus.Back) {
				TFWaterHelpManager.instance.CheckOpenAwardPanel ();
				Destroy (gameObject);
			}
		}
	
	}
}
