// Stand-in for UnitySteer, the steering library: its behaviours with the fields the game sets,
// and a vehicle that does the steering's work in its plainest form. Written from the game's calls.
using System;
using System.Linq;
using UnityEngine;

namespace UnitySteer.Attributes
{
    public class AngleCosineAttribute : Attribute
    {
        public AngleCosineAttribute(float min, float max) { }
    }
}

namespace UnitySteer.Behaviors
{
    public class DetectableObject : MonoBehaviour
    {
    }

    public class Vehicle : MonoBehaviour
    {
    }

    public class Steering : MonoBehaviour
    {
        public float _weight = 1f;

        // The point this behaviour steers toward, if it has one now.
        internal virtual bool HasTarget(out Vector3 target)
        {
            target = Vector3.zero;
            return false;
        }
    }

    public class SteerForTether : Steering
    {
        public Vector3 _tetherPosition;
        public float _maximumDistance;

        internal override bool HasTarget(out Vector3 target)
        {
            target = _tetherPosition;
            return Vector3.Distance(transform.position, _tetherPosition) > _maximumDistance;
        }
    }

    public class SteerToFollow : Steering
    {
        public Transform _target;

        internal override bool HasTarget(out Vector3 target)
        {
            target = _target ? _target.position : Vector3.zero;
            return _target;
        }
    }

    public class SteerForPursuit : Steering
    {
        public DetectableObject _quarry;
        public float _acceptableDistance;
        public bool _slowDownOnApproach;
        public float _maxPredictionTime;

        internal override bool HasTarget(out Vector3 target)
        {
            // Aims at the quarry's current position and ignores prediction time, acceptable
            // distance and slow-down, where UnitySteer's pursuit aims where the quarry is
            // predicted to be.
            target = _quarry ? _quarry.transform.position : Vector3.zero;
            return _quarry;
        }
    }

    public class SteerForPoint : Steering
    {
        public Vector3 _targetPoint;
        public bool _considerVelocity;
        public bool _defaultToCurrentPosition;

        internal override bool HasTarget(out Vector3 target)
        {
            target = _targetPoint;
            return true;
        }
    }

    /// <summary>
    /// This and the behaviours below keep the base HasTarget, so they never move the vehicle here,
    /// unlike UnitySteer's, which compute steering forces.
    /// </summary>
    public class SteerForWander : Steering
    {
        public float _maxLatitudeSide, _maxLatitudeUp, _smoothRate;
    }

    public class SteerForEvasion : Steering
    {
        public Vehicle _menace;
        public float _predictionTime, _safetyDistance;
    }

    public class SteerForFear : Steering
    {
        public int _maxEvents;
        public float _timeDeltaWeight, _minDistanceForFear, _estimationTime;
    }

    public class SteerForNavmesh : Steering
    {
        public float _avoidanceForceFactor, _minTimeToCollision, _probeRadius;
        public bool _offMeshCheckingEnabled;
        public Vector3 _probePositionOffset;
    }

    public class SteerForForward : Steering
    {
    }

    public class SteerForNeighborGroup : Steering
    {
    }

    public class SteerForSeparation : Steering
    {
    }

    public class SteerForCohesion : Steering
    {
    }

    public class SteerForAlignment : Steering
    {
    }

    public class AutonomousVehicle : Vehicle
    {
        public float MaxSpeed = 1f, MaxForce = 1f, _accelerationRate = 1f, _decelerationRate = 1f;
        public bool CanMove = true;
        public bool _drawGizmos;

        // While it can move, it moves at up to MaxSpeed toward the weighted mean of the targets of
        // its enabled behaviours.
        void Update()
        {
            Vector3 sum = Vector3.zero;
            float weights = 0f;
            foreach (Steering steering in gameObject.components.OfType<Steering>())
            {
                if (steering.enabled && steering.HasTarget(out Vector3 target))
                {
                    sum += target * steering._weight;
                    weights += steering._weight;
                }
            }
            if (CanMove && weights > 0f)
            {
                // MaxForce and the acceleration and deceleration rates are ignored here; in
                // UnitySteer they limit how fast the velocity changes.
                transform.position = Vector3.MoveTowards(transform.position, sum / weights, MaxSpeed * Time.deltaTime);
            }
        }
    }
}
