/*
 * Keeps match audio behind a static instance. The first instance stays, and later ones destroy
 * their GameObject. One-shot effects play through this object's own AudioSource and are skipped
 * when sound is off or that source is muted. Because playCrowdSoundBG mutes every source when
 * sound is off, it also silences all later one-shots.
 */
using UnityEngine;

public class SoundEffectManager : MonoBehaviour
{
 
	public AudioSource crowdSoundBG;
	public AudioSource crowdCheeringVictory;
	public AudioSource heartBeatSound;
	public AudioClip bellSoundClip;
	public AudioClip attackSound;
	public AudioClip weaponAttackSound;
	public AudioClip pinSound;
	public AudioClip[] deathSoundClip;

	private static SoundEffectManager mInstance = null;
	public static SoundEffectManager instance {
		get {
			return mInstance;
		}
	}


	public void Awake()
	{
		// A duplicate removes its entire GameObject, not just this component.
		if (mInstance == null) {
			mInstance = this;
		} else {
			Debug.Log("DESTROY");
			Destroy(this.gameObject);
		}
		
		
	}

	// Use this for initialization
	void Start () {
		// Stops the menu music so the crowd loop replaces it.
		BackgroundMusicController.instance.stop ();
		playCrowdSoundBG ();

	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void playCrowdSoundBG()
	{
			
		if (ControllerScript.isSoundOn()) {
						crowdSoundBG.Play ();
		} else {
						// With sound off, every source is muted and the shared source's volume is
						// set to 0, which blocks the one-shot methods below.
						crowdSoundBG.mute = true;
			crowdCheeringVictory.mute=true;
			heartBeatSound.mute=true;
			GetComponent<AudioSource>().mute=true;
			GetComponent<AudioSource>().volume=0;
			
				}
	}

	public void stopCrowdSoundBG()
	{	
		crowdSoundBG.Stop ();
	}

	public void playBellSoundClip()
	{
		if (ControllerScript.isSoundOn() && !GetComponent<AudioSource>().mute) {
			GetComponent<AudioSource>().PlayOneShot (bellSoundClip);
				}
	}
	
	public void playPinSoundClip()
	{
		if (ControllerScript.isSoundOn() && !GetComponent<AudioSource>().mute) {
			GetComponent<AudioSource>().PlayOneShot (pinSound);
		}
	}
	public void attackSoundClip()
	{
		if ( ControllerScript.isSoundOn()&& !GetComponent<AudioSource>().mute) {
			GetComponent<AudioSource>().PlayOneShot (attackSound);
		}
	}
	
	public void WeaponAttackSoundClip()
	{
		if (ControllerScript.isSoundOn()&& !GetComponent<AudioSource>().mute) {
			GetComponent<AudioSource>().PlayOneShot (weaponAttackSound);
		}
	}

	public void playCrowdCheeringVictory(){

        // Also requires the "soundEnabled" preference, which counts as 1 when the key is absent.
        if (ControllerScript.isSoundOn() && PlayerPrefs.GetInt("soundEnabled", 1) == 1)
        {
            crowdCheeringVictory.Play();
        }
    }

	public void playHeartBeatSound(){
				
		if(ControllerScript.isSoundOn()){
			
			heartBeatSound.Play ();
					}
	}

	public void stopHeartBeatSound(){
		// Stopping happens only while sound is on, so a heartbeat started earlier keeps playing if
		// sound is turned off mid-match.
		if(ControllerScript.isSoundOn()){
			heartBeatSound.Stop ();
		}
	}
	
	public void playPlayerDeathSound(){

        if (ControllerScript.isSoundOn())
        {
            // The integer Random.Range excludes its maximum, so with 3 clips it picks index 0, 1
            // or 2.
            int randomNumber = Random.Range(0, deathSoundClip.Length);
            if (!GetComponent<AudioSource>().mute)
            {
                GetComponent<AudioSource>().PlayOneShot(deathSoundClip[randomNumber]);
            }
        }

	}

	public void playCrowdCheeringSound(){
        if (ControllerScript.isSoundOn() && PlayerPrefs.GetInt("soundEnabled", 1) == 1)
        {
            crowdCheeringVictory.Play();
        }
    }

}
