/*
 * A map layer that owns one GameObject with a MeshFilter and a MeshRenderer, and packs every
 * registered sprite into that single mesh. init builds the object and the sprite layer manager,
 * then calls the subclass steps for resources, the layer manager and the subscribers, in that
 * order. The subscribers feed sprites in through AddSpriteData and RemoveSpriteData. Each update
 * refreshes animated and dirty sprites and rebuilds the mesh at most once. Touch input picks the
 * topmost visible sprite under the pointer and turns press and release into OnPress, OnRelease and
 * OnTouch.
 */
using System.Collections.Generic;
using Com.NordeVo.Core.Event;
using SOLDERA.Map.Sprite;
using SOLDERA.Map.Utils;
using SOLDERA.Utility;
using UnityEngine;

namespace SOLDERA.Map
{
	/// <summary>
	/// A map layer that draws all its sprites as one mesh. Sprites arrive from the subscribers'
	/// added/removed events; the mesh is rebuilt when one of them moves, changes or is shown or
	/// hidden with its tag.
	/// </summary>
	public abstract class MapLayerSpriteBase : MapLayer
	{
		public class LayerVisibilityChangedEvent : IEventData
		{
			public SpriteLayerTag LayerTag;
			public bool Visible;
		}

		private const float LayerHeightStep = 0.01f;

		protected MapSpriteLayersManager spriteLayerManager;
		protected MeshRenderer meshRenderer;
		protected bool useSprites = true;
		protected List<IMapSprite> spritesToRemove = new List<IMapSprite>();
		protected string LayerName;
		/// <summary>
		/// Subclasses set this flag. The next update recalculates the mesh bounds and clears it.
		/// </summary>
		protected bool requestRecomputeBounds;

		public UIAtlas TextureAtlas;
		public Transform NGUIspritePanel;

		private GameObject gameObject;
		private MeshFilter meshFilter;
		/// <summary>
		/// Any change to sprites, tags or visibility sets this flag, and update rebuilds the mesh
		/// once no matter how many changes came in.
		/// </summary>
		private bool meshIsDirty;
		private bool hideSprites;
		private IMapSprite pressedSprite;
		/// <summary>
		/// Sprites here are updated every frame until they report they are no longer animated.
		/// AddToAnimationBatch keeps the list free of duplicates.
		/// </summary>
		private List<IMapSprite> animationBatch = new List<IMapSprite>();
		private List<IMapSprite> nguiAbleSprites = new List<IMapSprite>();
		private List<IMapSprite> postProcessedSprites = new List<IMapSprite>();

		public IMapSprite hoveredSprite { get; private set; }

		public NGUIUtility nguiUtility
		{
			get { return NGUIUtility.GetInstance(); }
		}

		/// <summary>
		/// This hides the mesh and the NGUI panel but leaves the sprites registered and updating.
		/// It needs init to have run, since meshRenderer is created there.
		/// </summary>
		public bool HideSprites
		{
			get { return hideSprites; }
			set
			{
				hideSprites = value;
				meshRenderer.enabled = !value;
				if (NGUIspritePanel != null)
				{
					NGUIspritePanel.gameObject.SetActive(!value);
				}
			}
		}

		#region MapLayer

		public override void init()
		{
			// The type name is used only until the subclass steps have set LayerName.
			gameObject = new GameObject(GetType().Name);
			gameObject.transform.parent = ZZMap.transform;
			transform = gameObject.transform;
			meshFilter = gameObject.AddComponent<MeshFilter>();
			meshRenderer = gameObject.AddComponent<MeshRenderer>();

			spriteLayerManager = new MapSpriteLayersManager();
			// A visibility change only marks the mesh dirty, so hidden tags drop out at the next
			// rebuild.
			spriteLayerManager.AddEventListener("SPRITE_LAYER_VISIBILITY_CHANGED", onLayerVisibilityChanged);

			// These steps run after the layer manager exists, so a subclass can configure it and
			// set LayerName before the object is renamed.
			initResources();
			initSpriteLayerManager();
			gameObject.name = LayerName;

			UIRoot root = nguiUtility.GetRoot();
			// Without an NGUI root the panel keeps whatever was assigned before, which may be
			// null; HideSprites and destroy check for that.
			if (root != null)
			{
				NGUIspritePanel = new GameObject(LayerName + " NGUI").transform;
				nguiUtility.RelateParentChild(root.transform, NGUIspritePanel);
			}

			// Subscribers start last, so the sprites they add find the manager and the panel
			// ready.
			initSubscribers();
		}

