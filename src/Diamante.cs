using UnityEngine;

public class Diamante : MonoBehaviour {
		
	public AudioClip audios;
	private float tiempoAutodestruccion; // variable para destruir los diamantes cuando llevan mucho tiempo sin salir por pantalla
	private float tiempoInicioInvisible;//variable que almacena el tiempo que lleva invisible
	private bool invisible; //si esta invisible

	public bool efectoIman=false;//si estan activos los bonus, el bonus que hace el efecto iman
	private Player player;
	private AudioSource audio2Camera;


	// Use this for initialization
	public Diamante ()
	{

		// Seconds a diamond may stay unseen before it removes itself.
		tiempoAutodestruccion = 12;// por defecto 12 segundos
		
	}
	// Use this for initialization
	virtual public void Start() {

		// Takes the second AudioSource on the main camera, so that camera needs at least two or
		// this index throws.
		audio2Camera = (AudioSource)Camera.main.GetComponents (typeof(AudioSource))[1];
	}
	
	// Funcionamiento cuando entra en contacto con el planeta
	virtual public void OnTriggerEnter(Collider c)
	{

		if (c.gameObject.tag=="Player")
		{
			
						((Player)c.gameObject.GetComponent (typeof(Player))).AumentarDiamantes (AlgoritmosGeneracion.valoresBonus);
					  EfectoSonoro();
					  ((SpriteMaterialSecuencia)gameObject.GetComponent (typeof(SpriteMaterialSecuencia))).SecuenciaFinal ();
			
		}
	}
	// reproduce efecto sonoro
	virtual public void EfectoSonoro()
	{

		audio2Camera.PlayOneShot (audios);

	}
	// movimiento especial debido al bonus
	virtual public void EfectoIman()
	{
	   // player is only set through SetPlayer, so the magnet effect must not be switched on before
	   // SetPlayer is called.
	   if(efectoIman)
		   transform.position = Vector3.Lerp(transform.position, player.gameObject.transform.position, Time.deltaTime *9);
	  
	}
	// Update semejante al de lluvia solar, destruye los diamantes que no estan en visible cuando supera el tiempo
	virtual public void Update() {

				// Off-screen timer: the start time is recorded once when the diamond first becomes
				// invisible and cleared when it is seen again. After 12 seconds unseen it is
				// destroyed.
				if (!gameObject.renderer.isVisible) {
						if (!invisible) {
								tiempoInicioInvisible = Time.time;
								invisible = true;
						}
						if (Time.time - tiempoInicioInvisible > tiempoAutodestruccion)
							Destroy (gameObject);

				} else
						if (invisible)
								invisible = false;

		EfectoIman ();

	}
	// recibe player
	virtual public void SetPlayer(Player g)
	{
		player = g;
	}

}
