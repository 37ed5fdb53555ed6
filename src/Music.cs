/*
 * Persistent music player kept as a singleton: the first instance survives scene loads and later
 * copies destroy themselves in Awake. On each scene load the source stops, then plays
 * mainLevelMusic in the scene named "_Main" or inGameMusicClip in any other named scene. If the
 * scene name is empty, it stays silent.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Music : MonoBehaviour {
	public Object mainGameSceneLevel;
	public AudioClip mainLevelMusic;
	public AudioClip inGameMusicClip;
	[SerializeField] private AudioSource _source;
	public static Music Instance;
	[SerializeField] private float Volume = 0.4f;
	#region Unity event functions

	void OnLevelLoaded(Scene sc, LoadSceneMode mode) {
		OnChangeMusic();
	}

	private void OnChangeMusic() {
		this._source.Stop();

		if(Application.loadedLevelName != string.Empty && Application.loadedLevelName == "_Main")
			this._source.clip = mainLevelMusic;
		else
		if(Application.loadedLevelName != string.Empty && Application.loadedLevelName != "_Main")
			this._source.clip = inGameMusicClip;
		else
			return;

		this._source.Play();
	}

	private void Awake() {
		// A second instance, for example one from reloading the scene that holds this object,
		// removes its own GameObject at once.
		if(Music.Instance != null && Music.Instance != this)
			DestroyImmediate(this.gameObject);
		else {
			Music.Instance = this;
			DontDestroyOnLoad(this.gameObject);
		}
	}

	private void OnEnable() {
		// Subscribed here and removed in OnDisable, so the handler is attached only while the
		// component is enabled.
		SceneManager.sceneLoaded += OnLevelLoaded;
	}

	private void OnDisable() {
		SceneManager.sceneLoaded -= OnLevelLoaded;
	}

	#endregion
}