		public override void update()
		{
			// The loop runs backwards, so RemoveAt(i) does not skip the next sprite. Any sprite in
			// the batch forces a mesh rebuild in that frame.
			for (int i = animationBatch.Count - 1; i >= 0; --i)
			{
				IMapSprite sprite = animationBatch[i];
				sprite.update(Matrix4x4.identity);
				if (sprite.isDirty)
				{
					sprite.reset(Matrix4x4.identity);
				}
				// A sprite that stops animating gets this last update, then leaves the batch.
				if (!sprite.isAnimated)
				{
					animationBatch.RemoveAt(i);
				}
				meshIsDirty = true;
			}

			// Sprites that changed outside any animation are picked up here, in every group,
			// whether it is visible or not.
			spriteLayerManager.Groups.ForEach(group => group.sprites.ForEach(sprite => {
				if (sprite.isDirty)
				{
					sprite.reset(Matrix4x4.identity);
					meshIsDirty = true;
				}
			}));

			for (int i = 0; i < postProcessedSprites.Count; ++i)
			{
				postProcessedSprites[i].postProcessAnimation();
			}

			if (meshIsDirty)
			{
				// The rebuild comes after all the resets, so it packs this frame's geometry.
				rebuildMesh();
			}
			if (requestRecomputeBounds)
			{
				// This covers bounds requests on frames that have no rebuild; rebuildMesh
				// recalculates the bounds itself.
				meshFilter.mesh.RecalculateBounds();
				requestRecomputeBounds = false;
			}

			for (int i = 0; i < nguiAbleSprites.Count; ++i)
			{
				nguiAbleSprites[i].nguiUpdate();
			}

			updateSubscribers();
		}

		public override void destroy()
		{
			// Subscribers stop first, so no sprite arrives after Clear has emptied the lists.
			destroySubscribers();
			Clear();
			if (NGUIspritePanel != null)
			{
				GameObject.Destroy(NGUIspritePanel.gameObject);
			}
			GameObject.Destroy(gameObject);
		}

		#endregion

		#region Subclass steps

		public abstract void initResources();
		protected abstract void initSpriteLayerManager();
		protected abstract void initSubscribers();
		protected abstract void updateSubscribers();
		protected abstract void destroySubscribers();
		public abstract void ClearSubscribers();

		/// <summary>
		/// Forgets every sprite; the subscribers' own lists are cleared by the subclass.
		/// </summary>
		protected virtual void Clear()
		{
			// The registration flag is reset, so the same sprite can be added again later through
			// AddSpriteData.
			spriteLayerManager.Groups.ForEach(group => {
				group.sprites.ForEach(sprite => sprite.registeredInManager = false);
				group.sprites.Clear();
			});
			animationBatch.Clear();
			nguiAbleSprites.Clear();
			postProcessedSprites.Clear();
			hoveredSprite = null;
			pressedSprite = null;
			meshIsDirty = true;
		}

		#endregion

		#region Sprites

		protected void AddSpriteData(IEventData data)
		{
			IMapSprite sprite = data as IMapSprite;
			// Data that is not a sprite is ignored. A sprite that is already registered is not
			// added twice.
			if (sprite == null || sprite.registeredInManager)
			{
				return;
			}
			sprite.registeredInManager = true;
			spriteLayerManager.Add(sprite, sprite.layer);
			if (sprite is MapSprite)
			{
				((MapSprite)sprite).RecomputeIndexOffsets();
			}
			// The sprite is reset before the mesh is marked dirty, so the next rebuild already has
			// its geometry.
			sprite.reset(Matrix4x4.identity);
			meshIsDirty = true;
		}

		protected void RemoveSpriteData(IEventData data)
		{
			IMapSprite sprite = data as IMapSprite;
			if (sprite == null || !sprite.registeredInManager)
			{
				return;
			}
			sprite.registeredInManager = false;
			spriteLayerManager.Remove(sprite, sprite.layer);
			// The sprite is taken out of every side list, so update and touch handling no longer
			// reach it.
			animationBatch.Remove(sprite);
			nguiAbleSprites.Remove(sprite);
			postProcessedSprites.Remove(sprite);
			if (hoveredSprite == sprite)
			{
				hoveredSprite = null;
			}
			if (pressedSprite == sprite)
			{
				pressedSprite = null;
			}
			meshIsDirty = true;
		}

		/// <summary>
		/// Called by the sprite before it stores its new tag, so sprite.layer is still the old one.
		/// </summary>
		public void ChangeSpriteLayerTag(IMapSprite sprite, SpriteLayerTag tag)
		{
			if (!sprite.registeredInManager || sprite.layer == tag)
			{
				return;
			}
			spriteLayerManager.Remove(sprite, sprite.layer);
			spriteLayerManager.Add(sprite, tag);
			meshIsDirty = true;
		}

		/// <summary>
		/// Later tags sit a little higher, so they draw over the earlier ones.
		/// </summary>
		public float getLayerHeight(SpriteLayerTag tag)
		{
			// Example: a tag whose value is 3 sits at a height of 0.03.
			return (int)tag * LayerHeightStep;
		}

		public void RefreshLayer(SpriteLayerTag tag)
		{
			// The tag is not used; the whole mesh is rebuilt.
			meshIsDirty = true;
		}

		protected void SetLayerVisibility(SpriteLayerTag tag, bool visible)
		{
			spriteLayerManager.SetLayerVisibility(tag, visible);
		}

		public void AddToAnimationBatch(IMapSprite sprite)
		{
			if (!animationBatch.Contains(sprite))
			{
				animationBatch.Add(sprite);
			}
		}

