using UnityEngine;

public class BeeAnimation : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		// Runs every frame, so the looping "Fly" clip is kept playing at triple speed.
		animation.Play ("Fly");
		animation["Fly"].speed = 3f;
		animation["Fly"].wrapMode = WrapMode.Loop;
	}
}
