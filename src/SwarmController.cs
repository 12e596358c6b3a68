/*
 * Drives every GameObject tagged Worker from one set of inspector values, rewriting their
 * UnitySteer components on every frame. Update finds the workers again, picks the tether point
 * from the player or otherTarget, and applies the per-behaviour enable toggles. The chosen
 * SteeringType then overrides those toggles: each single-behaviour mode enables one behaviour,
 * sets its parameters, and switches the other mode behaviours plus separation, cohesion and
 * alignment off. UseWeights leaves the toggles in place and writes weights and settings instead.
 * Because all of this runs again every frame, values edited directly on a worker are overwritten
 * on the next Update.
 */
using UnityEngine;
using UnitySteer.Attributes;
using UnitySteer.Behaviors;

/// <summary>
/// Must sit on the object tagged GameController, because ObjectDetector finds it there in Start and
/// reads detectionRadius from it every frame.
/// </summary>
public class SwarmController : MonoBehaviour
{
    public int swarmCount;
    /// <summary>
    /// Refilled from the Worker tag at the start of every Update, so workers that spawn or are
    /// destroyed are picked up on the next frame. swarmCount mirrors its length.
    /// </summary>
    private GameObject[] swarmers;

    /// <summary>
    /// Tether point used when swarmChoice is Target. It is read every frame, so changing it moves
    /// the swarm's tether on the next Update.
    /// </summary>
    public Vector3 otherTarget;

    private GameObject player;
    /// <summary>
    /// Per-frame copies that feed activeTether; both are rewritten before they are read in each
    /// Update.
    /// </summary>
    private Vector3 playerTether;
    private Vector3 otherTether;
    public bool recallSwarm = false;

    private AudioSource callSwarm;

    /// <summary>
    /// Finds the player once. If no object is tagged Player, player stays null and every Update
    /// then throws when it reads the player's position.
    /// </summary>
    void Awake()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

