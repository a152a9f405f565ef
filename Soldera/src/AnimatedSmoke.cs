/*
 * Generates a ribbon mesh that follows a list of control points, each with its own width, and
 * feeds uvSpeed to the material's _Speed property. The editing methods add, insert or remove
 * points and call Rebuild, which lays rows of vertices across the ribbon, either straight or along
 * a uniform cubic B-spline, stitches rows into triangles and adds a closing row. Rebuild needs at
 * least two control points.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AnimatedSmoke : MonoBehaviour
{
	private const float defaultWidth = 0.5f;
	public bool linearInterpolation = false;
	public bool showControlPoints = false;

	Mesh mesh;
	MeshRenderer meshRenderer;
	
	public List<ControlPoint> ControlPoints = new List<ControlPoint>();
	public int lengthSubdivisions = 4;
	public int widthSubdivisions = 2;
	public float uvStep = 0.25f;
	public float uvSpeed = 1.0f;
	
	[Serializable]
	public class ControlPoint
	{
		public Vector3 position;
		public float width;
		
		public ControlPoint( Vector3 position, float width )
		{
			this.position = position;
			this.width = width;
		}
	}

	/// <summary>
	/// Unity calls this when the component is reset in the editor; it restores a unit-long vertical
	/// segment but does not rebuild the mesh.
	/// </summary>
	public void Reset()
	{
		ControlPoints.Clear();
		ControlPoints.Add( new ControlPoint( Vector3.zero, defaultWidth ) );	// start
		ControlPoints.Add( new ControlPoint( Vector3.up, defaultWidth ) );	// end
	}

	public void AddControlPoint()
	{
		ControlPoint beforeLast = getBeforeLast();
		ControlPoint last = getLast();
		// Extrapolates along the last segment: points at (0,0,0) and (0,1,0) give a new point at
		// (0,2,0) with the last width.
		ControlPoints.Add( new ControlPoint( last.position + ( last.position - beforeLast.position ), last.width ) );
		Rebuild();
	}
	
	public void InsertControlPoint( int i )
	{
		// Midpoint of the points at i-1 and i with indices clamped, e.g. i=1 between y=0 and y=1
		// gives y=0.5; width averages the points at i-1 and i+1.
		Vector3 position = ( ControlPoints[ Mathf.Min( i, ControlPoints.Count - 1 ) ].position + ControlPoints[ Mathf.Max( i - 1, 0 ) ].position ) * 0.5f;
		float width = ( ControlPoints[ Mathf.Min( i + 1, ControlPoints.Count - 1 ) ].width + ControlPoints[ Mathf.Max( i - 1, 0 ) ].width ) * 0.5f;
		ControlPoints.Insert( i, new ControlPoint( position, width ) );
		Rebuild();
	}
	
	public void RemoveControlPoint( int i )
	{
		// Keeps at least two points, because Rebuild and AddControlPoint index the last two.
		if ( ControlPoints.Count < 3 )
		{
			return;
		}

		ControlPoints.RemoveAt( i );
		Rebuild();
	}

	private ControlPoint getLast( )
	{
		return ControlPoints[ ControlPoints.Count-1 ];
	}
	
	private ControlPoint getBeforeLast( )
	{
		return ControlPoints[ ControlPoints.Count-2 ];
	}

	public void Rebuild()
	{
		// Rows hold widthSubdivisions+1 vertices, with (points-1)*lengthSubdivisions rows plus one
		// closing row. Example: 2 points with 4 and 2 subdivisions give 5 rows of 3 = 15 vertices
		// and 4*2*6 = 48 triangle indices.
		int vertexStride = ( widthSubdivisions + 1 );
		
		int vertexCount = ( ControlPoints.Count - 1 ) * lengthSubdivisions;
		vertexCount += 1;
		vertexCount *= vertexStride;
		
		int trianglesCount = ( ControlPoints.Count - 1 ) * lengthSubdivisions;
		trianglesCount *= widthSubdivisions * 6;
		
		Vector3[] vertices = new Vector3[ vertexCount ];
		Vector2[] uvs = new Vector2[ vertexCount ];
		Vector2[] uvs2 = new Vector2[ vertexCount ];
		int[] triangles = new int[ trianglesCount ];
		
		// fill vertices
		float lengthNormalised = 0;
		int stackIndex = 0;
		for ( int control = 0; control < ControlPoints.Count-1; control++ )
		{
			Vector3 vector1 = GetSideVector( control );
			Vector3 vector2 = GetSideVector( control+1 );

			Vector3 p0 = ControlPoints[ Mathf.Max( 0, control-1 ) ].position;
			Vector3 p1 = ControlPoints[ control ].position; 
			Vector3 p2 = ControlPoints[ control+1 ].position;
			Vector3 p3 = ControlPoints[ Mathf.Min( ControlPoints.Count-1, control+2 ) ].position;
			
			for ( int stack = 0; stack < lengthSubdivisions; stack++ )
			{
				float interpolationStep = (float)stack/(float)lengthSubdivisions;
				
				Vector3 vectorSegment = Vector3.Lerp( vector1, vector2, interpolationStep );
				Vector3 positionSegment = Vector3.Lerp( ControlPoints[ control ].position, ControlPoints[ control+1 ].position, interpolationStep );

				// uv2.x is 1 on every row except those of the final segment, where it falls off;
				// with 4 subdivisions those rows get 1, 0.75, 0.5, 0.25 and the closing row 0.
				Vector2 uv2 = control != ControlPoints.Count-2 ? Vector2.right : new Vector2(1.0f - interpolationStep, 0);
				
				for ( int vertex = 0; vertex < vertexStride; vertex++ )
				{
					float widthNormalised = (float)vertex / (float)(widthSubdivisions);
					Vector3 vectorSegmentOffset = Vector3.Lerp( -vectorSegment, +vectorSegment, widthNormalised );
					if ( linearInterpolation )
					{
						vertices[ stackIndex+vertex ] = (positionSegment + vectorSegmentOffset );
					}
					else
					{
						vertices[ stackIndex+vertex ] = ( BSpline( p0, p1, p2, p3, interpolationStep ) + vectorSegmentOffset );
					}
					
					uvs[ stackIndex+vertex ] = ( new Vector2( lengthNormalised , widthNormalised ) );
					uvs2[ stackIndex+vertex ] = uv2;
				}

				stackIndex += vertexStride;
				lengthNormalised += uvStep;
			}
		}
		
		// fill triangles
		stackIndex = 0;
		int trianglesIndex = 0;

		for ( int lenghtSubdivision = 0; lenghtSubdivision < ( ControlPoints.Count - 1 ) * lengthSubdivisions; lenghtSubdivision++ )
		{
			for ( int widthSubdivision = 0; widthSubdivision < widthSubdivisions; widthSubdivision++  )
			{
				// Each cell joins vertices a and a+1 on this row with the same two on the next
				// row, as triangles (a, a+1, a+stride) and (a+1, a+stride+1, a+stride).
				triangles[ trianglesIndex + 0] = stackIndex + widthSubdivision;
				triangles[ trianglesIndex + 1] = stackIndex + widthSubdivision + 1;
				triangles[ trianglesIndex + 2] = stackIndex + widthSubdivision + vertexStride;
				triangles[ trianglesIndex + 3] = stackIndex + widthSubdivision + 1;
				triangles[ trianglesIndex + 4] = stackIndex + widthSubdivision + vertexStride + 1;
				triangles[ trianglesIndex + 5] = stackIndex + widthSubdivision + vertexStride;
				trianglesIndex += 6;
			}
			stackIndex += vertexStride;
		}

		// last vertices
		int last = ControlPoints.Count - 1;
		// The closing row uses the same four points as the final segment evaluated at t=1, so it
		// continues the curve and sits at (p[last-1] + 5*p[last]) / 6 rather than on the last
		// point.
		Vector3 vectorLast = GetSideVector( last );
		
		Vector3 p0_last = ControlPoints[ Mathf.Max( 0, last-2 ) ].position;
		Vector3 p1_last = ControlPoints[ last-1 ].position; 
		Vector3 p2_last = ControlPoints[ last ].position;
		Vector3 p3_last = ControlPoints[ last ].position;
		
		for ( int vertex = 0; vertex < vertexStride; vertex++ )
		{
			float widthNormalised = (float)vertex / (float)(widthSubdivisions);
			Vector3 vectorSegmentOffset = Vector3.Lerp( -vectorLast, +vectorLast, widthNormalised );
			if ( linearInterpolation )
			{
				vertices[ stackIndex+vertex ] = ( ControlPoints[ last ].position + vectorSegmentOffset );
			}
			else
			{
				vertices[ stackIndex+vertex ] = ( BSpline( p0_last, p1_last, p2_last, p3_last, 1.0f ) + vectorSegmentOffset );
			}
			uvs[ stackIndex+vertex ] = ( new Vector2( lengthNormalised , widthNormalised ) );
			uvs2[ stackIndex+vertex ] = Vector2.zero;
		}

		if ( mesh == null )
		{
			mesh = GetComponent<MeshFilter>().mesh;
		}

		mesh.vertices = vertices;
		mesh.uv = uvs;
        mesh.uv2 = uvs2;
		mesh.SetTriangles( triangles, 0 );
	}
	
	public Vector3 GetSideVector( int i )
	{
		// Forward runs from the previous to the next point, clamped at the ends; crossing it with
		// the z axis gives the sideways direction in the XY plane, scaled to half the width.
		// Example: a path along +y with width 0.5 gives (0.25, 0, 0).
		Vector3 forward = ( ControlPoints[ Mathf.Min( i+1, ControlPoints.Count - 1 ) ].position - ControlPoints[ Mathf.Max( i-1, 0 ) ].position ).normalized;
		float width = ControlPoints[ i ].width;
		Vector3 normal = Vector3.Cross( forward, Vector3.forward ) * width * 0.5f;
		return normal;
	}

	void Awake()
	{
		meshRenderer = GetComponent<MeshRenderer>();

		Rebuild() ;
	}

	void Update()
	{
		// Set every frame, so changes to uvSpeed show at once.
		meshRenderer.material.SetFloat("_Speed", uvSpeed );
	}
	
	/// <summary>
	/// Uniform cubic B-spline weights, which sum to 1; at t=0 the result is (a + 4b + c) / 6, so
	/// the curve passes near, not through, interior points.
	/// </summary>
	private Vector3 BSpline( Vector3 a, Vector3 b, Vector3 c, Vector3 d, float t )
	{
		float tMin1 = (1.0f - t);
		float F0 = tMin1 * tMin1 * tMin1 / 6.0f;
		float F1 = ( 3.0f * t*t*t - 6* t*t + 4) /6.0f;
		float F2 = (-3.0f * t*t*t + 3*t*t + 3*t+1)/6.0f;
		float F3 = t * t * t / 6.0f;
		return F0 * a + F1 * b + F2 * c + F3 * d;
	}

	private Vector3 BSplineTangent( Vector3 a, Vector3 b, Vector3 c, Vector3 d, float t )
	{
		float tMin1 = 1.0f - t;

		float divider = 2.0f;
		float b0 = tMin1 * tMin1;
		float b1 = ( 1.0f + 2.0f*t-3.0f*t*t );
		
		Vector3 tangent = ( -(a*b0) + t * (-4.0f*b + 3.0f*b*t + d*t) + c*b1 ) / divider;
		
		return tangent;
	}
}
