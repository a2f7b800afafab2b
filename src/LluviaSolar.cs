using UnityEngine;

public class LluviaSolar : MonoBehaviour {
	public int poder;
	private float tiempoAutodestruccion; 
	private float tiempoInicioInvisible;
	private bool invisible;
	private AlgoritmosGeneracion ag;
	private int indice;
	public SpriteMaterialSecuencia spriteSecuencia;
	public bool debug;
	public AudioClip audioExplo;
	private bool moviendose;
	private Vector3 direccion;
	private AudioSource audio2Camera;


	// Use this for initialization
	public LluviaSolar ()
	{
		
		poder = 1;
		// Seconds unseen before self-destruction.
		tiempoAutodestruccion = 5;
		
	}
	// Use this for initialization
	virtual public void Start() {
		
		// Uses the second AudioSource on the main camera, which must have at least two.
		audio2Camera = (AudioSource)Camera.main.GetComponents (typeof(AudioSource))[1];
	}
	
	 //si colisiona con el player le da poder y se destruye...
	 
	virtual public void OnTriggerEnter(Collider c)
	{

			if (c.gameObject.tag == "Player") {
						((Player)c.gameObject.GetComponent (typeof(Player))).ColisionMeteoritoLluvia ();

						audio2Camera.PlayOneShot (audioExplo, 1.0f);


				//activa sprite secuencia
				spriteSecuencia.SecuenciaFinal ();
						
			} 
		else
			 if (c.gameObject.tag == "BlackHole") 
			{
				// A shower touching a black hole is destroyed at once, and OnTriggerStay repeats
				// this for one already inside.
				Destroy (gameObject);
			}
	
	}
	 //explica porque si estas dentro de un agujero te destruye!!!
	virtual public void OnTriggerStay(Collider c)
	{

		if (c.gameObject.tag=="BlackHole")
		{
			
			Destroy(gameObject);
		}
		
	}
	// comprueba visibilidad y destruye el objeto cuando lleva invisible mas del tiempo de autodestruccion
	virtual public void Update () {
		if (debug) {
			Debug.Log ("DEBUG:"+this.gameObject.rigidbody.velocity);
				}

			if (!gameObject.renderer.isVisible) {
			if(!invisible)
				{
					tiempoInicioInvisible=Time.time; 
					invisible=true;
				}
			// Unlike Diamante, no removal happens while paused; SumarTiemoPause moves the start
			// time forward so paused seconds do not count.
			if (Time.time-tiempoInicioInvisible> tiempoAutodestruccion && !GameManager.pause )
					Destroy(gameObject);  
				
				} 
				else 
				if(invisible)
						invisible=false;
		}
	 // guarda el objeto algoritmos generacion
	virtual public void SetAG(AlgoritmosGeneracion a,int ind)
	{
		ag=a;
		indice=ind;
	}
	virtual public void OnDestroy()
	{
		
		// A loose shower frees its generator slot directly. Inside a group, the last remaining
		// child frees the slot and destroys the parent too; with siblings left the slot is kept.
		if (transform.parent == null && ag != null) {
			ag.EliminarMeteorito(indice);  
				}
		if (transform.parent != null && transform.parent.childCount == 1 && ag != null) 
			{
			ag.EliminarMeteorito(indice);
			Destroy(transform.parent.gameObject);
			}
	}
	virtual public void SumarTiemoPause(float val)
	{
		// Pushes the invisibility start forward by the paused time, e.g. a start of 10 plus 3
		// paused seconds gives 13.
		tiempoInicioInvisible +=val;
	}
}
