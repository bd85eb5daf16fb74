/*
 * Each frame, sets isChasing to whether the first object tagged Player is closer than seeDistance.
 */
using System;
using UnityEngine;

[System.Serializable]
public class EnemyAI : MonoBehaviour
{
    public bool isChasing;
    public float seeDistance = 50;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        var playerObj = GameObject.FindGameObjectsWithTag("Player");
        // Throws if no object carries the Player tag.
        var player = playerObj[0];
        var distance = Vector3.Distance(player.transform.position, transform.position);
        // Exactly seeDistance away counts as out of sight.
        if (distance >= seeDistance)
        {
            isChasing = false;
            return;
        }
        isChasing = true;
    }

    public virtual void Main()
    {
    }
}
