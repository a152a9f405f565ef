/*
 * MonoBehaviour that runs SolderaParticleSystemManager from Unity's lifecycle. Awake initialises
 * the manager when requiresInitialisation is set, Update runs it every frame, and OnDestroy tears
 * it down.
 */
using UnityEngine;
using Soldera.Map.Particles;

public class SolderaParticleExternalControllerComponent : MonoBehaviour
{
	public bool requiresInitialisation = true;

	/// <summary>
	/// Hides MonoBehaviour.enabled so that each assignment through this type is logged.
	/// </summary>
	public bool enabled
	{
		get
		{
			return base.enabled;
		}
		set
		{
			base.enabled = value;
			Debug.Log("SolderaParticleExternalControllerComponent enable: " + value);
		}
	}

	void Awake ()
	{
		if (requiresInitialisation)
		{
            Soldera.Map.Particles.SolderaParticleSystemManager.init();
		}
	}
	
	void Update ()
	{
		Soldera.Map.Particles.SolderaParticleSystemManager.update();
	}

	void OnDestroy ()
	{
        Soldera.Map.Particles.SolderaParticleSystemManager.destroy();
	}
}
