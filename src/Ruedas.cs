/*
 * Lowers this object's local position by 0.18 on y over one second once IniciasRecogerRuedas is
 * called, then destroys both wheel objects and disables itself. Start must run first so the start
 * and target positions exist.
 */
using System;
using UnityEngine;
[System.Serializable]
public class Ruedas : MonoBehaviour
{
    public GameObject rueda1;
    public GameObject rueda2;
    private float time;
    private bool rotarRuedas = false, recogerRuedas = false;
    private Vector3 posOri, posTo;
    private float timeAux;
    public virtual void  Start()
    {
        posOri = transform.localPosition;
        posTo = posOri;
        // The target is the resting local position 0.18 units lower, e.g. y 1.0 becomes 0.82.
        posTo.y -= 0.18f;
    }
    public virtual void  IniciasRecogerRuedas()
    {
        // Update measures elapsed seconds from this stamp, so a second call before completion
        // restarts the descent from posOri.
        time = Time.time;
        recogerRuedas = true;
    }
    public virtual void  Update()
    {
        if (recogerRuedas)
        {
            timeAux = Time.time - time;
            // Lerp clamps its fraction to 0..1, so the elapsed seconds act as progress: after 0.5
            // s the assembly sits 0.09 below its start.
            transform.localPosition = Vector3.Lerp(posOri, posTo, timeAux);
            Vector3 posTemp = transform.localPosition;
            // z is pinned back to its starting value.
            posTemp.z = posOri.z;
            transform.localPosition = posTemp;
            // At one second the descent is done; disabling the component stops further Update
            // calls.
            if (timeAux >= 1)
            {
                recogerRuedas = false;
                UnityEngine.Object.Destroy(rueda1);
                UnityEngine.Object.Destroy(rueda2);
                enabled = false;
            }
        }

        if (rotarRuedas)
        {
            rueda1.transform.Rotate(Vector3.forward * 400 * Time.deltaTime, Space.Self);
            rueda2.transform.Rotate(Vector3.forward * 400 * Time.deltaTime, Space.Self);
        }
    }
}