    void Update()
    {
        swarmers = GameObject.FindGameObjectsWithTag("Worker");
        swarmCount = swarmers.Length;
        playerTether = player.transform.position;
        otherTether = otherTarget;
        // With swarmChoice set to Target and otherTarget at (5,0,0), every worker in Tether or
        // UseWeights mode receives (5,0,0) as its tether position. With Player, it receives the
        // player's position for this frame.
        activeTether = swarmChoice == SwarmChoices.Player ? playerTether : otherTether;
        //UnitySteer components
        foreach (var swarmer in swarmers)
        {
            // These toggles run first for each worker. The switch below then sets the same enabled
            // flags again in the same frame, so in the single-behaviour modes the toggles decide
            // only forward, neighbor-group and navmesh.
            if(steerForForward)
            {
                swarmer.GetComponent<SteerForForward>().enabled = true;
            }
            else
            {
                swarmer.GetComponent<SteerForForward>().enabled = false;
            }

            //steerForTether
            if (steerForTether)
            {
                swarmer.GetComponent<SteerForTether>().enabled = true;
            }
            else
            {
                swarmer.GetComponent<SteerForTether>().enabled = false;
            }

            //steerToFollow
            if (steerToFollow)
            {
                swarmer.GetComponent<SteerToFollow>().enabled = true;
            }
            else
            {
                swarmer.GetComponent<SteerToFollow>().enabled = false;
            }

            //steerForPursuit
            if (steerForPursuit)
            {
                swarmer.GetComponent<SteerForPursuit>().enabled = true;
            }
            else
            {
                swarmer.GetComponent<SteerForPursuit>().enabled = false;
            }

            //steerForPoint
            if (steerForPoint)
            {
                swarmer.GetComponent<SteerForPoint>().enabled = true;
            }
            else
            {
                swarmer.GetComponent<SteerForPoint>().enabled = false;
            }

            //steerForWander
            if (steerForWander)
            {
                swarmer.GetComponent<SteerForWander>().enabled = true;
            }
            else
            {
                swarmer.GetComponent<SteerForWander>().enabled = false;
            }

            //steerForEvasion
            if (steerForEvasion)
            {
                swarmer.GetComponent<SteerForEvasion>().enabled = true;
            }
            else
            {
                swarmer.GetComponent<SteerForEvasion>().enabled = false;
            }


            //steerForFear
            if (steerForFear)
            {
                swarmer.GetComponent<SteerForFear>().enabled = true;
            }
            else
            {
                swarmer.GetComponent<SteerForFear>().enabled = false;
            }


            //steerForNeighborgroup
            if (steerForNeighbor)
            {
                // Forward, neighbor-group and navmesh are switched only by their toggles; no case
                // in the switch changes their enabled flag.
                swarmer.GetComponent<SteerForNeighborGroup>().enabled = true;
            }
            else
            {
                swarmer.GetComponent<SteerForNeighborGroup>().enabled = false;
            }

            //steerForNavmesh
            if (steerForNavmesh)
            {
                swarmer.GetComponent<SteerForNavmesh>().enabled = true;
            }
            else
            {
                swarmer.GetComponent<SteerForNavmesh>().enabled = false;
            }
            



            // Copied every frame, so the gizmo setting on every worker follows this one field.
            swarmer.GetComponent<AutonomousVehicle>()._drawGizmos = drawGizmos;


            // Every Worker must carry all the components named in this loop. GetComponent returns
            // null for a missing one, and the member access that follows throws, which ends this
            // Update before the remaining workers are set.
            switch (steeringType)
            {
                // Tether mode: the worker is held to activeTether, and tetherDistance goes to
                // _maximumDistance.
                case SteeringType.Tether:
                    //disable extras
                    swarmer.GetComponent<SteerForTether>().enabled = true;
                    swarmer.GetComponent<SteerForTether>()._tetherPosition = activeTether;
                    swarmer.GetComponent<SteerForTether>()._maximumDistance = tetherDistance;

                    // Because these flags are written after the toggle loop, the mode wins over
                    // any toggle for the same behaviour. Separation, cohesion and alignment are
                    // switched off here and in every other single mode; nothing in this class
                    // switches them on.
                    swarmer.GetComponent<SteerToFollow>().enabled = false;
                    swarmer.GetComponent<SteerForPursuit>().enabled = false;
                    swarmer.GetComponent<SteerForPoint>().enabled = false;
                    swarmer.GetComponent<SteerForWander>().enabled = false;
                    swarmer.GetComponent<SteerForEvasion>().enabled = false;
                    swarmer.GetComponent<SteerForFear>().enabled = false;
                    swarmer.GetComponent<SteerForSeparation>().enabled = false;
                    swarmer.GetComponent<SteerForCohesion>().enabled = false;
                    swarmer.GetComponent<SteerForAlignment>().enabled = false;
                    break;

                // Follow mode: only SteerToFollow stays on among the mode behaviours, and it
                // chases followTarget.
                case SteeringType.Follow:
                    //disable extras
                    swarmer.GetComponent<SteerForTether>().enabled = false;
                    swarmer.GetComponent<SteerToFollow>().enabled = true;
                    // followTarget is copied as it stands, null included, and only Follow and
                    // UseWeights write it.
                    swarmer.GetComponent<SteerToFollow>()._target = followTarget;

                    swarmer.GetComponent<SteerForPursuit>().enabled = false;
                    swarmer.GetComponent<SteerForPoint>().enabled = false;
                    swarmer.GetComponent<SteerForWander>().enabled = false;
                    swarmer.GetComponent<SteerForEvasion>().enabled = false;
                    swarmer.GetComponent<SteerForFear>().enabled = false;
                    swarmer.GetComponent<SteerForSeparation>().enabled = false;
                    swarmer.GetComponent<SteerForCohesion>().enabled = false;
                    swarmer.GetComponent<SteerForAlignment>().enabled = false;
                    break;
                // Pursuit mode: only SteerForPursuit stays on among the mode behaviours.
                case SteeringType.Pursuit:
                    //disable extras
                    swarmer.GetComponent<SteerForTether>().enabled = false;
                    swarmer.GetComponent<SteerToFollow>().enabled = false;
                    swarmer.GetComponent<SteerForPursuit>().enabled = true;
                    // These values reach the workers only in Pursuit mode; UseWeights writes just the
                    // pursuit weight. A quarry set here overrides the one CollectNavigator picks.
                    if (pursuitQuarry) swarmer.GetComponent<SteerForPursuit>()._quarry = pursuitQuarry;
                    // Distance, slowdown and prediction settings are written every frame whether
                    // or not pursuitQuarry is assigned.
                    swarmer.GetComponent<SteerForPursuit>()._acceptableDistance = acceptableDistance;
                    swarmer.GetComponent<SteerForPursuit>()._slowDownOnApproach = slowOnApproach;
                    swarmer.GetComponent<SteerForPursuit>()._maxPredictionTime = maxPredictionTime;


                    swarmer.GetComponent<SteerForPoint>().enabled = false;
                    swarmer.GetComponent<SteerForWander>().enabled = false;
                    swarmer.GetComponent<SteerForEvasion>().enabled = false;
                    swarmer.GetComponent<SteerForFear>().enabled = false;
                    swarmer.GetComponent<SteerForSeparation>().enabled = false;
                    swarmer.GetComponent<SteerForCohesion>().enabled = false;
                    swarmer.GetComponent<SteerForAlignment>().enabled = false;
                    break;
                    
                    // Wander mode: only SteerForWander stays on, using the side, up and smoothing
                    // values from the Wander settings header.
                    case SteeringType.Wander:
                    //disable extras
                    swarmer.GetComponent<SteerForTether>().enabled = false;
                    swarmer.GetComponent<SteerToFollow>().enabled = false;
                    swarmer.GetComponent<SteerForPursuit>().enabled = false;
                    swarmer.GetComponent<SteerForPoint>().enabled = false;
                    swarmer.GetComponent<SteerForWander>().enabled = true;
                    swarmer.GetComponent<SteerForWander>()._maxLatitudeSide = maxLatitudeSide;
                    swarmer.GetComponent<SteerForWander>()._maxLatitudeUp = maxLatitudeUp;
                    swarmer.GetComponent<SteerForWander>()._smoothRate = smoothRate;


                    swarmer.GetComponent<SteerForEvasion>().enabled = false;                    
                    swarmer.GetComponent<SteerForFear>().enabled = false;
                    swarmer.GetComponent<SteerForSeparation>().enabled = false;
                    swarmer.GetComponent<SteerForCohesion>().enabled = false;
                    swarmer.GetComponent<SteerForAlignment>().enabled = false;
                    break;
                    
                    // Evasion mode: only SteerForEvasion stays on, fleeing menace with the
                    // prediction time and safety distance below.
                    case SteeringType.Evasion:
                    //disable extras
                    swarmer.GetComponent<SteerForTether>().enabled = false;
                    swarmer.GetComponent<SteerToFollow>().enabled = false;
                    swarmer.GetComponent<SteerForPursuit>().enabled = false;
                    swarmer.GetComponent<SteerForPoint>().enabled = false;
                    swarmer.GetComponent<SteerForWander>().enabled = false;
                    swarmer.GetComponent<SteerForEvasion>().enabled = true;
                    swarmer.GetComponent<SteerForEvasion>()._menace = menace;
                    swarmer.GetComponent<SteerForEvasion>()._predictionTime = predictionTime;
                    swarmer.GetComponent<SteerForEvasion>()._safetyDistance = safetyDistance;

                    swarmer.GetComponent<SteerForFear>().enabled = false;
                    swarmer.GetComponent<SteerForSeparation>().enabled = false;
                    swarmer.GetComponent<SteerForCohesion>().enabled = false;
                    swarmer.GetComponent<SteerForAlignment>().enabled = false;
                    break;
                    
                    // Fear mode: only SteerForFear stays on, with its four parameters copied from
                    // the Fear settings header.
                    case SteeringType.Fear:
                    //disable extras
                    swarmer.GetComponent<SteerForTether>().enabled = false;
                    swarmer.GetComponent<SteerToFollow>().enabled = false;
                    swarmer.GetComponent<SteerForPursuit>().enabled = false;
                    swarmer.GetComponent<SteerForPoint>().enabled = false;
                    swarmer.GetComponent<SteerForWander>().enabled = false;
                    swarmer.GetComponent<SteerForEvasion>().enabled = false;
                    swarmer.GetComponent<SteerForFear>().enabled = true;
                    swarmer.GetComponent<SteerForFear>()._maxEvents = maxEvents;
                    swarmer.GetComponent<SteerForFear>()._timeDeltaWeight = timeDeltaWeight;
                    swarmer.GetComponent<SteerForFear>()._minDistanceForFear = minDistanceForFear;
                    swarmer.GetComponent<SteerForFear>()._estimationTime = estimationTime;

                    swarmer.GetComponent<SteerForSeparation>().enabled = false;
                    swarmer.GetComponent<SteerForCohesion>().enabled = false;
                    swarmer.GetComponent<SteerForAlignment>().enabled = false;
                    break;
                
                // Point mode: only SteerForPoint stays on among the mode behaviours.
                case SteeringType.Point:
                    //disable extras
                    swarmer.GetComponent<SteerForTether>().enabled = false;
                    swarmer.GetComponent<SteerToFollow>().enabled = false;
                    swarmer.GetComponent<SteerForPursuit>().enabled = false;
                    swarmer.GetComponent<SteerForPoint>().enabled = true;
                    // targetPoint is sent to workers only in this mode. UseWeights writes the
                    // other two Point settings and leaves _targetPoint holding the last value sent
                    // here.
                    swarmer.GetComponent<SteerForPoint>()._targetPoint = targetPoint;
                    swarmer.GetComponent<SteerForPoint>()._considerVelocity = considerVelocity;
                    swarmer.GetComponent<SteerForPoint>()._defaultToCurrentPosition = defaultToCurrentPosition;

                    swarmer.GetComponent<SteerForWander>().enabled = false;
                    swarmer.GetComponent<SteerForEvasion>().enabled = false;
                    swarmer.GetComponent<SteerForFear>().enabled = false;
                    swarmer.GetComponent<SteerForSeparation>().enabled = false;
                    swarmer.GetComponent<SteerForCohesion>().enabled = false;
                    swarmer.GetComponent<SteerForAlignment>().enabled = false;
                    break;
                
            // UseWeights writes weights and parameters without touching any enabled flag, so the
            // toggle loop above decides which behaviours run and these weights blend the ones that
            // do.
            case SteeringType.UseWeights:

                    //unity steer behaviors
                    swarmer.GetComponent<SteerForTether>()._weight = tetherWeight;
                    swarmer.GetComponent<SteerForTether>()._tetherPosition = activeTether;
                    swarmer.GetComponent<SteerForTether>()._maximumDistance = tetherDistance;

                    swarmer.GetComponent<SteerToFollow>()._weight = followWeight;
                    swarmer.GetComponent<SteerToFollow>()._target = followTarget;

                    swarmer.GetComponent<SteerForPursuit>()._weight = pursuitWeight;
                    
                    swarmer.GetComponent<SteerForPoint>()._weight = pointWeight;
                    swarmer.GetComponent<SteerForPoint>()._considerVelocity = considerVelocity;
                    swarmer.GetComponent<SteerForPoint>()._defaultToCurrentPosition = defaultToCurrentPosition;

                    swarmer.GetComponent<SteerForWander>()._weight = wanderWeight;
                    swarmer.GetComponent<SteerForWander>()._maxLatitudeSide = maxLatitudeSide;
                    swarmer.GetComponent<SteerForWander>()._maxLatitudeUp = maxLatitudeUp;
                    swarmer.GetComponent<SteerForWander>()._smoothRate = smoothRate;

                    swarmer.GetComponent<SteerForEvasion>()._weight = evasionWeight;
                    swarmer.GetComponent<SteerForEvasion>()._menace = menace;
                    swarmer.GetComponent<SteerForEvasion>()._predictionTime = predictionTime;
                    swarmer.GetComponent<SteerForEvasion>()._safetyDistance = safetyDistance;

                    swarmer.GetComponent<SteerForFear>()._weight = fearWeight;
                    swarmer.GetComponent<SteerForFear>()._maxEvents = maxEvents;
                    swarmer.GetComponent<SteerForFear>()._timeDeltaWeight = timeDeltaWeight;
                    swarmer.GetComponent<SteerForFear>()._minDistanceForFear = minDistanceForFear;
                    swarmer.GetComponent<SteerForFear>()._estimationTime = estimationTime;

                    // The navmesh parameters are written only in this mode. In any other mode the
                    // navmesh toggle can still switch it on, and it then runs with whatever values
                    // were last written.
                    swarmer.GetComponent<SteerForNavmesh>()._weight = steerForNavmeshWeight;
                    swarmer.GetComponent<SteerForNavmesh>()._avoidanceForceFactor = avoidanceForceFactor;
                    swarmer.GetComponent<SteerForNavmesh>()._minTimeToCollision = minTimeToCollision;
                    swarmer.GetComponent<SteerForNavmesh>()._offMeshCheckingEnabled = offMeshCheckingEnabled;
                    swarmer.GetComponent<SteerForNavmesh>()._probePositionOffset = probePositionOffset;
                    swarmer.GetComponent<SteerForNavmesh>()._probeRadius = probeRadius;

                    break;
            }
            // Written after the switch for every worker every frame, so canMove applies in all
            // steering modes.
            swarmer.GetComponent<AutonomousVehicle>().CanMove = canMove;

        }
    }


