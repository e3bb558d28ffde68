/*
 * Player character: MoveAndRotate, Jump, Attack and BtnEgg set intent fields that Update turns
 * into one CharacterController move mixing run, jump, constant downward pull and bounce. The
 * Health and Egg setters clamp values and refresh their bars; Health also completes no-damage
 * challenges and triggers death. Die disables the component and calls the controller's Lose after
 * 1.5 s, while Ressurect re-enables it. Triggers handle enemy hits, worm pickups and coins, and
 * collisions with build objects damage them and bounce the player. Upgrade levels read from
 * PlayerPrefs in Start set damage, speed and egg fill rate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.UI;


public class playerController : MonoBehaviour
{
    /// <summary>
    /// Cached singleton; Instance falls back to FindObjectOfType while it is null.
    /// </summary>
    private static playerController instance;
    public CharacterController cc;
    private float rotate;
    private float rotTo;
    private float moveTo;
    private float absMoveTo;
    public GameObject sndHiss;
    public GameObject sndAttack;
    public AudioSource hitSound;
    public AudioSource summonSound;

    public float adsTime = 150f;
    public Transform startPose;

    public Rigidbody rb;
    public List<Chick> chicksin;
    /// <summary>
    /// lastDamage counts seconds since the last hit; lastDamageDistance is the level distance at
    /// that hit.
    /// </summary>
    private float lastDamage;
    private float lastDamageDistance;
    public Image healthBar;
    public float health = 100;
    public float healthMax = 100;
    private float scaleLerp = 1f;
    public float egg = 100;
    public float eggMax = 100;
    private float damage;
    public float totalTime;
    public Image eggBar;
    private float eggSpeedFiling;
    private float summonAnimTime = 1.5f;
    /// <summary>
    /// Starts above summonAnimTime so movement is not held when the level begins.
    /// </summary>
    private float currentSummonTime = 3f;
    public bool resurected;
    public float speedModifier = 1f;
    public int speed;
    public int idModel = 0;
    public modelController[] playerModel;
    public GameObject enemyExplosion;
    public GameObject attackParticles;
    public GameObject[] graves;
    public GameObject btnEgg;
	public GameObject eggPrefab;
    public Animator anim;
    public int chicks;
    public Text txtChicks;
    public Text txtPauseInfo;
    private bool once;
    private GameController gc;
    public float healthDecreceRate = 50f;
    public static playerController Instance
    {
        get
        {
            if (instance == null)
                instance = FindObjectOfType<playerController>();
            return instance;
        }
    }
    public float LastDamage
    {
        get
        {
            return lastDamage;
        }
    }
    public float Health
    {
        get
        {
            return health;
        }

        set
        {

            // Once health is at or below 0 every write is ignored, which is why Ressurect sets the
            // field directly before refilling.
            if (health > 0)
            {
                // Only a drop in health checks challenges and plays the hit sound.
                if (health > value)
                {
                    LevelStats stats = GameController.Instance.levelStats;
                    foreach (Challenge c in GameController.Instance.selectedChallenges)
                    {
                        // A challenge completes when it is not the bought one and the player went
                        // neededTime seconds and neededDistance without a hit; with neededTime 30,
                        // lastDamage 42, neededDistance 100 and 350 − 200 = 150 covered, it
                        // completes.
                        if (c.index != GameController.Instance.levelStats.boughtChallenge && c.noDamage)
                        {
                            if (c.neededTime <= lastDamage && c.neededDistance <= stats.distance - lastDamageDistance)
                            {
                                c.isCompleted = true;
                            }
                        }
                    }


                    // The hit restarts the no-damage stretch at the current distance.
                    lastDamageDistance = stats.distance;
                    GameController.Instance.levelStats.noDamage = false;
                    hitSound.Play();
                }

                float saveOldHealth = health;
                health = value;
                if (health < saveOldHealth)
                {
                    // Taking damage restarts the seconds since the last hit.
                    lastDamage = 0;
                }
                // Only the top is clamped; health may go negative, which still counts as death
                // below.
                if (health > healthMax)
                {
                    health = healthMax;
                }
                healthBar.fillAmount = health / healthMax;
                if (health <= 0)
                {
                    // A death below y −13.5 is tagged "drown", which Ressurect uses to move the
                    // player back to startPose.
                    if (this.transform.position.y <= -13.5f)
                    {
                        Die("drown");
                    }
                    else
                    {
                        Die(string.Empty);
                    }
                }
            }
        }
    }

    public float Egg
    {
        get
        {
            return egg;
        }

        set
        {


            egg = value;
            if (egg > eggMax)
            {
                egg = eggMax;
            }
            eggBar.fillAmount = egg / eggMax;
        }
    }

    private string condition;
    public string Condition
    {
        get
        {
            return condition;
        }
        set
        {
            condition = value;
            if (condition == "Attack")
            {
                sndAttack.SetActive(true);
            }
            else
            {
                sndAttack.SetActive(false);
            }
        }
    }

    public GameObject TargetAttack
    {
        get
        {
            return targetAttack;
        }
        set
        {
            targetAttack = value;
        }
    }
    void Awake()
    {
        // Goes through the setter, which fills the bar but only acts while the serialized health
        // is above 0.
        Health = healthMax;
        Egg = 0;

        // The saved index, 0 when unset, picks the one model left active and must lie inside
        // playerModel.
        idModel = PlayerPrefs.GetInt("idModel");
        foreach (modelController model in playerModel)
        {
            model.gameObject.SetActive(false);
        }
        playerModel[idModel].gameObject.SetActive(true);
    }
    void Start()
    {

        if (PlayerPrefs.GetInt("NeedShowAds") == 1)
        {
            StartCoroutine("ShowAds");
        }

        resurected = PlayerPrefs.GetInt("resurected", 0) == 1;

        anim = GetComponentInChildren<Animator>();

        gc = GameController.Instance;
        rb = GetComponent<Rigidbody>();
        cc = GetComponent<CharacterController>();



        Time.timeScale = 1;

        // Base damage 10 plus the saved upgrade value.
        damage = !PlayerPrefs.HasKey("ItemValue0") ? 10 : 10 + PlayerPrefs.GetFloat("ItemValue0");
        // Base plus upgrade is rounded before scaling by 9: an upgrade of 0.6 gives 2.6, rounded
        // to 3, so speed 27; with no key it is 18.
        speed = Mathf.RoundToInt(!PlayerPrefs.HasKey("ItemValue2") ? 2 : 2 + PlayerPrefs.GetFloat("ItemValue2")) * 9;

        float eggSpeed = !PlayerPrefs.HasKey("ItemValue4") ? 15 : PlayerPrefs.GetFloat("ItemValue4");
        // Fill per second is eggMax / eggSpeed, so an empty egg fills in eggSpeed seconds (15 by
        // default).
        eggSpeedFiling = eggMax / eggSpeed;
    }




    void Update()
    {

        // Each chick without a target is handed a random current attacker.
        foreach (Chick chick in chicksin)
        {
            if (attakers.Count != 0 && chick.TargetAttack == null)
            {
                chick.TargetAttack = attakers.RandomItem();
            }
        }
        

        // The GUI refresh searches the scene by tag, so it runs only every 20th rendered frame.
        if (Time.renderedFrameCount % 20 == 0)
		{
			UpdateGUI();
		}
        RegenerateEgg(Time.deltaTime * eggSpeedFiling);
		totalTime += Time.deltaTime;
        // rotate eases toward the input target at a factor of 10 × deltaTime per frame.
        rotate = Mathf.Lerp(rotate, rotTo, 10f * Time.deltaTime);

        //Jump
        jumpDirection = transform.up * currentSpeedJump;

        //Run
        runDirection = transform.forward * moveTo * speed * speedModifier / 10;
        // Attacking zeroes the run part only; jump and the downward pull still apply.
        if (isAttack)
            runDirection = Vector3.zero;



        //Move Position
        moveDirection = (runDirection + jumpDirection) - transform.up * 5 + bounceDirection * bounceWeight;

        // Movement and distance are held while the summon animation plays, 1.5 s after an egg is laid.
        if (currentSummonTime > summonAnimTime)
        {
            //Distance
            GameController.Instance.levelStats.distance += (runDirection.magnitude * Time.deltaTime) / 3.1f;
            Move();
        }

        // A jump starts at speedJump (15) and loses 40 per second; it ends on landing or once
        // speed reaches −15, at most 0.75 s later.
        if (isJump)
        {
            currentSpeedJump -= 40 * Time.deltaTime;
            if (cc.isGrounded || currentSpeedJump <= -speedJump)
            {
                currentSpeedJump = 0;
                isJump = false;
                anim.SetBool("Jump", false);
            }
        }

        if (isAttack)
        {
            moveTo = 0;
            anim.SetFloat("Speed", 0);
            currentAttackTime -= Time.deltaTime;
            // When the attack time runs out, the joystick and movement are reset, so the player
            // stands still until the stick is moved again.
            if (currentAttackTime <= 0)
            {
                currentAttackTime = 0;
                moveTo = 0;
                runDirection = new Vector3(0, 0, 0);
                Joystick.Instance.ResetJoy();
                MoveAndRotate(0, 0);
                isAttack = false;
            }
        }

        if (transform.position.y <= -13.5f)
        {
            // Each frame below −13.5 removes 100 health, so the setter kills the player and tags
            // the death as drown.
            Health -= 100;
        }

        lastDamage += Time.deltaTime;
        currentSummonTime += Time.deltaTime;
        reviewCondition();
    }
    private void reviewCondition()
    {
        if (Health == 0) return;
        // While jumping or attacking those animations own the animator; otherwise Speed follows
        // the move input.
        if (isJump || isAttack)
            return;

        anim.SetFloat("Speed", moveTo);
    }
    public void Attack()
    {

        // currentAttackTime returns to exactly 0 only when the previous attack ends, so attacks
        // cannot overlap.
        if (!isJump && !isAttack && !inWater && currentAttackTime == 0)
        {
            currentAttackTime = attackTime;

            isAttack = true;
            // Cleared so OnTriggerStay can land one hit during this attack.
            alreadyAttack = false;

            StartCoroutine(playAttackSound());
            anim.SetTrigger("Attack");
        }
    }
    public void Jump()
    {
        if (!isJump && !isAttack)
        {
            currentSpeedJump = speedJump;
            isJump = true;
            anim.SetBool("Jump", true);
        }
    }
    public float speedJump = 15f;

    public void BtnEgg()
    {

        // The Egg setter clamps at eggMax, so a full bar compares equal here.
        if (Egg == eggMax && !inWater)
        {
            Egg = 0;
            // The egg appears slightly above and 0.25 behind the player, tipped −90 degrees on x.
            Instantiate(eggPrefab, transform.position + Vector3.up * 0.15f + transform.forward * -0.25f, new Quaternion() { eulerAngles = new Vector3(-90, 0, 0) });

            anim.SetTrigger("Summon");
            // Resetting the timer holds movement in Update for summonAnimTime seconds.
            currentSummonTime = 0;
            summonSound.Play();
        }
    }
    private void Move()
    {
        cc.Move(moveDirection * Time.deltaTime);
        // Turns at 120 degrees per second per unit of rotate.
        transform.Rotate(Vector3.up, rotate * Time.deltaTime * 120);
    }

    #region  Strong Attat
    private Vector3 bounceDirection;
    private Coroutine bounceCoroutine;

    public void Bounce(ContactPoint contactPoint, float force)
    {
		// Only one bounce runs at a time; contacts during it are ignored.
		if (bounceCoroutine == null)
			bounceCoroutine = StartCoroutine(ApplyBounce(contactPoint, force));
    }

	IEnumerator ApplyBounce(ContactPoint contactPoint, float force)
    {
        Vector3 direction = contactPoint.normal;
        // Lasts half a second per unit of force; collisions with build objects pass 2, giving 1 s.
        float duration = 0.5f * force;

        // The push scales with current run speed, so a standing player is barely moved.
        bounceDirection = direction * runDirection.magnitude * force;

        var t = Time.time + duration;
        bounceWeight = 1.0f;
        while (bounceWeight > 0)
        {
            // The weight falls linearly from 1 to 0 over the duration, fading the bounce out of
            // moveDirection.
            bounceWeight = (t - Time.time) / duration;
            yield return 0;
        }
        // The loop leaves the weight at or below 0; at 0 the push ends with the bounce.
        bounceWeight = 0;
	 	bounceCoroutine = null;
    }

    #endregion

    [HideInInspector]
    private Vector3 jumpDirection;
    private Vector3 runDirection;

    private Vector3 moveDirection;

    private float bounceWeight;
    public float attackTime;
    private float currentAttackTime = 0;
    public bool isJump;
    public bool isAttack;
    public bool alreadyAttack;
    public float currentSpeedJump;

    public List<GameObject> attakers;


    public void MoveAndRotate(float _rotTo, float _moveTo)
    {
        if (!isAttack)
        {
            // Input is divided by 10 and backward input by another 3: −9 becomes −0.9, then −0.3.
            moveTo = _moveTo / 10;
            if (moveTo < 0)
            {
                moveTo /= 3;
            }
            if (!isJump)
            {
                reviewCondition();
            }
        }
        // The turn target updates even during an attack.
        rotTo = _rotTo / 100;
    }

    private void Regenerate()
    {
        Health = healthMax;
        // Each refill through here also increments levelStats.damageWithoutDying.
        GameController.Instance.levelStats.damageWithoutDying++;
    }

    private void RegenerateEgg(float value)
    {
        Egg += value;
    }

    private void RegenerateAllEgg()
    {
        Egg = eggMax;
    }

    void OnTriggerStay(Collider coll)
    {
        if (coll.CompareTag("enemy"))
        {
            // Only the first enemy touched during an attack is remembered and damaged.
            if (isAttack && !alreadyAttack)
            {
                alreadyAttack = true;
                TargetAttack = coll.gameObject;
                StartCoroutine("DamageEnemy");
            }
        }
        else if (coll.CompareTag("Worm"))
        {
            // A worm is consumed and refills both health and egg.
            Destroy(coll.gameObject);
            Regenerate();
            RegenerateAllEgg();
        }
        else if (coll.GetComponent<coin>() != null)
        {
            // A coin touched is gone and adds one to the coins that the shop spends.
            Destroy(coll.gameObject);
            PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money", 0) + 1);
        }

    }
    void OnCollisionEnter(Collision collision)
    {
        // Running into a build damages it and bounces the player back.
        build target = collision.gameObject.GetComponent<build>();
        if (target != null)
        {
            target.Damage(1);
            // The player bounces off the first contact point with force 2.
            Bounce(collision.contacts[0], 2);
        }
    }
    public void RemoveTargets(GameObject target)
    {
        // Removes the attacker and clears every chick aimed at it so Update can reassign them.
        attakers.Remove(target);
        foreach (Chick chick in chicksin)
        {
            if (chick.TargetAttack == target)
            {
                chick.TargetAttack = null;
            }
        }
    }
    IEnumerator playAttackSound()
    {
        sndAttack.SetActive(true);
        yield return new WaitForSeconds(0.6f);
        sndAttack.SetActive(false);
    }
    IEnumerator DamageEnemy()
    {
        // The hit lands 0.6 s after contact, as the attack sound ends.
        yield return new WaitForSeconds(0.6f);
        if (TargetAttack != null)
        {
            TargetAttack.GetComponent<aiChaser>().Health -= damage;
            // If the hit leaves the enemy's aiChaser disabled, the target is dropped.
            if (TargetAttack.GetComponent<aiChaser>().enabled == false)
            {
                TargetAttack = null;
            }
        }
    }
    public GameObject targetAttack;

    private bool inWater;

    void Die(string _Condition)
    {
        // Disabling the component stops Update, so movement, egg refill and distance all freeze.
        this.enabled = false;
        anim.SetTrigger("Die");
        Condition = _Condition;
        StartCoroutine("DieCarroutine");
    }
    IEnumerator DieCarroutine()
    {
        yield return new WaitForSeconds(1.5f);
        gc.Lose();
    }

    public void Ressurect()
    {
        this.enabled = true;
        // After drowning, the player and every chick are moved back to startPose.
        if (Condition == "drown")
        {
            transform.position = startPose.position;
            Condition = string.Empty;
            foreach (Chick item in chicksin)
            {
                item.transform.position = startPose.position;
            }
        }
        // Writing the field directly gets past the setter's dead guard; Regenerate then refills
        // through the setter and updates the bar.
        health = healthMax;
        Regenerate();
        playerModel[idModel].gameObject.SetActive(true);
        playerModel[idModel].enabled = true;
        anim.SetTrigger("UnDie");
    }
    void UpdateGUI()
    {
        // The flock size is recounted from all objects tagged Chick.
        chicks = GameObject.FindGameObjectsWithTag("Chick").Length;
        txtChicks.text = " :  " + chicks;
        if (Egg == eggMax)
        {
            btnEgg.SetActive(true);
        }
        else
        {
            btnEgg.SetActive(false);
        }
        // Distance is shown rounded to whole meters.
        txtPauseInfo.text = "Flock size : " + chicks + " pumas" + "\n" + "Distance : " + Mathf.RoundToInt(GameController.Instance.levelStats.distance) + " meters";
    }
}
