/*
 * Controls one enemy that either chases the player from GameController or wanders between spawn
 * points on a NavMesh. Awake randomises its model and tuning, Start decides whether it fights or
 * patrols, and Update sets animation and agent movement from the squared distance to the player.
 * Update also keeps playerController's attakers list in step. A countdown shared by Update and
 * OnTriggerStay limits how often contact hits land, and Death rewards a nearby player before
 * spawning effects and removing the object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public	class	aiChaser	: MonoBehaviour
{
	public float speed = 15f;
	public float speedRandom = 3f;

	public float ping = 0.3f;
	public float pingRandom = 0.1f;

	public float turnSpeed = 0.5f;
	public float turnSpeedRandom = 0.1f;

	public float sqrDistance;
	public float sqrDistanceMin = 1;
	public float sqrDistanceMax;
	public float health = 100;
	public float healthMax = 100;
	private Transform player;

	public GameObject rocket;

	public GameObject[] models;

	private GameController gc;

	public float attackReload;

	public float attackTime = 1;
	public float attackTimer;

	private Vector3 direction;

	private	Animator	animator;
	public	string	nameBot;
	public bool isMale;

	//Man
	public GameObject screamMale;
	public GameObject screamFemale;
	//Dog
	public GameObject screamDog;

	//the AI
	private	UnityEngine.AI.NavMeshAgent	agent	= null;

	public Image	healthBar;

	public GameObject	deathParticles;
	public GameObject	deathParticles2;
	public bool	wantFight;

	public GameObject[]	Wp;
	public GameObject	WpCur;
	public GameObject	PrevWp;

	public	float	Health {
		get { return health; }
		set {
			// Writes are ignored once health is zero or below, so this setter triggers Death only
			// once. Values above healthMax are clamped, and the bar shows the fraction: 40 of 100
			// fills 0.4.
			if(health > 0)
			{
				health = value;
				
				if(health > healthMax)
				{
					health = healthMax;	
				}

				healthBar.fillAmount = health / healthMax;
				
				if(health <= 0)
				{
					Death();
				}
			}
			
		}
	}

	private	string condition;

	public	string	Condition {
		get { return condition; }
		set {
			condition = value;
			animator.Play(condition);
		}
	}

	private float	currentAttackTime;
	public bool	isAttack;
	public bool	alreadyAttack;

	private	GameObject	model;

	// Awake is called when the script instance is being loaded.
	void Awake()
	{
		if(models != null && models.Length > 0)
		{
			int modelKey = Random.Range(0, models.Length);
			
			model = Instantiate(models[modelKey]);
			
			// Prefabs at indices 0 to 10 count as male and higher ones as female; Death uses this
			// only to pick the scream.
			isMale = modelKey > 10 ? false : true;

			model.transform.parent = transform;
			model.transform.localPosition = Vector3.zero;
			model.transform.localEulerAngles = Vector3.zero;
		}

		// Each tuning value gets a uniform offset within its random range, so speed 15 with
		// speedRandom 3 lands between 12 and 18.
		speed += Random.Range(-speedRandom, speedRandom);
		ping += Random.Range(-pingRandom, pingRandom);
		turnSpeed += Random.Range(-turnSpeedRandom, turnSpeedRandom);

		animator = GetComponentInChildren<Animator>();
	}
	
	void Start()
	{
		Health = healthMax;
		Condition = "Idle";

		gc = GameController.Instance;
		
		attackTimer = attackReload;
		player = gc.pl.transform;

		agent = GetComponent<NavMeshAgent>();

		agent.Resume();

		agent.SetDestination(player.transform.position);

		// Integer Random.Range excludes the upper bound, so 0 (one chance in three) makes a
		// patroller and 1 or 2 makes a fighter.
		wantFight = Random.Range(0, 3) == 0 ? false : true;

		if(!wantFight)
		{
			Wp = GameObject.FindGameObjectsWithTag("SpawnPoint");
			WpCur = Wp[Random.Range(0,Wp.Length)].gameObject;
			agent.SetDestination(WpCur.transform.position);
		}
	}

	void Update()
	{
		if(Time.renderedFrameCount % 30 == 0 && model != null)
		{
			model.transform.localPosition = Vector3.zero;
			model.transform.localEulerAngles = Vector3.zero;
		}
		
		if(isAttack)
		{
			currentAttackTime -= Time.deltaTime;

			// When the countdown set in OnTriggerStay runs out, alreadyAttack clears so the next
			// trigger contact can hit again.
			if(currentAttackTime <= 0)
			{
				currentAttackTime = 0;
				alreadyAttack = false;
			}
		}
		
		sqrDistance = (transform.position - player.position).sqrMagnitude;
		
		// 3600 is 60 units squared. Far enemies leave the attackers list and are destroyed, but
		// Destroy takes effect only after this frame, so the rest of Update still runs.
		if(sqrDistance > 3600)
		{
			playerController.Instance.attakers.Remove(gameObject);
			Destroy(gameObject);
		}

		if(wantFight)
		{
			// Beyond sqrDistanceMax the fighter idles and drops out of the attackers list. These
			// bands are squared, so sqrDistanceMin = 1 means within 1 unit.
			if(sqrDistance > sqrDistanceMax)
			{
				Condition = "Idle";
				isAttack = false;

				agent.Stop();
				

				if(playerController.Instance.attakers.Contains(gameObject))
				{
					playerController.Instance.attakers.Remove(gameObject);	
				}

				return;
			}

			if(sqrDistance > sqrDistanceMin)
			{
				Condition = "Run";
				isAttack = false;

				agent.Resume();
				agent.SetDestination(player.transform.position);

				if(!playerController.Instance.attakers.Contains(gameObject))
				{
					playerController.Instance.attakers.Add(gameObject);	
				}
			}
			else
			{
				transform.LookAt(new Vector3(player.transform.position.x, transform.position.y, player.transform.position.z));
				Condition = "Attack";
				isAttack = true;
				
				agent.velocity = Vector3.zero;

				
				if(!playerController.Instance.attakers.Contains(gameObject))
				{
					playerController.Instance.attakers.Add(gameObject);	
				}
				
				agent.Stop();
			}
		}
		else
		{
			if(agent.remainingDistance < 5)
			{
				
				PrevWp = WpCur;
				
				WpCur = Wp[Random.Range(0,Wp.Length)].gameObject;
				
				// Rerolls until the new waypoint differs from the previous one; the length check
				// prevents an endless loop when there is only one spawn point.
				while(PrevWp == WpCur && Wp.Length > 1)
				{
					WpCur = Wp[Random.Range(0,Wp.Length)].gameObject;	
				}
				
					agent.SetDestination(WpCur.transform.position);
			}
			
				
			// Patrollers move only while the player is within 20 units (400 squared).
			if(sqrDistance > 400)
			{
				Condition = "Idle";
				agent.Stop();
			}
			else
				{
					
					Condition = "Run";
				agent.Resume();
				}
		}

		
		
	}

	void OnTriggerStay(Collider coll)
	{
		if(coll.gameObject.CompareTag("Player"))
		{
			if(isAttack && !alreadyAttack)
			{
				alreadyAttack = true;
				currentAttackTime = attackTime;
				// Damage scales with the cooldown, so attackTime 1 deals 5 per hit and the rate
				// stays about 5 per second.
				coll.gameObject.GetComponent<playerController>().Health -= 5 * attackTime;
				coll.gameObject.GetComponent<playerController>().anim.SetTrigger("Hit");
				
				UIController.Instance.Damage();
			}
		}
		else if(coll.CompareTag("car") || coll.CompareTag("Water"))
		{
			// Touching a car or water trigger kills the enemy outright.
			Death();
		}
	}

	public void Death()
	{
		Condition = "Death";
		playerController.Instance.RemoveTargets(gameObject);
		
		Vector3 fromPlayer = transform.position - player.position;
		// 25 is 5 units squared, so only a kill close to the player grants 10 health and 25 Egg.
		if(fromPlayer.sqrMagnitude < 25)
		{
			playerController.Instance.Health += 10;
			playerController.Instance.Egg += 25;
		}
		
		agent.Stop();
		// Disabling the component stops Update, which ends the distance checks and attacker
		// bookkeeping.
		enabled = false;

        
		GameObject d = Instantiate(deathParticles, transform.position + Vector3.up * 0.5f, Quaternion.identity);
		d.transform.localScale = Vector3.one * 2;
		Quaternion rot1 = new Quaternion();
		rot1.eulerAngles = new Vector3(-90, 0, 0);
		GameObject d2 = Instantiate(deathParticles2, transform.position, rot1);
		
        if(nameBot == "Man")
        {
                if (isMale)
                {
			Instantiate(screamMale, transform.position, Quaternion.identity);
                }
                else
                {
			Instantiate(screamFemale, transform.position, Quaternion.identity);
                }
        }
        else if(nameBot == "Dog")
        {
		Instantiate(screamDog, transform.position, Quaternion.identity);
        }
		
		// The effects outlive the enemy: the first burst is removed after 1 second, the second
		// after 10.
		Destroy(d,1);Destroy(d2,10);

gameObject.SetActive(false);
		Destroy(gameObject,10);
	}
}
