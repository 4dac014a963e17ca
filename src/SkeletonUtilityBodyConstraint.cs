using UnityEngine;

// keeps ABI's body bone on the ground while walking; the characters only switch it on and off
public class SkeletonUtilityBodyConstraint : MonoBehaviour
{
}
