using UnityEngine;
using SOLDERA.Map;

/// <summary>
/// Only forwards the buffer to the material; the camera image is not blitted to dest here.
/// </summary>
public class RadarSecondary : MonoBehaviour {

    public RenderTexture buffer;
    public Material fxMaterial;

    void OnRenderImage(RenderTexture src,RenderTexture dest) {
        if ( buffer == null )
            return;

        fxMaterial.SetTexture("_MainTexture",buffer);
    }
}
