/*
 * Spawns helicopter prefabs at random spawn points under enemyBox, counting a timer down by frame
 * time between spawns.
 */
using UnityEngine;

public class spawnBots : MonoBehaviour
{

	GameController gc;

	public Transform enemyBox;

	[Header ("---==HELICOPTER==---")]
	public GameObject[] helicopter;
	public Transform[] heliSpawnPos;
	public float heliSpawnTimer;

	void Start(){
		gc = GameController.Instance;
	}

	void Update(){
		if (heliSpawnTimer <= 0) {
			// Integer Random.Range excludes its upper bound, so each delay is a whole number from
			// 3 to 11 seconds.
			heliSpawnTimer = Random.Range (3, 12);
			var temp = Instantiate (helicopter [Random.Range (0, helicopter.Length)], heliSpawnPos [Random.Range (0, heliSpawnPos.Length)].position, Quaternion.identity);
			temp.transform.SetParent (enemyBox);
		} else {
			heliSpawnTimer -= Time.deltaTime;
		}
	}
}
