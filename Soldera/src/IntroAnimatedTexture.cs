/*
 * Renders intro scenes through RenderTextureCamera into a 16:9 RenderTexture and switches which
 * scene object is active. Assigning CurrentScene runs changeScene, which picks the next object and
 * loads its texture, asynchronously while playing and synchronously in the editor. onTextureLoaded
 * then swaps the active object and shows the texture on textureHolderRenderer. It also updates the
 * comm room background colour and the daily reward glow, and hands AnimatedTexture to
 * changeSceneCallback. nextSceneGameobject carries the choice from the load request to that
 * callback.
 */
using SOLDERA.Map;
using SOLDERA.Map.Sprite;
using UnityEngine;
using SOLDERA.Map.Utils;
using Soldera.CommRoom;
using SOLDERA.Tutorial;
using Com.NordeVo.Core;
using Com.NordeVo.Localization;

public class IntroAnimatedTexture : MonoBehaviour
{
    private const int width = 1280;
    private const int height = 720;

    public const float AnimatedScreenDefaultQuality = 0.5f;

    // View
    public RenderTexture AnimatedTexture { get; private set; }
    public Camera RenderTextureCamera;
    public MeshRenderer TargetMeshRenderer;

    //Scene
    public enum Scene
    {
        None = 0,
        Intro01,
        Intro02,
        DailyReward,
        Globe
    }

    /// <summary>
    /// This value comes from the inspector. Writing the field directly changes no scene; only the
    /// property setter does.
    /// </summary>
    [SerializeField]
    Scene currentScene = Scene.Intro01;
    public Scene CurrentScene
    {
        get
        {
            return currentScene;
        }
        set
        {
            // It runs even when the value is unchanged, so the texture is reloaded and the objects
            // are toggled again.
            changeScene(value);
        }
    }

    public GameObject intro01_GameObject;
    public GameObject intro02_GameObject;
    public GameObject dailyReward_GameObject;
    public GameObject globe_GameObject;
    public string intro01_Texture;
    public string intro02_Texture;
    public Texture2D dailyReward_Texture;
    public string globe_Texture;
    GameObject currentSceneGameobject;
    /// <summary>
    /// Set by each changeScene case before the load starts, and read when a texture arrives.
    /// </summary>
    GameObject nextSceneGameobject;
    Texture2D currentSceneTexture;

    public MeshRenderer textureHolderRenderer;
    public AnimatedGlowComponent dailyRewardGlow;
    public delegate void ChangeSceneCallback(Texture screenTexture, float imageQuality = 0, bool stopAnimatedTexture = true);
    public ChangeSceneCallback changeSceneCallback;
    public bool underTheHood;

    Texture2D syncTexture;

    void Awake()
    {
        ITutorialProvider tutoProvider = Plugin.Instance.GetGameActor<ITutorialProvider>();
        // Halves the resolution to 640x360 only when a tutorial provider exists, TUT_LINEAR_MAIN
        // is not complete and quality is low; otherwise it stays 1280x720.
        int imageDividor = (tutoProvider != null && !tutoProvider.IsTutorialComplete(TutorialId.TUT_LINEAR_MAIN) && QualityManager.IsLowQuality()) ? 2 : 1;

        AnimatedTexture = new RenderTexture(width / imageDividor, height / imageDividor, 32);
        AnimatedTexture.Create();
        AnimatedTexture.name = "IntroAnimatedTexture RenderTexture";

        RenderTextureCamera.aspect = 16.0f / 9.0f;  // Since the render texture is always 16:9 ==> fix the aspect ratio 
                                                    // for display on a screen that would have a different uglier ratio.
        RenderTextureCamera.targetTexture = AnimatedTexture;

        if (TargetMeshRenderer != null)
        {
            TargetMeshRenderer.material.mainTexture = AnimatedTexture;
        }

        // Every scene object starts inactive; onTextureLoaded switches on the chosen one.
        if (intro01_GameObject != null)
        {
            intro01_GameObject.SetActive(false);
        }

        if (intro02_GameObject != null)
        {
            intro02_GameObject.SetActive(false);
        }

        if (dailyReward_GameObject != null)
        {
            dailyReward_GameObject.SetActive(false);
        }

        if (globe_GameObject != null)
        {
            globe_GameObject.SetActive(false);
        }
    }

    void changeScene(Scene scene)
    {
        currentScene = scene;
        switch (scene)
        {
            case Scene.Intro01:
                nextSceneGameobject = intro01_GameObject;
                loadTexture(intro01_Texture, true, onTextureLoaded, "CommRoomScreens");
                break;
            case Scene.Intro02:
                nextSceneGameobject = intro02_GameObject;
                loadTexture(intro02_Texture, true, onTextureLoaded, "CommRoomScreens");
                break;
            case Scene.DailyReward:
                // In normal quality, the assigned texture is used at once with no load. In low
                // quality, no object is chosen and onTextureLoaded is not called here, so the
                // previous object stays active while currentScene already reads DailyReward.
                if (!QualityManager.IsLowQuality())
                {
                    nextSceneGameobject = dailyReward_GameObject;
                    onTextureLoaded(dailyReward_Texture);
                }
                else
                {
                    if (SOLDERA.Map.Map.Instance != null)
                    {
                        SOLDERA.Map.Map.Instance.TakeSnapshot(CommRoom.snapshot);
                    }
                }
                break;
            case Scene.Globe:
                nextSceneGameobject = globe_GameObject;
                loadTexture(globe_Texture, true, onTextureLoaded, "CommRoomScreens");
                break;
            // None and any unlisted value turn off the current object and pass a null texture.
            default:
                nextSceneGameobject = null;
                onTextureLoaded(null);
                break;
        }
    }



    void loadTexture(string path, bool addToTextureCache, StreamingAssetUtility.LoadTextureCallback callback, string tag)
    {
        // Application.isPlaying is false in edit mode. There the texture loads synchronously and
        // onTextureLoaded is called directly instead of callback.
        if (Application.isPlaying)
        {
            StreamingAssetUtility.LoadTextureAsync(path, addToTextureCache, callback, tag);
        }
        else
        {
            onTextureLoaded(StreamingAssetUtility.LoadTexture(path, addToTextureCache, tag));
        }
    }

    void onTextureLoaded(Texture2D texture)
    {
        if (currentSceneGameobject != null)
        {
            currentSceneGameobject.SetActive(false);
        }

        if (nextSceneGameobject != null)
        {
            nextSceneGameobject.SetActive(true);
        }

        // Remembered so the next switch can deactivate it. It is null after None.
        currentSceneGameobject = nextSceneGameobject;

        currentSceneTexture = texture;

        if (CommRoom.instance != null)
        {
            CommRoom.instance.commRoomScreens.BgColor = CommRoom.instance.commRoomScreens.GetColorValue(texture);
        }

        if (textureHolderRenderer != null)
            textureHolderRenderer.sharedMaterial.mainTexture = currentSceneTexture;

        if (dailyRewardGlow != null)
        {
            // CurrentScene was already updated in changeScene, so the glow expands only for
            // DailyReward.
            if (CurrentScene == Scene.DailyReward)
            {
                dailyRewardGlow.Expand(false);
            }
            else
            {
                dailyRewardGlow.Shrink(false);
            }
        }

        if (changeSceneCallback != null)
        {
            // Passes the render texture, not the loaded one, with quality 0.5 and
            // stopAnimatedTexture false.
            changeSceneCallback(AnimatedTexture, 0.5f, false);
        }
    }
}
