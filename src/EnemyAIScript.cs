/*
 * Drives one enemy through patrol, hearing a moving player, answering a whistle, spotting the
 * player by raycast, chasing, fighting and dying. Behaviour branches on
 * GameManager.instance.selectedMission and on the object's name: an Enemy that hears the player
 * fails the mission at once, while an EnemyFight turns toward them and, in missions 4 to 10, runs
 * the sight-and-chase logic. destinationPoint is shared state: CallEnemy sends the agent there,
 * PlayerInsight moves it onto the player, and the arrival checks in Update measure against it.
 * DecreaseHealth, CrackTheNeck and CrackTheNeckStrangle end by invoking onDeath.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.UI;

public class EnemyAIScript : MonoBehaviour {
    /// <summary>
    /// Set by the first enemy to run Start, so with several enemies it refers to just one of them.
    /// </summary>
    public static EnemyAIScript instance;
    public float health = 1.0f;

    [SerializeField]
    Transform playerCharacter;

    [SerializeField]
    bool playerDetected;

    [SerializeField]
    bool canDetect;

    public NavMeshAgent agent;

    [SerializeField]
    Transform destinationPoint;

    Animator animator;

    /// <summary>
    /// Makes the arrival setup run once, and blocks the L key call after arrival.
    /// </summary>
    bool reachedAtDestination;

    public bool playerSpotted;
    public int hitNum;

    public Transform eye;

    public float height;

    bool lookAt;

    public float healthDecrement;
    public GameObject hitArea;

    /// <summary>
    /// Set by CallEnemy and cleared by LookAtPlayerNow; while true, the EnemyFight sight block in
    /// Update is skipped.
    /// </summary>
    bool playerHidden;

    bool isDead;
    bool soundPlayed;

    public Transform[] patrolPoints;
    public int currentPatrolPoint;
    public float waitOnEachWaypoint;
    bool canPatrol;

    public UnityEvent onDeath;
    public UnityEvent onPlayerDetected;

    public GameObject bodyHitArea;

    public GameObject hitBox1;
    public GameObject hitBox2;
    public bool chipkuKill;

    private void Start()
    {
        if (instance == null)
        {
            instance = this;
        }
        // Needs an object tagged Player to exist when Start runs.
        playerCharacter = GameObject.FindGameObjectWithTag("Player").gameObject.transform;
      
        animator = GetComponent<Animator>();

        // GetNextWaypoint advances the index before moving, so with points 0, 1, 2 and index 0 the
        // first target is point 1.
        if (patrolPoints.Length > 0)
        {
            if (GameManager.instance.selectedMission == 6 || GameManager.instance.selectedMission == 9)
            {
                canPatrol = true;
                StartCoroutine(GetNextWaypoint());
            }
        }
        
	}



	void Update () {
        

		// The agent is fetched lazily, except in mission 1, where the field keeps whatever it was
		// given.
		if(agent == null)
		{
            if (GameManager.instance.selectedMission != 1)
            {
                agent = gameObject.GetComponent<NavMeshAgent>();
            }
		}

        if(playerDetected  == false && canDetect == true && playerSpotted == false && this.name == "EnemyFight")
		{
			if(PlayerControl.instance.isCrouching == false && ControlFreak2.CF2Input.GetAxis("Vertical") > 0.5f || ControlFreak2.CF2Input.GetAxis("Horizontal") > 0.5f)
			{
                // The player must be within 6.5 units and standing.
                if (Vector3.Distance(this.transform.position, playerCharacter.position) < 6.5f && PlayerControl.instance.isCrouching == false)
                {
                    LookAtPlayerNow();
                }
			}
		}
        // A plain Enemy fails the mission on hearing the player; setting playerDetected stops this
        // check from firing again.
        if (playerDetected == false && canDetect == true && playerSpotted == false && this.name == "Enemy")
        {
            if (PlayerControl.instance.isCrouching == false && ControlFreak2.CF2Input.GetAxis("Vertical") > 0.5f || ControlFreak2.CF2Input.GetAxis("Horizontal") > 0.5f)
            {
                if (Vector3.Distance(this.transform.position, playerCharacter.position) < 6.5f && PlayerControl.instance.isCrouching == false)
                {
                    Debug.Log("Detected");
                    playerDetected = true;
                    GameplayManager.instance.failedReason.text = "You have been spotted, Mission Failed";
                    StartCoroutine(PlayerScript.instance.ShowMissionFailed());
                }
            }
        }

        if (ControlFreak2.CF2Input.GetKeyUp(KeyCode.L) && reachedAtDestination == false)
		{
            CallEnemy();	
		}

        // Mission 8 matches this block and the next, but reachedAtDestination, set here first,
        // makes the second one skip.
        if(GameManager.instance.selectedMission == 3 || GameManager.instance.selectedMission == 8)
        {
            if (Vector3.Distance(this.transform.position, destinationPoint.position) < 1f && reachedAtDestination == false)
            {
                reachedAtDestination = true;
                agent.isStopped = true;
                animator.SetFloat("VertiMove", 0f);
                agent.enabled = false;
                canDetect = true;

                PlayerControl.instance.level3CharacterCrossFail.SetActive(true);
                PlayerControl.instance.level3DoorCrossFail.SetActive(false);
                PlayerControl.instance.coverBtn.SetActive(true);
            }

        }

        if(GameManager.instance.selectedMission == 4 || GameManager.instance.selectedMission == 8)
        {
            // Also requires the player not to be spotted, so an enemy that is chasing doesn't run
            // the arrival setup.
            if (Vector3.Distance(this.transform.position, destinationPoint.position) < 1f && reachedAtDestination == false && playerSpotted == false)
            {
                reachedAtDestination = true;
                agent.isStopped = true;
                animator.SetFloat("VertiMove", 0f);
                agent.enabled = false;
                canDetect = true;

                PlayerControl.instance.level3CharacterCrossFail.SetActive(true);
                PlayerControl.instance.level3DoorCrossFail.SetActive(false);
                PlayerControl.instance.coverBtn.SetActive(true);
            }
        }

        if(GameManager.instance.selectedMission == 6 || GameManager.instance.selectedMission == 9)
        {
            // GetNextWaypoint moves the index on before its first wait, so the next frame measures
            // to the new point and the coroutine isn't started again while it waits.
            if (canPatrol == true && patrolPoints.Length > 0 && Vector3.Distance(this.transform.position, patrolPoints[currentPatrolPoint].position) < 0.5f)
            {
                agent.isStopped = true;
                agent.GetComponent<Animator>().SetFloat("VertiMove", 0);
                StartCoroutine(GetNextWaypoint());
            }
        }

        if (this.transform.name == "EnemyFight")
        {
            if (GameManager.instance.selectedMission == 4 || GameManager.instance.selectedMission == 5 || GameManager.instance.selectedMission == 6 || GameManager.instance.selectedMission == 7 || GameManager.instance.selectedMission == 8 || GameManager.instance.selectedMission == 9 || GameManager.instance.selectedMission == 10)
            {
                if (playerHidden == false)
                {
                    Vector3 dirToPlayer = playerCharacter.transform.position - eye.position;

                    // lookAt is set once the player is spotted; after that the enemy faces the
                    // player every frame and shouts only once.
                    if (lookAt == true)
                    {
                        transform.LookAt(playerCharacter);
                        if (soundPlayed == false)
                        {
                            soundPlayed = true;
                            SoundManager.instance.heyYouSound.Play();
                        }
                    }

                    // PlayerInsight puts destinationPoint on the player, so this starts the fight
                    // near the player's last seen spot and rolls HitHard on every frame in range.
                    if (Vector3.Distance(this.transform.position, destinationPoint.position) < 2f && isDead == false)
                    {
                        reachedAtDestination = true;
                        agent.isStopped = true;
                        animator.SetTrigger("Start Fight");
                        HitHard();
                    }


                    float angleToPlayer = Vector3.Angle(dirToPlayer, Vector3.up + transform.forward);

                    if (angleToPlayer >= -90 && angleToPlayer <= 90)
                    {
                        RaycastHit hit;
                        // The ray points toward the player in x and z but uses height for y, and
                        // reaches 5 units.
                        if (Physics.Raycast(eye.position, new Vector3(dirToPlayer.x, height, dirToPlayer.z), out hit, 5f))
                        {

                            Debug.DrawLine(eye.transform.position, hit.point, Color.red);

                            // The check uses the object name PLAYER, not the tag.
                            if (hit.collider.gameObject.name == "PLAYER")
                            {

                                // Once spotted, hearing and patrol stop, and PlayerInsight runs on
                                // every frame the ray hits the player.
                                canDetect = false;
                                lookAt = true;
                                canPatrol = false;
                                playerSpotted = true;
                                PlayerInsight();

                            }
                        }
                        else
                        {
                            // With nothing hit within 5 units the fight stops; hitting some other
                            // object changes nothing.
                            animator.ResetTrigger("Start Fight");
                            animator.SetTrigger("Stop Fight");

                        }
                    }
                }
            }
        }
    }

    public void LookAtPlayerNow()
    {
		Debug.Log("Detected Fight");

        // Clearing playerHidden lets the sight block run again after a whistle.
        playerHidden = false;
        playerDetected = true;
        this.transform.LookAt(playerCharacter);
        onPlayerDetected.Invoke();

        
    }

    IEnumerator GetNextWaypoint()
    {
        // Wraps around: with 3 points, index 2 goes back to 0.
        if (currentPatrolPoint < patrolPoints.Length-1 )
        {
            currentPatrolPoint++;
        }
        else
        {
            currentPatrolPoint = 0;
        }

        yield return new WaitForSeconds(waitOnEachWaypoint);

        // With no wait, VertiMove is left as it was.
        if (waitOnEachWaypoint != 0)
        {
            agent.GetComponent<Animator>().SetFloat("VertiMove", 1f);
        }
        agent.isStopped = false;
        agent.SetDestination(patrolPoints[currentPatrolPoint].position);
    }

    public void DisablePoliceDetection()
    {
        canDetect = false;
    }

    /// <summary>
    /// Walks the agent at VertiMove 1 to destinationPoint, hides the whistle button and plays the
    /// whistle.
    /// </summary>
    public void CallEnemy()
    {
        playerHidden = true;
        agent.isStopped = false;
        agent.GetComponent<Animator>().SetFloat("VertiMove", 1f);
        agent.SetDestination(destinationPoint.position);
        PlayerControl.instance.whistleBtn.SetActive(false);
        SoundManager.instance.whistle.Play();
    }

    /// <summary>
    /// HitCount is passed to the animator only when the counter reaches exactly 1; higher counts
    /// leave it unchanged until CheckForNextShot.
    /// </summary>
    public void CheckForCombo()
    {
        hitNum++;
        if (hitNum == 1)
        {
            GetComponent<Animator>().SetInteger("HitCount", hitNum);
        }
    }

    /// <summary>
    /// Passes 2 on when the counter is 2 and 0 otherwise, and resets the counter in both cases.
    /// </summary>
    public void CheckForNextShot()
    {
        if (hitNum == 2)
        {
            GetComponent<Animator>().SetInteger("HitCount", 2);
            hitNum = 0;
           
        } else {

            GetComponent<Animator>().SetInteger("HitCount", 0);
            hitNum = 0;
            
        }
    }


    public void HitHard()
    {
        // Random.Range with ints gives 0 to 99, so matching 1 or 99 is a 2-in-100 chance on each
        // call.
        int chances = Random.Range(0, 100);
        if(chances == 1 || chances == 99)
        {
            CheckForCombo();
        }
    }

    public void PlayerInsight()
    {
        agent.isStopped = false;
        agent.GetComponent<Animator>().SetFloat("VertiMove", 2f);
        // Moves the destinationPoint transform itself, which also shifts the arrival checks in
        // Update onto the player.
        destinationPoint.position = playerCharacter.position;
        agent.SetDestination(destinationPoint.position);
    }

    public void DecreaseHealth()
    {
        // Example: with health 1.0 and a decrement of 0.34, health goes 0.66, 0.32, then below
        // 0.01, so the third hit kills; after that the guard ignores further calls.
        if (health > 0.01f)
        {
            health = health - healthDecrement;

            if (health < 0.01)
            {
                health = 0;
				hitBox1.SetActive(false);
				hitBox2.SetActive(false);
				animator.CrossFade("DIE",0);
                hitArea.SetActive(false);
                isDead = true;
                agent.enabled = false;
                // Turning off this component stops Update; the direct child named GameObject must
                // exist for the next lookup.
                GetComponent<EnemyAIScript>().enabled = false;
                GetComponent<Collider>().enabled = false;
                transform.Find("GameObject").gameObject.SetActive(false);
                onDeath.Invoke();
            }
        }
        
    }

    public void EnableDetection()
    {
        canDetect = true;
    }

    public void CrackTheNeck()
    {
        SoundManager.instance.neckCrackSound.Play();
        PlayerControl.instance.movementStick.SetActive(true);
        // In mission 5 the level fail trigger is also turned off if it is active.
        if(GameManager.instance.selectedMission == 5)
        {
            if (GameplayManager.instance.mission5LevelFailTrigger.activeSelf)
            {
                GameplayManager.instance.mission5LevelFailTrigger.SetActive(false);
            }
        }
        
        onDeath.Invoke();

    }

    /// <summary>
    /// Same as CrackTheNeck but without the sound or the mission 5 step.
    /// </summary>
    public void CrackTheNeckStrangle()
    {
        PlayerControl.instance.movementStick.SetActive(true);
        
        onDeath.Invoke();

    }
}
