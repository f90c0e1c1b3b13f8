/*
 * After any collision, slides bridge one unit along its local negative x each frame, for 57
 * frames.
 */
using UnityEngine;

public class targetHit : MonoBehaviour {


public GameObject bridge;

private bool targetTriggered = false;
private int xTranslate = 57;

private Vector3 translateVector = new Vector3(-1,0,0);



public void OnCollisionEnter (){
if (!targetTriggered)
targetTriggered = true;
}

public void Update (){
if (targetTriggered && xTranslate > 0)
{
bridge.transform.Translate(translateVector);
xTranslate--;
}	
	

}

public void Main (){ }
}
