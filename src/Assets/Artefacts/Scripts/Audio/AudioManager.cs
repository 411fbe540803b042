/*
 * Plays named one-shot sounds and the music on its own AudioSource. Start fills a name-to-clip
 * dictionary from Resources/Audio, PlaySound looks a name up, and CreateSound spawns a soundPrefab
 * copy that joins the sounds list with an expiry time. Update destroys expired copies and fades
 * the music while fadeOut is set.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : BehaviourSingleton<AudioManager>
{
	public GameObject soundPrefab;
	public class SoundConfig
	{
		public float baseVolume = 1f;
		public Vector2? where = null;
		public bool destroyDuplicated = false;
		public bool volumeDownIfDuplicated = false;
		public bool randomizePitch = false;
	}

	public class Sound
	{
		public AudioSource source;
		public float destroyTime;
	}

	private AudioListener listener;

	private Dictionary<string, AudioClip> audioClips;
	private List<Sound> sounds;
	[HideInInspector]
	public bool fadeOut = false;
	private float pitch = 1f;

	public void PlayGameplayMusic ()
	{
		this.gameObject.audio.Play ();
	}

	public float globalPitch {
		get { return pitch; }
		set {
			pitch = value;
			foreach (Sound s in sounds)
				if (s.source != null)
					s.source.pitch = pitch;
		}
	}

	void Awake ()
	{
		listener = Camera.main.GetComponent<AudioListener> ();
		if (listener == null) {
			Debug.LogError ("Audio: where's the listener? set it.");
		}
		audioClips	= new Dictionary<string, AudioClip> ();
		sounds = new List<Sound> ();

	}

	// Use this for initialization
	void Start () {
		AudioClip[] clips = Resources.LoadAll<AudioClip> ("Audio/");
		foreach (AudioClip c in clips) {
			// Two clips sharing a name make Add throw, and before Start runs every PlaySound call
			// misses and returns null.
			audioClips.Add (c.name, c);
		}
	}

	// Update is called once per frame
	void Update () {
		Sound sound;
		for (int i = 0; i < sounds.Count; i++) {
			sound = sounds [i];
			if (Time.realtimeSinceStartup > sound.destroyTime) {
				GameObject.Destroy (sound.source.gameObject);
				// Stepping i back keeps the element that shifted into slot i from being skipped.
				sounds.RemoveAt (i); i--;
			}
		}	
		if (fadeOut) {
			// Full music volume reaches zero after two seconds of fading.
			this.gameObject.audio.volume -= Time.deltaTime / 2;
		}
	}
	
	public Sound PlaySound(string what, SoundConfig config = null)
	{
		AudioClip clip;
		if (audioClips.TryGetValue (what, out clip))
			return CreateSound (clip, 
			                    config == null ? new SoundConfig () : config);
		Debug.LogWarning ("Audio: " + what + " wasnt found.");
		return null;
	}
	
	Sound CreateSound(AudioClip clip, SoundConfig config)
	{
		Vector2 where = config.where ?? new Vector2(0, 0);
		Transform transform = 
			(GameObject.Instantiate (this.soundPrefab, 
			                         where, 
			                         new Quaternion ())
			 as GameObject).transform;
		transform.gameObject.name = "sound " + clip.name;
		transform.parent = this.transform;
		GameObject.DontDestroyOnLoad (transform.gameObject);
		transform.audio.clip = clip;
		transform.audio.pan = 0f;
		
		if (config.volumeDownIfDuplicated) {
			int duplicatesCount = 0;
			foreach (Sound s in sounds) {
				if (s.source.clip == clip)
					duplicatesCount++;
			}
			// Each live copy of this clip costs a quarter of the volume, with a floor: 0 copies
			// give 1, 1 gives 0.75, 2 give 0.5, and 3 or more give 0.35.
			transform.audio.volume = Mathf.Max (.35f, 1f - duplicatesCount * 0.25f);
		}
		transform.audio.volume *= config.baseVolume;
		transform.audio.pitch = this.globalPitch;
		if (config.randomizePitch)
			transform.audio.pitch = 0.7f + Random.Range (0f, 0.6f);
		transform.audio.Play ();
		
		// Expiry is clip length times pitch plus one second, so a 2 s clip at pitch 1 expires 3 s
		// after it starts.
		Sound sound = new Sound () { 
				source = transform.audio, 
				destroyTime = Time.realtimeSinceStartup + 
					clip.length * transform.audio.pitch + 1f
		};
		sounds.Add (sound);
		return sound;
	}
}
