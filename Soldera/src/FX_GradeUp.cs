/*
 * Sets up a non-looping particle burst on this object's mesh with the assigned material, and
 * restarts it whenever Space is pressed. Each particle starts near the centre, moves along a
 * random flattened direction scaled by blastVelocityControl over its life, grows fivefold and
 * fades from spriteColor to black.
 */
using UnityEngine;
using SOLDERA.Map.Utils;

using SOLDERA.Map.Sprite;
using Soldera.Map.Particles;

public class FX_GradeUp : MonoBehaviour 
{
	private class GradeUpSystem : SolderaParticleSystem<GradeUpParticle>
	{
        public AnimationCurve blastVelocityControl;
        public Color spriteColor;

		public GradeUpSystem( Mesh mesh, AnimationCurve blastVelocityControl, Color spriteColor ) : base( 100, mesh, null, null )
		{
			this.blastVelocityControl = blastVelocityControl;
            this.spriteColor = spriteColor;
			
			particleLife = 3.0f;
			particleRate = 500.0f;
			updateColors = true;
			loop = false;
		}
	}
	
	private class GradeUpParticle : SolderaParticle
	{
		private GradeUpSystem parentSystem;
		private Vector3 initialPosition;

		private Vector3 direction;
		private Color startColor = Color.white;
		private Color endColor =Color.black;

		private Vector3 initialScale = Vector3.one * 0.5f;
		
		public override void init()
		{
			parentSystem = (GradeUpSystem)parent;

			// Each particle's lifetime is shifted by up to two seconds either way.
			maxLife += UnityEngine.Random.Range(-2.0f,2.0f);
			startColor = color = parentSystem.spriteColor;
			scale = initialScale;

			// Start offset lies within 0.25 of the centre on each axis; direction is a random XY
			// unit vector of length 0.25 to 3 whose vertical part is then halved, so the spread is
			// wider than tall.
			initialPosition = ( new Vector3( UnityEngine.Random.value, UnityEngine.Random.value, 0) - Vector3.one * 0.5f ) * 0.5f;
			direction = ( new Vector3(UnityEngine.Random.value, UnityEngine.Random.value, 0) - Vector3.one * 0.5f ).normalized * UnityEngine.Random.Range(0.25f, 3.0f);
            direction.y *= 0.5f;
		}
		
		protected override void animate()
		{
			float life = GetNormalisedLife();

            // The fade stays at 0 until about 60% of life and is full by 80%, with a fast sine
            // wobble of 0.25 either way; e.g. at life 0.7 the base is 0.5.
            float blend = Mathf.Clamp01( -3.0f + 5.0f * life + Mathf.Sin( life * 100.0f ) * 0.25f ) ;
			
			position = initialPosition + direction * parentSystem.blastVelocityControl.Evaluate(life);

			color = Color.Lerp( startColor, endColor, blend);
			scale = Vector3.Lerp( initialScale, initialScale * 5.0f, life );
		}
	}

	MeshFilter meshFilter;
	MeshRenderer meshRenderer;

	public Material particleSystemMaterial;
	private GradeUpSystem gradeUp;
	public AnimationCurve blastVelocityControl;
    public Color spriteColor;

	void Start() 
	{
		meshFilter = Tools.getOrAddComponent<MeshFilter>( gameObject );
		meshRenderer = Tools.getOrAddComponent<MeshRenderer>( gameObject );

		meshRenderer.material = particleSystemMaterial;

		gradeUp = new GradeUpSystem( meshFilter.mesh, blastVelocityControl, spriteColor );
		}
	
	// Update is called once per frame
	void Update() 
	{
	    if ( Input.GetKeyDown(KeyCode.Space) )
		{
			gradeUp.restart(); 
			}
			}
			}
