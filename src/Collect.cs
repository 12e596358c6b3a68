/*
 * Lets a worker carry up to two pollen objects, one per basket, and deliver them at the entrance.
 * Trigger contact with a Pollen-tagged object parents it under a free basket, freezes it and adds
 * it to the Scoreboard's workerPollen list. Contact with the Entrance moves carried pollen into
 * the Scoreboard's collected list and destroys it. Each frame Update rereads the baskets' first
 * children, shows or hides them, and sets basketsFull, which CollectNavigator reads to send its
 * pursuit to the entrance. Start needs objects tagged GameController, Player and Entrance to
 * exist.
 */
using System.Collections.Generic;
using UnityEngine;
using BehaviorDesigner.Runtime;

public class Collect : MonoBehaviour
{
    private Scoreboard scoreboard;
    [SerializeField] private GameObject leftBasket;
    [SerializeField] private GameObject leftBasketContents;
    [SerializeField] private GameObject leftBasketEffect;
    [SerializeField] private bool showLeftBasketContents;
    [SerializeField] private GameObject rightBasket;
    [SerializeField] private GameObject rightBasketContents;
    [SerializeField] private GameObject rightBasketEffect;
    [SerializeField] private bool showRightBasketContents;
    /// <summary>
    /// True only while both basket references are set; Update recomputes it every frame, so a value
    /// written from outside lasts at most one frame.
    /// </summary>
    public bool basketsFull;

    /// <summary>
    /// Taken from CollectNavigator in Start only when that component exists; otherwise it stays
    /// null.
    /// </summary>
    List<GameObject> queue;
    List<GameObject> collected;
    CollectNavigator collectNav;

    GameObject player;
    GameObject entrance;
    GameObject effect;

    private void Start()
    {
        scoreboard = GameObject.FindGameObjectWithTag("GameController").GetComponent<Scoreboard>();
        // Objects without a CollectNavigator skip the queue link, and the Entrance branch checks
        // for the component again before touching the queue.
        if (GetComponent<CollectNavigator>())
        {
            collectNav = GetComponent<CollectNavigator>();
            queue = GetComponent<CollectNavigator>().queue;
        }
        collected = GameObject.FindGameObjectWithTag("GameController").GetComponent<Scoreboard>().collected;

        player = GameObject.FindGameObjectWithTag("Player");
        entrance = GameObject.FindGameObjectWithTag("Entrance");

        // Only Worker-tagged objects pass the player and entrance transforms to their
        // BehaviorTree, so a Worker must also carry a BehaviorTree.
        if (gameObject.CompareTag("Worker"))
        {
            BehaviorTree bT = GetComponent<BehaviorTree>();
            bT.SetVariableValue("Player", player.transform);
            bT.SetVariableValue("Entrance", entrance.transform);
        }
    }

