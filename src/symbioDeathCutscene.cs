/*
 * Runs the ending sequence. Awake starts a timed coroutine that turns an explosion on and off,
 * removes the creature, swaps the camera for a cut-scene ship and then shows the credits. From
 * that point Update scrolls the credits, until the coroutine returns to scene 0 after 30 seconds.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityObject = UnityEngine.Object;

[Serializable]
public class symbioDeathCutscene : MonoBehaviour
{
    public Transform symbio;

    public Transform boom;

    public Transform cutSceneShip;

    public Transform cam;

    public Transform lookPoint;

    public Transform credits;

    public bool moveCredits;

    public symbioDeathCutscene()
    {
    }

    public virtual void Awake() => StartCoroutine_Auto(LetsEndThis());

    public virtual void Update()
    {
        if (!moveCredits)
            return;
        // Moves the credits toward negative z at 5 units per second.
        credits.Translate(0, 0, -(5 * Time.deltaTime));
    }

    public virtual void DestroySymbio()
    {
        Destroy(symbio.gameObject);
    }

    public virtual IEnumerator LetsEndThis()
    {
        yield return new WaitForSeconds(2.5f);
        boom.particleEmitter.emit = true;
        yield return new WaitForSeconds(2.5f);
        DestroySymbio();
        yield return new WaitForSeconds(1.5f);
        boom.particleEmitter.emit = false;
        yield return new WaitForSeconds(12f);
        UnityObject.Instantiate(cutSceneShip, transform.position,
            transform.rotation);
        Destroy(cam.gameObject);
        yield return new WaitForSeconds(1.5f);
        GameObject ship = GameObject.Find("ship");
        ship.animation.Play("shop");
        ship.transform.position = lookPoint.position;
        credits.gameObject.active = true;
        // Each child is activated separately; setting active on the parent alone does not change
        // its children.
        foreach (Transform child in credits)
        {
            child.gameObject.active = true;
        }

        moveCredits = true;
        yield return new WaitForSeconds(30f);
        // Unlocks the cursor so the menu in scene 0 can be used.
        Screen.lockCursor = false;
        Application.LoadLevel(0);
    }
}
