using UnityEngine;
using System.Collections;

public class ForestParticles : MonoBehaviour {
	
	//classe para cada particula que será criada
	struct ForestParticle
	{
		public Transform partTransform;// Transform da particula, para que ela possar rotacionar e se mover pelo mundo
		public Vector3 rndVelocity;// velocidade randomica de cada particula para que elas se movimentem por si mesmo
		public Vector3 rndRotation;// rotação randomica da particula
		public float lifeTime;// o tempo de vida de cada particula
		public float currentLifeTime;// o tempo atual da particula, este para que elas não sejam destruidas e sim utilizadas novamente
		public bool isDead;// bool para saber se a particular esta sendo utilizada ou não
		
		//revive a particula, ela nao estara mais no limbo e se mexera pelo mundo
		public void Revive()
		{
			currentLifeTime = 0.0f;
			isDead = false;
		}
		
		//kill a particula, ela estará na deep space e não será mais utilizada
		public void Kill()
		{
			// Killed particles are parked far away instead of destroyed, so they can be reused
			// without new allocations.
			partTransform.position = limboPosition;
			isDead = true;	
		}
	}
	
	//position fora do mundo para onde a particula vai quando se mata
	public static Vector3 limboPosition = new Vector3(500,500,500);
	
	//prefab de particula que sera usado como base para a instanciar as particulas
	//em um empty object para que elas possam se movimentar, cada empty object sera uma particula diferente
	public GameObject prefParticle;
	
	//minima e maxima quantidade de particulas que serão emitidas a cada intervalo de tempo
	public int minEmitParticles;
	public int maxEmitParticles;
	
	// total de particulas
	public int totalParticles;
	
	//tempo de vida minimo e maximo de cada particula
	public float minLifetime;
	public float maxLifetime;
	
	//posiçoes que as particulas vao emitir, estas posiçoes sao os filhos do gravidade object
	public Transform[] positionsToEmit;//posiçoes para emitir particulas
	public Vector3 rndPositionToEmit;//posiçoes randomica entre os filhos do gravidade object
	
	public Vector3 worldVelocity;// vetor de velocidade pelo mundo direita, esquerda, para cima, para baixo...
	public Vector3 localVelocity;//velocidade global em que o gravity objecto estiver.
	public Vector3 force;// a força com que as particulas vao se mover, é uma peso do vento
	
	//vetor minimo e maximo de velocidade para que o gerador randomico de velocidades de cada particula possa calcular.
	public Vector3 minRndVelocity;
	public Vector3 maxRndVelocity;
	
	//parametro randomico de quantas graus cada particula vai ter de rotação a cada segundo
	public Vector3 rndRotation;
	
	//parametro para utilizar velocidadde local ou mundial, uma vez true, as particulas se tornam filhas do gameobject que esta o script
	public bool useLocalVelocity;
	
	//posiçao local do gameObject que esta o script
	private Vector3 lastParentPosition;
	
	//transform do gameObject que esta o script.
	private Transform myTransform;
	
	//tempo p/ incrementar o timepassed
	public float timeToEmit;
	
	//se o script tem de emitir ou não
	private bool emit = true;
	
	//tempo de emissao atual, sera o mesmo valor que "timeToEmit" mas reiniciado.
	private float lastEmitTime;
	
	// array de particulas, um array será instanciado de acordo com o maximo de particulas para assim 
	// a particula ser consultada com seus dados e alterada logo em seguida.
	private ForestParticle[] instParticles;
	
	//public void para ligar/desligar o sistema de particulas
	public void SetEmit(bool emit)
	{
		this.emit = emit;
		// Setting the time to timeToEmit makes the timer check run on the next re-enable only once
		// Time.time has passed 2 × timeToEmit.
		if(emit == false) lastEmitTime=timeToEmit;
	}
	
	//funçao q instancia todos os objetos vazios que serao utilizados
	//para cada particular serão instanciado um empty object, cada um sera filho do gameobject gameObjectEmitterParticles.
	//ao final todas as particulas estarão mortas!!!
	void Start () 
	{
		//referencia de transform do gameobject que o script esta.
		myTransform = transform;
		
		//instancia do array de particulas, de acordo com o total de particulas que será utilizada de uma só vez.
		instParticles = new ForestParticle[totalParticles];
		
		//instancia do empty object gameObjectEmitterParticles culi os filhos serao os objetos de cada particula
        var instPartsObject = new GameObject("ForestParticles") { layer = LayerMask.NameToLayer("Environment") };
        // All particles start as children of one shared object unless local velocity is on.
        Transform instPartsTransform = instPartsObject.transform;
		
		for(int i=0;i<totalParticles;i++)
		{
			// instancia um empty object que sera utilizado como base para a particula
			GameObject newPart = (GameObject)Instantiate(prefParticle,limboPosition,Quaternion.identity);
            newPart.transform.parent = instPartsTransform;
			
			//caso eu utilize velocidade local, atribuo as particular como filhas do gameObject.
			if(useLocalVelocity)
			{
                // With local velocity the particle follows this transform; the shared parent set
                // above no longer applies.
                newPart.transform.parent = myTransform;
			}
			
			ForestParticle newParticle = new ForestParticle();
            newParticle.partTransform = newPart.transform;
			// Every particle starts dead, so nothing moves before the first Emit.
			newParticle.isDead = true;
			instParticles[i] = newParticle;
		}
	}
	
