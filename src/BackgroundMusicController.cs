using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class BackgroundMusicController : MonoBehaviour {


	public AudioClip buttonClickSound;

	/// <summary>
	/// The first instance survives scene loads; copies created by later scenes destroy themselves
	/// in Awake.
	/// </summary>
	private static BackgroundMusicController mInstance = null;

	public static BackgroundMusicController instance
	{
		get
		{
			return mInstance;
		}
	}

	public void Awake()
	{
		if (mInstance == null) {
			mInstance = this;		
			DontDestroyOnLoad(gameObject);
		} else {
			GameObject.Destroy (gameObject);
		}
	}


	// Use this for initialization
	void Start () {
		// Keeps the screen awake for the whole session.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		// Sound counts as on unless the stored value is 0.
		if(PlayerPrefs.GetInt("soundEnabled", 1) == 1) { //if sound is enabled then only play the music
			play();
		}
		if (PrefabsContainer.instance) {

		} else {
			// Looks up by the exact object name "All Prefabs" when no PrefabsContainer instance is
			// set yet.
			GameObject allPrefabs = GameObject.Find ("All Prefabs");
			if (allPrefabs != null){
				Instantiate (allPrefabs.GetComponent<PrefabsContainer> ().LoadingMenu);
			}
		}
		// Checks again after 1.5 seconds; play() skips a clip that is already playing.
		Invoke ("CheckSound",1.5f);
	}
	
	private void LoadNextLevel(){		
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);		
	}

	private void CheckSound(){
		if (PlayerPrefs.GetInt ("soundEnabled", 1) == 1) { //if sound is enabled then only play the music
			play ();
		}
	}

	public void playButtonClickSound(){ //will be called on any button click

		if (ControllerScript.isSoundOn ()) {
			GetComponent<AudioSource> ().PlayOneShot (buttonClickSound);
		}
	}

	// Update is called once per frame
	void Update () {
		
	}

	public void play(){
		// Needs an AudioSource on this object; GetComponent finds none and the call throws
		// otherwise.
		if (ControllerScript.isSoundOn() && !GetComponent<AudioSource>().isPlaying) {
			GetComponent<AudioSource> ().Play ();
		}
	}

	public void stop(){
		GetComponent<AudioSource> ().Stop ();
	}
}
