/*
 * Each frame casts a ray from the screen centre, turns the last highlighted body white again and
 * tints the current non-kinematic rigidbody red. A left click ties that body to a kinematic
 * dragger object through a SpringJoint. The Gravity coroutine then pulls the body toward a point
 * attractionDistance along the centre ray while the button is held.
 */
using UnityEngine;
using System.Collections;

public class gravityGun : MonoBehaviour {
	
public float spring = 300.0f;
public float damper = 5.0f;
public float drag = 10.0f;
public float angularDrag = 5.0f;
public float springMaxDistance = 0.5f;
public int detectionDistance = 30;
public int attractionDistance = 3;
public int repulsionDistance = 10;
/// <summary>
/// Holds the last highlighted RaycastHit boxed as an object; null until the first highlight.
/// </summary>
public  object oldhit;


private SpringJoint springJoint;

public void Update (){
Camera mainCamera = FindCamera();
RaycastHit hit = new RaycastHit();

	
// Restoring the previous body first means only the body under the centre stays red; alpha is left
// unchanged.
if (oldhit!= null)
	{
		RaycastHit previousHit = (RaycastHit)oldhit;
		Color previousColor = previousHit.rigidbody.renderer.material.color;
		previousColor.r = 1.0f;
		previousColor.g = 1.0f;
		previousColor.b = 1.0f;
		previousHit.rigidbody.renderer.material.color = previousColor;
	}
	
	if(Physics.Raycast(mainCamera.ScreenPointToRay(new Vector3(mainCamera.pixelWidth/2,mainCamera.pixelHeight/2,0)), out hit,detectionDistance))
	{

	// make sure we hit a non kinematic rigidbody
		if(hit.collider.GetComponent(typeof(nonInteractable)) != null)
				return;

		if (!hit.rigidbody || hit.rigidbody.isKinematic)
			return;
		
		Color hitColor = hit.rigidbody.renderer.material.color;
		hitColor.r = 1.0f;
		hitColor.g = 0.0f;
		hitColor.b = 0.0f;
		hit.rigidbody.renderer.material.color = hitColor;
		
		oldhit = hit;
		
		if (!Input.GetMouseButtonDown(0))
				return;
					
		// The dragger is created once and reused for every later grab.
		if (!springJoint)
		{
			var go = new GameObject("Rigidbody dragger");
			Rigidbody body = (Rigidbody)go.AddComponent("Rigidbody");
			springJoint = (SpringJoint)go.AddComponent("SpringJoint");
			// Kinematic so the dragger stays where it is placed and only the connected body is
			// pulled by the spring.
			body.isKinematic = true;
		}

		springJoint.transform.position = hit.point;
		springJoint.anchor = Vector3.zero;
	
		springJoint.spring = spring;
		springJoint.damper = damper;
		springJoint.maxDistance = springMaxDistance;
		springJoint.connectedBody = hit.rigidbody;
	
		StartCoroutine ("Gravity");
	}

}

public IEnumerator Gravity (){
// The old drag values are saved for release, while the higher drag damps swinging during the hold.
float oldDrag = springJoint.connectedBody.drag;
float oldAngularDrag = springJoint.connectedBody.angularDrag;
springJoint.connectedBody.drag = drag;
springJoint.connectedBody.angularDrag = angularDrag;
Camera mainCamera = FindCamera();
while (Input.GetMouseButton(0))
{
Ray mouseRay = mainCamera.ScreenPointToRay(new Vector3(mainCamera.pixelWidth/2,mainCamera.pixelHeight/2,0));
springJoint.transform.position = mouseRay.GetPoint(attractionDistance);
yield return null;

// Pressing f moves the dragger out to repulsionDistance, lets the spring pull for 0.05 s, then
// releases the body.
if (Input.GetKey("f"))
{
mouseRay = mainCamera.ScreenPointToRay(new Vector3(mainCamera.pixelWidth/2,mainCamera.pixelHeight/2,0));
springJoint.transform.position = mouseRay.GetPoint(repulsionDistance);
				yield return new WaitForSeconds(.05f);

		springJoint.connectedBody.drag = oldDrag;
		springJoint.connectedBody.angularDrag = oldAngularDrag;
		springJoint.connectedBody = null;
		yield break;
}
}
	
// Reached when the button is let go; restores the body's drag and detaches it.
if (springJoint.connectedBody)
	{
	springJoint.connectedBody.drag = oldDrag;
	springJoint.connectedBody.angularDrag = oldAngularDrag;
	springJoint.connectedBody = null;
	 }

}

/// <summary>
/// Prefers a camera on this object, otherwise the scene's main camera.
/// </summary>
public Camera FindCamera (){
if (camera)
return camera; else
return Camera.main;
}

public void Main (){ }
}
