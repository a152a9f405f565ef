using UnityEngine;
using SOLDERA.Map;

/// <summary>
/// Copies the camera image to dest and forwards the buffer to the material.
/// </summary>
public class RadarSecondary : MonoBehaviour {

    public RenderTexture buffer;
    public Material fxMaterial;

    void OnRenderImage(RenderTexture src,RenderTexture dest) {
        Graphics.Blit(src,dest);
        if ( buffer == null )
            return;

        fxMaterial.SetTexture("_MainTexture",buffer);
    }
}
