/*
 * HitRock damages the given ship by damage minus 100, which is 400 with the default 500.
 */
using System;
using UnityEngine;

[System.Serializable]
public class asteroid : MonoBehaviour
{
    public float damage = 500;
    public Transform littleSelfs;

    public virtual void HitRock(Transform ship)
    {
        ship.SendMessage("ApplyDamage", (damage - 100));
    }

    public virtual void Main()
    {
    }
}
