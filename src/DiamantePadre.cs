using UnityEngine;

public class DiamantePadre : MonoBehaviour {
	

	// Update is called once per frame
	virtual public void Update () {

	
		// A group of diamonds removes itself once every child diamond has been collected or
		// destroyed.
		if (gameObject.transform.GetChildCount () == 0)
						Destroy (gameObject);
	}
}
