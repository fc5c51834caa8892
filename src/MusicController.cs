/*
 * Plays the chosen entry of musicTracks after stopping every track.
 */
using UnityEngine;

public class MusicController : MonoBehaviour {

	public AudioSource[] musicTracks;

	public void SwitchTrack(int track) {
		foreach (AudioSource source in musicTracks) {
			source.Stop();
		}
		musicTracks[track].Play();
	}
}
