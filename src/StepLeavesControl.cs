using UnityEngine;

public class StepLeavesControl : MonoBehaviour
{
    //character controller do jogador
    private CharacterController controller;

    //gameobject que contem as particulas
    public GameObject stepLeaves;

    //script de controle de particulas
    private ForestParticles particles;

    // Use this for initialization
    void Start()
    {
        //position do controller
        controller = transform.parent.GetComponent<CharacterController>();
        //position do script de controle de particula.
        particles = stepLeaves.GetComponent<ForestParticles>();
    }
	
	// Update is called once per frame
	void Update () 
	{
		ControlStepLeavesEmit();
	}
	
	//pelo character controller, caso o player esteja pisando levemente no solo, as particulas terao de 
	//ser emitidas. se nao estiver no chao, nao serao emitidas
    private void ControlStepLeavesEmit()
	{
		// Runs every frame; while airborne, SetEmit(false) keeps setting the timer back, so
		// emission waits after landing.
		if(controller.isGrounded)
		{
			particles.SetEmit(true);
		}
		else
		{
			particles.SetEmit(false);
		}
	}
}