		public void registerNguiAbleSprite(IMapSprite sprite)
		{
			if (!nguiAbleSprites.Contains(sprite))
			{
				nguiAbleSprites.Add(sprite);
			}
		}

		public void unregisterNguiAbleSprite(IMapSprite sprite)
		{
			nguiAbleSprites.Remove(sprite);
		}

		public void registerPostProcessedSprite(IMapSprite sprite)
		{
			if (!postProcessedSprites.Contains(sprite))
			{
				postProcessedSprites.Add(sprite);
			}
		}

		public void unregisterPostProcessedSprite(IMapSprite sprite)
		{
			postProcessedSprites.Remove(sprite);
		}

		/// <summary>
		/// UV rect of an atlas sprite as (left, top, right, bottom).
		/// </summary>
		public Vector4 getSpriteUV(string spriteName)
		{
			Vector2[] uvs = Tools.GetSpriteUv(TextureAtlas, spriteName);
			return new Vector4(uvs[0].x, uvs[1].y, uvs[2].x, uvs[0].y);
		}

		#endregion

		#region Touch

		/// <summary>
		/// The visible sprite under the pointer; where sprites overlap, the one of the highest tag.
		/// </summary>
		protected void updateHoveredSprite()
		{
			// The pointer is converted into world space and shifted by the map's offset before
			// sprites are tested against it.
			Vector3 pointer = ScreenBounds.mouse2World(ZZMap.mapCamera) - ZZMap.offsetFromInitialLocation;
			hoveredSprite = null;
			spriteLayerManager.Groups.ForEach(group => {
				if (!group.visible)
				{
					return;
				}
				group.sprites.ForEach(sprite => {
					// Because the test is >=, a tie at equal height goes to the sprite visited
					// later.
					if (sprite.isOver(pointer) && (hoveredSprite == null || getLayerHeight(sprite.layer) >= getLayerHeight(hoveredSprite.layer)))
					{
						hoveredSprite = sprite;
					}
				});
			});
		}

		public void checkPressedSprite()
		{
			updateHoveredSprite();
			// Pressing the sprite that is already pressed does not fire OnPress again.
			if (hoveredSprite != null && hoveredSprite != pressedSprite)
			{
				pressedSprite = hoveredSprite;
				pressedSprite.OnPress();
			}
		}

		public void checkReleasedSprite()
		{
			if (pressedSprite == null)
			{
				return;
			}
			updateHoveredSprite();
			IMapSprite released = pressedSprite;
			// The pressed sprite is cleared before the callbacks, so a callback can start a new
			// press.
			pressedSprite = null;
			released.OnRelease();
			// OnTouch fires only when the release happens over the pressed sprite. A press that
			// slides off ends with OnRelease alone.
			if (released == hoveredSprite)
			{
				released.OnTouch();
			}
		}

		#endregion

		#region Quality

		public void SetForLowQuality()
		{
			gameObject.layer = LayerMask.NameToLayer("Water");
		}

		public void SetForHighQuality()
		{
			// Layer 0 is Unity's Default layer.
			gameObject.layer = 0;
		}

		#endregion

		private void onLayerVisibilityChanged(IEventData data)
		{
			meshIsDirty = true;
		}

		/// <summary>
		/// Packs the sprites of the visible tags, tag after tag, into the layer mesh. Each sprite
		/// numbers its indices from 0, so they are shifted by its vertex offset.
		/// </summary>
		private void rebuildMesh()
		{
			// The flag is cleared first, so only a change after this point asks for another
			// rebuild.
			meshIsDirty = false;
			List<Vector3> vertices = new List<Vector3>();
			List<Vector2> uvs = new List<Vector2>();
			List<Color> colors = new List<Color>();
			List<Vector2> parameters = new List<Vector2>();
			List<int> indices = new List<int>();

			spriteLayerManager.Groups.ForEach(group => {
				if (!group.visible)
				{
					return;
				}
				group.sprites.ForEach(sprite => {
					// Example: if the first sprite has 4 vertices, the second sprite gets offset
					// 4, and its index 0 becomes 4.
					sprite.vertexOffset = vertices.Count;
					vertices.AddRange(sprite.getVertices());
					uvs.AddRange(sprite.getUVs());
					colors.AddRange(sprite.getColors());
					parameters.AddRange(sprite.getParameters());
					foreach (int index in sprite.getIndices())
					{
						indices.Add(index + sprite.vertexOffset);
					}
				});
			});

			Mesh mesh = meshFilter.mesh;
			mesh.Clear();
			mesh.vertices = vertices.ToArray();
			mesh.uv = uvs.ToArray();
			mesh.colors = colors.ToArray();
			// The parameters go to the second UV channel, so each sprite must return as many of
			// them as it has vertices, the same as for its uvs and colors.
			mesh.uv2 = parameters.ToArray();
			// All visible tags share submesh 0, so the layer draws as one mesh.
			mesh.SetTriangles(indices.ToArray(), 0);
			mesh.RecalculateBounds();
		}
	}
}
