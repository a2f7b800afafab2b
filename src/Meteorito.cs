using UnityEngine;

public class Meteorito : MonoBehaviour {

	public int poder;
	public float tiempoAutodestruccion; // variable para destruir los meteoritos cuando llevan mucho tiempo sin salir por pantalla
	private float tiempoInicioInvisible;//variable que almacena el tiempo que lleva invisible
	private bool invisible; //si esta invisible
	private AlgoritmosGeneracion ag;//el algoritmo de generacion que los instancia
	private int indice;//su posicion en el array
	private SpriteMaterialSecuencia spriteMaterial;//sprite que se activa durante las colisiones
	private int val; // poder que recibe el meteorito si colisiona con el player para activar o no spriteMaterial
	public AudioClip audioExplo;
	public AudioSource audio2Camera;

	// Use this for initialization
	public Meteorito ()
	{
		
		poder = 1;
		tiempoAutodestruccion = 5;
		
	}
	//Busca los componenes de sprite efecto y camara
	virtual public void Start () {
		spriteMaterial = (SpriteMaterialSecuencia)GetComponent (typeof(SpriteMaterialSecuencia));

		audio2Camera = (AudioSource)Camera.main.GetComponents (typeof(AudioSource))[1];

						}
	
	// si colisiona con el player llama al codigo del player si el objeto devuelve 1 o -1 desactiva el collider,
	// activa el sprite y reproduce el sonido
	virtual public void OnCollisionEnter(Collision c) {
		if (c.gameObject.tag == "Player") {

			// The player's return value decides the hit reaction; only 1 or -1 disable the
			// collider and play the explosion.
			val= ((Player)c.gameObject.GetComponent(typeof(Player))).ColisionMeteoritoLluvia();


			if(val==1 || val==-1)
			{
			
				// Turning off the collider stops repeated hits from the same meteor while its
				// explosion plays.
				collider.enabled=false;

				if(spriteMaterial)
					spriteMaterial.enabled=true;
				audio2Camera.PlayOneShot(audioExplo,1.0f);
			}



				} else 
					if (c.gameObject.tag == "Planeta") {
					 collider.enabled=false;
						// spriteMaterial is used here without the null check used on the other
						// paths, so a meteor meant to hit planets needs that component.
						spriteMaterial.enabled=true;
						spriteMaterial.timeInicial=Time.time;


						// Planet and meteor hits play through the camera's default audio
						// component, not the second source used for player hits.
						Camera.main.audio.PlayOneShot(audioExplo);

				} else
		if (c.gameObject.tag=="Meteorito"){
			if(spriteMaterial)
					spriteMaterial.enabled=true;
			// Meteor-on-meteor explosions only make a sound when the meteor is on screen.
			if(gameObject.renderer.isVisible)
				Camera.main.audio.PlayOneShot(audioExplo);
		}
	
	}
	//comprueba visibilidad, actualiza tiempos 
	virtual public void Update () {
				if (!gameObject.renderer.isVisible) {
						if (!invisible) {
								tiempoInicioInvisible = Time.time;
								invisible = true;
						}
						// The off-screen timer does not destroy while paused; the pause time is
						// added back through SumarTiemoPause.
						if (Time.time - tiempoInicioInvisible > tiempoAutodestruccion && !GameManager.pause)
							Destroy (gameObject);

				} else
						if (invisible)
								invisible = false;

		}
	// recibe el algoritmo
	virtual public void SetAG(AlgoritmosGeneracion a,int ind)
	{
		ag=a;
		indice=ind;
	}
	// Si ag la destruccion llama al ag en este caso siempre lo recibe
	virtual public void OnDestroy()
	{
		// The generator is told so it can free the meteor's index whenever the meteor is destroyed
		// for any reason.
		if (ag != null)
			ag.EliminarMeteorito (indice);
	}
	// para el update se le envia la pausa para que no se cuente el tiempo que se lleva invisible 
	virtual public void SumarTiemoPause(float val)
	{
		tiempoInicioInvisible +=val;
	}
}