    /// <summary>
    /// Seven modes that each run a single behaviour, plus UseWeights, which blends the toggled
    /// behaviours.
    /// </summary>
    public enum SteeringType
    {
        Tether,
        Follow,
        Pursuit,
        Wander,
        Evasion,
        Fear,
        Point,
        UseWeights
    }

    /// <summary>
    /// Selects the source of activeTether: the Player-tagged object's position, or otherTarget.
    /// </summary>
    public enum SwarmChoices
    {
        Player,
        Target
    }
    
    //Autonomous Vehicle Settings
    [Header("AutonomousVehicle Settings")]
    public bool canMove;
    /// <summary>
    /// canMove and drawGizmos are pushed to each worker's AutonomousVehicle every frame in the loop
    /// above.
    /// </summary>
    public bool drawGizmos;
    public SteeringType steeringType;
    [Range(0.0f, 10.0f)] public float arrivalRadius;
    [Range(0.0f, 2.0f)] public float turnTime;
    [Range(0.0f, 10.0f)] public float accelerationRate;
    [Range(0.0f, 10.0f)] public float decelerationRate;
    [Range(0.0f, 5.0f)] public float maxSpeed;
    [Range(0.0f, 5.0f)] public float maxForce;

    //Steering forces "blend"

    [Header("Weights")]
    public bool steerForForward;
    /// <summary>
    /// Each weight is paired with the toggle above it. Range limits apply only to inspector input,
    /// so values assigned from code reach the workers unclamped.
    /// </summary>
    [Range(0, 9)] public int forwardWeight;
    public bool steerForTether;
    [Range(0, 9)] public int tetherWeight;
    public bool steerToFollow;
    [Range(0, 9)] public int followWeight;
    public bool steerForPursuit;
    [Range(0, 9)] public int pursuitWeight;
    public bool steerForPoint;
    [Range(0, 9)] public int pointWeight;
    public bool steerForWander;
    [Range(0, 9)] public int wanderWeight;
    public bool steerForEvasion;
    [Range(0, 9)] public int evasionWeight;
    public bool steerForFear;
    [Range(0, 9)] public int fearWeight;
    public bool steerForNeighbor;
    [Range(0, 9)] public int steerForNeighborWeight;
    public bool steerForNavmesh;
    [Range(0, 9)] public int steerForNavmeshWeight;

