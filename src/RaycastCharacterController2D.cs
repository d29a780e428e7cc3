/*
 * Holds only controllerActive, true until another script clears it.
 */
using UnityEngine;

public class RaycastCharacterController2D : MonoBehaviour {

	public bool controllerActive = true;
}
