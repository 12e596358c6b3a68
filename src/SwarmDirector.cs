using UnityEngine;

public class SwarmDirector : MonoBehaviour
{
    GameObject gameMaster;
    SwarmController swarmController;
    public float clickableDistance = 1f;

    // Start is called before the first frame update
    void Start()
    {
        gameMaster = GameObject.FindGameObjectWithTag("GameController");
        swarmController = gameMaster.GetComponent<SwarmController>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit hit;
            // Only hits within clickableDistance retarget the swarm. Misses leave otherTarget
            // unchanged.
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, clickableDistance))
            {
                swarmController.otherTarget = hit.point;
            }            
        }
    }
}
