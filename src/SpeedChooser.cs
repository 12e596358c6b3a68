using UnityEngine;
using UnitySteer.Behaviors;

// adjusts the AV max speed and max force based on what the vehicle is pursuing and its distance from the player

public class SpeedChooser : MonoBehaviour
{
    private float myAccelerationRate = 1f;
    private float myDecelerationRate = 1f;
    private float myMaxSpeed = 0.6f;
    private float myMaxForce = 0.6f;
    
    AutonomousVehicle myVehicle;
    GameObject player;
    SteerForPursuit myPursuit;

    public float myDefaultSpeed = 0.6f;
    public float playerPursuitSpeed = 10f; // speed when chasing the player object
    public float pollenPursuitSpeed = 1.2f; // speed when pursuing pollen target
    public float playerBubbleRadius = 3f; // radius around the player within which the wanderer slows
    public float playerBubbleSpeed = 0.6f; // wanderer should slow this much when within this radius of the player
    public float playerCatchUpDistance = 15f; // wanderer should slow significantly when at this distance from player
    public float myCatchUpSpeed = 5f; // speed to approach distant player

    float playerCurrentSpeed; // how fast is the player object currently moving?
    public float distanceFromPlayer;
    public float distanceFromQuarry;
    
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        myPursuit = GetComponent<SteerForPursuit>();
        myVehicle = GetComponent<AutonomousVehicle>();
    }

    // Update is called once per frame
    void Update()
    {
        distanceFromPlayer = Vector3.Distance(player.transform.position, transform.position); // signal

        // The Unity bool check on the quarry keeps the distance from being read through a
        // destroyed or missing quarry.
        if (myPursuit._quarry)
        {
            distanceFromQuarry = Vector3.Distance(myPursuit._quarry.gameObject.transform.position, transform.position); // signal
        }

        // These branches are ordered. When the distance equals playerCatchUpDistance exactly, the
        // first branch wins, giving a pursuit speed of 10 rather than the catch-up speed of 5.
        if (myPursuit._quarry != null && myPursuit._quarry.gameObject.CompareTag("Player") && !insidePlayerBubble() && distanceFromPlayer <= playerCatchUpDistance)
        {
            myMaxSpeed = playerPursuitSpeed;
            myMaxForce = playerPursuitSpeed;
        }
        else if (myPursuit._quarry != null && myPursuit._quarry.gameObject.CompareTag("Player") && !insidePlayerBubble() && distanceFromPlayer >= playerCatchUpDistance)
        {
            // With the defaults, a player farther than 15 units is approached at 5, between 3 and
            // 15 units at 10, and within 3 units at 0.6.
            myMaxSpeed = myCatchUpSpeed; // something between default speed and pursuit speed, so it approaches the player more quickly
            myMaxForce = myCatchUpSpeed;
        }
        else if (myPursuit._quarry != null && myPursuit._quarry.gameObject.CompareTag("Player") && insidePlayerBubble()) // close to the player target?
        {
            myMaxSpeed = playerBubbleSpeed;
            myMaxForce = playerBubbleSpeed;
        }
        else if (myPursuit._quarry != null && myPursuit._quarry.gameObject.CompareTag("Pollen"))
        {
            myMaxSpeed = pollenPursuitSpeed;
            myMaxForce = pollenPursuitSpeed;
        }
        else // reset whenever no special circumstances are detected - idle speed
        {
            // The entrance quarry and the case with no quarry both land here.
            myMaxSpeed = myDefaultSpeed;
            myMaxForce = myDefaultSpeed;
        }

        // Speed and force are set to the same value every frame, overwriting any values set in the
        // inspector.
        myVehicle._accelerationRate = myAccelerationRate;
        myVehicle._decelerationRate = myDecelerationRate;
        myVehicle.MaxSpeed = myMaxSpeed;
        myVehicle.MaxForce = myMaxForce;

    }

    public bool insidePlayerBubble()
    {        
        if (distanceFromPlayer <= playerBubbleRadius)
        {
            return true; // yes - you are within range
        }
        return false; // no - you are not within range
    }

}
