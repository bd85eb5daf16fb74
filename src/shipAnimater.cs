/*
 * Banks the ship around its local Z axis with the horizontal input and eases it back to level when
 * the input is released. A quick double tap starts a side flip: a flip animation plays and the
 * root's arca child is pushed sideways every frame until FlipOver ends the flip and resyncs the
 * stored angles.
 */
using System;
using UnityEngine;

[Serializable]
public class shipAnimater : MonoBehaviour 
{    
	public float frameSpeed = 5f;
    
	private Transform myTransform;
    
    public float minimumStraff = -15f;
    public float maximumStraff = 15f;
    
    public Vector3 eulers = Vector3.zero;
    
    public float doubleTapTime = 0.1f;
    
    private float curTime;
    
    private Vector3 startEulers = Vector3.zero;
    
    public bool fliping = false;
    
    public float jumpSpeed = 5f;
    
    private float flipH;
    
    private Transform pops;
    
    void Start () 
	{
        myTransform = transform;
        eulers = myTransform.localEulerAngles;
        
        startEulers = myTransform.localEulerAngles;
        
        pops = myTransform.root.Find("arca");
		
		animation["speed"].layer = 1;
    }
    
    void Update () 
	{
        float straff = Input.GetAxis ("Horizontal");
        
        // curTime counts up from the last Horizontal press that was not a double tap. With
        // doubleTapTime 0.1, a press 0.08 s after the previous one flips, while a press 0.2 s
        // after just restarts the timer.
        curTime += 1 * Time.deltaTime;

        if(fliping == true)
            pops.Translate(flipH * jumpSpeed * Time.deltaTime, 0, 0);
        
        else
        {
            if(Input.GetButtonDown("Horizontal"))
            {
                if(curTime < doubleTapTime)
                {
                    Flip(straff);
                    fliping = true;
                }
                
                else
                    curTime = 0;
            }

            if(straff != 0)
            {
                // With frameSpeed 5 and full input, the bank angle changes by 5 degrees per second
                // and is held within ±15.
                eulers.z -= straff * frameSpeed * Time.deltaTime;
                eulers.z = Mathf.Clamp(eulers.z, minimumStraff, maximumStraff);
                myTransform.InverseTransformDirection(eulers);
                myTransform.localEulerAngles = eulers;
            }
            
            else
            {
                // Unbanking runs at half the banking rate. The ±0.3 dead band leaves small angles
                // alone, so the value does not keep stepping back and forth across zero.
                if(eulers.z > .3f)
                    eulers.z -= frameSpeed * Time.deltaTime/2;
                
                else if (eulers.z < -.3f)
                    eulers.z += frameSpeed * Time.deltaTime/2;
                
                eulers.z = Mathf.Clamp(eulers.z, minimumStraff, maximumStraff);   
                myTransform.InverseTransformDirection(eulers);
                myTransform.localEulerAngles = eulers;
            }
        }
    }
    
    void Flip(float whatWay)
    {
        // Negative (left) input plays flip and moves the ship left. Zero or right input plays
        // counterFlip and moves it right.
        if(whatWay < 0)
        {
            animation.Play("flip", PlayMode.StopAll);
            flipH = -1;
        }
        
        else
        {
            animation.Play("counterFlip", PlayMode.StopAll);
            flipH = 1;
        }
    }
    
    void FlipOver()
    {
        eulers = myTransform.localEulerAngles;
        // localEulerAngles reports angles from 0 to 360, so a bank of 350 becomes -10 here to keep
        // the ±15 clamp meaningful.
        if(eulers.z > 180) eulers.z -= 360;
        fliping = false;
    }
}
