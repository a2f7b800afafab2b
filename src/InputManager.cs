/*
 * Turns the state of mouse button 0, polled every FixedUpdate, into a touch-like phase machine. A
 * press gives Began; holding gives Moved or Stationary; the first poll after release gives Ended,
 * and the next gives Used, which clears the press data. On press and on movement it raycasts from
 * Camera.main to find the pressed and hovered objects. Other scripts read results through the
 * getters, and SetCongelar halts updates, leaving the last state in place.
 */
using System;

[System.Serializable]
public class InputManager : UnityEngine.MonoBehaviour {
	public bool pulsado;
	public UnityEngine.Vector2 posicionInicialTouch;
	public UnityEngine.Vector2 posicionActualTouch;
	/// <summary>
	/// Position from the previous poll, used to tell Moved from Stationary and to compute
	/// deltaPosition.
	/// </summary>
	private UnityEngine.Vector2 posicionActualAnteriorTouch;
	public UnityEngine.Vector2 deltaPosition;
	
	public UnityEngine.GameObject objetoPulsado;
	public UnityEngine.GameObject objetoSobre;
	public UnityEngine.GameObject ultimoObjetoPulsado;
	public Plataform plataform;
	public InputPhase inputPhase;
	
	/// <summary>
	/// Total presses since start; it is never reset, so isUsed stays true after the first press.
	/// </summary>
	public int numeroTouch;
	
	public bool touchDeGui;
	
	private float tiempoInicioPulsado;
	public float tiempoPulsado;
	public float anteriorTiempoPulsado;
	/// <summary>
	/// Maximum seconds between two press starts for the later one to count as a double touch.
	/// </summary>
	public float sensibilidadDoubleTouch;
	public bool doubleTouch;
	
	public UnityEngine.GUILayer guiLayer;
	
	public bool congelar;
	
	public InputManager (  ) {
		sensibilidadDoubleTouch = 0.5f;
	}
	
