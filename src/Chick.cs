using UnityEngine;

/// <summary>
/// A chick of the flock: it goes for its target, or else follows the player, and bites the target
/// once per reload time.
/// </summary>
public class Chick : MonoBehaviour {
    public float speed = 10f;
    public float damage = 5f;
    public float reload = 1f;
    public GameObject TargetAttack;

    private playerController pl;
    private float reloadTimer;

    void Start () {
        pl = playerController.Instance;
        pl.chicksin.Add(this);
    }

    void OnDestroy () {
        pl.chicksin.Remove(this);
    }

    void Update () {
        reloadTimer -= Time.deltaTime;
        Transform target = TargetAttack != null ? TargetAttack.transform : pl.transform;
        Vector3 way = target.position - transform.position;

        // Within 2 units the chick is near enough to bite.
        if (way.magnitude > 2f) {
            transform.position += way.normalized * speed * Time.deltaTime;
        } else if (TargetAttack != null && reloadTimer <= 0) {
            reloadTimer = reload;
            TargetAttack.GetComponent<aiChaser>().Health -= damage;
        }
    }
}
