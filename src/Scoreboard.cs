using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sits on the object tagged GameController and keeps the swarm's pollen: banked at the entrance,
/// and carried in the baskets.
/// </summary>
public class Scoreboard : MonoBehaviour
{
    public List<GameObject> collected; // pollen banked at the entrance
    public List<GameObject> workerPollen; // pollen being carried
}
