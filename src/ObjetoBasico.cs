using UnityEngine;
using System.Collections;

[System.Serializable]
public class ObjetoBasico : MonoBehaviour {
	
	public ObjetoBasico (  ) {
	}
	
	public virtual void Pausar () {
		throw new System.NotImplementedException();
	}
	
	public virtual void Despausar () {
		throw new System.NotImplementedException();
	}
	
	public virtual void LanzarLluvia ( Vector3 velocidad ) {
		throw new System.NotImplementedException();
	}
}
