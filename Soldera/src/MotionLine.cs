/*
 * Draws a flat ribbon from a vehicle's start toward its destination. init computes src and dest,
 * lifted by heightOffset. updateMesh rebuilds an eight-vertex mesh relative to the object and sets
 * the shader's length coefficient. update moves src to the vehicle's current position, so the
 * ribbon shortens as the vehicle advances.
 */
using SOLDERA.Map;
using SOLDERA.Map.Sprite;
using SOLDERA.Map.Utils;
using UnityEngine;

public class MotionLine : MonoBehaviour {

    MeshRenderer meshRenderer;
    MeshFilter meshFilter;

    MapSpriteVehicle vehicleSprite;

    /// <summary>
    /// Vertices 4-7 are the main quad, and 0-3 a copy shifted by a fixed offset. uv2 marks the copy
    /// with x = 1 and the main quad with 0.
    /// </summary>
    Vector3[] vertices = new Vector3[8];
    static Vector2[] uvs = new Vector2[]{
        Vector2.zero,Vector2.up,Vector2.right,Vector2.one,
        Vector2.zero,Vector2.up,Vector2.right,Vector2.one
    };
    static Vector2[] uv2s = new Vector2[]{
        Vector2.right,Vector2.right,Vector2.right,Vector2.right,
        Vector2.zero,Vector2.zero,Vector2.zero,Vector2.zero
    };
    /// <summary>
    /// Two triangles per quad, the first quad on vertices 0-3 and the second on 4-7.
    /// </summary>
    static int[] indices = new int[] {
        0,1,2,1,3,2,
        4,5,6,5,7,6
    }; 
    static Vector3 heightOffset = 3.5f * Vector3.up;

    void Awake() {
        meshFilter = gameObject.getOrAddComponent<MeshFilter>();
        meshRenderer = gameObject.getOrAddComponent<MeshRenderer>();
        meshRenderer.material = Object.Instantiate(Resources.Load<Material>("MapFX/MotionLine/MotionLine"));
        // The high queue draws this after materials with lower queue values.
        meshRenderer.material.renderQueue = 9000;
    }    

    Vector3 src;
    Vector3 dest;

    float width;

    public void init(MapSpriteVehicle vehicleSprite,IVehicleComing vehicle,Vector3 worldOffset,float width = 0.05f) {
        this.vehicleSprite = vehicleSprite;
        src = vehicleSprite.startPos + worldOffset + heightOffset;
        dest = MapCoordConvert.oddrToWorld(vehicle.CoordTo) + worldOffset + heightOffset;
        // dest is replaced by src plus the vector getWorldVector returns.
        Vector3 delta = MapCoordConvert.getWorldVector(src,dest);
        dest = src + delta;
        this.width = width;
        updateMesh();
    }
    void updateMesh() {
        Vector3 delta = dest - src;
        delta.y = 0f;
        // Horizontal and perpendicular to the path. For delta (10,0,0) and width 0.05 it is
        // (0,0,0.05), giving a ribbon 0.1 wide. A zero delta normalizes to zero and collapses the
        // quad.
        Vector3 lateralVector = Vector3.Cross(delta.normalized,Vector3.up) * width;
        lateralVector.y = 0f;
        vertices[4] = -lateralVector;
        vertices[5] = lateralVector;
        vertices[6] = delta - lateralVector;
        vertices[7] = delta + lateralVector;

        Vector3 offset = new Vector3(0,-0.05f,-0.02f);
        vertices[0] = vertices[4] + offset;
        vertices[1] = vertices[5] + offset;
        vertices[2] = vertices[6] + offset;
        vertices[3] = vertices[7] + offset;

        meshFilter.mesh.Clear();
        meshFilter.mesh.vertices = vertices;
        meshFilter.mesh.uv = uvs;
        meshFilter.mesh.uv2 = uv2s;
        meshFilter.mesh.SetTriangles(indices,0);
        meshFilter.mesh.RecalculateBounds();

        // Half the length over the width: length 10 and width 0.05 give 100.
        meshRenderer.material.SetFloat("lengthCoeff",delta.magnitude * 0.5f / width);
    }
    public void update(Vector3 offsetFromInitialLocation) {
        // dest stays fixed while src follows the vehicle.
        src = vehicleSprite.position;
        transform.position = src + offsetFromInitialLocation;
        updateMesh();
    }
}
