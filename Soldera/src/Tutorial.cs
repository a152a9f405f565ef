/*
 * Dims the screen around chosen UI widgets. A disabled copy of the UI camera draws a
 * white-on-black mask at half resolution, and this component's OnRenderImage blurs that mask. A
 * modal background material then samples the result as _MaskTex. Awake must run before
 * setSelected, which uses the mask camera. setSelected moves chosen widgets to z -5, returns
 * earlier ones to z 0, and re-renders the mask.
 */
using UnityEngine;
using SOLDERA.Map.Utils;

public class Tutorial : MonoBehaviour
{
    public UIWidget[] widgets { get; private set; }
    public Camera uiCamera;
    private Camera maskCamera;
    public UIWidget[] testWidgets;
    private RenderTexture maskTexture;
    private RenderTexture buffer;
    public Material blurMaterial;
    public GameObject modalBg;

    private void Awake()
    {
        //Create a render texture for the mask
        maskTexture = new RenderTexture(Screen.width/2, Screen.height/2, 24, RenderTextureFormat.Default);
        maskTexture.Create();

        //Clone the UI camera into the mask camera
        maskCamera = gameObject.getOrAddComponent<Camera>();
        maskCamera.CopyFrom(uiCamera);

        //Set the camera options to render a plain black background
        maskCamera.clearFlags = CameraClearFlags.SolidColor;
        maskCamera.backgroundColor = Color.black;
        // The negative far clip plane limits the mask by depth, and the z values set in
        // setSelected work against it.
        maskCamera.farClipPlane = -2;

        //Disable the camera and have it render our custom shader to the maskTexture
        maskCamera.enabled = false;
        maskCamera.targetTexture = maskTexture;
        maskCamera.SetReplacementShader(Shader.Find("Custom/PureWhite"), string.Empty);

        // Sizes the backdrop to the screen in pixels times the x scale of the UI camera's parent;
        // 1920x1080 with scale 0.002 gives 3.84 by 2.16.
        modalBg.transform.localScale = new Vector3(Screen.width, Screen.height, 1) * uiCamera.transform.parent.localScale.x;
        modalBg.GetComponent<Renderer>().material.SetTexture("_MaskTex", maskTexture);
        // Queue 3500 draws the backdrop after the default transparent queue of 3000.
        modalBg.GetComponent<Renderer>().material.renderQueue = 3500;
    }

    public void setSelected(UIWidget[] newlySelectedWidgets)
    {
        //Reset the selected ones
        if(widgets != null)
        {
            for(int i = 0; i < widgets.Length; i++)
            {
                // Only z is reset, so x and y placement is kept.
                widgets[i].transform.position = new Vector3(widgets[i].transform.position.x, widgets[i].transform.position.y, 0);
            }
        }

        //Remove the old
        widgets = newlySelectedWidgets;

        //Bring the new ones forward
        if(widgets != null)
        {
            for(int i = 0; i < widgets.Length; i++)
            {
                widgets[i].transform.position = new Vector3(widgets[i].transform.position.x, widgets[i].transform.position.y, -5);
            }
            if(widgets.Length > 0)
            {
                maskCamera.Render();
                maskCamera.Render();
            }
            // An empty array hides the backdrop and skips rendering the mask.
            modalBg.gameObject.SetActive(widgets.Length > 0);
        }
        else
        {
            modalBg.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Runs when the mask camera on this GameObject renders. One horizontal-then-vertical blur pair
    /// is followed by five more, six in all, passing through a temporary buffer the size of the
    /// mask.
    /// </summary>
    void OnRenderImage(RenderTexture src, RenderTexture dest) {
        Debug.Log ("Mask created");
        buffer = RenderTexture.GetTemporary(maskTexture.width, maskTexture.height, 24, RenderTextureFormat.Default);
        blurMaterial.SetVector ("offset", Vector2.right);
        Graphics.Blit (src, buffer, blurMaterial);
        blurMaterial.SetVector ("offset", Vector2.up);
        Graphics.Blit (buffer, dest, blurMaterial);
        for (int i = 0; i < 5; i++) {
            blurMaterial.SetVector ("offset", Vector2.right);
            Graphics.Blit (dest, buffer, blurMaterial);
            blurMaterial.SetVector ("offset", Vector2.up);
            Graphics.Blit (buffer, dest, blurMaterial);
        }
        RenderTexture.ReleaseTemporary (buffer);

    }
    private void Update()
    {
        // Releasing space selects the testWidgets set in the inspector.
        if(Input.GetKeyUp(KeyCode.Space))
        {
            setSelected(testWidgets);
        }
    }
}
