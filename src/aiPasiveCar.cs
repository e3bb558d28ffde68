using UnityEngine;

/// <summary>
/// Traffic: drives straight ahead until it is wrecked.
/// </summary>
public class aiPasiveCar : MonoBehaviour {
    public float speed = 10f;
    public bool isDestroyed;

    void Update () {
        if (!isDestroyed) {
            transform.position += transform.forward * speed * Time.deltaTime;
        }
    }
}
