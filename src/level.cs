/*
 * Counts live enemies and adds up their bonusCash from NewEnemy messages. When EnemyDied brings
 * the count to zero or below, it calls LevelFinnished with the total on the "shop" component of
 * the MasterObj-tagged object.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class level : MonoBehaviour
{
	public 		int 		enemys					= 0;
	public 		int 		bonusCash				= 0;
	private		GameObject	masterObj				= null;
	public virtual void Awake()
	{
		masterObj = GameObject.FindWithTag("MasterObj");
	}
	public virtual void NewEnemy(int cash)
	{
		enemys += 1;
		bonusCash += cash;
	}
	public virtual void EnemyDied()
	{
		enemys -= 1;
		if(enemys <= 0)
		{
			UnityRuntimeServices.Invoke(masterObj.transform.GetComponent("shop"), "LevelFinnished", new object[] { bonusCash }, typeof(MonoBehaviour));
		}
	}
}
