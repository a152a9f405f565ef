/*
 * Draws the map's sector overlay as four blazon meshes (owned, main, icons, prestige points) and
 * fades each one through a shader-global alpha driven by its own interpolator. init must run
 * first. It registers the level-of-detail callbacks, builds the mesh hierarchy and subscribes to
 * sector and input events. When the sector provider reports a refresh, updateSectors prunes and
 * adds blazons in the blazon manager, then rebuilds every mesh from the manager's arrays. Each
 * frame, update pushes the animating alphas, the time and a wrapped scroll offset to the shaders.
 * Visibility filtering depends on bounds that RefreshBounds sets.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SOLDERA.Map.Sprite;
using SOLDERA.Map.Input;
using SOLDERA.Tutorial;
using SOLDERA.Map.Utils;
using SOLDERA.Map.UI;
using Com.NordeVo.Core;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Localization;

namespace SOLDERA.Map {
	public class MapLayerSectors : MapLayer {
		/// <summary>
		/// Used both as the grid's visible alpha and as the duration, in seconds, of every Show*
		/// and label fade.
		/// </summary>
		private const float gridAlphaValue      = 0.25f;
		private const float blazonAlphaValue    = 1f;
		private const float ownedAlphaValue     = 1f;
		private const float iconsAlphaValue     = 1f;
		private const float prestigePointsAlphaValue     = 1f;
		private const float sectorRadius = 39;

		/// <summary>
		/// Remember the last mode each Show* method received, so a repeated call with the same mode
		/// does nothing instead of restarting a fade.
		/// </summary>
		private bool previousMainMode = false;
		private bool previousOwnedMode = false;
		private bool previousIconsMode = false;
		private bool previousPrestigePointsMode = false;

		private string sectorMyFactionId;
		private string sectorGenericId;

		/// <summary>
		/// Each interpolator drives one shader global of the same purpose. All start at 0 to match
		/// the values init writes.
		/// </summary>
		private FloatInterpolator sectorAlpha  = new FloatInterpolator(0f);
		private FloatInterpolator blazonAlpha  = new FloatInterpolator(0f);
		private FloatInterpolator ownedAlpha  = new FloatInterpolator(0f);
		private FloatInterpolator iconsAlpha  = new FloatInterpolator(0f);
		private FloatInterpolator prestigePointsAlpha  = new FloatInterpolator(0f);

		/// <summary>
		/// Duration of the dimming applied while the map is dragged or zoomed.
		/// </summary>
		private float fadeTime = 0.15f;

		private BlazonsMesh blazonsOwned;
		private BlazonsMesh blazonsMain;
		private BlazonsMesh blazonsIcons;
		private BlazonsMesh blazonsPrestigePoints;

		private Soldera.Map.Blazon.BlazonManager blazonManager;

		public ISectorProvider SectorProvider {
			get;
			private set;
		}

		/// <summary>
		/// World distance between sector (0,0) and sector (4,2), used in update as the modulus that
		/// keeps the shader offset bounded.
		/// </summary>
		private float xLoop, zLoop;
		private UILabel sectorLabel;
		private Color hiddenColor;
		private Color visibleColor;
		private ColorInterpolator sectorLabelColor;

		private ITutorialProvider tutorialProvider;

		public override void init() {
			DefaultZoomLevel = 14f;
			MapLodManager.MapLodLevel.ShowSectorsCallback = ShowMain;
			MapLodManager.MapLodLevel.ShowSectorsOwnedCallback = ShowOwned;
			MapLodManager.MapLodLevel.ShowSectorsIconsCallback = ShowIcons;
			MapLodManager.MapLodLevel.ShowSectorsPrestigePointsCallback = ShowPrestigePoints;
			MapLodManager.MapLodLevel.SwitchSectorsCallback = SwitchSectors;

			// The meshes are nested: owned under the sprites layer, main under owned, icons and
			// prestige points under main. Each one sits 0.1 above its parent, so icons end up 0.3
			// above the sprites layer.
			blazonsOwned = new BlazonsMesh("MapLayerSectorsBlazons", ZZMap.getLayer<MapLayerSprites>().transform, Resources.Load<Material>("MapFX/Map/BlazonOwnedMaterial"));
			blazonsMain = new BlazonsMesh("Blazons", blazonsOwned.transform, Resources.Load<Material>("MapFX/Map/BlazonMaterial"));
			blazonsIcons = new BlazonsMesh("Icons", blazonsMain.transform, Resources.Load<Material>("MapFX/Map/BlazonIconsMaterial"));
			blazonsPrestigePoints = new BlazonsMesh("PrestigePoints", blazonsMain.transform, Resources.Load<Material>("MapFX/Map/BlazonPrestigePointsMaterial"));

			UIAtlas atlas = GameObject.Find("AtlasBlazon").GetComponent<UIAtlas>();
			blazonManager = new Soldera.Map.Blazon.BlazonManager(atlas, ZZMap);

			// Everything starts invisible until a Show* callback fades it in. update writes these
			// globals only while an interpolation runs.
			Shader.SetGlobalFloat("_SectorAlpha", 0);
			Shader.SetGlobalFloat("_BlazonAlpha", 0);
			Shader.SetGlobalFloat("_BlazonOwnedAlpha", 0);
			Shader.SetGlobalFloat("_BlazonIconsAlpha", 0);
			Shader.SetGlobalFloat("_BlazonPrestigePointsAlpha", 0);

			SectorProvider = Plugin.Instance.GetGameActor<ISectorProvider>();
			// Both refresh events go to one handler, which picks the sector set by event type.
			SectorProvider.AddEventListener(SectorEvent.EVT_SECTOR_DID_REFRESH_SECTORS_ON_MAP, updateSectors);
			SectorProvider.AddEventListener(SectorEvent.EVT_SECTOR_DID_REFRESH_SECTORS_OF_MY_FACTION, updateSectors);

			MapCoordConvert.DoubleVector3 firstFZ = MapCoordConvert.OddQ.sectorOddqToWorldDouble(new CoordQr(0, 0));
			MapCoordConvert.DoubleVector3 lastFZ = MapCoordConvert.OddQ.sectorOddqToWorldDouble(new CoordQr(4, 2));

			xLoop = (float) (lastFZ.x - firstFZ.x);
			zLoop = (float) (lastFZ.z - firstFZ.z);

			// Dragging or zooming dims the blazons to 0.1, and ending the gesture restores them.
			Map.Instance.AddEventListener(MapInputEvents.EVENT_MapBeginDrag, fadeOut);
			Map.Instance.AddEventListener(MapInputEvents.EVENT_MapEndDrag, fadeIn);
			Map.Instance.AddEventListener(MapInputEvents.EVENT_MapBeginZoom, fadeOut);
			Map.Instance.AddEventListener(MapInputEvents.EVENT_MapEndZoom, fadeIn);

			sectorLabel = GameObject.FindObjectOfType<MapUI>().sectorLabel;
			hiddenColor = new Color(1,1,1,0);
			visibleColor = Color.white;
			sectorLabelColor = new ColorInterpolator(hiddenColor);

			ILocalizer localizer = Plugin.Instance.GetGameActor<ILocalizer>();
			// These prefixes build the label text in HighlightSector.
			sectorMyFactionId = localizer.GetLocalizedText("SECTOR_MY_FACTION_ID", "SECTOR");
			sectorGenericId = localizer.GetLocalizedText("SECTOR_GENERIC_ID", "S");

			tutorialProvider = Plugin.Instance.GetGameActor<ITutorialProvider>();
		}

		/// <summary>
		/// Acts only while the level of detail shows sectors. It changes only blazonAlpha, which
		/// ShowOwned also sets.
		/// </summary>
		private void fadeOut() {
			if (MapLodManager.MapLodLevel.IsShowingSectors) {
				blazonAlpha.setTarget(0.1f, fadeTime, AnimatedInterpolationMode.Linear);
			}
		}

		private void fadeIn() {
			if (MapLodManager.MapLodLevel.IsShowingSectors) {
				blazonAlpha.setTarget(1f, fadeTime, AnimatedInterpolationMode.Linear);
			}
		}

		public override void update() {
			// Between fades the shader keeps whatever value was last written.
			if (sectorAlpha.isAnimated) Shader.SetGlobalFloat("_SectorAlpha", sectorAlpha.value);
			if (blazonAlpha.isAnimated) Shader.SetGlobalFloat("_BlazonAlpha", blazonAlpha.value);
			if (ownedAlpha.isAnimated) Shader.SetGlobalFloat("_BlazonOwnedAlpha", ownedAlpha.value);
			if (iconsAlpha.isAnimated) Shader.SetGlobalFloat("_BlazonIconsAlpha", iconsAlpha.value);
			if (prestigePointsAlpha.isAnimated) Shader.SetGlobalFloat("_BlazonPrestigePointsAlpha", prestigePointsAlpha.value);

			Shader.SetGlobalFloat("_UnityTime", Time.time);

			// C# % keeps the dividend's sign. For example, an x of 2.5·xLoop becomes 0.5·xLoop,
			// and -2.5·xLoop becomes -0.5·xLoop. The y component is forced to 1.
			Vector3 offset = (ZZMap.offsetFromInitialLocation + ZZMap.worldOffset);
			offset.x = offset.x % xLoop;
			offset.y = 1f;
			offset.z = offset.z % zLoop;

			Shader.SetGlobalVector("_SectorOffset", offset);

			if (sectorLabelColor.isAnimated) {
				sectorLabel.color = sectorLabelColor.value;
			}

			// The label's height is inversely proportional to orthographic size: a size of 14
			// places it about 257 units up.
			if(sectorLabel.gameObject.activeSelf) {
				// Don't move if it is not visible !
				sectorLabel.transform.localPosition = Vector3.up * 3600f / ZZMap.mapCamera.orthographicSize;
			}
		}

		public override void destroy() {
			MapLodManager.MapLodLevel.ShowSectorsCallback = null;
			blazonManager.Destroy();
			SectorProvider.RemoveEventListener(SectorEvent.EVT_SECTOR_DID_REFRESH_SECTORS_ON_MAP, updateSectors);
			SectorProvider.RemoveEventListener(SectorEvent.EVT_SECTOR_DID_REFRESH_SECTORS_OF_MY_FACTION, updateSectors);
			// The map instance may already be gone during teardown, so its listeners are removed
			// only if it exists.
			if(Map.Instance != null) {
				Map.Instance.RemoveEventListener(MapInputEvents.EVENT_MapBeginDrag, fadeOut);
				Map.Instance.RemoveEventListener(MapInputEvents.EVENT_MapEndDrag, fadeIn);
				Map.Instance.RemoveEventListener(MapInputEvents.EVENT_MapBeginZoom, fadeOut);
				Map.Instance.RemoveEventListener(MapInputEvents.EVENT_MapEndZoom, fadeIn);
			}
			tutorialProvider = null;
		}

		/// <summary>
		/// Fades the grid to 0.25 or 0 over 0.25 s. Showing enables the mesh at once and cancels a
		/// pending hide, so an interrupted fade-out can't disable the mesh afterwards. Hiding
		/// disables the mesh only once the fade ends.
		/// </summary>
		public void ShowMain(bool mode) {
			if (mode == previousMainMode)
				return;

			sectorAlpha.setTarget(mode? gridAlphaValue : 0f, gridAlphaValue, AnimatedInterpolationMode.Linear);

			if(mode)
			{
				blazonsMain.enabled = true;
				sectorAlpha.interpolationEndedCallback = null;
			}
			else
			{
				sectorAlpha.interpolationEndedCallback = delegate() {
					blazonsMain.enabled = false;
				};
			}

			previousMainMode = mode;
		}

		public void SwitchSectors(bool mode)
        {
			// Only a true mode does anything: it runs the tutorial check for the map scene.
			if (mode)
			{
				TutorialPanel.Check(null, CmdTutoEventTutorialStart.TAG_SCENE_MAP);
			}
		}

		/// <summary>
		/// The owned layer appears only once the linear tutorial is complete, although blazonAlpha
		/// still follows the mode. When the hiding fade finishes, the mesh is disabled and the
		/// selected sector is unselected.
		/// </summary>
		public void ShowOwned(bool mode) {
			if (mode == previousOwnedMode)
				return;
			

			blazonAlpha.setTarget(mode ? 1 : 0, gridAlphaValue, AnimatedInterpolationMode.Linear);
			ownedAlpha.setTarget((mode && tutorialProvider.LinearIsComplete) ? 1 : 0, gridAlphaValue, AnimatedInterpolationMode.Linear);

			if (mode)
			{
				blazonsOwned.enabled = true;
				ownedAlpha.interpolationEndedCallback = null;
			}
			else
			{
				ownedAlpha.interpolationEndedCallback = delegate() {
					blazonsOwned.enabled = false;
					MapController.Instance.UnselectSelectedSector();
				};
			}

			previousOwnedMode = mode;
		}

		/// <summary>
		/// Same pattern as ShowMain, with a full alpha of 1 and the icons mesh.
		/// </summary>
		public void ShowIcons(bool mode) {
			if (mode == previousIconsMode)
				return;

			iconsAlpha.setTarget(mode ? 1 : 0, gridAlphaValue, AnimatedInterpolationMode.Linear);

			if (mode)
			{
				blazonsIcons.enabled = true;
				iconsAlpha.interpolationEndedCallback = null;
			}
			else
			{
				iconsAlpha.interpolationEndedCallback = delegate() {
					blazonsIcons.enabled = false;
				};
			}

			previousIconsMode = mode;
		}

		/// <summary>
		/// Same pattern as ShowIcons, applied to the prestige-points mesh and its alpha.
		/// </summary>
		public void ShowPrestigePoints(bool mode) {
			if (mode == previousPrestigePointsMode)
				return;

			prestigePointsAlpha.setTarget(mode ? 1 : 0, gridAlphaValue, AnimatedInterpolationMode.Linear);

			if (mode)
			{
				blazonsPrestigePoints.enabled = true;
				prestigePointsAlpha.interpolationEndedCallback = null;
			}
			else
			{
				prestigePointsAlpha.interpolationEndedCallback = delegate() {
					blazonsPrestigePoints.enabled = false;
				};
			}

			previousPrestigePointsMode = mode;
		}

		/// <summary>
		/// Off-screen blazons are pruned first, even when the event type matches neither case. In
		/// that case the method returns without rebuilding any mesh.
		/// </summary>
		private void updateSectors(string eventType) {
			removeUnseenSectors();

			IEnumerator<ISector> sectors = null;
			if (eventType == SectorEvent.EVT_SECTOR_DID_REFRESH_SECTORS_ON_MAP)
			{
				sectors = SectorProvider.AllLivingSectors;
			}
			else if (eventType == SectorEvent.EVT_SECTOR_DID_REFRESH_SECTORS_OF_MY_FACTION)
			{
				sectors = SectorProvider.MyFactionSectors;
			}

			if (sectors == null)
				return;
			// Rewinds the enumerator so the walk starts from the first sector.
			sectors.Reset();

			while (sectors.MoveNext())
			{
				displaySector(sectors.Current);
			}

			// Once done, request a re-creation of the mesh.
			blazonManager.RebuildMeshData();
			// Each mesh copies the arrays that RebuildMeshData just produced, so the rebuilds must
			// follow that call.
			blazonsOwned.Rebuild(blazonManager.OwnedVertices, blazonManager.OwnedColors, blazonManager.OwnedIndices);
			blazonsMain.Rebuild(blazonManager.BlazonsVertices, blazonManager.BlazonsColors1, blazonManager.BlazonsColors2, blazonManager.BlazonsColors3, blazonManager.BlazonsUvs, blazonManager.BlazonsUvs2, blazonManager.BlazonsUvs3, blazonManager.BlazonsUvs4, blazonManager.BlazonsIndices);
			blazonsIcons.Rebuild(blazonManager.IconsVertices, blazonManager.IconsUvs, blazonManager.IconsUvs2, blazonManager.IconsIndices);
			blazonsPrestigePoints.Rebuild(blazonManager.PrestigePointsVertices, blazonManager.PrestigePointsUvs, blazonManager.PrestigePointsUvs2, blazonManager.PrestigePointsIndices);
		}

		/// <summary>
		/// Wraps a GameObject carrying a MeshRenderer and a MeshFilter. Because it is a struct
		/// holding references, copies still control the same object.
		/// </summary>
		private struct BlazonsMesh {
			private const int renderQueueValue = 3300;

			private readonly GameObject handler;
			private readonly MeshRenderer meshRenderer;
			private readonly MeshFilter meshFilter;

			public BlazonsMesh(string name, Transform parent, Material material) {
				handler = new GameObject(name);
				meshRenderer = handler.AddComponent<MeshRenderer>();
				meshFilter = handler.AddComponent<MeshFilter>();

				handler.transform.parent = parent;
				handler.transform.localPosition = Vector3.up * 0.1f;

				meshRenderer.material = material;
				// Every mesh loads the blazon atlas texture onto its own material instance.
				meshRenderer.material.mainTexture = StreamingAssetUtility.LoadTexture("Preload/Atlas/AtlasBlazon.png", true);
			}

			public Transform transform {
				get { return handler.transform; }
			}

			public bool enabled {
				get { return meshRenderer.enabled; }
				set { meshRenderer.enabled = value; }
			}

			/// <summary>
			/// Extra per-vertex data travels in the normal and tangent channels, alongside four UV
			/// sets. Clear comes first so new vertex arrays never conflict with the old triangle
			/// list. RecalculateBounds keeps culling in line with the new geometry.
			/// </summary>
			public void Rebuild(Vector3[] vertices, Color[] colors1, Vector3[] colors2, Vector4[] colors3, Vector2[] uvs, Vector2[] uvs2, Vector2[] uvs3, Vector2[] uvs4, int[] indices) {
				meshFilter.mesh.Clear();
				meshFilter.mesh.vertices = vertices;
				meshFilter.mesh.colors = colors1;
				meshFilter.mesh.normals = colors2;
				meshFilter.mesh.tangents = colors3;
				meshFilter.mesh.uv = uvs;
				meshFilter.mesh.uv2 = uvs2;
				meshFilter.mesh.uv3 = uvs3;
				meshFilter.mesh.uv4 = uvs4;
				meshFilter.mesh.SetTriangles(indices, 0);
				meshFilter.mesh.RecalculateBounds();
			}

			public void Rebuild(Vector3[] vertices, Vector2[] uvs, Vector2[] uvs2, int[] indices) {

				meshFilter.mesh.Clear();
				meshFilter.mesh.vertices = vertices;
				meshFilter.mesh.uv = uvs;
				meshFilter.mesh.uv2 = uvs2;
				meshFilter.mesh.SetTriangles(indices, 0);
				meshFilter.mesh.RecalculateBounds();
			}

			public void Rebuild(Vector3[] vertices, Color[] colors, int[] indices) {
				meshFilter.mesh.Clear();
				meshFilter.mesh.vertices = vertices;
				meshFilter.mesh.colors = colors;
				meshFilter.mesh.SetTriangles(indices, 0);
				meshFilter.mesh.RecalculateBounds();
			}

			/// <summary>
			/// Replaces only the triangle list and leaves vertices and attributes as they are.
			/// </summary>
			public void ChangeIndices(int[] indices) {
				meshFilter.mesh.SetTriangles(indices, 0);
			}

		} // End of BlazonsMesh

		/// <summary>
		/// When the scene leaves the active state, the label's visibility is saved and the label is
		/// hidden. It is restored when the scene becomes active again.
		/// </summary>
		public void OnChangeMapState(SceneState state)
		{
			if(state == SceneState.SceneStateActive) {
				sectorLabel.gameObject.SetActive(savedSectorLabelActive);
			} else {
				savedSectorLabelActive = sectorLabel.gameObject.activeSelf;
				sectorLabel.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// A null sector is ignored. The highlight position is shifted by the world offset, and the
		/// flag says whether my faction leads the sector. Only the owned mesh is rebuilt.
		/// </summary>
		public void HighlightSector(ISector sector)
		{
			if(sector == null) return;

			blazonManager.SetHighlightPosition(sector.SectorCoord.position + ZZMap.worldOffset, sector.StateOfMyFaction == FactionStateOnSector.LEADER);
			blazonManager.GetBlazonsIndices(true);

			blazonManager.RebuildMeshData();
			blazonsOwned.Rebuild(blazonManager.OwnedVertices, blazonManager.OwnedColors, blazonManager.OwnedIndices);

			if(sectorLabel != null) {
				string text = null;

				// Yields "<faction prefix> <id>" when my faction numbered the sector, otherwise
				// "<generic prefix> q:r", for example "S 3:5".
				if(sector.MyFactionHasSectorId) {
					text = sectorMyFactionId + " " + sector.MyFactionSectorId;
				} else {
					text = sectorGenericId + " " + sector.SectorCoord.q + ":" + sector.SectorCoord.r;
				}

				sectorLabel.text = text;
				sectorLabel.gameObject.SetActive(true);
				sectorLabelColor.setTarget(visibleColor, gridAlphaValue, gridAlphaValue, AnimatedInterpolationMode.Linear);
			}
		}
		/// <summary>
		/// Deactivates the label at once and then rebuilds the owned mesh without the highlight.
		/// </summary>
		public void HideHighlight()
		{
			if(sectorLabel != null) {
				sectorLabel.text = "Loading sector...";
				sectorLabel.gameObject.SetActive(false);
				sectorLabelColor.setTarget(hiddenColor);
			}

			blazonManager.GetBlazonsIndices(false);

			blazonManager.RebuildMeshData();
			blazonsOwned.Rebuild(blazonManager.OwnedVertices, blazonManager.OwnedColors, blazonManager.OwnedIndices);
		}

		/// <summary>
		/// Turns the screen rectangle into map coordinates by removing the map offsets. Screen y
		/// maps to world z, so the top-left corner pairs xMin with yMax. This must run before
		/// updateSectors, or every sector counts as off-screen.
		/// </summary>
		public void RefreshBounds() {
			Vector3 worldToUnityOffset = -ZZMap.worldOffset - ZZMap.offsetFromInitialLocation;
			Vector3 topLeft = worldToUnityOffset + new Vector3(ZZMap.screenBounds.xMin, 0f, ZZMap.screenBounds.yMax);
			Vector3 bottomRight = worldToUnityOffset + new Vector3(ZZMap.screenBounds.xMax, 0f, ZZMap.screenBounds.yMin);

			topLeftQr = MapCoordConvert.OddQ.worldDoubleToSectorOddq(topLeft);
			bottomRightQr = MapCoordConvert.OddQ.worldDoubleToSectorOddq(bottomRight);
		}

		/// <summary>
		/// Drops every blazon whose coordinate falls outside the current bounds.
		/// </summary>
		private void removeUnseenSectors() {
			blazonManager.RemoveAll(delegate (Soldera.Map.Blazon.Blazon blazon) {
				return !SectorIsOnScreen(blazon.qr);
			});
		}

		/// <summary>
		/// An on-screen sector updates its existing blazon, looked up by sector id, or gets a new
		/// one.
		/// </summary>
		private void displaySector(ISector sector) {
			if (!SectorIsOnScreen(sector))
				return;

			Soldera.Map.Blazon.Blazon b = blazonManager[sector.SectorId];

			if (b == null) {
				blazonManager.AddBlazon(sector);
			} else {
				b.Set(sector, 10f);
			}
		}

		public bool SectorIsOnScreen(ISector sector) {
			return SectorIsOnScreen(sector.SectorCoord);
		}

		/// <summary>
		/// An inclusive rectangle test on q and r. Null bounds mean nothing is on screen. The
		/// top-left corner is treated as the minimum and bottom-right as the maximum on both axes.
		/// </summary>
		public bool SectorIsOnScreen(ISectorCoordQr sectorQr) {
			if (sectorQr == null)
				return false;

			if (topLeftQr == null)
				return false;

			if (bottomRightQr == null)
				return false;

			if (sectorQr.qDouble < topLeftQr.qDouble)
				return false;

			if (sectorQr.qDouble > bottomRightQr.qDouble)
				return false;

			if (sectorQr.rDouble < topLeftQr.rDouble)
				return false;

			if (sectorQr.rDouble > bottomRightQr.rDouble)
				return false;

			return true;
		}

		/// <summary>
		/// Both corners stay null until RefreshBounds first runs.
		/// </summary>
		SOLDERA.Map.Utils.TileCoordQr topLeftQr;
		SOLDERA.Map.Utils.TileCoordQr bottomRightQr;
		private bool savedSectorLabelActive;
	}
}
