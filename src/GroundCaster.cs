using UnityEngine;

public class GroundCaster : MonoBehaviour
{
    public bool dwnCast = false;
    public bool fwdCast = false;
    public bool bckCast = false;
    public bool upCast = false;
    public bool leftCast = false;
    public bool rightCast = false;

    public float dwnCastHeight;
    public float fwdCastHeight;
    public float bckCastHeight;
    public float upCastHeight;
    public float leftCastHeight;
    public float rightCastHeight;

    public bool touchingWalkable = false;
    public Transform touchingObject;
    public RaycastHit touchingSide;
    int layerMask;
    int playerMask;
    int walkableMask;

    // Start is called before the first frame update
    void Start()
    {
        walkableMask = LayerMask.GetMask("Walkable");
    }

    // Update is called once per frame
    void Update()
    {
        
        // These masks are rebuilt every frame. Only walkableMask is used by the raycasts; Start sets
        // it too, since the first FixedUpdate can run before Update.
        layerMask = LayerMask.GetMask("Player");
        playerMask = ~layerMask;
        walkableMask = LayerMask.GetMask("Walkable");
    }

    void FixedUpdate()
    {
        CastRays();
    }

    void CastRays()
    {
        Vector3 dwnCastDir = transform.TransformDirection(-Vector3.up); // quick access working
        Vector3 fwdCastDir = transform.TransformDirection(Vector3.forward); // quick access working

        fwdCast = Physics.Raycast(transform.position, fwdCastDir, out RaycastHit fwdHit, fwdCastHeight, walkableMask);
        dwnCast = Physics.Raycast(transform.position, dwnCastDir, out RaycastHit dwnHit, dwnCastHeight, walkableMask);

        Debug.DrawRay(transform.position, dwnCastDir * dwnCastHeight, Color.magenta);
        Debug.DrawRay(transform.position, fwdCastDir * fwdCastHeight, Color.yellow);

        // The forward hit takes priority over the down hit. When neither hits, touchingSide keeps
        // its last hit value.
        if (fwdCast)
        {
            touchingWalkable = true;
            touchingObject = fwdHit.transform;
            touchingSide = fwdHit;
            
        }
        else if (dwnCast)
        {
            touchingWalkable = true;
            touchingObject = dwnHit.transform;
            touchingSide = dwnHit;
        }
        else
        {
            touchingWalkable = false;
            touchingObject = null;
        }
    }
}