	public virtual void Start (  ) {
		if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer)
			plataform = Plataform.iPhone;
		else if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android)
			plataform = Plataform.Android;
		else
			plataform = Plataform.PC;
		inputPhase = InputPhase.Ended;
		objetoPulsado = null;
	}
	
	public virtual void FixedUpdate (  ) {
		// While congelar is set nothing is polled, so phase, positions and objects keep their last
		// values.
		if (! congelar)
			ManejoEventos();
	}
	
	public virtual void ManejoEventos (  ) {
		if (UnityEngine.Input.GetMouseButton(0) && ! pulsado) {
			// This is checked before numeroTouch is incremented. A press counts as double only
			// after at least two earlier presses, and when the previous one began less than
			// sensibilidadDoubleTouch seconds ago (0.5 by default).
			if (numeroTouch > 1 && ((UnityEngine.Time.time - tiempoInicioPulsado) < sensibilidadDoubleTouch)) {
				doubleTouch = true;
			}
			else
				doubleTouch = false;
			tiempoInicioPulsado = UnityEngine.Time.time;
			numeroTouch++;
			posicionInicialTouch = UnityEngine.Input.mousePosition;
			posicionActualTouch = UnityEngine.Input.mousePosition;
			posicionActualAnteriorTouch = posicionActualTouch;
			// This Vector3 overload casts its ray from posicionInicialTouch, so that field must be
			// set first.
			IdentificaObjetoPulsado(UnityEngine.Input.mousePosition);
			pulsado = true;
			// The hover target starts as the pressed object until movement re-raycasts it.
			objetoSobre = objetoPulsado;
			ChangeState(InputPhase.Began);
		}
		else if (UnityEngine.Input.GetMouseButton(0)) {
			posicionActualAnteriorTouch = posicionActualTouch;
			posicionActualTouch = UnityEngine.Input.mousePosition;
			if (posicionActualAnteriorTouch != posicionActualTouch) {
				ChangeState(InputPhase.Moved);
				IdentificaObjetoSobreRaton(UnityEngine.Input.mousePosition);
			}
			else {
				ChangeState(InputPhase.Stationary);
			}
			// This is zero on a Stationary poll.
			deltaPosition = posicionActualTouch - posicionActualAnteriorTouch;
		}
		else if (! UnityEngine.Input.GetMouseButton(0) && inputPhase != InputPhase.Ended && inputPhase != InputPhase.Used) {
			ChangeState(InputPhase.Ended);
			// The guard skips the hold time while no press start has been recorded.
			if (tiempoInicioPulsado != 0)
				tiempoPulsado = UnityEngine.Time.time - tiempoInicioPulsado;
		}
		else if (numeroTouch != 0 && inputPhase == InputPhase.Ended) {
			posicionActualTouch = UnityEngine.Input.mousePosition;
			ChangeState(InputPhase.Used);
			// pulsado stays true through Ended and is cleared only here; the next press can enter
			// the Began branch only after this.
			pulsado = false;
			objetoPulsado = null;
			objetoSobre = null;
			touchDeGui = false;
			doubleTouch = false;
		}
		else
			posicionActualTouch = UnityEngine.Input.mousePosition;
	}
	
	public virtual void IdentificaObjetoPulsado ( UnityEngine.Vector3 posicion ) {
		UnityEngine.Camera camara = UnityEngine.Camera.main;
		UnityEngine.Ray ray = camara.ScreenPointToRay(posicionInicialTouch);
		UnityEngine.RaycastHit hit = new UnityEngine.RaycastHit();
		if (UnityEngine.Physics.Raycast(ray, out hit)) {
			ultimoObjetoPulsado = hit.transform.gameObject;
			objetoPulsado = ultimoObjetoPulsado;
		}
		else
			objetoPulsado = null;
	}
	
	/// <summary>
	/// Raycasts from posicionActualTouch; objetoSobre becomes null when no collider is hit.
	/// </summary>
	public virtual void IdentificaObjetoSobreRaton ( UnityEngine.Vector2 posicion ) {
		UnityEngine.Camera camara = UnityEngine.Camera.main;
		UnityEngine.Ray ray = camara.ScreenPointToRay(posicionActualTouch);
		UnityEngine.RaycastHit hit = new UnityEngine.RaycastHit();
		if (UnityEngine.Physics.Raycast(ray, out hit))
			objetoSobre = hit.transform.gameObject;
		else
			objetoSobre = null;
	}
	
	/// <summary>
	/// This Vector2 overload casts from the given position instead of the stored press start.
	/// </summary>
	public virtual void IdentificaObjetoPulsado ( UnityEngine.Vector2 posicion ) {
		UnityEngine.Camera camara = UnityEngine.Camera.main;
		UnityEngine.Ray ray = camara.ScreenPointToRay(posicion);
		UnityEngine.RaycastHit hit = new UnityEngine.RaycastHit();
		if (UnityEngine.Physics.Raycast(ray, out hit)) {
			ultimoObjetoPulsado = hit.transform.gameObject;
			objetoPulsado = ultimoObjetoPulsado;
		}
		else
			objetoPulsado = null;
	}
	
	public virtual UnityEngine.Vector3 LanzarRayoScreenToWorld ( UnityEngine.Vector2 posicion ) {
		UnityEngine.Camera camara = UnityEngine.Camera.main;
		// Distance -z from the camera lands on the z = 0 plane when the camera is unrotated and
		// looks along +z.
		return camara.ScreenToWorldPoint(new UnityEngine.Vector3(posicion.x, posicion.y, -camara.transform.position.z));
	}
	
	public static UnityEngine.Vector3 LanzarRayoWorldToScreen ( UnityEngine.Vector3 posicion ) {
		UnityEngine.Camera camara = UnityEngine.Camera.main;
		return camara.WorldToScreenPoint(posicion);
	}
	
	private void ChangeState ( InputPhase phase ) {
		inputPhase = phase;
	}
	
	public virtual bool isDoubleTouch (  ) {
		return doubleTouch;
	}
	
	public virtual bool isUsed (  ) {
		return numeroTouch != 0;
	}
	
	public virtual bool isPulsado (  ) {
		return pulsado;
	}
	
	public virtual bool isTouchDeGui (  ) {
		return touchDeGui;
	}
	
	public virtual UnityEngine.GameObject GetObjetoPulsado (  ) {
		return objetoPulsado;
	}
	
	public virtual UnityEngine.GameObject GetObjetoSobre (  ) {
		return objetoSobre;
	}
	
	/// <summary>
	/// This also overwrites ultimoObjetoPulsado, so the forced object reads as the last one
	/// pressed.
	/// </summary>
	public virtual void SetObjetoPulsado ( UnityEngine.GameObject go ) {
		objetoPulsado = go;
		ultimoObjetoPulsado = go;
	}
	
	public virtual UnityEngine.Vector2 GetDeltaTouchPosition (  ) {
		return deltaPosition;
	}
	
	public virtual UnityEngine.Vector2 GetInitialTouchPosition (  ) {
		return posicionInicialTouch;
	}
	
	public virtual UnityEngine.Vector2 GetActualTouchPosition (  ) {
		return posicionActualTouch;
	}
	
	public virtual InputPhase GetInputPhase (  ) {
		return inputPhase;
	}
	
	public virtual float GetTimePulsado (  ) {
		return tiempoPulsado;
	}
	
	public virtual float GetTimeActualPulsado (  ) {
		// Returns -1 when not pressed. Because pulsado stays true during Ended, a time is still
		// returned in that phase.
		return !isPulsado() ? -1 : (UnityEngine.Time.time - tiempoInicioPulsado);
	}
	
	public virtual int GetNum (  ) {
		return numeroTouch;
	}
	
	public virtual void SetCongelar ( bool b ) {
		congelar = b;
	}
	
	public virtual bool GetCongelar (  ) {
		return congelar;
	}
}
