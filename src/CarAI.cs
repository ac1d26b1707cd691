/*
 * Drives a CarEngine around a looping route of nav points from GameController: it steers toward
 * the current point, moves on to the next within 5 units, and puts the car back on the previous
 * point if it sits nearly still longer than stayTime. Trigger callbacks for colliders tagged
 * "Stop" set boost to -1 to brake and back to 1 to release it. All of this runs only in the four
 * listed game states.
 */
using UnityEngine;

public class CarAI : CarEngine
{

    /*
	 * current navpoint
	 */
    public int cnp;

    /*
	    * previous navpoint
	    */
    private int pnp;

    //navpoints transforms
    private Transform[] navPoints;

    private float stayTimer;
    public float stayTime = 3.0f;

    public override void Awake()
    {
        base.Awake();
    }

    public override void Start()
    {
        navPoints = GameController.NavPoints;
        // Set once, not each frame, so the brake that the Stop zone's triggers set holds until they
        // release it; the engine takes it up only in the states below.
        boost = 1.0f;
        base.Start();
    }

    public override void Update()
    {

        if
        (
            MyGameMenu.Instance.gameState == MyGameMenu.GameState.Race ||
            MyGameMenu.Instance.gameState == MyGameMenu.GameState.StartCountdown ||
            MyGameMenu.Instance.gameState == MyGameMenu.GameState.Loose ||
            MyGameMenu.Instance.gameState == MyGameMenu.GameState.Win
        )
        {

            // Local space makes x the sideways offset and z the forward offset.
            var localTarget = transform.InverseTransformPoint(navPoints[cnp].position);

            // A target at local (1, 0, 1) gives 45 degrees; positive means to the right.
            var targetAngle = Mathf.Atan2(localTarget.x, localTarget.z) * Mathf.Rad2Deg;

            // Beyond 10 degrees the steer is full lock; inside, it scales linearly, so 5 degrees
            // gives 0.5 and both branches meet at ±1.
            if (Mathf.Abs(targetAngle) > 10.0f)
            {
                steer = Mathf.Sign(targetAngle);
            }
            else
            {
                steer = targetAngle * 0.1f;
            }

            if (Vector3.Distance(tform.position, navPoints[cnp].position) < 5.0f)
            {
                // The point just reached becomes the respawn position; before any is reached, pnp
                // is 0.
                pnp = cnp;
                // Wraps to 0 after the last point so the route loops.
                cnp = ((cnp + 1) >= navPoints.Length ? 0 : cnp + 1);
            }

            CarIsStaying();

            base.Update();
        }
    }

    private void CarIsStaying()
    {

        // A squared speed under 2 means under about 1.41 units per second.
        if (rbody.velocity.sqrMagnitude < 2.0f)
        {
            stayTimer += Time.deltaTime;
        }
        else
        {
            stayTimer = 0;
        }

        if (stayTimer > stayTime)
        {
            ReturnToNavPoint();
        }
    }

    //return the car to nav point
    public void ReturnToNavPoint()
    {
        rbody.angularVelocity = Vector3.zero;
        rbody.velocity = Vector3.zero;
        currentEnginePower = 0;
        tform.rotation = Quaternion.identity;
        // Places the car on the last point reached, facing the one it is heading for.
        tform.position = navPoints[pnp].position;
        tform.LookAt(navPoints[cnp]);
        stayTimer = 0;
    }

    public override void FixedUpdate()
    {
        base.FixedUpdate();
    }

    private void OnTriggerEnter(Collider col)
    {

        var localVel = tform.InverseTransformDirection(rbody.velocity);

        // Brakes only when entering forward faster than 10; any other entry, of any tag, resets
        // boost to 1.
        if (col.tag == "Stop" && localVel.z > 10.0f)
        {
            boost = -1.0f;
        }
        else
        {
            boost = 1.0f;
        }
    }

    private void OnTriggerStay(Collider col)
    {

        var localVel = tform.InverseTransformDirection(rbody.velocity);

        // Releases the brake once forward speed drops below 5.
        if (col.tag == "Stop" && localVel.z < 5.0f)
        {

            boost = 1.0f;
        }
    }

    private void OnTriggerExit(Collider col)
    {

        if (col.tag == "Stop")
        {
            boost = 1.0f;
        }
    }
}
