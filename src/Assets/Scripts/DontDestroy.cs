/*
 * Keeps the object this script is on alive across scene loads.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour {
	
	void Awake () {
		DontDestroyOnLoad(gameObject);
	}
}
