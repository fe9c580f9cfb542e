/*
 * Plays named sound effects through a static array of every AudioSource on this object, filled in
 * Awake. PlayEffects maps each name to a fixed index, so the order of the components decides which
 * clip plays.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {
	public AudioSource as_laugh;
	public AudioSource as_cry;
	public AudioSource as_ball;
	public AudioSource as_balloon;
	public AudioSource as_bee;
	public AudioSource as_buttons;

	public static AudioSource[] as_Sources;
	void Awake () {
		as_Sources = this.gameObject.GetComponents<AudioSource>();
	}
	/// <summary>
	/// Names that match no case play nothing.
	/// </summary>
	public static void PlayEffects(string soundState)
		{
			switch(soundState)
			{
			case "Laugh":
				as_Sources[0].Play();
				break;
			case "Cry":
				as_Sources[1].Play();
				break;
			case "Ball":
				as_Sources[2].Play();
				break;
			case "Balloon":
				as_Sources[3].Play();
				break;
			case "Bee":
				as_Sources[4].Play();
				break;
			case "Buttons":
				as_Sources[5].Play();
				break;
			}
		}
}
