/*
 * Sends a Reset message to every object in the public list on demand.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResetItems : MonoBehaviour {
	
	public List<GameObject> ResetableItems= new List<GameObject>(); 
	public void ResetGameObject ()
	{
		foreach (GameObject GOs in ResetableItems)
		{
			// Any script method named Reset on that object receives the call.
			GOs.SendMessage("Reset");
		}
	}
}