    //Swarm Controller Settings
    [Header ("Radar Settings")]
    [Range(0.1f, 20.0f)] public float detectionRadius;

    //SteerForNeighborGroup Settings
    [Header("SteerForNeighborGroup Settings")]
    public float neighborMinRadius;
    public float neighborMaxRadius;
    [AngleCosine(0.0f, 360.0f)] public float angle;

    //SteerForAlignment Settings
    [Header("SteerForAlignment Settings")]
    [Range(0.1f, 10.0f)] public float alignmentMinDistance;
    [Range(0.2f, 10.0f)] public float alignmentMaxDistance;    

    //SteerForTether Settings
    [Header("SteerForTether Settings")]
    public SwarmChoices swarmChoice;
    /// <summary>
    /// Written to SteerForTether._maximumDistance in Tether and UseWeights modes only.
    /// </summary>
    [Range(0.0f, 20.0f)] public float tetherDistance;
    /// <summary>
    /// Recomputed at the start of every Update, before the worker loop reads it.
    /// </summary>
    private Vector3 activeTether;

    //SteerToFollow Settings   
    [Header ("SteerToFollow Settings")]
    public Transform followTarget;

    //SteerForPursuit Settings
    [Header("SteerForPursuit Settings")]
    public float acceptableDistance;
    public bool slowOnApproach;
    /// <summary>
    /// Assigned to workers only when set, so while it is null each worker keeps the quarry its own
    /// SteerForPursuit already holds.
    /// </summary>
    public DetectableObject pursuitQuarry;
    /// <summary>
    /// Reaches workers only in Pursuit mode, along with acceptableDistance and slowOnApproach.
    /// </summary>
    public float maxPredictionTime;

