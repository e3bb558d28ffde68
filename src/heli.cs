using UnityEngine;

public class heli : MonoBehaviour {
    public Vector3 rotTo;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Spins at 2000 × rotTo degrees per second, for a rotor look.
        transform.Rotate(rotTo * Time.deltaTime * 2000);
	}
}
