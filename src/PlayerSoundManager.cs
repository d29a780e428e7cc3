using UnityEngine;

public class PlayerSoundManager : MonoBehaviour {

	public AudioClip WalkSound;
	public AudioClip JumpSound;
	public AudioClip MachineSound;
	public AudioClip PullPushSound;
	
	private AudioSource source;
	private bool isPlay;
	private AudioSource otherSource;
	private int counter = 1;
	
	void Awake () {
		source= GetComponent<AudioSource>() ;
	}
	
	// Use this for initialization
	void Start () {
		isPlay = false;
	}

	// Update is called once per frame
	void Update () {
	}
	
	void FixedUpdate()
	{
		// The jump clip starts once on entering fall and is not restarted if it ends before the
		// fall does.
		if (GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName ("fall"))
		{
			if (source.clip == JumpSound && source.isPlaying)
			{
			}
			else if (source.clip == JumpSound && !source.isPlaying)
			{
			}
			else
			{
				source.clip = JumpSound;
				source.Play();
			}
		}
		else if (GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName ("walk"))
		{

		if (source.clip == WalkSound && source.isPlaying)
			{
			}
			else if (source.clip == WalkSound && !source.isPlaying)
			{
				// Restarting a finished walk clip keeps it repeating while walking.
				source.Play();
			}
			else
			{
				source.clip = WalkSound;
				source.Play();
			}
		
		}
		else
		{
			// A finished clip is dropped on landing, so the next fall plays the jump again.
			if (!source.isPlaying)
			{
				source.clip = null;
			}
		}
		
		
	}
}
