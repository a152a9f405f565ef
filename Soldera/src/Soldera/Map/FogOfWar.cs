/*
 * Runs a single fog overlay for the map: a flat quad with its own copy of the fog material, kept
 * hidden until a location marker exists and quality is not low. update() feeds the marker's
 * position to the shader as a UV offset and resizes the quad to the camera's view. Create builds
 * the instance and registers the "fow" console command. Release unregisters it and clears Instance
 * so Create can run again.
 */
using Soldera.Console;
using UnityEngine;

namespace SOLDERA.Map
{
    public class FogOfWar
    {
        private Map map;
        private Transform transform;
        private MeshRenderer meshRenderer;
        private new Camera camera;
        private MapSpriteLocationMarker rvSprite;

        private FogOfWar(Map map)
        {
            this.map = map;

            camera = map.mapCamera;
            // The marker may not exist yet; update() looks it up again while it is null.
            rvSprite = map.getLayer<MapLayerSprites>().GetLocationMarker();

            transform = GameObject.CreatePrimitive(PrimitiveType.Quad).transform;
            transform.name = "Fog of war";
            // Turned 90 degrees about x so the quad lies flat on the XZ plane above the map.
            transform.rotation = Quaternion.Euler(90, 0, 0);
            transform.position = Vector3.up * .75f;

            meshRenderer = transform.GetComponent<MeshRenderer>();
            // Instantiating gives this quad its own material, so setting parameters does not
            // change the loaded asset.
            meshRenderer.material = GameObject.Instantiate(Resources.Load<Material>("MapFX/FogOfWar/FogOfWar"));
            // Queue 3100 draws after Unity's default transparent queue of 3000.
            meshRenderer.material.renderQueue = 3100;
            meshRenderer.material.SetFloat("_Aspect", camera.aspect);
            meshRenderer.enabled = false;

            Shader.SetGlobalFloat("_FogOfWarAlpha", 1);

            update();
        }

        public static FogOfWar Create(Map map)
        {
            // A second Create while an instance exists returns null and leaves the first in place.
            if (Instance != null)
            {
                return null;
            }

            Instance = new FogOfWar(map);
            command = new SolderaConsoleCommandFogOfWar(Instance);
            SolderaConsole.registerConsoleCommand(command);

            return Instance;
        }
        public static void Release()
        {
            SolderaConsole.unregisterCommand(command);
            command = null;
            Instance = null;
        }

        /// <summary>
        /// Toggles the whole GameObject, separately from the renderer flag that quality settings
        /// control.
        /// </summary>
        public bool enabled
        {
            get
            {
                return transform.gameObject.activeSelf;
            }
            set
            {
                transform.gameObject.SetActive(value);
            }
        }

        public static FogOfWar Instance { get; private set; }

        public void UpdateForQuality()
        {
            meshRenderer.enabled = !QualityManager.IsLowQuality();
        }

        public void update()
        {
            if (rvSprite == null)
            {
                rvSprite = map.getLayer<MapLayerSprites>().GetLocationMarker();
                // The renderer is turned on only the first time the marker is found and quality is
                // not low.
                if (rvSprite != null && !QualityManager.IsLowQuality())
                {
                    meshRenderer.enabled = true;
                }
            }

            if (rvSprite != null)
            {
                worldToFogofWarUv(rvSprite.position + map.offsetFromInitialLocation);
                rvSprite.UpdateTimer();
            }
            // e.g. orthographic size 5 and aspect 1.6 give a 16 x 10 quad, the camera's full view.
            transform.localScale = new Vector3(camera.orthographicSize * camera.aspect * 2, camera.orthographicSize * 2, 1);
        }

        private void worldToFogofWarUv(Vector3 position)
        {
            // Map x and z are divided by the view height, e.g. size 5 and marker at x 2, z -1 give
            // (0.2, -0.1).
            Vector2 uvOffset = new Vector2(position.x, position.z) / (camera.orthographicSize * 2);
            meshRenderer.material.SetVector("_UvOffset", uvOffset);
            meshRenderer.material.SetFloat("_Aspect", camera.aspect);
            meshRenderer.material.SetFloat("_OrthographicSize", camera.orthographicSize);
        }

        private class SolderaConsoleCommandFogOfWar : SolderaConsoleCommand
        {
            private FogOfWar fogOfWar;
            public SolderaConsoleCommandFogOfWar(FogOfWar fogOfWar) : base("fow", "Sets Fog of War options")
            {
                this.fogOfWar = fogOfWar;
            }
            public override void command(string[] args)
            {
                // Only one argument, "0" to hide or "1" to show, is accepted; anything else writes
                // an error.
                if (args.Length == 1)
                {
                    if (args[0] == "0")
                    {
                        fogOfWar.enabled = false;
                    }
                    else if (args[0] == "1")
                    {
                        fogOfWar.enabled = true;
                    }
                    else
                    {
                        SolderaConsole.writeError("This option is not valid");
                    }
                }
                else
                {
                    SolderaConsole.writeError("This option is not valid");
                }
            }
        }

        private static SolderaConsoleCommandFogOfWar command;
    }
}