	void Update () 
	{
		if(emit)
		{
			// lastEmitTime holds the time of the last emit, not a duration.
			if(Time.time-lastEmitTime>timeToEmit)
			{
				// A new coroutine starts every interval; several can run at once if emission takes
				// longer than timeToEmit.
				StartCoroutine(Emit());
				lastEmitTime = Time.time;
			}
		}
		
		timePassed += Time.deltaTime;
		
		// Animation runs in steps of at least 0.01 s using the whole gathered time, so movement
		// keeps pace with real time.
		if (timePassed < 0.01) return;
			
		AnimateParticles();
		timePassed = 0;
	}
	
	//time passed é o tempo passado, ao atingir 0.01f, todas as particulas são animadas, caso contrario nao são animadas
	//pois nao afetaria o sistema.
	float timePassed;
	void AnimateParticles()
	{
		for(int i=0;i<totalParticles;i++)
		{
			if(!instParticles[i].isDead)
			{
				// Speed grows with age through force: with force (0, -1, 0) at age 2 s, it adds
				// (0, -2, 0).
				Vector3 totalVelocity = worldVelocity;
				totalVelocity += instParticles[i].rndVelocity;
                totalVelocity += force * instParticles[i].currentLifeTime;

                // ForestParticle is a struct, so fields are changed through the array index; a
                // local copy would lose the changes.
                instParticles[i].partTransform.Rotate(instParticles[i].rndRotation * timePassed);
                instParticles[i].partTransform.position += totalVelocity * timePassed;
				
				instParticles[i].currentLifeTime+= timePassed;
				
				// The particle dies on the first step past its life time, so it may live up to one
				// step longer.
				if(instParticles[i].currentLifeTime > instParticles[i].lifeTime)
				{
					instParticles[i].Kill();
				}
			}
		}
	}
	
	//procedimento que emite particulas randomicas a for a entre os filhos do gameobject que o script esta atachado
	//possui uma saida p/ não emitir muitas de uma only vez.
	public IEnumerator Emit()
	{
		// The int overload of Random.Range excludes the maximum, so the range is min to max-1.
		int maxEmit = Random.Range(minEmitParticles,maxEmitParticles); // maximo de particulas que vai emitir nesta frame
		int currentEmit = 0; // quantidade de particular que emitiu
		for(int i = 0; i < totalParticles; i ++)
		{
			// The check happens before emitting, so at most maxEmit particles come out.
			if(currentEmit >= maxEmit)break;
			
			// se esta particula estiver morta, sera utilizada.
			if(instParticles[i].isDead)
			{
				instParticles[i].rndVelocity.x = Random.Range(minRndVelocity.x,maxRndVelocity.x);
				instParticles[i].rndVelocity.y = Random.Range(minRndVelocity.y,maxRndVelocity.y);
				instParticles[i].rndVelocity.z = Random.Range(minRndVelocity.z,maxRndVelocity.z);
				
				instParticles[i].rndRotation.x = Random.Range(-rndRotation.x,rndRotation.x);
				instParticles[i].rndRotation.y = Random.Range(-rndRotation.y,rndRotation.y);
				instParticles[i].rndRotation.z = Random.Range(-rndRotation.z,rndRotation.z);
				
				instParticles[i].lifeTime = Random.Range(minLifetime,maxLifetime);
				
				
				// posição randomica de um dos filhos do gameObjectEmitter
				int rndEmit = Random.Range(0,positionsToEmit.Length);
				// randomiza um position para que a posiçao que ele for emitir nao seja exata nos filhos
				Vector3 rndPosToEmit = new Vector3(Random.Range(-rndPositionToEmit.x,rndPositionToEmit.x),Random.Range(-rndPositionToEmit.y,rndPositionToEmit.y),Random.Range(-rndPositionToEmit.z,rndPositionToEmit.z));
				
				// position da particula sera o de um dos filhos do gameObjectEmitter + o valor randomico para nao ser exato no ponto do filho
				instParticles[i].partTransform.position = positionsToEmit[rndEmit].position + rndPosToEmit;
				
				//revive a particula para que ela seja utilizada
				instParticles[i].Revive();
				currentEmit++;
				
				// Emits one particle per frame to spread the work over several frames.
				yield return null;
			}
		}
		
		yield return null;
	}
}
