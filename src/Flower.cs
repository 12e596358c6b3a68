using System.Collections.Generic;
using UnityEngine;

public class Flower : MonoBehaviour
{
    public List<Transform> stamen; // the pollen still on the flower - Collect removes a pollen when it is picked
}
