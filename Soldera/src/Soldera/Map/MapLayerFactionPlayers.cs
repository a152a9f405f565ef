/*
 * Draws other players on the map as sprites in two tagged layers: members of the local player's
 * faction, and all other nearby players. Player lists arrive from the map logic provider's event
 * or from RefreshPlayersOnMap. They pass through invokeHelper's end callbacks in two timed stages:
 * first the sprite registrations are diffed against the list, then the popups of selected sprites
 * are refreshed and the bounds are recomputed. Callbacks installed on the LOD level fade each
 * layer's alpha, and updateSubscribers pushes that alpha to the material. A click is resolved by
 * GetClickedPlayerId and then confirmed by ValidateGetClickedPlayerId. One shared NGUI label is
 * moved between nearby-player sprites.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Com.NordeVo.Core;
using Com.NordeVo.Core.Event;
using SOLDERA.Map.Sprite;
using SOLDERA.Map.Utils;

namespace SOLDERA.Map
{
	public class MapLayerFactionPlayers : MapLayerSpriteBase
	{
		private class IZZPlayerComparer : IComparer<SOLDERA.Player.IZZPlayer>
		{			
			public int Compare (SOLDERA.Player.IZZPlayer x, SOLDERA.Player.IZZPlayer y)
			{
				// Orders players by descending latitude. The difference is truncated to an int, so
				// latitudes less than one degree apart compare as equal: for x 45.9 and y 45.2,
				// (int)(-0.7) is 0.
				return (int)((y).GeolocCoordZZPlayer.Latitude - (x).GeolocCoordZZPlayer.Latitude);
			}
		}

		public const SpriteLayerTag DefaultSpriteLayerTag = SpriteLayerTag.FactionPlayers;
		private const float MainScale = 1f;
		private const float SimplifiedScale = 0.5f;
		public const string MapLayerFactionPlayersName = "Map Layer Faction Players";
		public const float TransitionDuration = 0.5f;
		
		private MapSpriteFactionPlayerSubscriber factionPlayerSubscriber;
		private MapSpriteNearbyPlayerSubscriber nearbyPlayerSubscriber;
		
		private IMapLogicProvider mapLogicProvider;
		private global::Faction.IFactionsProvider factionsProvider;

		/// <summary>
		/// Animated between MainScale and SimplifiedScale by the simplified LOD callback and read
		/// through CurrentScale.
		/// </summary>
		private FloatInterpolator currentScaleInterpolator = new FloatInterpolator(MainScale);

		private IZZPlayerComparer playerComparer = new IZZPlayerComparer();

		public bool Simplified { get; private set; }

		public float CurrentScale
		{
			get
			{
				return currentScaleInterpolator.value;
			}
		}

		private UIWidget _sharedNearbyPlayersNgui;
		/// <summary>
		/// Instantiates the label prefab once, on first access. All nearby-player sprites share
		/// this single widget, and attachNguiToNearbyPlayer moves it to whichever sprite holds it.
		/// </summary>
		public UIWidget sharedNearbyPlayersNgui
		{
			get
			{
				if (_sharedNearbyPlayersNgui == null)
				{
					Debug.Log("Creating shared nearby players ngui component");
					GameObject prefab = Resources.Load<GameObject>("Prefabs/Map/FactionPlayerLabel");
					GameObject instance = (GameObject)Object.Instantiate(prefab);
					_sharedNearbyPlayersNgui = instance.GetComponent<UIWidget>();
				}
				return _sharedNearbyPlayersNgui;
			}
		}

		/// <summary>
		/// Reports false when no map logic provider was found, so the LOD callbacks then cannot
		/// switch either player layer on.
		/// </summary>
		private bool otherPlayersDisplayed
		{
			get
			{
				if (mapLogicProvider == null)
				{
					return false;
				}
				return mapLogicProvider.ShowToOthersPlayers;
			}
		}

		private MapSpriteFactionBase previousClicked;
		/// <summary>
		/// Hover is refreshed first. A repeat click on the same sprite returns its id and keeps its
		/// selection. Otherwise the previous sprite is deselected and the new one is stored only as
		/// a candidate, which ValidateGetClickedPlayerId selects later. The hovered sprite must be
		/// a MapSpriteFactionBase or null, or the cast throws.
		/// </summary>
		public string GetClickedPlayerId()
		{
			updateHoveredSprite();
			MapSpriteFactionBase unconfirmedClicked = (MapSpriteFactionBase)hoveredSprite;
			if (unconfirmedClicked == previousClicked && previousClicked != null)
			{
				return previousClicked.PlayerId;
			}
			if (previousClicked != null)
			{
				previousClicked.Select(false);
			}
			// With nothing under the pointer, the shared label is also hidden and the candidate is
			// forgotten.
			if (hoveredSprite == null || unconfirmedClicked == null)
			{
				attachNguiToNearbyPlayer(null);
				previousClicked = null;
				return null;
			}
			else
			{
				previousClicked = unconfirmedClicked;
				return unconfirmedClicked.PlayerId;
			}
		}
		/// <summary>
		/// Requires a non-null candidate from GetClickedPlayerId, since previousClicked is
		/// dereferenced here. A null or mismatched id drops the candidate without selecting it. A
		/// matching id selects it and hides the shared label unless a nearby player is hovered.
		/// </summary>
		public void ValidateGetClickedPlayerId(string validatedId)
		{
			if (previousClicked.PlayerId != validatedId || validatedId == null)
			{
				if (previousClicked.PlayerId != validatedId)
				{
					Debug.Log("Player ID mismatch: " + validatedId + " != " + previousClicked.PlayerId);
				}
				else
				{
					Debug.Log("Validated ID is null");
				}
				previousClicked = null;
				return ;
			}
			previousClicked.Select(true);
			if (!(hoveredSprite is MapSpriteNearbyPlayer))
			{
				attachNguiToNearbyPlayer(null);
			}
		}

		public void Unselect()
		{
			if (previousClicked != null)
			{
				previousClicked.Select(false);
			}
			attachNguiToNearbyPlayer(null);
		}

		/// <summary>
		/// Reruns both LOD visibility callbacks with the current show-to-others flag, so both
		/// layers fade out when it is false. It is also called with null at the end of
		/// initSubscribers.
		/// </summary>
		private void displayOtherPlayers(IEventData evt)
		{
			MapLodManager.MapLodLevel.ShowFactionPlayersCallback(otherPlayersDisplayed);
			MapLodManager.MapLodLevel.ShowNearbyPlayersCallback(otherPlayersDisplayed);
			Debug.Log("DisplayOtherPlayers: " + otherPlayersDisplayed);
		}

		#region OVERRIDES

		protected override void Clear()
		{
			base.Clear();
		}

		/// <summary>
		/// Empties both subscribers' sprites but keeps the subscribers and their listeners alive.
		/// </summary>
		public override void ClearSubscribers()
		{
			factionPlayerSubscriber.ClearSprites();
			nearbyPlayerSubscriber.ClearSprites();
		}

		/// <summary>
		/// Removal must pass the same handler references that initSubscribers added.
		/// </summary>
		protected override void destroySubscribers()
		{
			factionPlayerSubscriber.Dispose();
			nearbyPlayerSubscriber.Dispose();
			if (mapLogicProvider != null)
			{
				mapLogicProvider.RemoveEventListener("EVT_UPDATE_PLAYERS_ON_MAP", onUpdatePlayers);
				mapLogicProvider.RemoveEventListener("EVT_UPDATE_SHOW_ME_TO_OTHERS_PLAYERS", displayOtherPlayers);
				mapLogicProvider = null;
			}
			if (factionsProvider != null)
			{
				factionsProvider = null;
			}	
		}
		public override void initResources()
		{
			TextureAtlas = GameObject.Find("AtlasTerritory").GetComponent<UIAtlas>();
			if (TextureAtlas == null)
			{
				Debug.LogError("MapLayerSprites ERROR: The following prefab is required in the scene: AtlasTerritory");
			}
			if (TextureAtlas.texture == null)
			{
				Debug.LogWarning("MapLayerSprites WARNING: AtlasTerritory TextureAtlas.texture is null or not ready");
			}
			// Clones the material so that setting the atlas texture and the render queue affects
			// only this layer's renderer, not the shared asset.
			meshRenderer.material = (Material)Object.Instantiate(Resources.Load<Material>("MapFX/MapLayerFactionPlayerMaterial"));
			meshRenderer.material.name = "MapLayerFactionPlayers generated material";
			meshRenderer.material.mainTexture = TextureAtlas.texture;
			meshRenderer.material.renderQueue = 3201;
		}
		public void ShowFactionPlayersNgui(bool mode)
		{
			// Every sprite under the FactionPlayers tag is cast to MapSpriteFactionPlayer, so that
			// layer must hold only this type.
			spriteLayerManager.ApplyToSpritesFromLayer(
				SpriteLayerTag.FactionPlayers,
				delegate(IMapSprite sprite) { ((MapSpriteFactionPlayer)sprite).ShowNgui(mode); }
				);
		}

		public void ShowNearbyPlayersNgui(bool mode)
		{
			// No player = always hide
			if (nearbyPlayerHavingNgui == null)
			{
				mode = false;
			}
			sharedNearbyPlayersNgui.gameObject.SetActive(mode);
		}
		public void ShowAllPlayersNgui(bool mode)
		{
			ShowFactionPlayersNgui(mode);
			ShowNearbyPlayersNgui(mode);
		}
		
		/// <summary>
		/// Takes the same delayed path as provider events, so the change shows only after the timed
		/// stages.
		/// </summary>
		public void RefreshPlayersOnMap(List<SOLDERA.Player.IZZPlayer> i_players)
		{
			updatePlayers(i_players);
		}

		/// <summary>
		/// Detaches the label from its current holder first, so at most one sprite holds it at a
		/// time. Null hides it, and the shared widget is returned in either case.
		/// </summary>
		public UIWidget attachNguiToNearbyPlayer(MapSpriteNearbyPlayer selected)
		{
			if (nearbyPlayerHavingNgui != null)
			{
				nearbyPlayerHavingNgui.detachNguiComponent(nearbyPlayerHavingNgui.UiWidgetId);
			}
			if (selected == null)
			{
				sharedNearbyPlayersNgui.gameObject.SetActive(false);
			}
			else
			{
				sharedNearbyPlayersNgui.gameObject.SetActive(true);
				selected.connectNguiComponent(selected.UiWidgetId, sharedNearbyPlayersNgui, null, new Vector3());
			}
			nearbyPlayerHavingNgui = selected;
			return sharedNearbyPlayersNgui;
		}
		
		private MapSpriteNearbyPlayer nearbyPlayerHavingNgui;
		#endregion

		#region Init & Events
		
		protected override void initSpriteLayerManager()
		{
			LayerName = MapLayerFactionPlayersName;
			// Exactly these two tags are registered before locking. Each player layer callback
			// below addresses one of them.
			spriteLayerManager.AddManagedTag(SpriteLayerTag.NearbyPlayers);
			spriteLayerManager.AddManagedTag(SpriteLayerTag.FactionPlayers);
			spriteLayerManager.LockTags();

			sharedNearbyPlayersNgui.transform
				.Find("Label").GetComponent<UILabel>()
				.color = new Color(
					0/255.0f,
					255/255.0f, // G
					252/255.0f
					);
			// Hidden until a nearby player is selected.
			sharedNearbyPlayersNgui.gameObject.SetActive(false);

			// Showing makes the layer visible at once and fades alpha to 1 over 0.5 s. Hiding
			// fades alpha to 0 and hides the layer only when the fade ends. A later show clears
			// that end callback, which cancels the pending hide.
			MapLodManager.MapLodLevel.ShowFactionPlayersCallback = delegate(bool mode) 
			{
				if (mode) // Cant turn on if other players are de-activated
				{
					mode &= otherPlayersDisplayed;
				}

				if (mode)
				{
					spriteLayerManager.SetLayerVisibility(SpriteLayerTag.FactionPlayers, true);
					factionPlayersAlpha.setTarget(1.0f, TransitionDuration, AnimatedInterpolationMode.Linear);
					factionPlayersAlpha.interpolationEndedCallback = null;
				}
				else
				{
					factionPlayersAlpha.setTarget(0.0f, TransitionDuration, AnimatedInterpolationMode.Linear);
					factionPlayersAlpha.interpolationEndedCallback = delegate() {
							spriteLayerManager.SetLayerVisibility(SpriteLayerTag.FactionPlayers, false);
							factionPlayersAlpha.interpolationEndedCallback = null;
							};
				}

				ShowFactionPlayersNgui(mode);
			};

			// Same fade rules as the faction callback, applied to the nearby layer and its alpha.
			MapLodManager.MapLodLevel.ShowNearbyPlayersCallback = delegate(bool mode) 
			{
				if (mode) // Cant turn on if other players are de-activated
				{
					mode &= otherPlayersDisplayed;
				}

				if (mode)
				{
					spriteLayerManager.SetLayerVisibility(SpriteLayerTag.NearbyPlayers, true);
					nearbyPlayersAlpha.setTarget(1.0f, TransitionDuration, AnimatedInterpolationMode.Linear);
					nearbyPlayersAlpha.interpolationEndedCallback = null;
				}
				else
				{
					nearbyPlayersAlpha.setTarget(0.0f, TransitionDuration, AnimatedInterpolationMode.Linear);
					nearbyPlayersAlpha.interpolationEndedCallback = delegate() {
							spriteLayerManager.SetLayerVisibility(SpriteLayerTag.NearbyPlayers, false);
							nearbyPlayersAlpha.interpolationEndedCallback = null;
						};
				}

				ShowNearbyPlayersNgui(mode);
			};
			
			// Simplified mode hides the blazons on nearby sprites and shrinks the scale to 0.5
			// over 0.125 s (0.5 × 0.25). Leaving it reverses both.
			MapLodManager.MapLodLevel.ShowSimplifiedFactionPlayersCallback = delegate(bool mode) {
				
				spriteLayerManager.ApplyToSpritesFromLayer(
					SpriteLayerTag.NearbyPlayers,
					delegate(IMapSprite sprite) {	((MapSpriteNearbyPlayer)sprite).ShowBlazon(!mode);	}
				);
				Simplified = mode;
				currentScaleInterpolator.setTarget( (mode == true) ? SimplifiedScale : MainScale,
				                                   TransitionDuration*0.25f,
				                                   AnimatedInterpolationMode.Linear);
			};
		}

		/// <summary>
		/// Both subscribers forward their add and remove events to the base AddSpriteData and
		/// RemoveSpriteData. factionsProvider is fetched after the first updatePlayers call, but
		/// that call only schedules work, so the provider is set before delayedUpdatePlayers reads
		/// it.
		/// </summary>
		protected override void initSubscribers() 
		{
			factionPlayerSubscriber = new MapSpriteFactionPlayerSubscriber();
			factionPlayerSubscriber.AddEventListener(MapSpriteEvents.EVENT_SpriteWasAdded, AddSpriteData);
			factionPlayerSubscriber.AddEventListener(MapSpriteEvents.EVENT_SpriteWasRemoved, RemoveSpriteData);

			nearbyPlayerSubscriber = new MapSpriteNearbyPlayerSubscriber();
			nearbyPlayerSubscriber.AddEventListener(MapSpriteEvents.EVENT_SpriteWasAdded, AddSpriteData);
			nearbyPlayerSubscriber.AddEventListener(MapSpriteEvents.EVENT_SpriteWasRemoved, RemoveSpriteData);

			mapLogicProvider = Com.NordeVo.Core.Plugin.Instance.GetGameActor<IMapLogicProvider>();
			if (mapLogicProvider != null)
			{
				updatePlayers(mapLogicProvider.PlayersOnMap);
				mapLogicProvider.AddEventListener("EVT_UPDATE_PLAYERS_ON_MAP", onUpdatePlayers);
				mapLogicProvider.AddEventListener("EVT_UPDATE_SHOW_ME_TO_OTHERS_PLAYERS", displayOtherPlayers);
			}

			factionsProvider = Com.NordeVo.Core.Plugin.Instance.GetGameActor<global::Faction.IFactionsProvider>();

			displayOtherPlayers(null);
		}
		/// <summary>
		/// Serves only as a timer: the end callback of its interpolation triggers each delayed
		/// stage.
		/// </summary>
		private FloatInterpolator invokeHelper = new FloatInterpolator(0f);

		private void updatePlayers(List<SOLDERA.Player.IZZPlayer> i_players)
		{
			// Assigning the callback replaces any pending one, so several updates before it fires
			// collapse into the last list.
			invokeHelper.setTarget(0.0f, MapLayerFactionPlayers.TransitionDuration);
			invokeHelper.interpolationEndedCallback = delegate() {
				delayedUpdatePlayers(i_players);
			};

			// On mouvement request, close all contextual bubbles.
			if (SOLDERA.UI.UIContextualBubble.CreateContextualBubble().hadSelectedPlayer)
			{
				SOLDERA.UI.UIContextualBubble.CreateContextualBubble().Hide();
			}
		}

		private void delayedUpdatePlayers(List<SOLDERA.Player.IZZPlayer> i_players)
		{
			// The second stage is scheduled before the early returns, so the popup refresh and the
			// bounds recompute still happen when the list or the faction provider is missing.
			invokeHelper.setTarget(1.0f, MapLayerFactionPlayers.TransitionDuration, AnimatedInterpolationMode.Linear);
			invokeHelper.interpolationEndedCallback = delegate() {
				UpdatePlayersOnMapMenu(i_players);
				invokeHelper.interpolationEndedCallback = null;
				requestRecomputeBounds = true;
			};

			if (i_players == null)
			{
				return;
			}
			if (factionsProvider == null)
			{
				return;
			}
			
			string myFactionTag = (factionsProvider.MyFaction == null ? null : factionsProvider.MyFaction.FactionTag);																																		

			// Sorts the caller's list in place.
			i_players.Sort(playerComparer);

			attachNguiToNearbyPlayer(null);

			// Copies of the registered sprites. After every listed id is removed, only players who
			// are gone or who switched groups remain. Example: faction sprites {a, b}, with b now
			// outside the faction, leaves b to be unregistered here and registered as nearby
			// below.
			Dictionary<string, MapSpriteFactionPlayer> createdFactionPlayerSprites = new Dictionary<string, MapSpriteFactionPlayer>(factionPlayerSubscriber.Sprites);
			Dictionary<string, MapSpriteNearbyPlayer> createdNearbyPlayerSprites = new Dictionary<string, MapSpriteNearbyPlayer>(nearbyPlayerSubscriber.Sprites);

			// Remove keys of all created sprites from this vector.
			for (int i=0; i < i_players.Count; ++i)
			{
				SOLDERA.Player.IZZPlayer player = i_players[i];
				if (player.IsMemberOfFaction(myFactionTag))
				{
					if (createdFactionPlayerSprites.ContainsKey(player.UserIdZZPlayer))
					{
						createdFactionPlayerSprites.Remove(player.UserIdZZPlayer);
					}
				}
				else
				{
					if (createdNearbyPlayerSprites.ContainsKey(player.UserIdZZPlayer))
					{
						createdNearbyPlayerSprites.Remove(player.UserIdZZPlayer);
					}
				}
			}

			// Unregister the sprites of players that are no longer present.
			foreach (KeyValuePair<string, MapSpriteFactionPlayer> pair in createdFactionPlayerSprites)
			{
				factionPlayerSubscriber.Unregister(pair.Key);
			}
			foreach (KeyValuePair<string, MapSpriteNearbyPlayer> pair in createdNearbyPlayerSprites)
			{
				nearbyPlayerSubscriber.Unregister(pair.Key);
			}

			// Try to add newly-added players.
			for (int i=0; i < i_players.Count; ++i)
			{
				SOLDERA.Player.IZZPlayer player = i_players[i];
				if (player.IsMemberOfFaction(myFactionTag))
				{
					// Every player, new or already drawn, is passed to Register. Players must
					// implement IMapData for this cast.
					factionPlayerSubscriber.Register((IMapData)player);
				}
				else
				{
					nearbyPlayerSubscriber.Register((IMapData)player);
				}
			}

			// The label was already detached above; this only keeps it hidden.
			ShowNearbyPlayersNgui(false); // Reset the Nearby ngui to invisible
		}

		/// <summary>
		/// For each selected sprite, finds the player with the same id in the new list, keeping the
		/// last match or null if absent. If the contextual bubble shows a selected player, that
		/// player is passed to the sprite's popup. A selected nearby sprite also gets the shared
		/// label back.
		/// </summary>
		private void UpdatePlayersOnMapMenu (List<SOLDERA.Player.IZZPlayer> i_players) 
		{
			Loop.forEach(nearbyPlayerSubscriber.Sprites, delegate(KeyValuePair<string, MapSpriteNearbyPlayer> pair) {
				if (pair.Value.IsSelected) 
				{
					attachNguiToNearbyPlayer(pair.Value);

					if (nearbyPlayerHavingNgui != null)
					{
						SOLDERA.Player.IZZPlayer tmpPlayer = null;
						SOLDERA.Player.IZZPlayer reloadedPlayer = null;
						// Reload server player and update the popup with his new informations
						for (int i = 0; i < i_players.Count; ++i)
						{
							tmpPlayer = i_players[i];
							if (tmpPlayer.UserIdZZPlayer.CompareTo(nearbyPlayerHavingNgui.PlayerId) == 0)
							{
								reloadedPlayer = tmpPlayer;
							}
						}

						// Verify if bubble is display
						if (SOLDERA.UI.UIContextualBubble.CreateContextualBubble().hadSelectedPlayer)
						{
							nearbyPlayerHavingNgui.TouchNearByPlayerOnMap(reloadedPlayer);
						}
					}
				}
			});

			Loop.forEach(factionPlayerSubscriber.Sprites, delegate(KeyValuePair<string, MapSpriteFactionPlayer> pair) { 
				if (pair.Value.IsSelected) 
				{
					SOLDERA.Player.IZZPlayer tmpPlayer = null;
					SOLDERA.Player.IZZPlayer reloadedPlayer = null;
					// Reload player and update the popup with his new informations
					for (int i = 0; i < i_players.Count; ++i)
					{
						tmpPlayer = i_players[i];
						if (tmpPlayer.UserIdZZPlayer.CompareTo(pair.Value.PlayerId) == 0)
						{
							reloadedPlayer = tmpPlayer;
						}
					}
					
					if (SOLDERA.UI.UIContextualBubble.CreateContextualBubble().hadSelectedPlayer)
					{
						pair.Value.TouchFactionPlayerOnMap(reloadedPlayer);
					}
				}
			});
		}

		/// <summary>
		/// Events without a player list are ignored. A non-MapEvent payload makes the cast throw.
		/// </summary>
		private void onUpdatePlayers(IEventData evt)
		{
			MapEvent e = (MapEvent)evt;
			if (e == null || e.PlayersOnMap == null)
			{
				return;
			}
			updatePlayers(e.PlayersOnMap);
		}

		#endregion
		/// <summary>
		/// Writes the two alpha values to the shader properties only while their fades are running.
		/// </summary>
		protected override void updateSubscribers()
		{
			if (factionPlayersAlpha.isAnimated)
			{
				meshRenderer.material.SetFloat("_FactionAlpha", factionPlayersAlpha.value);
			}
			if (nearbyPlayersAlpha.isAnimated)
			{
				meshRenderer.material.SetFloat("_NearbyAlpha", nearbyPlayersAlpha.value);
			}
		}

		/// <summary>
		/// Both layers start fully opaque.
		/// </summary>
		private FloatInterpolator factionPlayersAlpha = new FloatInterpolator(1.0f);
		private FloatInterpolator nearbyPlayersAlpha = new FloatInterpolator(1.0f);
	}

}
