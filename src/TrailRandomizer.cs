/*
 * Turns on the TrailRenderer of one randomly chosen entry from trailsToRandomize when the scene
 * starts.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TrailRandomizer : MonoBehaviour
{
    public List<GameObject> trailsToRandomize;
    public GameObject currentTrail;
    int index;

    private void Start()
    {
        // The upper bound is exclusive, so the index runs from 0 to Count − 1.
        index = Random.Range(0, trailsToRandomize.Count);
        currentTrail = trailsToRandomize[index];
        currentTrail.GetComponent<TrailRenderer>().enabled = true;
    }

    private void Update()
    {
                
    }
}
