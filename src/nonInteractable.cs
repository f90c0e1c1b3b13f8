/*
 * Marker component; gravityGun ignores colliders carrying it.
 */
using UnityEngine;

public class nonInteractable : MonoBehaviour {


public bool Active = true;


public void Main (){ }
}
