using System;
using System.Collections.Generic;
using Com.NordeVo.Core.Event;
using SOLDERA.Map.Sprite;
using UnityEngine;

namespace SOLDERA.Map
{
	/// <summary>
	/// Groups the sprites of one sprite layer by tag, in the order the tags were declared (that is
	/// the draw order), and keeps each tag's visibility.
	/// </summary>
	public class MapSpriteLayersManager : EventDispatcher
	{
		internal class TagGroup
		{
			public SpriteLayerTag tag;
			public bool visible = true;
			public List<IMapSprite> sprites = new List<IMapSprite>();
		}

		private List<TagGroup> groups = new List<TagGroup>();
		private bool locked;

		private MapLayerSpriteBase.LayerVisibilityChangedEvent visibilityEvent = new MapLayerSpriteBase.LayerVisibilityChangedEvent();

		internal List<TagGroup> Groups { get { return groups; } }

		public void AddManagedTag(SpriteLayerTag tag)
		{
			if (locked)
			{
				Debug.LogWarning("MapSpriteLayersManager: tags are locked, " + tag + " is not added");
				return;
			}
			getGroup(tag);
		}

		public void LockTags()
		{
			locked = true;
		}

		public void SetLayerVisibility(SpriteLayerTag tag, bool visible)
		{
			TagGroup group = getGroup(tag);
			if (group.visible == visible)
			{
				return;
			}
			group.visible = visible;
			visibilityEvent.LayerTag = tag;
			visibilityEvent.Visible = visible;
			DispatchEvent("SPRITE_LAYER_VISIBILITY_CHANGED", visibilityEvent);
		}

		public void ApplyToSpritesFromLayer(SpriteLayerTag tag, Action<IMapSprite> action)
		{
			// A copy, so the action may add or remove sprites.
			new List<IMapSprite>(getGroup(tag).sprites).ForEach(action);
		}

		internal void Add(IMapSprite sprite, SpriteLayerTag tag)
		{
			getGroup(tag).sprites.Add(sprite);
		}

		internal void Remove(IMapSprite sprite, SpriteLayerTag tag)
		{
			getGroup(tag).sprites.Remove(sprite);
		}

		/// <summary>
		/// A sprite whose tag was not declared still gets a group, drawn after the declared ones.
		/// </summary>
		private TagGroup getGroup(SpriteLayerTag tag)
		{
			TagGroup group = groups.Find(g => g.tag == tag);
			if (group == null)
			{
				group = new TagGroup();
				group.tag = tag;
				groups.Add(group);
			}
			return group;
		}
	}
}
