/*
 * Marks waypoint positions in the editor scene view with spheres of radius 1.
 */
using System;
using UnityEngine;

[Serializable]
public class DrawWaypointGizmos_Script : MonoBehaviour
{
	public DrawWaypointGizmos_Script()
	{
	}

	public virtual void OnDrawGizmos()
	{
		// The result includes this object's own transform, so its position gets a sphere too.
		Component[] transforms = gameObject.GetComponentsInChildren(typeof(Transform));
		foreach (Transform childTransform in transforms)
			Gizmos.DrawSphere(childTransform.position, 1);
	}
}
