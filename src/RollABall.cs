/*
 * Pushes the rigidbody using device tilt and rotates the transform to match how far it moved since
 * the last frame.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(Rigidbody))]
public class RollABall : MonoBehaviour
{
    public Vector3 tilt;
    public float speed;
    private float circ;
    private Vector3 previousPosition;

    public RollABall()
    {
        tilt = Vector3.zero;
    }

    public virtual void Start()
    {
        // The collider's x half-extent is used as the radius, giving the circumference.
        circ = (2f * Mathf.PI * GetComponent<Collider>().bounds.extents.x);
        previousPosition = transform.position;
    }

    public virtual void Update()
    {
        tilt.x = -Input.acceleration.y;
        tilt.z = Input.acceleration.x;
        rigidbody.AddForce(((tilt * speed) * Time.deltaTime));
    }

    public virtual void LateUpdate()
    {
        Vector3 a = (transform.position - previousPosition);
        // This gives the horizontal axis perpendicular to the motion: moving along +x turns about
        // -z, and moving along +z turns about +x.
        a = new Vector3(a.z, 0f, -a.x);
        // Distance over circumference counts the turns, so moving one full circumference rotates
        // 360 degrees.
        transform.Rotate((a / circ) * 360f, Space.World);
        previousPosition = transform.position;
    }
}
