/*
 * Plays Idle on start and replaces the inspector's Animator and AttackCollider with this object's
 * own components.
 */
using UnityEngine;

public class modelController : MonoBehaviour {
    public Animator anim;
    private float attackTimer;
    public BoxCollider AttackCollider;

    // Use this for initialization
    void Start () {
        anim = GetComponent<Animator>();
        anim.Play("Idle");
        AttackCollider = GetComponent<BoxCollider>();
    }
	
}
