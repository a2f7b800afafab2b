/*
 * Handles physical contact with the black hole core. A colliding player gets ColisionBlackHole
 * called on its Player component, meteors and solar rain objects are destroyed, and any other tag
 * is ignored.
 */
using System;
using UnityEngine;

[Serializable]
public class DestruccionBlackHole : MonoBehaviour
{
    public virtual void OnCollisionEnter(Collision c)
    {
        if (c.gameObject.CompareTag("Player"))
        {
            ((Player) c.gameObject.GetComponent(typeof(Player))).ColisionBlackHole();
        }
        else
        {
            if (c.gameObject.CompareTag("Meteorito"))
            {
                UnityEngine.Object.Destroy(c.gameObject);
            }
            else
            {
                if (c.gameObject.CompareTag("LluviaSolar"))
                {
                    UnityEngine.Object.Destroy(c.gameObject);
                }
            }
        }
    }

    public virtual void Main()
    {
    }
}