    //SteerForPoint Settings
    [Header("SteerForPoint Settings")]
    public Vector3 targetPoint;
    /// <summary>
    /// Written in both Point and UseWeights modes, together with defaultToCurrentPosition.
    /// </summary>
    public bool considerVelocity;
    public bool defaultToCurrentPosition;

    //SteerForNavmesh Settings
    [Header("SteerForNavmesh Settings")]
    public float avoidanceForceFactor = 0.75f;
    /// <summary>
    /// These navmesh defaults reach workers only in UseWeights mode.
    /// </summary>
    public float minTimeToCollision = 2f;
    public bool offMeshCheckingEnabled = true;
    public Vector3 probePositionOffset = new Vector3(0f, 0.2f, 0f);
    public float probeRadius = 0.1f;

    //SteerForWander Settings
    [Header("SteerForWander Settings")]
    public float maxLatitudeSide = 2.0f;
    /// <summary>
    /// The wander settings are written in Wander and UseWeights modes.
    /// </summary>
    public float maxLatitudeUp = 0.5f;
    public float smoothRate = 0.05f;

    //SteerForEvasion Settings
    [Header("SteerForEvasion")]
    public Vehicle menace;
    /// <summary>
    /// The evasion settings, menace included, are written in Evasion and UseWeights modes.
    /// </summary>
    public float predictionTime;
    public float safetyDistance = 2.0f;

    //SteerForFear Settings
    [Header("SteerForFear Settings")]
    public int maxEvents = 5;
    /// <summary>
    /// The fear settings are written in Fear and UseWeights modes.
    /// </summary>
    public float timeDeltaWeight = 1.0f;
    public float minDistanceForFear = 3.0f;
    public float estimationTime = 1.0f;

}
