/*
 * Lets this object act as a main-menu button. After a 1.85-second start delay, a press beginning
 * over it calls the MenuPrincipal handler picked by numEscena: 4 play, 2 hangar, 3 misiones. The
 * call is made only while none of the three is already pressed.
 */
using System;

[System.Serializable]
public class InputObjetoPulsado : UnityEngine.MonoBehaviour {
	public InputManager input;
	public MenuPrincipal menu;
	public int numEscena;
	
	public InputObjetoPulsado (  ) {
	}
	
	public virtual void Awake (  ) {
		StartCoroutine(Empieza());
		// A coroutine keeps running on a disabled behaviour, so Empieza can turn Update back on.
		this.enabled = false;
	}
	
	public virtual void Start (  ) {
	}
	
	public virtual System.Collections.IEnumerator Empieza (  ) {
		yield return new UnityEngine.WaitForSeconds(1.85f);
		this.enabled = true;
	}
	
	public virtual void Update (  ) {
		if (menu.play == null)
			return ;
		if (input.pulsado && input.inputPhase == InputPhase.Began && input.objetoSobre == this.gameObject) {
			if (numEscena == 4 && ! menu.playPulsado && ! menu.hangarPulsado && ! menu.misionesPulsado) {
				menu.OnButtonPlayEnter(null);
			}
			if (numEscena == 2 && ! menu.playPulsado && ! menu.hangarPulsado && ! menu.misionesPulsado) {
				menu.OnButtonHangarEnter(null);
			}
			if (numEscena == 3 && ! menu.playPulsado && ! menu.hangarPulsado && ! menu.misionesPulsado) {
				menu.OnButtonMisionesEnter(null);
			}
		}
	}
}
