/*
 * Drives one animal on a NavMesh. Depending on AnimalNo it idles or patrols, chases and attacks
 * once Attack is set, and plays its death when health runs out. Flags set in Start gate each
 * animation and one-shot action, so Update can run every frame without repeating them. A child
 * instance borrows the agent of its animCntrlr object and only forwards Attack to it. A lion
 * speeds up over time and, on reaching TargetPoint[0], kills it and schedules Fail.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class NaveMoveTarget : MonoBehaviour
{
    public Animation animCntrlr;
    public NavMeshAgent Agent;
    public Transform Target;
    /// <summary>
    /// The lion check reads TargetPoint[0], and the attack chase reads TargetPoint[TargetNo], which
    /// Start sets to 0.
    /// </summary>
    public List<GameObject> TargetPoint = new List<GameObject>();
    /// <summary>
    /// MovePoint reads only indices 0 to 3, so the route needs at least four entries.
    /// </summary>
    public GameObject[] WayPoint;
    int TargetNo;
    int WayNo;
    public int QuaterSpeed;
    public float health;
    public string AnimalType;
    public bool Attack;
    public bool IsChild;
    public bool IsLion;
    public bool IsAttack;
    public bool EffictAttack;
    bool CallOnce;
    bool RunAnim;
    bool Idle;
    bool AttackAnim;
    bool KillOnce;
    /// <summary>
    /// Selects the idle behaviour: 1 stays in place, 2 walks the waypoint route and 3 runs it.
    /// </summary>
    public int AnimalNo;
    public GameObject Blood;

    void Start()
    {
        TargetNo = 0;
        CallOnce = true;
        RunAnim = true;
        Idle = true;
        AttackAnim = true;
        KillOnce = true;

        if (!IsChild)
        {
            Agent = GetComponent<NavMeshAgent>();
        }
        else
        {
            // A child takes its agent from the animCntrlr object, the same object it forwards
            // Attack to.
            Agent = animCntrlr.gameObject.GetComponent<NavMeshAgent>();
        }

        if (IsLion)
        {
            // Starts after 2 seconds and repeats every 2, adding 0.02 each time, which is 0.6
            // speed per minute.
            InvokeRepeating("SpeedUp", 2, 2);
        }
    }

    private void Update()
    {
        // An object named "Save" calls Fail two seconds after its health runs out. CallOnce keeps
        // this to a single scheduled call; outside a child instance it stays set for the death
        // block below, which clears it.
        if (health <= 0 && CallOnce && gameObject.name == "Save")
        {
            Invoke("Fail", 2);
            CallOnce = !IsChild;
        }
        if (IsLion)
        {
            float dist = Vector3.Distance(transform.position, TargetPoint[0].transform.position);
            // Within 2 units of TargetPoint[0], both agents stop. KillOnce makes the death
            // animation and Fail run only once.
            if (dist <= 2)
            {
                TargetPoint[0].GetComponent<NaveMoveTarget>().Agent.Stop();
                GetComponent<NaveMoveTarget>().Agent.Stop();
                if (KillOnce)
                {
                    TargetPoint[0].GetComponent<NaveMoveTarget>().RunAnim = false;
                    TargetPoint[0].GetComponent<NaveMoveTarget>().Idle = false;
                    TargetPoint[0].GetComponent<NaveMoveTarget>().animCntrlr.Play("death");
                    Invoke("Fail", 4);
                    KillOnce = false;
                }
            }
        }
        if (!IsChild)
        {

            // This is scheduled every frame, so from the first second onward a pending Bld call
            // hides Blood each frame.
            Invoke("Bld", 1);
            if (Idle && AnimalNo == 1)
            {
                animCntrlr.Play("idle");
            }
            if (Idle && AnimalNo == 2)
            {
                animCntrlr.Play("Walk");
                MovePoint();
            }
            if (Idle && AnimalNo == 3)
            {
                animCntrlr.Play("Run");
                MovePoint();
            }
            if (Attack)
            {
                if (EffictAttack)
                {
                    GameManager.instance.AttackRun();
                }
                Idle = false;
                Target = TargetPoint[TargetNo].transform;
                transform.LookAt(Target.position);
                float dist = Vector3.Distance(transform.position, Target.transform.position);
                // Beyond 4 units the animal runs. Once it is inside that range RunAnim is cleared,
                // so Run never plays again, even if the target moves away.
                if (RunAnim && dist > 4)
                {
                    AttackAnim = false;
                    animCntrlr.Play("Run");
                }
                if (dist < 4)
                {
                    if (health > 0)
                    {
                        AttackAnim = true;
                        Blood.SetActive(true);
                    }
                    RunAnim = false;
                    if (AttackAnim)
                    {
                        animCntrlr.Play("Attack");
                        // Drains the GameManager HealthBar by 4 per second while Attack plays.
                        GameManager.instance.HealthBar.value -= 4 * Time.deltaTime;
                    }
                }
                Agent.SetDestination(Target.position);
            }

            if (health <= 0 && CallOnce)
            {
                Idle = false;
                RunAnim = false;
                Attack = false;
                AttackAnim = false;
                animCntrlr.Play("death");

                // An object named "Save" is neither destroyed nor counted; its Fail call is
                // scheduled at the top of Update.
                if (gameObject.name != "Save")
                {
                    Destroy(gameObject, 7f);
                    GameManager.instance.DieCount++;
                }
                CallOnce = false;
                Agent.Stop();
            }
        }
        else
        {
            if (Attack)
            {
                animCntrlr.gameObject.GetComponent<NaveMoveTarget>().Attack = true;
            }

        }
    }

    void Bld()
    {
        Blood.SetActive(false);
    }

    void MovePoint()
    {
        Target = WayPoint[WayNo].transform;
        transform.LookAt(Target.position);
        float dist = Vector3.Distance(transform.position, Target.transform.position);
        if (dist < 10)
        {
            // Post-increment: Target stays on the reached waypoint this frame and WayNo moves to
            // the next one, so 1 becomes 2.
            Target = WayPoint[WayNo++].transform;

            Quaternion targetRotation = Quaternion.LookRotation(Target.gameObject.transform.position - transform.position);

            transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * QuaterSpeed);
        }

        // Reaching WayPoint[3] makes WayNo 4, and it wraps here back to 0.
        if (WayNo >= 4)
        {
            WayNo = 0;
        }
        Agent.SetDestination(Target.position);
    }

    void SpeedUp()
    {
        Agent.speed += 0.02f;
    }

    void Fail()
    {
        GameManager.instance.Fali();
    }
}
