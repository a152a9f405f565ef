using Com.NordeVo.Core;
using SOLDERA.Map;
using SOLDERA.Map.Managers;
using SOLDERA.Map.UI;
using SOLDERA.Map.Utils;
using SOLDERA.Utility;
using UnityEngine;

/// <summary>
/// A zombie nest on the map: the ring of its attack range, waves pulsing out to it, and the
/// countdown badge of its next attack, which follows the nest on screen.
/// </summary>
public class ZombieNestFxComponent : MonoBehaviour
{
    private const float CloseDuration = 0.5f;
    private const float WavePeriod = 2f;

    public TerritoryNestAttackCountdown countdown;

    private Transform mainRadius;
    private Transform waves;
    private int currentRadius;
    private float closeTimer = -1f;

    /// <summary>
    /// The nest sits under the sprites layer, at a map position.
    /// </summary>
    public static ZombieNestFxComponent Create(long territoryId, Vector3 position)
    {
        GameObject nestObject = new GameObject("ZombieNest " + territoryId);
        nestObject.transform.parent = Map.Instance.getLayer<MapLayerSprites>().transform;
        nestObject.transform.localPosition = position;
        ZombieNestFxComponent nest = nestObject.AddComponent<ZombieNestFxComponent>();

        GameObject nguiObject = (GameObject)Object.Instantiate(Resources.Load<GameObject>("Prefabs/Map/TerritoryNestAttackCountdown"));
        nest.countdown = nguiObject.GetComponent<TerritoryNestAttackCountdown>();
        NGUIUtility.GetInstance().RelateParentChild(MapManagerProvider.MapUIManagers.GetComponent<MapUI>().UiRoot.transform, nest.countdown.transform);
        nest.countdown.SetTerritory(Plugin.Instance.GetGameActor<IMapLogicProvider>().GetTerritory(territoryId));
        return nest;
    }

    /// <summary>
    /// Attack range, in territories.
    /// </summary>
    public int CurrentRadius
    {
        get { return currentRadius; }
        set
        {
            currentRadius = value;
            mainRadius.localScale = Vector3.one * (value * MapCoordConvert.width * 2f);
            countdown.GetRangeLabel().text = value.ToString();
        }
    }

    public bool ShowMainRadius
    {
        set { mainRadius.gameObject.SetActive(value); }
    }

    public bool ShowWaves
    {
        set { waves.gameObject.SetActive(value); }
    }

    void Awake()
    {
        mainRadius = new GameObject("MainRadius").transform;
        mainRadius.parent = transform;
        mainRadius.localPosition = Vector3.zero;
        waves = new GameObject("Waves").transform;
        waves.parent = transform;
        waves.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Shrinks the nest away, then destroys it with its badge.
    /// </summary>
    public void CloseZombieNest()
    {
        closeTimer = 0f;
        countdown.Hide();
    }

    void Update()
    {
        if (closeTimer >= 0f)
        {
            closeTimer += Time.deltaTime;
            transform.localScale = Vector3.one * Mathf.Clamp01(1f - closeTimer / CloseDuration);
            if (closeTimer >= CloseDuration)
            {
                Destroy(gameObject);
            }
            return;
        }

        waves.localScale = mainRadius.localScale * ((Time.time % WavePeriod) / WavePeriod);
        countdown.transform.localPosition = NGUIUtility.GetInstance().GetWorldToNGUIPoint(transform.position, Map.Instance.NguiPositioningCamera);
    }

    void OnDestroy()
    {
        if (countdown != null)
        {
            Destroy(countdown.gameObject);
        }
    }
}
