/*
 * When a collider whose parent is tagged Player enters this trigger, the script zeroes horizontal
 * input, disables the player's controller, fades the Controls object, shows an interstitial and
 * schedules OnLevelEnd by name. OnLevelEnd picks the next scene from the current scene name.
 * splashSource is set in Start and is used once the delay ends.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class LastLevel : MonoBehaviour {

	public AudioClip splash;
	private AudioSource splashSource;

	// Use this for initialization
	void Start () {
		splashSource = GetComponent<AudioSource>();
		splashSource.clip = splash;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		// Only colliders whose parent is tagged Player count, and the null check keeps a root
		// collider from throwing.
		if (other.transform.parent != null && other.transform.parent.tag == "Player") 
		{
			CrossPlatformInputManager.SetAxis("Horizontal", 0f);
			other.transform.parent.GetComponent<RaycastCharacterController2D>().controllerActive = false;
			if (Application.loadedLevelName == "End") 
			{
				GameObject controls = GameObject.Find("Controls");
				// In End, children 2 to 5 of Controls are hidden and the last child is shown.
				controls.transform.GetChild(2).gameObject.SetActive(false);
				controls.transform.GetChild(3).gameObject.SetActive(false);
                controls.transform.GetChild(4).gameObject.SetActive(false);
                controls.transform.GetChild(5).gameObject.SetActive(false);
                controls.transform.GetChild(controls.transform.childCount - 1).gameObject.SetActive(true);
				
				GameObject.FindGameObjectWithTag("Player").GetComponent<RaycastCharacterController2D>().controllerActive = false;
				CrossPlatformInputManager.SetAxis("Horizontal", 0f);
                controls.GetComponent<FadeInOut>().FadeIn(4f);
                CreateAds.DisplayInterstitial();
				// The 4-second delay matches the FadeIn duration above, as 2 seconds does in the
				// other branch.
				Invoke("OnLevelEnd", 4f);
			} 
			else 
			{
				GameObject controls = GameObject.Find("Controls");
				controls.GetComponent<FadeInOut>().FadeIn(1f);
				controls.GetComponent<FadeInOut>().HideControls();
				
				
				GameObject.FindGameObjectWithTag("Player").GetComponent<RaycastCharacterController2D>().controllerActive = false;
				CrossPlatformInputManager.SetAxis("Horizontal", 0f);
				CreateAds.DisplayInterstitial();
				Invoke("OnLevelEnd", 2f);
			}
		}
	}

	void OnLevelEnd()
	{
		print("Level End");
		if (Application.loadedLevelName == "End") 
		{
			splashSource.Play();
			PlayerPrefs.SetString("CurrentLevel", "1-1");
			Application.LoadLevel("MainMenu");
		}
		else if(Application.loadedLevelName == "5")
		{
			splashSource.PlayOneShot(splash);
			Application.LoadLevel("End");
		}
		else
		{
			// Other scene names must parse as integers or int.Parse throws; for example, scene "3"
			// saves "4-1" and loads scene "4".
			print("Level End @ " + int.Parse(Application.loadedLevelName));
			PlayerPrefs.SetString("CurrentLevel", (int.Parse(Application.loadedLevelName) + 1) + "-1");
			Application.LoadLevel((int.Parse(Application.loadedLevelName) + 1).ToString());
		}
	}
}
