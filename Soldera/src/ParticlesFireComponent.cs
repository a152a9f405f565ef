/*
 * Creates a fire particle system on this object's mesh. Each particle starts at a random point,
 * with x widened by screen aspect. It drifts along a jittered main direction with a sine and
 * cosine wobble and is scaled over its life by a curve. It is also stretched along x by its speed
 * and turned toward its motion.
 */
using UnityEngine;
using SOLDERA.Map.Utils;
using Soldera.Map.Particles;

public class ParticlesFireComponent : MonoBehaviour
{
	private MeshFilter meshFilter;
	private MeshRenderer meshRenderer;
	public Material particleSystemMaterial;
	public AnimationCurve particleScale;

	void Start()
	{
		meshFilter = Tools.getOrAddComponent<MeshFilter>(gameObject);
		meshRenderer = Tools.getOrAddComponent<MeshRenderer>(gameObject);
		
		meshRenderer.material = particleSystemMaterial;

		new FireParticleSystem(meshFilter.mesh, new Vector3(1, 1, 0), particleScale);
	}

	class FireParticle : SolderaParticle
	{
		FireParticleSystem parentSystem;
		Vector3 startPosition;
		Vector3 direction;
		Vector3 previousPosition;

		float range = 0.5f;
		Vector3 noiseMotion = Vector3.zero;
		/// <summary>
		/// Both bounds are 0.25, so every particle's base scale is 0.25 on each axis.
		/// </summary>
		Vector3 internalScale = Vector3.one * Random.Range(0.25f, 0.25f);

		public override void init()
		{
			parentSystem = (FireParticleSystem)parent;
			// mainDirection here is (1,1,0) normalised, about (0.71,0.71). Each axis is jittered
			// by up to ±range*2 = ±1, so x and y fall between roughly -0.29 and 1.71.
			direction = parentSystem.mainDirection + new Vector3(Random.Range(-range, range), Random.Range(-range, range), 0) * 2;
			
			base.init();
			startPosition = previousPosition = new Vector3(Random.Range(-5f, 5f) * Camera.main.aspect, Random.Range(-5f, 5f), 0);
			scale = internalScale;
			color = Color.Lerp(Color.red, Color.yellow, Random.value);
			color *= Mathf.Lerp(0.25f, 0.75f, Random.value);
		}

		protected override void animate()
		{
			noiseMotion.x = Mathf.Sin(direction.x + Time.time * 2 * direction.y);
			noiseMotion.y = Mathf.Cos(direction.y + Time.time * 2 * direction.x);
			noiseMotion.z = 0;
			// Position is linear in currentLife, so direction gives the distance covered per unit
			// of life.
			position = startPosition + direction * currentLife + noiseMotion * 0.2f;
			// Life fraction indexes the curve: currentLife 2 with particleLife 4 reads it at 0.5.
			scale = internalScale * parentSystem.particleScale.Evaluate(currentLife / parent.particleLife);
			// Distance over deltaTime is speed, so a particle moving 0.02 units in a 0.02 s frame
			// becomes twice as wide.
			scale = new Vector3(scale.x * (1+(Vector3.Distance(position, previousPosition)*1/Time.deltaTime)), scale.y, scale.z);
			// Vector3.Angle is unsigned (0 to 180), so downward motion gives the same angle as its
			// upward mirror.
			float angle = Vector3.Angle(Vector3.right, position - previousPosition);
			rotation = new Vector3(0, 0, angle);
			previousPosition = position;
		}
	}

	class FireParticleSystem : SolderaParticleSystem<FireParticle>
	{
		public Vector3 mainDirection;
		public AnimationCurve particleScale;

		/// <summary>
		/// particleRate 250 times particleLife 4 equals 1000, the value passed as the first base
		/// argument.
		/// </summary>
		public FireParticleSystem(Mesh mesh, Vector3 mainDirection, AnimationCurve particleScale) : base (1000, mesh, null, null)
		{
			particleLife = 4;
			particleRate = 250;
			this.mainDirection = mainDirection.normalized;
			this.particleScale = particleScale;
			updateColors = true;
		}
	}
}
