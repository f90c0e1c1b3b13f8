/*
 * Moves a CharacterController each physics step from the input axes. Vertical speed carries over
 * between steps so jumps and gravity build up, and a nonzero grapplevector replaces the whole
 * velocity. The Below flag from each Move sets grounded for the next step.
 */
using UnityEngine;

[RequireComponent(typeof(CharacterController))]
public class ModifiedFPSWalker : MonoBehaviour {

	public float speed = 6.0f;
	public float jumpSpeed = 8.0f;
	public float gravity = 20.0f;
	
	private Vector3 moveDirection = Vector3.zero;
	private bool grounded = false;
	public Vector3 grapplevector = Vector3.zero;

	
	public void FixedUpdate (){
		float yMovement = moveDirection.y;
		// Vertical speed is reset when grounded so gravity doesn't pile up while standing.
		if (grounded) yMovement = 0;

		moveDirection = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
		moveDirection = transform.TransformDirection(moveDirection);
		moveDirection *= speed;
		moveDirection.y = yMovement;
		
		if (Input.GetButton ("Jump") && grounded)
			moveDirection.y = jumpSpeed;
		
		moveDirection.y -= (gravity * Time.deltaTime);

		if (grapplevector != Vector3.zero)
			moveDirection = grapplevector;
		
		CharacterController controller = (CharacterController)GetComponent(typeof(CharacterController));
		CollisionFlags flags = controller.Move(moveDirection * Time.deltaTime);
		grounded = ((flags & CollisionFlags.Below) != 0);


		}
	

	public void Main (){ }
}
