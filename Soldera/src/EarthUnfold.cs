/*
 * Builds a grid mesh that can morph between a half sphere and a flat rectangle. Awake fills three
 * parallel vertex arrays and the UVs through createMesh. Each Update blends every vertex between
 * its sphere and plane position by t, which the OnGUI slider sets. OnGUI also feeds the material a
 * time-based "_Offset" value.
 */
using UnityEngine;
using SOLDERA.Map.Utils;

public class EarthUnfold : MonoBehaviour {

	MeshFilter meshFilter;
	MeshRenderer meshRenderer;
	public Material earthMaterial;


	Vector3[] sphereVertices;
	Vector3[] planeVertices;
	Vector3[] lerpVertices;

    /// <summary>
    /// Blend factor in 0..1, where 0 gives the sphere and 1 the plane. Only the slider writes it,
    /// and Update reads it.
    /// </summary>
    float t;

	void Awake() {
		meshFilter = gameObject.getOrAddComponent<MeshFilter>();
        meshRenderer = gameObject.getOrAddComponent<MeshRenderer>();
        
        meshRenderer.material = earthMaterial;

        // createMesh fills sphereVertices and lerpVertices, which Update reads, so it must run
        // here before the first Update.
        createMesh(meshFilter.mesh);
	}

    /// <summary>
    /// Scales both shapes. The plane is radius*PI wide, the arc of the half equator, and 2*radius
    /// high: with 5 that is about 15.7 by 10.
    /// </summary>
    float radius = 5f;
	public int latitudeSubdivisions = 10;
	public int longitudeSubdivisions = 18;

    void createMesh(Mesh mesh) {
        // One more column and row than cells, so edge vertices are not shared. With the defaults
        // that is 19*11 = 209 vertices, at index row*lineLength+column.
        sphereVertices = new Vector3[(longitudeSubdivisions + 1) * (latitudeSubdivisions + 1)];
        planeVertices = new Vector3[(longitudeSubdivisions + 1) * (latitudeSubdivisions + 1)];
        lerpVertices = new Vector3[(longitudeSubdivisions + 1) * (latitudeSubdivisions + 1)];
        Vector2[] uvs = new Vector2[(longitudeSubdivisions + 1) * (latitudeSubdivisions + 1)];
        // Four indices per quad: 18*10*4 = 720 with the defaults.
        int[] indices = new int[longitudeSubdivisions * latitudeSubdivisions * 4];

        int lineLength = longitudeSubdivisions + 1;
        for (int latitude = 0; latitude < latitudeSubdivisions + 1; latitude++) {
            float v = latitude/(float)latitudeSubdivisions;
            float theta = (v*2f-1f)*Mathf.PI*0.5f;  // Entre -PI/2 et PI/2
            float zSphere = Mathf.Sin(theta);
            for (int longitude = 0; longitude < longitudeSubdivisions + 1; longitude++) {
                float u = longitude/(float)longitudeSubdivisions;
                // phi also spans only -PI/2..PI/2, so just half the globe is built. u = 0.5 gives
                // phi = 0.
                float phi = (u*2f-1f)*Mathf.PI*0.5f;

                float xSphere =  Mathf.Sin(phi) * Mathf.Cos(theta) ;
                // At phi = 0 and theta = 0 this gives the sphere point (0,0,-radius), which lerps
                // to the plane's centre (0,0,0).
                float ySphere = -Mathf.Cos(phi) * Mathf.Cos(theta) ;

                float xPlane = (u - 0.5f) * radius * Mathf.PI ;
                float yPlane = (v - 0.5f) * radius * 2 ; 

                // The latitude sine goes into Unity's y (up) component, and ySphere into z.
                sphereVertices[lineLength * latitude + longitude] = new Vector3(xSphere,zSphere,ySphere) * radius;
                planeVertices[lineLength * latitude + longitude] = new Vector3(xPlane,yPlane,0f);
                // u is halved, so the half globe maps onto texture U 0..0.5.
                uvs[lineLength * latitude + longitude] = new Vector2(u*0.5f,v);
            }
        }

        // This local shadows the field t and serves only as the write cursor into indices.
        int t = 0;
        for (int longitude = 0; longitude < longitudeSubdivisions; longitude++) {
            for ( int latitude = 0; latitude < latitudeSubdivisions; latitude ++ ) {
                // Corners run (row,col), (row,col+1), (row+1,col+1), (row+1,col). With lineLength
                // 19, square 0 gives 0, 1, 20, 19.
                int square = lineLength * latitude + longitude;
                indices[t++] = square;
                indices[t++] = square+1;
                indices[t++] = square+lineLength+1;
                indices[t++] = square+lineLength;
            }
        }

        // The mesh starts as the sphere, which matches t = 0.
        mesh.vertices = sphereVertices;
        mesh.uv = uvs;
        mesh.SetIndices(indices,MeshTopology.Quads,0);
    }

    void Update() {
        // All vertices are rewritten every frame, whether or not t changed.
        for(int i=0 ;i< lerpVertices.Length ;i++) {
            lerpVertices[i] = Vector3.Lerp(sphereVertices[i],planeVertices[i],t);
        }

        meshFilter.mesh.vertices = lerpVertices;
    }

    Rect rect = new Rect(10,10,200,20);

    void OnGUI() {
        t = GUI.HorizontalSlider(rect,t,0f,1f);

        // Rises by 0.1 per second of Time.time and is set on each OnGUI call.
        meshRenderer.material.SetFloat("_Offset",Time.time * 0.1f);
    }
}
