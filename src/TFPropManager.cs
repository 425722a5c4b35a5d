/*
 * Runs timed power-ups. Each Set method picks an apply action and an undo action, then starts a
 * coroutine that applies at once and undoes after 15 seconds. The energy power-up has no undo, so
 * it only adds 50. A pickup counter and a per-undo record ensure that only the latest pickup of a
 * kind undoes it, and that a later power-up still running is reapplied when an earlier one ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TFPropManager : MonoBehaviour
{
	public delegate void SetEvent();
	public delegate void RecoverEvetnt();

	public static TFPropManager instance;

	[HideInInspector]
	public bool isAbsocrb = false;
	[HideInInspector]
	public int goldDouble = 0;
	[HideInInspector]
	public bool isShield = false ;

	private SetEvent set;
	private RecoverEvetnt recover;
	private Transform Effect_Obj;
	private SetEvent activeSet;
	private int propCount;
	/// <summary>
	/// Keys are undo delegates, which compare by method and target, so every gold pickup shares one
	/// entry.
	/// </summary>
	private Dictionary<RecoverEvetnt, int> lastCount = new Dictionary<RecoverEvetnt, int>();
	public AudioSource Audio_CiTie;
	void Awake()
	{
		instance=this;
	}
	//----------------
	private IEnumerator ExcutePropEvent()
	{
		RecoverEvetnt currentRecover = recover;
		int current = 0;
		if (currentRecover != null)
		{
			// For example, a magnet is picked up at count 3 and a shield at count 4. When the
			// magnet ends, 3 differs from 4, so the shield's apply runs again and the panel shows
			// the shield.
			current = ++propCount;
			activeSet = set;
			lastCount[currentRecover] = current;
		}
		if (set != null)
		{ 
			set();
		}
		yield return new WaitForSeconds(15f);
		// A power-up taken again runs on, and a later one still running is set again after this one
		// ends, so that its effect and display stay.
		if (currentRecover != null && lastCount[currentRecover] == current)
		{
            currentRecover();
			if (current != propCount)
				activeSet();
		}
	}
	//设置增益
	public void SetGold()
	{
		set = AddGold;
		recover = ClearGold;
		StartCoroutine(ExcutePropEvent());
	}
	private void AddGold()
	{
		Audio_CiTie.Play();
		isAbsocrb = true;
		TFRunPanel.instance.setpropstate(1);
	}
	private void ClearGold()
	{
		Audio_CiTie.Stop();
		isAbsocrb = false;
		TFRunPanel.instance.setpropstate(0);
	}
	//--------------
	public void SetEnergy()
	{
		set = AddEnergy;
		recover = null;
		StartCoroutine(ExcutePropEvent());
	}
	private void AddEnergy()
	{
		TFGameManager.instance.Energy += 50;
	}
	//--------------
	public void SetShield()
	{
		set = AddShield;
		recover = ClearShield;
		StartCoroutine(ExcutePropEvent());
	}
	private void AddShield()
	{
		isShield = true;
		TFRunPanel.instance.setpropstate(3);
	}
	private void ClearShield()
	{
		isShield = false;
		TFRunPanel.instance.setpropstate(0);
	}
	public void SetDouble()
	{
		set = AddDouble;
		recover = ClearDouble;
		StartCoroutine(ExcutePropEvent());
	}
	private void AddDouble()
	{
		goldDouble = 1;
		TFRunPanel.instance.setpropstate(2);
	}
	private void ClearDouble()
	{
		goldDouble = 0;
		TFRunPanel.instance.setpropstate(0);
	}

}
