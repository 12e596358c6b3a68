/*
 * Each frame, gathers colliders on one layer within a radius copied from the SwarmController. It
 * adds each new one's GameObject to this object's CollectNavigator queue and keeps the nearest one
 * as nearestCollectible.
 */
using UnityEngine;


[System.Serializable]
public class ObjectDetector : MonoBehaviour
{
    public Collider[] collectibles = new Collider[10];
    /// <summary>
    /// Only bit 10 is set, so the sphere query returns colliders on layer 10 and no others.
    /// </summary>
    private int layerMaskCollectible = (1 << 10);

    [SerializeField] private float detectionRadius;

    public Transform nearestCollectible;

    private SwarmController swarmControl;


    void Start()
    {
        swarmControl = GameObject.FindGameObjectWithTag("GameController").GetComponent<SwarmController>();
    }


    void Update()
    {

        // The query runs before the radius is copied from the controller, so it uses the value
        // read on the previous frame.
        collectibles = Physics.OverlapSphere(transform.position, detectionRadius, layerMaskCollectible);
        detectionRadius = swarmControl.detectionRadius;

        //add objects from detector into queue
        if(collectibles.Length != 0)
        {
            foreach(Collider col in collectibles)
            {
                if(!(GetComponent<CollectNavigator>().queue.Contains(col.gameObject)))
                {
                    GetComponent<CollectNavigator>().queue.Add(col.gameObject);
                }
            }
        }

        nearestCollectible = GetClosestCollectible(collectibles);
    }

    /// <summary>
    /// A linear scan that keeps the smallest distance seen so far, starting from infinity; an empty
    /// array returns null.
    /// </summary>
    Transform GetClosestCollectible(Collider[] collectibles)
    {
        Transform tMin = null;
        float minDist = Mathf.Infinity;
        Vector3 currentPos = transform.position;
        foreach(Collider t in collectibles)
        {
            float dist = Vector3.Distance(t.transform.position, currentPos);
            if(dist < minDist)
            {
                tMin = t.transform;
                minDist = dist;
            }
        }
        return tMin;
    }
}
