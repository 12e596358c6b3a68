// Stand-in for Behavior Designer's behaviour tree component: it keeps the variables the game
// hands it, under their names, and runs no tree.
using System.Collections.Generic;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    public class BehaviorTree : MonoBehaviour
    {
        public Dictionary<string, object> variables = new Dictionary<string, object>();

        public void SetVariableValue(string name, object value) => variables[name] = value;
    }
}
