using UnityEngine;

public class RayLightControl : MonoBehaviour
{
    //Gameobject do raio de luz a ser instanciado
    public GameObject prefRayLight;

    // Maxima quantidade de raios a serem renderizados na cena sincronicamente
    public int maxRayLight;

    //Chances de renderizar um raio de luz de acordo com um tempo
    public int chancesToView;

    private float rayLightTimer;
    public float timeInstantiateRayLight;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        ControlRayLight();
    }

    private void ControlRayLight()
    {
        rayLightTimer += Time.deltaTime;
        if (rayLightTimer > timeInstantiateRayLight)
        {
            // The int overload excludes 99, so chance runs from 0 to 98.
            var chance = Random.Range(0, 99);

            // The computed position is not used afterwards; only the timer changes here.
            if (chance <= chancesToView)
            {
                var instRayLightPosition = transform.position;
                instRayLightPosition.x += 15.0f;
            }
            // The timer resets on each check, whether or not the chance hit.
            rayLightTimer = 0;
        }
    }
}
