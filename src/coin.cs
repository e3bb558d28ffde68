using UnityEngine;

public class coin : MonoBehaviour {
    public coin() {

    }
    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        // Spins the coin about its up axis at 80 degrees per second.
        transform.Rotate(Vector3.up, 80f * Time.deltaTime);
    }
}
