/*
 * Picks a target for a UnitySteer-driven worker and steers toward it. Each Update keeps queue
 * sorted nearest first, takes the detector's nearest collectible as target when no Pollen-tagged
 * target is held, and falls back to the player when the queue is empty. The target is fed to
 * SteerForPoint and SteerForPursuit. When Collect reports basketsFull, pursuit is aimed at the
 * entrance instead. Claims are written to the CollectibleObject so other workers skip it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnitySteer.Behaviors;


public class CollectNavigator : MonoBehaviour
{
    ObjectDetector detector;
    SteerForTether tether;
    SteerForPursuit pursuit;
    SteerForPoint point;
    DetectableObject quarry;
    AutonomousVehicle av;
    Collect collect;

    public GameObject target;

    public int index;
    public float distRemaining;

    GameObject player;
    GameObject entrance;
    public List<GameObject> queue;


    void Start()
    {
        detector = GetComponent<ObjectDetector>();
        tether = GetComponent<SteerForTether>();
        pursuit = GetComponent<SteerForPursuit>();
        point = GetComponent<SteerForPoint>();
        collect = GetComponent<Collect>();
        player = GameObject.FindGameObjectWithTag("Player");
        entrance = GameObject.FindGameObjectWithTag("Entrance");
        av = GetComponent<AutonomousVehicle>();
    }

    void Update()
    {
        // Signals
        if (target) // signal distance remaining 
        {
            distRemaining = Vector3.Distance(target.transform.position, transform.position);
        }

        if (queue.Count > 0) // if there are members in the queue
        {
            // Sorting builds a new List each frame; Collect removes delivered pollen through
            // collectNav.queue, which reads this current list.
            queue = queue.OrderBy(x => Vector3.Distance(x.transform.position, transform.position)).ToList(); // re-sort the list - nearest foremost

            if (!target || !target.CompareTag("Pollen")) // if no pollen is currently targeted - none, the player, or one now carried
            {
                if (detector.nearestCollectible) // first try the nearest detected collectible - assuming that it is untargeted
                {
                    if (detector.nearestCollectible.gameObject.activeSelf)
                    {
                        if (!detector.nearestCollectible.GetComponent<CollectibleObject>().isCollected)
                        {
                            if (!detector.nearestCollectible.GetComponent<CollectibleObject>().isTargeted)
                            {
                                // The nearest collectible is claimed only if it is active, not
                                // collected, not flagged and has no targetedBy owner; otherwise
                                // the target stays as it is and the check repeats next frame.
                                if (detector.nearestCollectible.GetComponent<CollectibleObject>().targetedBy == null)
                                {
                                    target = detector.nearestCollectible.gameObject;
                                    target.GetComponent<CollectibleObject>().isTargeted = true; // tag targetedObject as targeted by the worker
                                    target.GetComponent<CollectibleObject>().targetedBy = gameObject;
                                } 
                            }
                        }
                    }
                }
            }
        }
        else if (queue.Count == 0)
        {
            // The player lacks the Pollen tag, so the first frame with queued pollen can replace
            // it.
            target = player;
        }


        // Target system
        if (target && !collect.basketsFull)
        {
            point._targetPoint = target.transform.position;
            pursuit._quarry = target.GetComponent<DetectableObject>();
        }

        // With full baskets the block above is skipped, so SteerForPoint keeps its last point
        // while pursuit switches to the entrance.
        if (collect.basketsFull)
        {
            pursuit._quarry = entrance.GetComponent<DetectableObject>();
        }
    }


    void RotateTowards(Vector3 target)
    {
        Quaternion targetLookRotation = Quaternion.LookRotation(target - transform.position);
        if (distRemaining > 1.0f)
        {
            if (transform.position != Vector3.zero)
            {

                transform.rotation = Quaternion.Slerp(transform.rotation, targetLookRotation, 2f * Time.deltaTime * 1.0f);
            }
            else
            {
                Debug.Log("targetPosition = " + target);
                Debug.Log("targetLookRotation = " + targetLookRotation);
            }
        }
    }

    void MoveTowards(Vector3 target)
    {
        // Step is 2/8 = 0.25 units per second, e.g. 0.005 units at deltaTime 0.02.
        transform.position = Vector3.MoveTowards(transform.position, target, 2f * Time.deltaTime / 8.0f);
    }
}
