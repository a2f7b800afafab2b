/*
 * On each collision with an object tagged Player, calls that Player component's ColisionPlaneta;
 * other collisions are ignored.
 */
using UnityEngine;

public class PlanetasColision : MonoBehaviour {

	
	virtual public void OnCollisionEnter(Collision c)
	{
	
		if (c.gameObject.tag=="Player")
		{
						((Player)c.gameObject.GetComponent (typeof(Player))).ColisionPlaneta ();
				}
	
	}
}
