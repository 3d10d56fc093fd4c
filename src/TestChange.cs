using UnityEngine;
using WPUtils;

/// <summary>
/// Only holds a Sprite reference set in the Inspector; Start does nothing.
/// </summary>
public class TestChange : MonoBehaviour {
	public  Sprite test;

	// Use this for initialization
	void Start () {
	
	}
}
