using UnityEngine;

/// <summary>
/// Destroys its object once its particle system has stopped, so one-shot particles clean up after
/// themselves.
/// </summary>
public class XNumParticles : MonoBehaviour  
{	
	// Update is called once per frame
	void Update () 
    {
        if (particleSystem.isStopped) Destroy(gameObject);
	}
}
