using UnityEngine;

/// <summary>
/// Sits on each pollen. Its stamen (collectibleParent) hangs from the Flower; the flags keep two
/// workers from chasing or picking up the same pollen.
/// </summary>
public class CollectibleObject : MonoBehaviour
{
    public Transform collectibleParent; // the stamen the pollen hangs from
    public bool isTargeted;
    public bool isCollected;
    public GameObject targetedBy;
}
