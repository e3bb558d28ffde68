/*
 * Destructible scene object whose ObjectType decides how damage plays out. Start may attach a coin
 * (half the time when haveCoin is set), gives buildings 3 health and lets height fall to -100.
 * Damage lowers health; at zero it records the kill in levelStats, spawns crash effects, frees
 * physics for cars and props, then spawns either chasers or coins and adds 250 to the score.
 * Update then sinks a destroyed building along its up axis with a slight wobble until it passes
 * height, then destroys it.
 */
using UnityEngine;

public class build : MonoBehaviour {

    public ObjectType type;
    public bool isDestroyed = false;
    public int health;
    public int chasersToSpawn = 8;
    public int coinsToSpawn = 1;
    public float height;
    /// <summary>
    /// isDown and forceAmount drive the wobble in Update: forceAmount climbs from 0 to 1, then
    /// falls back, and isDown flips at each end.
    /// </summary>
    private bool isDown;
    private float forceAmount;
    private float forceFactor;

    private Quaternion startRotation;

    private bool firstDamage = true;

    // Whether or not this object has a coin
    public bool haveCoin;
    // The position the coin is attached to
    public Transform coinPos;
    // Reference to coin prefab
    public GameObject coinObj;

    private GameController gc;
    public GameObject buildCrashed;
    public GameObject crashPart;
    void Start() {
        gc = GameController.Instance;

        // randomly determine whether or not this object gets a coin
        if (haveCoin && Random.Range(0, 100) < 50) {
            GameObject g = Instantiate(coinObj, coinPos.position, Quaternion.identity);
            g.transform.SetParent(coinPos);
        }

        if (type == ObjectType.Building) {
            // Buildings always start at 3 health whatever the inspector holds, so three player
            // collisions (each Damage(1) from playerController) bring one down.
            health = 3;
        }

        // The inspector height is overwritten, so a fallen building keeps sinking until its y
        // reaches -100.
        height = -100;
        startRotation = transform.rotation;

        // rb stays null when no Rigidbody is attached; Damage adds one for props and cars before
        // it is used.
        rb = GetComponent<Rigidbody>();
    }
    

    void Update() {
        // Only true after Damage has taken a building to zero health.
        if (health <= 0 && type == ObjectType.Building) {
            if (transform.position.y > height) {
                // Sinks 15 units per second along the building's own up axis.
                transform.position -= transform.up * Time.deltaTime * 15f;
                if (haveCoin) {
                    // Once the coin anchor reaches y 3 or below, it is unparented so the coin
                    // stays above ground instead of sinking with the building.
                    if (coinPos.position.y <= 3) {
                        coinPos.SetParent(null);
                    }
                }
                if (isDown == false) {
                    // At 5 per second each half of the wobble lasts about 0.2 s.
                    forceAmount += Time.deltaTime * 5f;
                    if (forceAmount >= 1) {
                        isDown = !isDown;
                    }

                } else {
                    forceAmount -= Time.deltaTime * 5f;
                    if (forceAmount <= 0) {
                        isDown = !isDown;
                    }

                }

                // The target keeps the current pitch and roll and adds only 0.1 degrees of yaw to
                // the start rotation, so the wobble is a slight shiver.
                this.gameObject.transform.rotation = Quaternion.Lerp(startRotation, Quaternion.Euler(new Vector3(transform.eulerAngles.x, startRotation.eulerAngles.y + 0.1f, transform.eulerAngles.z)), forceAmount);


            } else {

                Destroy(this.gameObject);
            }

        }

    }
    private Collider collider;
    private Rigidbody rb;
    public void Damage(int dam) {
        // Without a source the player's position serves as the origin; only SolidObject uses it,
        // for its explosion force.
        Damage(dam, playerController.Instance.transform.position);
    }
    public void Damage(int dam, Vector3 source) {
		// Stops later hits from counting the same object twice in stats, score and spawns.
		if (isDestroyed)
			return;
        if (type == ObjectType.Object || type == ObjectType.SolidObject || type == ObjectType.Car) {
			// A Rigidbody is added fully frozen so the prop stays in place until its health runs
			// out; the branches below release it.
			if (rb == null) {
				rb = gameObject.AddComponent<Rigidbody> ();
				rb.constraints = RigidbodyConstraints.FreezeAll;
			}
        }
        health -= dam;


        // Destroy the object once its health runs out
        if (health <= 0) {

            if (type == ObjectType.Building) {    // if the item is a building
                GameController.Instance.levelStats.buildings++;
                // Turning off the collider lets the player pass through while the building sinks.
                GetComponent<BoxCollider>().enabled = false;

                // Spawn the broken building
                Instantiate(buildCrashed, transform.position, transform.rotation);

                // Spawn the crash effect
                GameObject h = Instantiate(crashPart, transform.position, transform.rotation);
                // The crash effect is removed after 3 seconds.
                Destroy(h, 3f);
            } else if (type == ObjectType.Car) {    // if item is a car
                GameController.Instance.levelStats.cars++;
                // Spawn the crash effect
                GameObject h = Instantiate(crashPart, transform.position, crashPart.transform.localRotation);
                Destroy(h, 3f);

                // Either AI may be missing; each present one is stopped so the wreck no longer
                // drives or chases.
                aiPasiveCar car = GetComponent<aiPasiveCar>();
                aiChaser chaser = GetComponent<aiChaser>();
                if (car != null)
                    car.isDestroyed = true;
                if (chaser != null)
                    chaser.enabled = false;
                rb.useGravity = true;
                rb.constraints = RigidbodyConstraints.None;
            } else if (type == ObjectType.Object) {  // if object
                rb.constraints = RigidbodyConstraints.None;
                rb.useGravity = true;
                rb.isKinematic = false;
                gameObject.layer = 10;
                Destroy(gameObject, 2f);
            } else if (type == ObjectType.SolidObject) {    // if the item is a solid object
                rb.useGravity = true;
                rb.constraints = RigidbodyConstraints.None;
                rb.isKinematic = false;
                // Force 100 with radius 100, pushed away from the source point.
                rb.AddExplosionForce(100f, source, 100f);
                Destroy(gameObject, 2f);
                type = ObjectType.Object;
            }

            // Half the time a destroyed object releases chasers, otherwise coins.
            if (Random.value < 0.5f) {
                for (int i = 0; i < chasersToSpawn; i++) {
                    // Before each spawn the oldest chasers are destroyed until the list is below
                    // maxChasers; with a cap of 10 and 10 alive, spawning 8 removes the 8 oldest.
                    while (GameController.Instance.chasersList.Count >= GameController.Instance.maxChasers) {
                        Destroy(GameController.Instance.chasersList[0]);
                        GameController.Instance.chasersList.RemoveAt(0);
                    }

					GameObject chaserObj = Instantiate(GameController.Instance.chasers.RandomItem(), transform.position, Quaternion.identity);
                    GameController.Instance.chasersList.Add(chaserObj);
                }
            } else {
                for (int i = 0; i < coinsToSpawn; i++) {
                    // Coins appear 2 units above the object.
                    Instantiate(GameController.Instance.coinPrefab, transform.position + Vector3.up * 2, Quaternion.identity);
                }
            }
            gc.soundSouce.PlayOneShot(gc.soundClip[1], 0.5f);
            gc.score += 250;
			// Set last, so the guard at the top of Damage blocks every later call.
			isDestroyed = true;
        }
    }


}
