using UnityEngine;

public class RotateOnTrigger : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter2D (Collider2D other)
	{
		print (other.gameObject.name);
		// Only colliders parented to a Player-tagged object count; the parent's Animator bool
		// shares this object's name.
		if(other.transform.parent != null && other.transform.parent.tag =="Player")
			transform.parent.GetComponent<Animator> ().SetBool (gameObject.name, true);
	}
}
