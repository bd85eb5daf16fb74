/*
 * Spins the platform about its vertical axis and shows one monster at a time from the monsters
 * array.
 */
using System;
using UnityEngine;

[System.Serializable]
public class beastiaryPlatform : MonoBehaviour
{
    public float turnSpeed = 1;
    public GameObject[] monsters;
    Transform myTransform;
    int curMonster;

    public virtual void Awake()
    {
        myTransform = transform;
    }

    public virtual void Update()
    {
        myTransform.Rotate(0, (turnSpeed * Time.deltaTime), 0);
    }

    public virtual void ChangeMonster(int i)
    {
        foreach (GameObject mon in monsters)
        {
            mon.active = false;
        }
        // An index outside the array throws after every monster has already been hidden.
        curMonster = i;
        monsters[curMonster].active = true;
    }

    public virtual void Main()
    {
    }
}
