using System;
using UnityEngine;

[Serializable]
public class ObliqueNear : MonoBehaviour
{
	public Transform plane;

	public ObliqueNear() : base()
	{
	}

	public virtual Matrix4x4 CalculateObliqueMatrix(Matrix4x4 projection, Vector4 clipPlane)
	{
		// Clip-space corner opposite the plane, used to scale the plane so it replaces the near
		// plane.
		Vector4 vector = projection.inverse * new Vector4(Mathf.Sign(clipPlane.x), Mathf.Sign(clipPlane.y), 1f, 1f);
		Vector4 vector2 = clipPlane * (2f / Vector4.Dot(clipPlane, vector));
		// Indices 2, 6, 10 and 14 form the third row. It becomes the scaled plane minus the fourth
		// row.
		projection[2] = vector2.x - projection[3];
		projection[6] = vector2.y - projection[7];
		projection[10] = vector2.z - projection[11];
		projection[14] = vector2.w - projection[15];
		return projection;
	}

	public virtual void OnPreCull()
	{
		Matrix4x4 projectionMatrix = camera.projectionMatrix;
		Matrix4x4 worldToCameraMatrix = camera.worldToCameraMatrix;
		Vector3 vector = worldToCameraMatrix.MultiplyPoint(plane.position);
		// The plane normal points down world -up in camera space. w places the plane through
		// plane.position.
		Vector3 vector2 = worldToCameraMatrix.MultiplyVector(-Vector3.up);
		vector2.Normalize();
		Vector4 clipPlane = vector2;
		clipPlane.w = -Vector3.Dot(vector2, vector);
		camera.projectionMatrix = CalculateObliqueMatrix(projectionMatrix, clipPlane);
	}
}
