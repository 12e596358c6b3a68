/*
 * Switches on its first child's object, captured in Start, when anything collides with it.
 */
using UnityEngine;


public class Pollen : MonoBehaviour
{
    public GameObject effectOnCollect;

    void Start()
    {
        effectOnCollect = transform.GetChild(0).gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnCollisionEnter(Collision other)
    {
        effectOnCollect.SetActive(true);
        
    }
}
