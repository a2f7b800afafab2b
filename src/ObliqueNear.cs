/*
 * Before each cull, replaces the camera's projection with an oblique one whose near clip plane is
 * the downward-facing horizontal plane through the plane transform's position.
 */
using System;
using UnityEngine;

[Serializable]
public class ObliqueNear : MonoBehaviour
{
	public Transform plane;

	public ObliqueNear()
	{
	}

	public virtual Matrix4x4 CalculateObliqueMatrix(Matrix4x4 projection, Vector4 clipPlane)
	{
		// Maps the far clip-space corner on the plane's side back into camera space, which sets
		// the scale of the plane.
		Vector4 corner = projection.inverse * new Vector4(Mathf.Sign(clipPlane.x), Mathf.Sign(clipPlane.y), 1f, 1f);
		Vector4 scaledPlane = clipPlane * (2f / Vector4.Dot(clipPlane, corner));
		// Sets the third row to the scaled plane minus the fourth row, so that near clipping
		// happens against clipPlane.
		projection[2] = scaledPlane.x - projection[3];
		projection[6] = scaledPlane.y - projection[7];
		projection[10] = scaledPlane.z - projection[11];
		projection[14] = scaledPlane.w - projection[15];
		return projection;
	}

	public virtual void OnPreCull()
	{
		Matrix4x4 projectionMatrix = camera.projectionMatrix;
		Matrix4x4 worldToCameraMatrix = camera.worldToCameraMatrix;
		Vector3 planePos = worldToCameraMatrix.MultiplyPoint(plane.position);
		// World down is moved into camera space to serve as the plane normal.
		Vector3 planeNormal = worldToCameraMatrix.MultiplyVector(-Vector3.up);
		planeNormal.Normalize();
		Vector4 clipPlane = planeNormal;
		// Choosing w this way puts planePos exactly on the plane.
		clipPlane.w = -Vector3.Dot(planeNormal, planePos);
		camera.projectionMatrix = CalculateObliqueMatrix(projectionMatrix, clipPlane);
	}
}
