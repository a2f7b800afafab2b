using UnityEngine;

public class CampoDistorsion : MonoBehaviour {

	//CambiaOrientacion que recibe el jugador.En este caso el jugador que esta en el campo
	virtual public void OnTriggerStay(Collider c)
	{

	    // Runs on every physics step while the player stays inside, so the inversion is set again
	    // each step rather than once on entry.
	    if(c.gameObject.CompareTag("Player"))
			CambiarOrientacionDelay(c.gameObject);

	}
	virtual public void CambiarOrientacionDelay(GameObject g)
	{
		((Player)g.GetComponent(typeof(Player))).game.SetInvertirJostick(true);


	}
	
}
