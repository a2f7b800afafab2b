/*
 * Each frame copies the target transform's position onto this object, and also its forward
 * direction when faceForward is set.
 */
using System;
using UnityEngine;

[Serializable]
public class FollowTransform : MonoBehaviour
{
	public Transform targetTransform;
	public bool faceForward;
	private Transform thisTransform;

	public FollowTransform()
	{
	}

	public virtual void Start()
	{
		// Update uses this cached transform, so it relies on Start having run first.
		thisTransform = transform;
	}

	public virtual void Update()
	{
		thisTransform.position = targetTransform.position;
		if (faceForward)
		{
			thisTransform.forward = targetTransform.forward;
		}
	}
}
