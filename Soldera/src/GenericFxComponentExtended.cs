/*
 * Adds to GenericFxComponent's awake step: it makes sure the object has a MeshFilter and
 * MeshRenderer, and gives the renderer fxMaterial.
 */
using UnityEngine;
using SOLDERA.Map.Utils;

public abstract class GenericFxComponentExtended : GenericFxComponent {

    public Material fxMaterial;
    protected MeshRenderer meshRenderer;
    protected MeshFilter meshFilter;

    protected override void awake() {
        base.awake();
        meshFilter = gameObject.getOrAddComponent<MeshFilter>();
        meshRenderer = gameObject.getOrAddComponent<MeshRenderer>();
        meshRenderer.material = fxMaterial;
    }
}
