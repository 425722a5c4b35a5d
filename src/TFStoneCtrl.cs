/*
 * Trap that, when a player enters its trigger, launches a stone from the side gate matching its
 * own x sign. The stone aims at the road's centre line ahead of the player, timed to arrive after
 * DurTime.
 */
using UnityEngine;

/// <summary>
/// 石头
/// </summary>
public class TFStoneCtrl : MonoBehaviour
{
    public GameObject ItemStonePre;
    public GameObject ItemStone;
    public Transform TLeft;
    public Transform TRight;
    public float speed = 0.1f;
    public float DurTime = 2.5f;
    void Start()
    {
        transform.eulerAngles = Vector3.zero;
    }
	

    private void Update()
    {
        if (ItemStone != null)
        {
            ItemStone.transform.Translate(speed * Vector3.forward * Time.deltaTime, Space.Self);
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            // The target is where a player moving at the manager's speed would be after DurTime.
            // For example, at z 100 with speed 8 and 2.5 s, it is z 120 at x 0.
            float dis = other.transform.position.z + TFGameManager.instance.speed * DurTime;
            Vector3 target = new Vector3(0, 0, dis);
            Vector3 pos = Vector3.zero;
            Quaternion rot = Quaternion.identity;
            if (transform.position.x > 0)
            {
                pos = TRight.position;
                rot = TRight.rotation;
            }
            else
            {
                pos = TLeft.position;
                rot = TLeft.rotation;
            }
            ItemStone = Instantiate(ItemStonePre, pos, rot)as GameObject;
            ItemStone.name = "ItemStone";
            Vector3 tdir = target - pos;
            ItemStone.transform.rotation = Quaternion.LookRotation(tdir);
            float dis2 = Vector3.Distance(target, ItemStone.transform.position);
            // Speed is set so the stone covers that distance in DurTime. Update then keeps moving
            // it along its own forward axis.
            speed = dis2 / DurTime;
        }
    }
}