    private void Update()
    {
        // Access the child gameObjects in basket
        if (leftBasket.transform.childCount > 0)
        {
            // Reads the first child each frame, so pollen parented to the basket by other code is
            // picked up too. With no children the previous reference is kept, and once that object
            // is destroyed Unity's null check makes it test false.
            leftBasketContents = leftBasket.transform.GetChild(0).gameObject;
        }
        if (rightBasket.transform.childCount > 0)
        {
            rightBasketContents = rightBasket.transform.GetChild(0).gameObject;
        }

        // Show/hide held objects
        if (leftBasketContents)
        {
            // Visibility follows the inspector flags every frame, so held pollen can stay in the
            // basket while hidden.
            if (showLeftBasketContents)
            {
                leftBasketContents.SetActive(true);
            }

            if (!showLeftBasketContents)
            {
                leftBasketContents.SetActive(false);
            }
        }

        if (rightBasketContents)
        {
            if (showRightBasketContents)
            {
                rightBasketContents.SetActive(true);
            }

            if (!showRightBasketContents)
            {
                rightBasketContents.SetActive(false);
            }
        }

        // Signals
        if (leftBasketContents && rightBasketContents)
        {
            // A destroyed object counts as empty here through Unity's bool conversion, so delivery
            // clears this flag on the next frame.
            basketsFull = true;
        }
        else
        {
            basketsFull = false;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Pollen"))
        {
            // Pollen goes left when both baskets are empty and right when only the left is filled;
            // if the right holds pollen while the left is empty, or both are full, the pollen is
            // ignored.
            if (!leftBasketContents && !rightBasketContents) // add to empty left basket
            {
                // Retagging takes it out of the Pollen checks here and in CollectNavigator, so it
                // is neither picked up again nor chosen as a target.
                other.gameObject.tag = "Carried Pollen";

                // disable sphere trigger - other objects wander too close
                if (other.gameObject.GetComponent<SphereCollider>())
                {
                    other.gameObject.GetComponent<SphereCollider>().enabled = false;
                }

                if (other.gameObject.GetComponent<CollectibleObject>())
                {
                    // Takes the pollen off its flower's stamen list; collectibleParent's parent
                    // must have a Flower component.
                    other.gameObject.GetComponent<CollectibleObject>().collectibleParent.parent.GetComponent<Flower>().stamen.Remove(other.transform);
                }

                if (other.gameObject.GetComponent<Rigidbody>())
                {
                    // Freezing position stops physics from moving the pollen away from the basket.
                    other.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition;
                }

                leftBasketContents = other.gameObject; // set held

                if (other.gameObject.GetComponent<AudioSource>())
                {
                    other.gameObject.GetComponent<AudioSource>().Play();
                }
                other.transform.SetParent(leftBasket.transform); // set to basket parent                
                other.transform.localPosition = new Vector3(0f, 0f, 0f); // reset to zero pos
                other.transform.rotation = new Quaternion(0, 0, 0, 0); // reset to rot zero
                // This is a local scale, so the final size also depends on the basket's own scale.
                other.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f); // reset scale
                leftBasketEffect.SetActive(true);
                // Clearing isTargeted and setting isCollected makes CollectNavigator pass over
                // this pollen; targetedBy is left unchanged.
                leftBasketContents.GetComponent<CollectibleObject>().isTargeted = false; // targeting off
                leftBasketContents.GetComponent<CollectibleObject>().isCollected = true;
                // workerPollen holds pollen in transit; the Entrance branch removes it again.
                scoreboard.workerPollen.Add(leftBasketContents);
            }
            else if (leftBasketContents && !rightBasketContents) // add to filled left basket
            {
                // Same steps as the left-basket branch, applied to the right basket.
                other.gameObject.tag = "Carried Pollen";

                // disable sphere trigger - other objects wander too close
                if (other.gameObject.GetComponent<SphereCollider>())
                {
                    other.gameObject.GetComponent<SphereCollider>().enabled = false;
                }

                if (other.gameObject.GetComponent<CollectibleObject>())
                {
                    other.gameObject.GetComponent<CollectibleObject>().collectibleParent.parent.GetComponent<Flower>().stamen.Remove(other.transform);
                }

                if (other.gameObject.GetComponent<Rigidbody>())
                {
                    other.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition;
                }

                rightBasketContents = other.gameObject; // set held

                if (other.gameObject.GetComponent<AudioSource>())
                {
                    other.gameObject.GetComponent<AudioSource>().Play();
                }
                other.transform.SetParent(rightBasket.transform); // set to basket parent                
                other.transform.localPosition = new Vector3(0f, 0f, 0f); // reset to zero pos
                other.transform.rotation = new Quaternion(0, 0, 0, 0); // reset to rot zero
                other.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f); // reset scale
                rightBasketEffect.SetActive(true);
                rightBasketContents.GetComponent<CollectibleObject>().isTargeted = false; // targeting off
                rightBasketContents.GetComponent<CollectibleObject>().isCollected = true;
                scoreboard.workerPollen.Add(rightBasketContents);
            }
        }

        // One contact delivers both baskets, and the null checks skip an empty basket.
        if (other.gameObject.CompareTag("Entrance"))
        {
            if (rightBasketContents != null)
            {
                scoreboard.collected.Add(rightBasketContents);
                scoreboard.workerPollen.Remove(rightBasketContents);
                // Destroy takes effect at the end of the frame, so the object is still a basket
                // child in the loops below.
                Destroy(rightBasketContents);
                rightBasketContents = null; // remove from list of carried items
            }
            if (leftBasketContents != null)
            {
                scoreboard.collected.Add(leftBasketContents);
                scoreboard.workerPollen.Remove(leftBasketContents);
                Destroy(leftBasketContents);
                leftBasketContents = null; // remove from list of carried items
            }

            // Hides everything still parented to the baskets, including the pollen just destroyed,
            // and drops it from the navigator's queue so it is no longer chased.
            foreach (Transform child in rightBasket.transform)
            {
                child.gameObject.SetActive(false);
                if (GetComponent<CollectNavigator>()) // only do this when the NavDetector system is in effect
                {
                    collectNav.queue.Remove(child.gameObject);
                }
            }

            foreach (Transform child in leftBasket.transform)
            {
                child.gameObject.SetActive(false);
                if (GetComponent<CollectNavigator>()) // only do this when the NavDetector system is in effect
                {
                    collectNav.queue.Remove(child.gameObject);
                }
            }
        }
    }
}
