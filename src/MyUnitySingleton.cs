/*
 * The background music: one persistent object whose AudioSource plays across scenes. Matches pause it and
 * play it again when they end.
 */
using UnityEngine;

public class MyUnitySingleton : MonoBehaviour {
	private static MyUnitySingleton instance;

	void Awake () {
		if (instance != null && instance != this) {
			Destroy(this.gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(this.gameObject);
		audio.loop = true;
		audio.Play();
	}

	public static void pauseMusic () {
		if (instance != null)
			instance.audio.Pause();
	}

	public static void playMusic () {
		if (instance != null && !instance.audio.isPlaying)
			instance.audio.Play();
	}
}
