/*
 * Drives a cut-scene sequence. StartCutScene records the master transform. EndOfStartScene tells
 * it CutSceneDone and switches to the shop animation with warp effects and the camera look-at on,
 * and EndEndShopAni tells it LoadNextLevel.
 */
using System;
using UnityEngine;

[System.Serializable]
public class aniHandler : MonoBehaviour
{
    public Transform warpEffects;
    public Transform hyperThruster;
    public Transform master;
    public Transform cam;

    public virtual void StartCutScene(Transform masterObj)
    {
        master = masterObj;
    }

    public virtual void StartHyperThruster()
    {
        hyperThruster.gameObject.active = true;
    }

    public virtual void EndOfStartScene()
    {
        // Both messages need master set, by StartCutScene or the inspector, or this throws.
        master.SendMessage("CutSceneDone", SendMessageOptions.DontRequireReceiver);
        transform.position = transform.root.position;
        warpEffects.gameObject.active = true;
        ((Behaviour)cam.GetComponent(typeof(SmoothLookAt))).enabled = true;
        animation.Play("shop", PlayMode.StopAll);
    }

    public virtual void StartEndShopAni()
    {
        animation.Play("endShop", PlayMode.StopAll);
    }

    public virtual void EndEndShopAni()
    {
        master.SendMessage("LoadNextLevel", SendMessageOptions.DontRequireReceiver);
    }

    public virtual void Main()
    {
    }
}
