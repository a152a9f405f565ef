/*
 * Builds and maintains one combined hexagon mesh and one icon mesh for the territories a map logic
 * provider reports. It also runs the enemy overlays (lifebars, boss countdowns, nest effects) and
 * the kill animation for cleared enemy territories. RebuildIslands and UpdateTerritory turn
 * territories into TerritoryHexagon entries in the static hexagons dictionary, append their vertex
 * data to shared lists and push those lists into meshes; the icon mesh is built from each
 * hexagon's Icon quads. Hexagons register their enemies with TerritoryEnemyInfoManager, which owns
 * the UI and effect objects per territory id. While a kill animation runs, PreventRebuild blocks
 * mesh rebuilds until the animation-ended callback clears it. init must run before any rebuild,
 * and destroy undoes its event subscriptions.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

using SOLDERA.Map;
using SOLDERA.Map.Utils;
using SOLDERA.Sound;
using SOLDERA.Utility;
using SOLDERA.Map.Managers;
using SOLDERA.Map.UI;

using Troops;

using Com.NordeVo.Core.Event;
using Com.NordeVo.Core;

namespace SOLDERA.Map
{
	[System.Reflection.Obfuscation (ApplyToMembers=true, Exclude=true, Feature="-renaming")]
	public class MapLayerTerritoryIslands : MapLayer
	{
		/// <summary>
		/// Radius in map units given to HexagonMeshHelper.getVertices when a TerritoryHexagon
		/// builds its outline.
		/// </summary>
		public const float radius = 0.29f; // was 0.4
		public const float KillZombieAnimationDuration = 2.0f; // in seconds
		/// <summary>
		/// Scales Time.deltaTime in TerritoryEnemyInfo.Update, so the kill timer runs at half
		/// speed: reaching animationLimit of 2.25 takes 4.5 seconds of summed deltaTime.
		/// </summary>
		private const float KillZombieAnimationCoeff = 0.5f;
		/// <summary>
		/// Largest distance from the screen-centre tile, in columns and in aspect-scaled rows, that
		/// isFiltered still accepts; territories beyond it get no hexagon.
		/// </summary>
		private const int TerritoryMaxRange = 20;

		/// <summary>
		/// Created by init and advanced each update; destroy drops the reference and calls
		/// FogOfWar.Release.
		/// </summary>
		private FogOfWar fogOfWar;

		/// <summary>
		/// Static atlas looked up by init; Icon.set reads sprite rectangles and texture size from
		/// it, so no Icon can be built before init or after destroy clears it.
		/// </summary>
		private static UIAtlas atlas;

		/// <summary>
		/// Owns every per-territory enemy overlay; created first in init because hexagon
		/// construction and the LOD callbacks call into it.
		/// </summary>
		private	TerritoryEnemyInfoManager territoryEnemyInfoManager;

		/// <summary>
		/// When not null, RebuildIslands builds hexagons from this list instead of its territories
		/// argument.
		/// </summary>
		public List<ITerritory> overrideTerritoryList;

		bool _preventRebuild;

		/// <summary>
		/// Called with the territory id once a kill animation reaches its limit; the layer passes
		/// animationEnded here.
		/// </summary>
		public delegate void EnemyAnimationEndedCallback(long TerritoryId);

		/// <summary>
		/// Keeps one TerritoryEnemyInfo per territory id and forwards show, update, kill and
		/// destroy requests to them. The first SetAsZombies, SetAsBoss or SetAsNest for an id wins;
		/// later calls for the same id are ignored until Remove drops the entry. ShowZombies and
		/// ShowBuilding are read by the layer's canShowIcons to decide which hexagons contribute
		/// icon quads.
		/// </summary>
		class TerritoryEnemyInfoManager
		{
			private delegate void ApplyFunction(TerritoryEnemyInfo current);

			/// <summary>
			/// Set from the LOD ShowSimplifiedBuildingsCallback and read by canShowIcons for
			/// Building hexagons; unlike ShowZombies, setting it does not rebuild icons.
			/// </summary>
			public bool ShowBuilding;

			private bool _showZombies;
			private MapLayerTerritoryIslands parent;
			EnemyAnimationEndedCallback animationEndedCallback;

			/// <summary>
			/// Lifebars whose entry was not found right after being added in SetAsZombies; Update
			/// applies them on its next run and then empties the table.
			/// </summary>
			Dictionary<long, KeyValuePair<IEnemy, Vector3>> needToSetLifebar = new Dictionary<long, KeyValuePair<IEnemy, Vector3>>();

			ManagedDictionary< long, TerritoryEnemyInfo > territoryEnemyInfo = new ManagedDictionary< long, TerritoryEnemyInfo >();

			/// <summary>
			/// Holds the overlay objects for one enemy territory: nest effect, boss countdown,
			/// lifebar, death particles and secure zone effect. KillZombies starts a timed
			/// animation whose progress Update writes into singleIconUvs2, which the layer copies
			/// into uv2 of this territory's icon quads; at the end it calls animationEndedCallback.
			/// </summary>
			class TerritoryEnemyInfo
			{
				/// <summary>
				/// End value of timer for the kill animation: 0.25 + 2.0 = 2.25.
				/// </summary>
				private const float animationLimit = 0.25f + KillZombieAnimationDuration;

				TerritoryHexagon hexagon;

				ZombieNestFxComponent nest;
				BossData boss;
				LifeData life;
				IEnemy					enemy;
				SolderaParticlesLocationMarkerComponent particleSystem;

				EnemyAnimationEndedCallback animationEndedCallback;

				/// <summary>
				/// Cache filled by _logicProvider on first use.
				/// </summary>
				IMapLogicProvider __logicProvider = null;

				SecureZoneFx secureZoneFx;

				/// <summary>
				/// True from KillZombies until timer reaches animationLimit; Update skips all timer
				/// work while false.
				/// </summary>
				bool animated = false;
				float timer = 0;

				/// <summary>
				/// Pair written into every corner of singleIconUvs2: x carries the timer, y the
				/// animating flag.
				/// </summary>
				Vector2 iconsParameters = new Vector2();
				/// <summary>
				/// One entry per corner of an icon quad; returned by SingleIconUvs2 and copied for
				/// each icon of the territory.
				/// </summary>
				Vector2[] singleIconUvs2 = new Vector2[ 4 ];
				
				/// <summary>
				/// Set only by KillZombies and not cleared afterwards; TerritoryHexagon.SetState
				/// returns early while this reports true, so the hexagon keeps its old state during
				/// the animation.
				/// </summary>
				public bool IsBeingKilled
				{
					get;
					private set;
				}

				TerritoryEnemyInfo()
				{
				}

				public TerritoryEnemyInfo( TerritoryEnemyInfoManager parent, TerritoryHexagon hexagon, EnemyAnimationEndedCallback animationEndedCallback)
				{
					this.hexagon = hexagon;
					this.animationEndedCallback = animationEndedCallback;
				}

				/// <summary>
				/// Any previous enemy and lifebar are released first so the old enemy loses its
				/// listener before the new one gets it. The bar is instantiated from a prefab,
				/// parented under the map UI root and seeded with the enemy's current PV rate;
				/// later changes arrive through lifeChanged.
				/// </summary>
				public void SetLifebar( IEnemy enemy, Vector3 position )
				{
					if ( this.enemy != null || life != null )
						RemoveLifebar();

					this.enemy = enemy;
					this.enemy.AddEventListener ( EnemyEvent.EVT_ENEMY_PV_CHANGED, lifeChanged );

					GameObject	prefab = Resources.Load< GameObject > ( "Prefabs/Map/TerritoryEnemyLifebar" );
					
					GameObject	nguiObject = (GameObject)UnityEngine.Object.Instantiate ( prefab );
					TerritoryLifebar	lifebarScript = nguiObject.GetComponent< TerritoryLifebar > ();

					NGUIUtility.GetInstance().RelateParentChild ( MapManagerProvider.MapUIManagers.GetComponent<MapUI>().UiRoot.transform, lifebarScript.transform );

					lifebarScript.SetBar ( this.enemy.CurrentPVRate );

					life = new LifeData ( lifebarScript, position );
				}

				/// <summary>
				/// Ignores events that arrive after RemoveLifebar has cleared life or after the bar
				/// component is gone.
				/// </summary>
				void lifeChanged ( IEventData data )
				{
					EnemyEvent	evt = (EnemyEvent)data;

					if ( evt != null && life != null && life.ngui != null )
					{
						life.ngui.SetBar ( evt.PVRate );
					}
				}

				/// <summary>
				/// Instantiates the boss countdown under the map UI root and points it at the
				/// territory fetched from the logic provider; the position is stored so Update can
				/// keep the widget over it. zombieId is not read here.
				/// </summary>
				public void SetAsBoss ( int zombieId, Vector3 position )
				{
					GameObject	prefab = Resources.Load< GameObject > ( "Prefabs/Map/TerritoryBossAttackCountdown" );
					GameObject nguiObject = (GameObject)UnityEngine.Object.Instantiate(prefab);
					TerritoryBossAttackCountdown bossScript = nguiObject.GetComponent< TerritoryBossAttackCountdown >();

					NGUIUtility.GetInstance().RelateParentChild ( MapManagerProvider.MapUIManagers.GetComponent<MapUI>().UiRoot.transform, bossScript.transform );

					bossScript.SetTerritory( _logicProvider.GetTerritory( hexagon.TerritoryId ) );
					boss = new BossData (bossScript, position);
				}

				/// <summary>
				/// Returns the cached provider, fetching it from Plugin.Instance the first time.
				/// </summary>
				private IMapLogicProvider _logicProvider {
					get {
						if (__logicProvider != null)
							return __logicProvider;
						return __logicProvider = Plugin.Instance.GetGameActor<IMapLogicProvider> ();
					}
				}

				/// <summary>
				/// Creates the nest effect at position with its radius taken from the enemy's
				/// current attack range.
				/// </summary>
				public void SetAsNest ( IEnemy enemy, Vector3 position )
				{
					nest = ZombieNestFxComponent.Create ( hexagon.TerritoryId, position );
					nest.CurrentRadius = enemy.CurrentAttackRange;
				}

				/// <summary>
				/// Starts the kill animation. A nest is handled before a boss, so only one of them
				/// is closed and gets death particles. The lifebar is always removed and a secure
				/// zone effect is spawned under the layer's icons object. timer restarts at zero,
				/// so a second call restarts the animation.
				/// </summary>
				public void KillZombies()
				{
					animated = true;
					timer = 0;
					IsBeingKilled = true;

					if ( nest != null )
					{
						SoundFxManager.Instance.PlaySound( SoundIds.ANIM_ZONE_DESTROY_NEST );
						nest.CloseZombieNest();
						// Nest particles use the nest's local position; boss particles use the
						// stored boss position.
						AddParticleSystem(nest.transform.localPosition);

						nest = null;
					}
					else
					if ( boss != null )
					{
						SoundFxManager.Instance.PlaySound( SoundIds.ANIM_ZONE_DESTROY_BOSS );
						UnityEngine.Object.Destroy(boss.ngui.gameObject);
						AddParticleSystem(boss.position);

						boss = null;
					}

					RemoveLifebar();

					GameObject prefobSecureZoneFx = (GameObject)UnityEngine.Object.Instantiate(Resources.Load<GameObject>("MapFX/Map/SecureZonePrefab"));
					secureZoneFx = prefobSecureZoneFx.transform.GetChild(0).GetComponent<SecureZoneFx>();
					secureZoneFx.RootTransform.parent = Map.Instance.getLayer<MapLayerTerritoryIslands>().iconsGameObject.transform;

					// Placed 0.02 above the tile position plus the map's world offset, scaled to
					// 0.7.
					secureZoneFx.RootTransform.localPosition = Vector3.up * 0.02f + hexagon.qr.position + Map.Instance.worldOffset;
					secureZoneFx.RootTransform.localScale = Vector3.one * 0.7f;

					secureZoneFx.StartAnimation( 3, 1 );
				}

				public Vector2[] SingleIconUvs2
				{ 
					get 
					{
						return singleIconUvs2;
					}
				}

				/// <summary>
				/// Runs every frame: keeps boss and lifebar widgets at a constant screen size over
				/// their world positions, then advances the kill timer. Scale example: with
				/// currentScreenScale 2 a widget gets 0.5 / 2 = 0.25. Once timer reaches 2.25 it is
				/// clamped there, the animation stops and the callback receives this territory id.
				/// </summary>
				public void Update()
				{
					if ( boss != null )
					{
						boss.ngui.transform.localScale = Vector3.one * 0.5f / Map.Instance.currentScreenScale;
						// The stored position is shifted by the map's offset from its initial
						// location before projection through the NGUI positioning camera.
						boss.ngui.transform.localPosition = NGUIUtility.GetInstance ().GetWorldToNGUIPoint ( boss.position + Map.Instance.offsetFromInitialLocation, Map.Instance.NguiPositioningCamera );
					}

					if ( life != null && life.ngui != null)
					{
						life.ngui.transform.localScale = Vector3.one * 0.5f / Map.Instance.currentScreenScale;
						life.ngui.transform.localPosition = NGUIUtility.GetInstance ().GetWorldToNGUIPoint ( life.position + Map.Instance.offsetFromInitialLocation, Map.Instance.NguiPositioningCamera );
					}

					if ( !animated )
						return;

					timer += Time.deltaTime * KillZombieAnimationCoeff;
					iconsParameters.x = timer;
					iconsParameters.y = animated ? 1 : 0;
					// All four corners share one value, so the whole quad sees the same progress.
					singleIconUvs2[ 0 ] = singleIconUvs2[ 1 ] = singleIconUvs2[ 2 ] = singleIconUvs2[ 3 ] = iconsParameters;

					if ( timer >= animationLimit )
					{
						timer = animationLimit;
						animated = false;
						if (animationEndedCallback != null)
						{
							animationEndedCallback(hexagon.TerritoryId);
						}
					}
				}

				/// <summary>
				/// Shows or hides all widgets together, plus the death particles when present.
				/// </summary>
				public void ShowZombies( bool mode )
				{
					ShowNgui(mode, mode, mode);
					if (particleSystem != null)
					{
						particleSystem.gameObject.SetActive(mode);
					}
				}

				/// <summary>
				/// Only nests react; territoryChanged uses this to show the main radius on the
				/// selected nest and waves on the one just deselected.
				/// </summary>
				public void ChangeNestDisplay(bool showMainRadius, bool showWaves)
				{
					if (nest != null)
					{
						nest.ShowMainRadius = showMainRadius;
						nest.ShowWaves = showWaves;
					}
				}

				/// <summary>
				/// Each flag drives one widget kind; widgets this entry lacks are skipped.
				/// </summary>
				public void ShowNgui(bool nestsNgui, bool bossesNgui, bool lifeNgui)
				{
					if (nest != null)
					{
						nest.countdown.gameObject.SetActive(nestsNgui);
					}

					if ( boss != null )
						boss.ngui.gameObject.SetActive( bossesNgui );
					
					if ( life != null )
						life.ngui.gameObject.SetActive( lifeNgui );
				}
				
				/// <summary>
				/// Replaces particleSystem with a new death effect parented to the sprites layer,
				/// 0.01 up and 0.25 forward of position, rotated 90 degrees about x and at half
				/// scale. Its destroyedCallback destroys the effect object when the component
				/// reports it done.
				/// </summary>
				public void AddParticleSystem( Vector3 position )
				{
					particleSystem = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load<GameObject>("MapFX/Particles/Particles_BossNestDeath"))).GetComponent<SolderaParticlesLocationMarkerComponent>();
					Transform	t = particleSystem.transform;
					t.parent = Map.Instance.getLayer<MapLayerSprites>().transform;
					t.localPosition = position + Vector3.up * 0.01f + Vector3.forward * 0.25f;
					t.Rotate ( Vector3.right, 90 );
					t.localScale = Vector3.one * 0.5f;

					particleSystem.destroyedCallback = delegate(SolderaParticlesLocationMarkerComponent system)
					{
						if (system.gameObject != null)
						{
							UnityEngine.Object.Destroy(system.gameObject);
						}
					};
				}

				/// <summary>
				/// Destroys the current particle object and forgets it; once cleared, further calls
				/// do nothing.
				/// </summary>
				public void DestroyParticleSystem()
				{
					if (particleSystem != null)
					{
						UnityEngine.Object.Destroy(particleSystem.gameObject);
						particleSystem = null;
					}
				}

				/// <summary>
				/// Destroys the lifebar widget and unhooks lifeChanged, so the enemy no longer
				/// calls into this entry.
				/// </summary>
				private void RemoveLifebar()
				{
					if ( life != null )
					{
						if (life.ngui != null)
						{
							life.ngui.Destroy();
						}
						
						life = null;
					}

					if ( enemy != null )
					{
						enemy.RemoveEventListener( EnemyEvent.EVT_ENEMY_PV_CHANGED, lifeChanged );
						enemy = null;
					}
				}

				/// <summary>
				/// Tears down every overlay object this entry owns; the secure zone effect is
				/// handed to its own Destroy(4) instead of being destroyed directly. Called by the
				/// manager's Remove and Destroy.
				/// </summary>
				public void Destroy()
				{
					if ( nest != null )
					{
						UnityEngine.Object.Destroy( nest.gameObject );
						nest = null;
					}

					if ( boss != null )
					{
						if (boss.ngui != null && boss.ngui.gameObject != null)
						{
							UnityEngine.Object.Destroy(boss.ngui.gameObject);
						}
						
						boss = null;
					}

					if ( secureZoneFx != null )
					{
						secureZoneFx.Destroy( 4 );
						secureZoneFx = null;
					}

					RemoveLifebar();
					DestroyParticleSystem();
				}
			}
			
			private TerritoryEnemyInfoManager()
			{
			}

			public TerritoryEnemyInfoManager( MapLayerTerritoryIslands parent, EnemyAnimationEndedCallback animationEndedCallback)
			{
				this.parent = parent;
				this.animationEndedCallback = animationEndedCallback;
			}

			/// <summary>
			/// Setting this pushes the new value to every entry's ShowZombies, toggling their
			/// widgets and particles.
			/// </summary>
			public bool ShowZombies
			{
				get 
				{
					return _showZombies;
				}

				set 
				{
					_showZombies = value;

					ApplyToAll ( (x) =>
					{
						x.ShowZombies ( _showZombies );
					});
				}
			}

			/// <summary>
			/// Four zero vectors returned for territories without an entry, so their icon quads get
			/// a zero uv2.
			/// </summary>
			UnityEngine.Vector2[] defaultSingleIconUvs2 = new UnityEngine.Vector2[ 4 ];

			/// <summary>
			/// Returns the animated corner values of the territory's entry, or the zero defaults
			/// when there is none.
			/// </summary>
			public UnityEngine.Vector2[] getSingleIconUvs2( long territoryId )
			{
				if ( territoryEnemyInfo.ContainsKey( territoryId ) )
					return territoryEnemyInfo[ territoryId ].SingleIconUvs2;

				return defaultSingleIconUvs2;
			}

			/// <summary>
			/// Registers a zombie army territory and attaches a lifebar for its enemy. If the entry
			/// is not found right after Add, the request is queued in needToSetLifebar for the next
			/// Update.
			/// </summary>
			public void SetAsZombies( TerritoryHexagon hexagon, IEnemy enemy, Vector3 position )
			{
				if ( territoryEnemyInfo.ContainsKey( hexagon.TerritoryId ) )
					return;

				territoryEnemyInfo.Add( hexagon.TerritoryId, new TerritoryEnemyInfo( this, hexagon, animationEndedCallback ) );
				if ( territoryEnemyInfo.ContainsKey( hexagon.TerritoryId ) )
				{
					territoryEnemyInfo[ hexagon.TerritoryId ].SetLifebar( enemy, position );
				} else {
					needToSetLifebar.Add( hexagon.TerritoryId, new KeyValuePair< IEnemy, Vector3 >( enemy, position ) );
				}
			}

			/// <summary>
			/// Registers a boss territory and creates its countdown widget; bosses get no lifebar.
			/// </summary>
			public void SetAsBoss( TerritoryHexagon hexagon, int zombieId, Vector3 position )
			{
				if ( territoryEnemyInfo.ContainsKey( hexagon.TerritoryId ) )
					return;

				territoryEnemyInfo.Add( hexagon.TerritoryId, new TerritoryEnemyInfo( this, hexagon, animationEndedCallback ) );
				territoryEnemyInfo[ hexagon.TerritoryId ].SetAsBoss( zombieId, position );
			}

			/// <summary>
			/// Registers a nest territory; nests get both the nest effect and a lifebar.
			/// </summary>
			public void SetAsNest( TerritoryHexagon hexagon, Vector3 position, IEnemy enemy )
			{
				if ( territoryEnemyInfo.ContainsKey( hexagon.TerritoryId ) ) //strange, right ?
					return;

				territoryEnemyInfo.Add( hexagon.TerritoryId, new TerritoryEnemyInfo( this, hexagon, animationEndedCallback ) );
				territoryEnemyInfo[ hexagon.TerritoryId ].SetAsNest( enemy, position );
				territoryEnemyInfo[ hexagon.TerritoryId ].SetLifebar( enemy, position );
			}

			/// <summary>
			/// Sets PreventRebuild on the layer before starting the animation so no rebuild
			/// replaces mesh data while it runs; ids without an entry are ignored.
			/// </summary>
			public void KillZombies( long territoryId )
			{
				if ( territoryEnemyInfo.ContainsKey( territoryId ) )
				{
					parent.PreventRebuild = true;
					territoryEnemyInfo[ territoryId ].KillZombies();
				}
			}

			public void ChangeNestDisplay( long territoryId, bool showMainRadius, bool showWaves )
			{
				if ( territoryEnemyInfo.ContainsKey( territoryId ) )
				{
					territoryEnemyInfo[ territoryId ].ChangeNestDisplay( showMainRadius, showWaves );
				}
			}

			public void ShowNgui( bool nestsNgui, bool bossesNgui, bool lifeNgui )
			{
				ApplyToAll ( (x) =>
				{
					x.ShowNgui ( nestsNgui, bossesNgui, lifeNgui );
				});
			}
			
			/// <summary>
			/// Destroys the entry's objects before removing it from the dictionary.
			/// </summary>
			public void Remove( long territoryId )
			{
				if ( territoryEnemyInfo.ContainsKey( territoryId ) )
				{
					territoryEnemyInfo[ territoryId ].Destroy();
					territoryEnemyInfo.Remove( territoryId );
				}
			}

			/// <summary>
			/// Queued lifebars are applied before entries update, so a new bar is positioned in the
			/// same pass.
			/// </summary>
			public void Update()
			{
				if ( UnityEngine.Camera.main == null )
				{
					return; // this happen when the app was in background and the map was deleted
				}

				if ( needToSetLifebar.Count > 0 )
				{
					foreach ( KeyValuePair< long, KeyValuePair< IEnemy, Vector3> > it in needToSetLifebar )
					{
						// Each queued id was added to territoryEnemyInfo just before being queued,
						// so the indexer expects an entry.
						territoryEnemyInfo[ it.Key ].SetLifebar( it.Value.Key, it.Value.Value );
					}
					needToSetLifebar.Clear();
				}

				ApplyToAll ( (x) =>
				{
					x.Update();
				});
			}

			public void DestroyParticleSystems()
			{
				ApplyToAll ( (x) =>
				{
					x.DestroyParticleSystem();
				});
			}

			/// <summary>
			/// Does nothing while territoryEnemyInfo reports Locked. Otherwise it drops the lifebar
			/// queue, destroys every entry's objects and clears the dictionary.
			/// </summary>
			public void Destroy()
			{
				if ( territoryEnemyInfo.Locked )
				{
					UnityEngine.Debug.Log( "You cannot destroy while iterating" );
					return;
				}

				needToSetLifebar.Clear();
				needToSetLifebar = null;

				ApplyToAll ( (x) =>
				{
					x.Destroy();
				});
				territoryEnemyInfo.Clear();
			}

			/// <summary>
			/// Called at the start of RebuildIslands to drop lifebar requests from the previous
			/// build.
			/// </summary>
			public void ClearLifebarToSet()
			{
				needToSetLifebar.Clear();
			}

			/// <summary>
			/// Answers from territoryEnemyInfo.KeyNotBeingRemoved for the id.
			/// </summary>
			public bool IsZombieTerritory( long territoryId )
			{
				return territoryEnemyInfo.KeyNotBeingRemoved( territoryId );
			}

			/// <summary>
			/// False for ids that IsZombieTerritory rejects; otherwise the entry's IsBeingKilled
			/// flag.
			/// </summary>
			public bool IsZombieBeingKilled( long territoryId )
			{
				return IsZombieTerritory( territoryId ) ? territoryEnemyInfo[ territoryId ].IsBeingKilled : false;
			}

			/// <summary>
			/// Adapts ApplyFunction to the dictionary's own ApplyToAll.
			/// </summary>
			private void ApplyToAll( ApplyFunction applyFunction )
			{
				territoryEnemyInfo.ApplyToAll ( (TerritoryEnemyInfo currentItem) =>
				{
					applyFunction ( currentItem );
				});
			}
		}

		/// <summary>
		/// Boss countdown widget and the world position Update keeps it over.
		/// </summary>
		private class BossData
		{
			public TerritoryBossAttackCountdown ngui;
			public Vector3 position;

			public BossData( TerritoryBossAttackCountdown ngui, Vector3 position )
			{
				this.ngui = ngui;
				this.position = position;
			}

			public void Show( bool mode )
			{
				ngui.gameObject.SetActive( mode );
			}
		}

		/// <summary>
		/// Lifebar widget and the world position Update keeps it over.
		/// </summary>
		private class LifeData
		{
			public TerritoryLifebar ngui;
			public Vector3 position;

			public LifeData( TerritoryLifebar ngui, Vector3 position )
			{
				this.ngui = ngui;
				this.position = position;
			}

			public void Show( bool mode )
			{
				ngui.gameObject.SetActive( mode );
			}
		}

		private struct ParticleSystemData
		{
			public SolderaParticlesLocationMarkerComponent particleSystem;
			public Vector3 position;

			public ParticleSystemData( SolderaParticlesLocationMarkerComponent particleSystem, Vector3 position )
			{
				this.particleSystem = particleSystem;
				this.position = position;
			}
		}

		/// <summary>
		/// Shows or hides all three widget kinds together.
		/// </summary>
		public void ShowNgui( bool mode )
		{
			territoryEnemyInfoManager.ShowNgui( mode, mode, mode );
		}

		/// <summary>
		/// Moves the icons object to the "Water" layer and reloads the island material for the
		/// current quality setting.
		/// </summary>
		public void SetForLowQuality()
		{
			iconsGameObject.layer = LayerMask.NameToLayer( "Water" );
			updateQualityMode();
		}

		/// <summary>
		/// Restores the "TerritoryIslandsIcons" layer that init sets, then reloads the material.
		/// </summary>
		public void SetForHighQuality()
		{
			iconsGameObject.layer = LayerMask.NameToLayer( "TerritoryIslandsIcons" );
			updateQualityMode();
		}

		/// <summary>
		/// True from a kill starting until animationEnded. While set, RebuildIslands and
		/// UpdateTerritory return early, as do setHexagonMeshData, applyIcons, transferMeshData and
		/// rebuildMeshData; updateIcons still runs so the animation keeps progressing.
		/// </summary>
		public bool PreventRebuild {
			get {
				return _preventRebuild;
			}
			set {
				if (_preventRebuild == value) {
					return;
				}
				_preventRebuild = value;
			}
		}

		public void RebuildFilteredIslands()
		{
			RebuildCurrentIslands();
		}

		/// <summary>
		/// Rebuilds from the provider's RemarquableTerritories and VisibleTerritories; also the
		/// handler for the refresh and building-level events.
		/// </summary>
		public void RebuildCurrentIslands()
		{
			RebuildIslands(logicProvider.RemarquableTerritories, logicProvider.VisibleTerritories);
		}

		/// <summary>
		/// Static, so it is shared by all layer instances; keyed by territory id. A hexagon's index
		/// is the count at its insertion.
		/// </summary>
		static Dictionary<long, TerritoryHexagon> hexagons = new Dictionary<long, TerritoryHexagon>();

		/// <summary>
		/// Rebuilds the islands.
		/// </summary>
		/// <param name="territories">Territories and Building Zones.</param>
		/// <param name="visibleOnlyTerritories">Territories that where seen, but that still are visible in the same camera view.</param>
		public void RebuildIslands( List<ITerritory> territories, List<ITerritory> visibleOnlyTerritories )
		{
			// Rebuilds from scratch: hexagons and all vertex lists are cleared, then each
			// territory goes through addTerritory, which appends its mesh data in insertion order.
			// Visible-only territories come afterwards and only when no hexagon exists for them
			// yet.
			if (PreventRebuild) {
				return;
			}

			hexagons.Clear();

			vertices.Clear();
			normals.Clear();
			uvs.Clear();
			parameters.Clear();
			indices.Clear();

			territoryEnemyInfoManager.ClearLifebarToSet();

			ITerritory selectedtTerritory = null;

			List<ITerritory> toBeParsed = overrideTerritoryList != null ? overrideTerritoryList : territories;

			if ( toBeParsed != null )
			{
				for ( int k = 0; k < toBeParsed.Count; k ++ )
				{
					addTerritory ( toBeParsed[ k ] );

					// When several territories report IsSelected, the last one in the list wins.
					if ( toBeParsed[ k ].IsSelected )
						selectedtTerritory = toBeParsed[ k ];
				}
			}

			if ( visibleOnlyTerritories != null )
			{
				for ( int k = 0; k < visibleOnlyTerritories.Count; k ++ )
				{
					if ( !hexagons.ContainsKey( visibleOnlyTerritories[ k ].TerritoryId ) )
						addTerritory( visibleOnlyTerritories[ k ], true );
				}
			}

			// A selection goes through SelectTerritory, whose rebuildMeshData regenerates and
			// uploads the mesh; otherwise the lists filled by addTerritory are uploaded directly.
			if ( selectedtTerritory != null )
			{
				SelectTerritory( selectedtTerritory );
			} else {
				transferMeshData();
			}
		}
		
		public void UpdateTerritory( ITerritory territory )
		{
			// A known territory turning CLEAN_ZONE or SCOUTABLE starts the kill animation instead
			// of being updated; its new state is applied later in animationEnded. Other states
			// update the hexagon in place, and unknown territories are added. When a kill started,
			// PreventRebuild is now set, so the final rebuildMeshData returns at once.
			if (PreventRebuild) {
				return;
			}

			if ( hexagons.ContainsKey( territory.TerritoryId ) )
			{
				if ( territory.TerritoryStateType == TerritoryStateType.CLEAN_ZONE || territory.TerritoryStateType == TerritoryStateType.SCOUTABLE)
				{
					territoryEnemyInfoManager.KillZombies( territory.TerritoryId );
				} else {
					hexagons[ territory.TerritoryId ].SetState( territory );
				}
			} else {
				addTerritory( territory );
			}

			rebuildMeshData();
		}

		public void SelectTerritory( ITerritory territory )
		{
			// Deselects the previous selection, then selects the protection zone of an activated
			// building on the territory; the territory itself is not marked.
			setSelectedTerritories( selectedTerritories, false );

			if ( territory != null && territory.BuildingOwned != null && territory.BuildingOwned.IsActivated )
				setSelectedTerritories( territory.BuildingOwned.ProtectionZone, true );
			
			rebuildMeshData();
		}

		private void setSelectedTerritories( List<ITerritory> territories, bool selected )
		{
			// A null list leaves the previous selection stored; territories without a hexagon are
			// skipped.
			if ( territories == null )
				return;

			selectedTerritories = territories;
			
			for ( int k = 0; k < selectedTerritories.Count; k ++ )
				if ( hexagons.ContainsKey( selectedTerritories[ k ].TerritoryId ) )
					hexagons[ selectedTerritories[ k ].TerritoryId ].setSelected( selected );
		}

		List<ITerritory> selectedTerritories = new List<ITerritory>();
		
		#region implement layer functions ---------------------------------
		
		MeshRenderer meshRenderer;
		MeshFilter meshFilter;

		GameObject iconsGameObject;
		MeshRenderer iconsMeshRenderer;
		MeshFilter iconsMeshFilter;

		/// <summary>
		/// Per-vertex data appended hexagon by hexagon; these lists and indices must stay in step,
		/// so every path clears them together.
		/// </summary>
		List<Vector3> vertices = new List<Vector3>();
		List<Vector3> normals = new List<Vector3>();
		List<Vector2> uvs = new List<Vector2>();
		/// <summary>
		/// Uploaded as mesh tangents; each hexagon vertex carries its territory, protected, danger
		/// and selected flags.
		/// </summary>
		List<Vector4> parameters = new List<Vector4>();

		List<int> indices = new List<int>();

		GameObject geometryHolder;

		/// <summary>
		/// Icon offsets from the hexagon centre keyed by troop count; setZombies requires the troop
		/// count to be one of the keys.
		/// </summary>
		private Dictionary<int, Vector3[]> iconPositionData = new Dictionary<int, Vector3[]>();

		private bool _enabled = true;

		private IMapLogicProvider logicProvider;

		/// <summary>
		/// Set by checkTerritory so the rebuild happens once, in the next update, rather than
		/// inside the event.
		/// </summary>
		bool needsRebuildAtUpdate = false;

		long previousID;
		long currentID;

		/// <summary>
		/// Setting this shows or hides all widgets, and turning it off also destroys the death
		/// particles. While false, update does nothing.
		/// </summary>
		public bool enabled
		{
			get 
			{
				return _enabled;
			}
			set
			{
				_enabled = value;

				territoryEnemyInfoManager.ShowNgui ( _enabled, _enabled, _enabled );
				if (!_enabled)
				{
					territoryEnemyInfoManager.DestroyParticleSystems();
				}
			}
		}
		
		/// <summary>
		/// Reports and sets only the mesh holder's active state; widgets are untouched.
		/// </summary>
		public bool GetActive()
		{
			return geometryHolder.activeSelf;
		}

		public void SetActive( bool mode )
		{
			geometryHolder.SetActive( mode );
		}

		public override void init()
		{
			// Order matters: the enemy manager exists before any hexagon can register with it, the
			// mesh holder becomes this layer's transform before the icons object is parented to
			// it, and the static atlas is loaded before icon quads read sprites. It then
			// subscribes to provider events that destroy removes, and installs the LOD callbacks.
			territoryEnemyInfoManager = new TerritoryEnemyInfoManager ( this, animationEnded );

			geometryHolder = new GameObject ( "MapLayerTerritoryIslands_mesh" );
			geometryHolder.transform.parent = ZZMap.transform;
			transform = geometryHolder.transform;

			meshFilter = geometryHolder.AddComponent< MeshFilter > ();
			meshRenderer = geometryHolder.AddComponent< MeshRenderer > ();

			fogOfWar = FogOfWar.Create( ZZMap );

			atlas = GameObject.Find ( "AtlasCharacter" ).GetComponent< UIAtlas > ();

			updateQualityMode ();

			iconsGameObject = new GameObject ( "Territory Islands Icons" );
			iconsGameObject.transform.parent = transform;
			iconsGameObject.transform.localPosition = Vector3.up * 0.5f;
			iconsGameObject.layer = LayerMask.NameToLayer( "TerritoryIslandsIcons" );

			iconsMeshFilter = iconsGameObject.getOrAddComponent< MeshFilter > ();
			iconsMeshRenderer = iconsGameObject.getOrAddComponent< MeshRenderer > ();
			iconsMeshRenderer.material = atlas.spriteMaterial;

			// Icon layouts per troop count, spread around the hexagon centre.
			iconPositionData.Add ( 1, new Vector3[]
				{
					Vector3.zero // as the character is centered, there is no offset
				});

			iconPositionData.Add ( 2, new Vector3[]
				{
					Vector3.right * 0.1f,
					Vector3.right * -0.1f
				});

			// Three icons form a triangle: one 0.075 ahead and two 0.075 behind at 0.1 to each
			// side.
			iconPositionData.Add ( 3, new Vector3[]
				{
					new Vector3(  0f,   0f,  0.075f ),
					new Vector3(  0.1f, 0f, -0.075f ),
					new Vector3( -0.1f, 0f, -0.075f )
				});

			logicProvider = Plugin.Instance.GetGameActor<IMapLogicProvider> ();

			logicProvider.AddEventListener ( MapEvent.EVT_MAP_TERRITORY_SELECTED_CHANGED, territoryChanged );
			logicProvider.AddEventListener ( MapEvent.EVT_MAP_REFRESH_TERRITORY_ISLANDS, RebuildCurrentIslands );
			logicProvider.AddEventListener ( MapEvent.EVT_MAP_BUILDING_ACTIVE_LEVEL_CHANGED, RebuildCurrentIslands );
			logicProvider.AddEventListener( MapEvent.EVT_MAP_TERRITORY_STATE_CHANGED, checkTerritory );

			// Only sets the flag; building icons change at the next applyIcons.
			MapLodManager.MapLodLevel.ShowSimplifiedBuildingsCallback = delegate(bool mode) {
				territoryEnemyInfoManager.ShowBuilding = mode;
			};

			// Rebuilds the icon mesh at once, since canShowIcons decides which quads exist.
			MapLodManager.MapLodLevel.ShowZombiesCallback = delegate(bool mode) {
				territoryEnemyInfoManager.ShowZombies = mode;
				applyIcons();
				territoryEnemyInfoManager.ShowNgui( mode, mode, mode );
			};

			Shader.SetGlobalFloat ( "_TerritoryIslandsAlpha", 1 );
		}

		private void updateQualityMode()
		{
			if ( !QualityManager.IsLowQuality() )
				meshRenderer.material = Resources.Load<Material>( "MapFX/TerritoryIslands/TerritoryIslandUnified" );
			else
				meshRenderer.material = Resources.Load<Material>( "MapFX/TerritoryIslands/TerritoryIslandUnifiedLowQuality" );
		}

		private bool needsCleaning( ITerritory territory )
		{
			return territory.TerritoryStateType == TerritoryStateType.SCOUTABLE;
		}

		/// <summary>
		/// SCOUTABLE territories lose their enemy entry at once; every state change asks for a
		/// rebuild in the next update.
		/// </summary>
		private void checkTerritory( IEventData eventData )
		{
			MapEvent evt = (MapEvent)eventData;
			
			if ( evt != null && evt.Territory != null )
				checkTerritory( evt.Territory );
		}

		private void checkTerritory( ITerritory territory )
		{
			if ( needsCleaning( territory ) )
				territoryEnemyInfoManager.Remove( territory.TerritoryId );

			needsRebuildAtUpdate = true;
		}

		/// <summary>
		/// Remembers the previous and current selected ids and switches their nest display.
		/// </summary>
		private void territoryChanged( IEventData eventData )
		{
			MapEvent evt = (MapEvent)eventData;
			
			if ( evt != null )
			{
				previousID = evt.PreviousTerritoryID;
				currentID = evt.TerritoryID;
				
				territoryEnemyInfoManager.ChangeNestDisplay( previousID, false, true );
				territoryEnemyInfoManager.ChangeNestDisplay( currentID, true, false );
			}
		}

		public override void update()
		{	
			// Per-frame order: fog, icon entry updates and uv2, then any deferred rebuild.
			if (!enabled)
				return;

			// Pressing K starts the kill animation for every territory with a hexagon; ids without
			// an enemy entry are ignored by KillZombies.
			if ( UnityEngine.Input.GetKeyDown( KeyCode.K ) )
			{
				foreach ( KeyValuePair< long, TerritoryHexagon > it in hexagons )
					territoryEnemyInfoManager.KillZombies( it.Key );
			}

			if (fogOfWar != null)
				fogOfWar.update();

			updateIcons ();

			territoryEnemyInfoManager.Update ();

			if ( needsRebuildAtUpdate )
			{
				RebuildCurrentIslands();
				needsRebuildAtUpdate = false;
			}
		}

		public override void destroy()
		{
			// Removes the icons object, tears down enemy overlays, clears the static atlas and the
			// fog, and removes the four listeners added in init. The mesh holder itself is left in
			// place.
			if ( iconsGameObject != null )
				GameObject.Destroy( iconsGameObject );

			if (territoryEnemyInfoManager != null)
			{
				territoryEnemyInfoManager.Destroy ();
			}
			
			atlas = null;

			fogOfWar = null;
			FogOfWar.Release();
			
			logicProvider.RemoveEventListener ( MapEvent.EVT_MAP_TERRITORY_SELECTED_CHANGED, territoryChanged );
			logicProvider.RemoveEventListener ( MapEvent.EVT_MAP_REFRESH_TERRITORY_ISLANDS, RebuildCurrentIslands );
			logicProvider.RemoveEventListener ( MapEvent.EVT_MAP_BUILDING_ACTIVE_LEVEL_CHANGED, RebuildCurrentIslands );
			logicProvider.RemoveEventListener ( MapEvent.EVT_MAP_TERRITORY_STATE_CHANGED, checkTerritory );
			
			logicProvider = null;
		}

		private void animationEnded( long TerritoryId )
		{
			// Clears PreventRebuild first so the following calls can rebuild. The entry is removed
			// before SetState, which ignores states while IsBeingKilled reports true, then the
			// state is reapplied and the islands rebuilt. The secured sound plays only when the
			// new state is CLEAN_ZONE.
			PreventRebuild = false;

			territoryEnemyInfoManager.Remove( TerritoryId );
			
			ITerritory territory = logicProvider.GetTerritory( TerritoryId );
			if ( territory != null )
			{
				hexagons[ TerritoryId ].SetState( territory );
				
				RebuildCurrentIslands();

				if ( territory.TerritoryStateType == TerritoryStateType.CLEAN_ZONE )
				{
					SoundFxManager.Instance.PlaySound( SoundIds.ANIM_ZONE_SECURED );
				}
			}
		}

		private bool isFiltered( ITerritory territory )
		{
			// Example: screen centre at q 10, r 0 with camera aspect 1.5; a territory at q 25, r
			// 15 gives dq 15 and dr (int)(15 * 1.5) = 22, so it is filtered because 22 > 20.
			int dq = Mathf.Abs ( Map.Instance.screenCenterQR.q - territory.TerritoryCoord.q );
			int dr = (int)( Mathf.Abs ( Map.Instance.screenCenterQR.r - territory.TerritoryCoord.r )*Map.Instance.mapCamera.aspect );

			return dq > TerritoryMaxRange || dr > TerritoryMaxRange;
		}

		private void addTerritory( ITerritory territory, bool visibleOnly = false )
		{
			// A known territory only has its state reapplied when it differs; its mesh data is not
			// appended again. A new unfiltered territory gets index hexagons.Count, the same
			// number then used as its mesh index.
			if ( hexagons.ContainsKey( territory.TerritoryId ) )
			{
				if ( hexagons[ territory.TerritoryId ].state != territory.TerritoryStateType )
					hexagons[ territory.TerritoryId ].SetState( territory );

				return;
			}

			if ( isFiltered( territory ) )
			{
				return;
			}

			TerritoryHexagon newHex = new TerritoryHexagon ( this, hexagons.Count, territory, visibleOnly );
			hexagons.Add ( territory.TerritoryId, newHex );

			setHexagonMeshData ( newHex, hexagons.Count - 1 );
		}

		private void setHexagonMeshData ( TerritoryHexagon hexagon, int hexagonIndex )
		{
			// Appends one hexagon's vertices, shared reference normals, uv (visible-only flag),
			// tangent parameters and triangle indices for hexagonIndex; that index must equal the
			// hexagon's position among appended hexagons.
			if ( PreventRebuild ) {
				return;
			}

			vertices.AddRange ( hexagon.vertices );

			normals.AddRange ( HexagonMeshHelper.referenceVectors );

			uvs.AddRange ( hexagon.parameters2 );

			parameters.AddRange ( hexagon.parameters );

			indices.AddRange ( HexagonMeshHelper.getIndices ( hexagonIndex ) );
		}

		private void applyIcons()
		{
			// Rebuilds the icon mesh from scratch; each getter walks hexagons with the same
			// canShowIcons filter, so vertex, uv, uv2 and index arrays describe the same quads in
			// the same order.
			if ( PreventRebuild ) {
				return;
			}

			iconsMeshFilter.mesh.Clear();

			iconsMeshFilter.mesh.vertices = getIconsVertices();
			iconsMeshFilter.mesh.uv = getIconsUvs();
			iconsMeshFilter.mesh.uv2 = getAllTerritoriesIconsUvs2();
			iconsMeshFilter.mesh.SetTriangles ( getIconsIndices (), 0);

			iconsMeshFilter.mesh.RecalculateBounds();
		}

		private void updateIcons()
		{
			// Replaces uv2 every frame so icons of animating territories receive new kill
			// progress; this needs the quad count to match what the last applyIcons built.
			territoryEnemyInfoManager.Update();

			iconsMeshFilter.mesh.uv2 = getAllTerritoriesIconsUvs2();
		}

		private void transferMeshData()
		{
			if ( PreventRebuild ) {
				return;
			}

			// Copies the lists into the island mesh, parameters going into tangents, and then
			// rebuilds icons too.
			meshFilter.mesh.Clear();
			
			meshFilter.mesh.vertices = vertices.ToArray();
			
			meshFilter.mesh.normals = normals.ToArray();
			
			meshFilter.mesh.uv = uvs.ToArray();
			
			meshFilter.mesh.tangents = parameters.ToArray();
			
			meshFilter.mesh.SetTriangles ( indices.ToArray(), 0 );
			
			meshFilter.mesh.RecalculateBounds();

			applyIcons();
		}

		private void rebuildMeshData()
		{
			if ( PreventRebuild ) {
				return;
			}

			// Regenerates the lists from all hexagons with consecutive indices in iteration order,
			// so hexagon indices from insertion never reach the mesh.
			vertices.Clear();
			normals.Clear();
			uvs.Clear();
			parameters.Clear();
			indices.Clear();
			
			int i = 0;
			Loop.forEach ( hexagons, x =>
			                  {
				setHexagonMeshData( x.Value, i ++ );
			});
			
			transferMeshData();
		}
		
		private bool canShowIcons( TerritoryHexagon hexagon )
		{
			// Hexagons whose type matches neither enabled kind contribute no quads.
			if ( territoryEnemyInfoManager.ShowZombies && hexagon.type == TerritoryHexagon.HexagonType.Zombies )
				return true;

			if ( territoryEnemyInfoManager.ShowBuilding && hexagon.type == TerritoryHexagon.HexagonType.Building )
				return true;

			return false;
		}

		#region Icons ---------------------------------

		private Vector3[] getIconsVertices()
		{
			List< Vector3 > vertices = new List< Vector3 >();
			
			Loop.forEach ( hexagons, (pair) =>
			                  {
				if ( canShowIcons( pair.Value ) )
					vertices.AddRange( pair.Value.getIconsVertices() );
			});
			return vertices.ToArray();
		}
		
		private Vector2[] getIconsUvs()
		{
			List< Vector2 > uvs = new List< Vector2 >();
			
			Loop.forEach ( hexagons, (pair) =>
			                  {
				if ( canShowIcons( pair.Value ) )
					uvs.AddRange( pair.Value.getIconsUvs() );
			});
			return uvs.ToArray();
		}
		
		private Vector2[] getAllTerritoriesIconsUvs2()
		{
			List< Vector2 > uvs2 = new List< Vector2 >();
			
			Loop.forEach ( hexagons, (pair) =>
			                  {
				if ( canShowIcons( pair.Value ) ) // this is here because there is maximum tangents and texcoords2
					uvs2.AddRange( pair.Value.getTerritoryIconsUvs2() );
			});
			return uvs2.ToArray();
		}

		private int[] getIconsIndices()
		{
			List< int > indices = new List< int >();
			
			// Counts vertices emitted so far. Example: a hexagon with two icons uses base vertices
			// 0 and 4, offset becomes 8, and the next hexagon's single icon starts at 8.
			int offset = 0;
			Loop.forEach ( hexagons, (pair) =>
			                  {
				if ( canShowIcons( pair.Value ) )
				{
					List< int > buffer = pair.Value.getIconsIndices(offset);
					indices.AddRange( buffer );
					offset += pair.Value.getVertexOffset();
				}
			});
			return indices.ToArray();
		}
		#endregion Icons
		
		/// <summary>
		/// Territory hexagon.
		/// </summary>
		public class TerritoryHexagon
		{

			/// <summary>
			/// Hexagon type.
			/// </summary>
			public enum HexagonType
			{
				Zombies = 0,
				Building = 1,
			}

			/// <summary>
			/// The icon small size.
			/// </summary>
			public const float IconSmallSize = 0.2f;

			/// <summary>
			/// The icon big size.
			/// </summary>
			public const float IconBigSize = 0.35f;

			/// <summary>
			/// The index.
			/// </summary>
			public int index = -1;

			Vector2 iconsParameters;

			public TerritoryHexagon( MapLayerTerritoryIslands manager, int index, ITerritory territory, bool visibleOnly = false )
			{
				// Converts the tile coordinate to a world position with the map's world offset and
				// builds the outline; parameters and parameters2 are sized to the vertex count
				// before SetState fills them.
				this.manager = manager;
				this.index = index;
				TerritoryId = territory.TerritoryId;
				qr = territory.TerritoryCoord;
				position = MapCoordConvert.oddrToWorld( qr ) + Map.Instance.worldOffset;
				vertices = HexagonMeshHelper.getVertices( radius, position );
				parameters = new Vector4[ vertices.Length ];
				parameters2 = new Vector2[ vertices.Length ];
				SetState( territory, visibleOnly );
				singleIconUvs2 = new Vector2[ 4 ];
			}

			/// <summary>
			/// Gets the type.
			/// </summary>
			/// <value>The type.</value>
			public HexagonType type
			{
				get;
				private set;
			}

			bool _isVisibleOnly = false;

			/// <summary>
			/// Gets a value indicating whether this <see cref="SOLDERA.Map.MapLayerTerritoryIslands+TerritoryHexagon"/> is visible only.
			/// </summary>
			/// <value><c>true</c> if is visible only; otherwise, <c>false</c>.</value>
			public bool isVisibleOnly
			{
				get
				{
					return _isVisibleOnly;
				}
			}

			bool _isTerritory;
			
			/// <summary>
			/// Gets a value indicating whether this instance is territory.
			/// </summary>
			/// <value><c>true</c> if this instance is territory; otherwise, <c>false</c>.</value>
			public bool isTerritory
			{
				get
				{
					return _isTerritory;
				}
			}
			
			bool _isProtected;

			/// <summary>
			/// Gets a value indicating whether this instance is protected.
			/// </summary>
			/// <value><c>true</c> if this instance is protected; otherwise, <c>false</c>.</value>
			public bool isProtected
			{
				get
				{
					return _isProtected;
				}
			}
			
			bool _isDanger;
			
			/// <summary>
			/// Gets a value indicating whether this instance is lost.
			/// </summary>
			/// <value><c>true</c> if this instance is lost; otherwise, <c>false</c>.</value>
			public bool isLost
			{
				get
				{
					return _isDanger;
				}
			}
			
			bool _isSelected;

			/// <summary>
			/// Gets a value indicating whether this <see cref="SOLDERA.Map.MapLayerTerritoryIslands+TerritoryHexagon"/> is selected.
			/// </summary>
			/// <value><c>true</c> if is selected; otherwise, <c>false</c>.</value>
			public bool isSelected {
				get {
					return _isSelected;
				}
			}

			/// <summary>
			/// Gets the state.
			/// </summary>
			/// <value>The state.</value>
			public TerritoryStateType state
			{
				get;
				private set;
			}

			/// <summary>
			/// Gets the manager.
			/// </summary>
			/// <value>The manager.</value>
			public MapLayerTerritoryIslands manager
			{
				get;
				private set;
			}

			/// <summary>
			/// Gets the territory identifier.
			/// </summary>
			/// <value>The territory identifier.</value>
			public long TerritoryId
			{
				get;
				private set;
			}

			/// <summary>
			/// Gets the qr.
			/// </summary>
			/// <value>The qr.</value>
			public ITileCoordQr qr
			{
				get;
				private set;
			}

			/// <summary>
			/// Gets the position.
			/// </summary>
			/// <value>The position.</value>
			public Vector3 position
			{
				get;
				private set;
			}

			/// <summary>
			/// Gets the vertices.
			/// </summary>
			/// <value>The vertices.</value>
			public Vector3[] vertices
			{
				get;
				private set;
			}

			/// <summary>
			/// Gets the parameters.
			/// </summary>
			/// <value>The parameters.</value>
			public Vector4[] parameters
			{
				get;
				private set;
			}

			/// <summary>
			/// Gets the parameters2.
			/// </summary>
			/// <value>The parameters2.</value>
			public Vector2[] parameters2
			{
				get;
				private set;
			}

			/// <summary>
			/// Gets the single icon uvs2.
			/// </summary>
			/// <value>The single icon uvs2.</value>
			public Vector2[] singleIconUvs2
			{
				get;
				private set;
			}

			public bool IsBeingKilled
			{ 
				// Asks the layer's enemy manager whether this territory's kill animation has
				// started.
				get { return manager.territoryEnemyInfoManager.IsZombieBeingKilled( TerritoryId ); }
			}

			/// <summary>
			/// Sets the state.
			/// </summary>
			/// <param name="territory">Territory.</param>
			/// <param name="visibleOnly">If set to <c>true</c> visible only.</param>
            public void SetState(ITerritory territory, bool visibleOnly = false)
			{
				// Ignored while the kill animation runs, so the hexagon stays unchanged until
				// animationEnded. Otherwise all flags are recomputed and selection is cleared.
				if ( IsBeingKilled )
					return;

				state = territory.TerritoryStateType;
				_isVisibleOnly = visibleOnly;
				// A tile counts as territory when it has a building or is a clean zone.
				_isTerritory = territory.BuildingOwned != null || state == TerritoryStateType.CLEAN_ZONE;
				_isProtected = territory.IsProtected;
                // Example: a HOSTILE_ZONE_ATTACK_RESULTS tile that is not lost gets no danger
                // flag, since only the three listed hostile states count.
                _isDanger = territory.IsLost || (state == TerritoryStateType.HOSTILE_ZONE || state == TerritoryStateType.HOSTILE_ZONE_TROOPS_COMING || state == TerritoryStateType.HOSTILE_ZONE_TROOPS_ARRIVED);
				_isSelected = false;

				setParameters();
				setIcons( territory );
			}

			/// <summary>
			/// Sets the selected.
			/// </summary>
			/// <param name="selected">If set to <c>true</c> selected.</param>
		    public void setSelected( bool selected )
		    {
				_isSelected = selected;
				setParameters ();
		    }

			/// <summary>
			/// The icons.
			/// </summary>
			Icon[] icons;

			bool canShowIcon( ITerritory territory )
			{
				// Buildings always get an icon; enemy tiles only in a hostile state with an enemy
				// that has an army or is a boss.
				if ( territory == null )
					return false;

				if ( territory.BuildingOwned != null )
					return true;

				TerritoryStateType stateType = territory.TerritoryStateType;
				if ( ( stateType == TerritoryStateType.HOSTILE_ZONE || stateType == TerritoryStateType.HOSTILE_ZONE_TROOPS_COMING
				      || stateType == TerritoryStateType.HOSTILE_ZONE_TROOPS_ARRIVED || stateType == TerritoryStateType.HOSTILE_ZONE_ATTACK_RESULTS ) && territory.Enemy != null
						&& ( territory.Enemy.Army != null || territory.Enemy.EnemyType == EnemyType.ZOMBIE_BOSS ) )
				{
					return true;
				}
				return false;
			}

			/// <summary>
			/// Sets the icons.
			/// </summary>
			/// <param name="territory">The territory.</param>
			public void setIcons( ITerritory territory )
			{
				// When no icon applies, the previous icons and type stay as they were. A building
				// wins over an enemy; enemy types choose small troop icons, a nest or a boss.
				if ( !canShowIcon ( territory ) )
					return;

				type = territory.BuildingOwned == null ? HexagonType.Zombies : HexagonType.Building;

				if ( territory.BuildingOwned != null )
				{
					setBuilding();
				}
				else if ( territory.Enemy.EnemyType == EnemyType.ZOMBIES )
				{
					setZombies ( territory.Enemy );
				}
				else if ( territory.Enemy.EnemyType == EnemyType.ZOMBIE_NEST )
				{
					setZombieNest ( territory.Enemy );
				}
				else if ( territory.Enemy.EnemyType == EnemyType.ZOMBIE_BOSS )
				{
					setZombieBoss ( territory.Enemy.ZombieBossIndex );
				}
			}

			private void setBuilding()
			{
				setBigIcon( "icon_building" );
			}

			private void setZombies(IEnemy enemy)
			{
				// One small icon per troop, placed by the layout for that troop count, then the
				// territory is registered for a lifebar.
				List< ITroopUnit > troops = enemy.Army.GetUnitsAsList ();
				icons = new Icon[ troops.Count ];
				
				for ( int k = 0; k < troops.Count; k ++ )
				{
					icons[ k ] = new Icon( this, TerritoryId, Icon.getTroopTypeString( troops[ k ].TroopType ), position + manager.iconPositionData[ troops.Count ][ k ], Icon.Size.Small );
				}

				manager.territoryEnemyInfoManager.SetAsZombies( this, enemy, position );
			}

			private void setBigIcon( string iconName )
			{
				// A single big icon at the hexagon centre.
				icons = new Icon[ 1 ];
				icons[ 0 ] = new Icon( this, TerritoryId, iconName, position, Icon.Size.Big );
			}

			private void setZombieBoss( int zombieId )
			{
				// The boss index is appended to the sprite name, so each boss has its own icon.
				setBigIcon( "icon_boss_" + zombieId );

				manager.territoryEnemyInfoManager.SetAsBoss( this, zombieId, position );
			}

			private void setZombieNest(IEnemy enemy)
			{
				setBigIcon( "icon_zombie_nest" );

				manager.territoryEnemyInfoManager.SetAsNest( this, position, enemy );
			}

			/// <summary>
			/// Gets the icons vertices.
			/// </summary>
			/// <returns>The icons vertices.</returns>
			public List< Vector3 > getIconsVertices()
			{
				List< Vector3 > vertices = new List< Vector3 >();

				if ( icons != null )
					for ( int k = 0; k < icons.Length; k ++ )
						vertices.AddRange( icons[ k ].transformedVertices );

				return vertices;
			}

			/// <summary>
			/// Gets the icons uvs.
			/// </summary>
			/// <returns>The icons uvs.</returns>
			public List< Vector2 > getIconsUvs()
			{
				List< Vector2 > uvs = new List< Vector2 >();
				
				if ( icons != null )
					for ( int k = 0; k < icons.Length; k ++ )
						uvs.AddRange( icons[ k ].uvs );
				
				return uvs;
			}

			/// <summary>
			/// Gets the territory icons uvs2.
			/// </summary>
			/// <returns>The territory icons uvs2.</returns>
			public List< Vector2 > getTerritoryIconsUvs2()
			{
				List< Vector2 > uvs2 = new List< Vector2 >();
				
				if ( icons != null )
				{
					// Copies the territory's four corner values once per icon, so uv2 gets as many
					// entries as the four vertices each icon adds.
					UnityEngine.Vector2[] emptyUvs = manager.territoryEnemyInfoManager.getSingleIconUvs2( TerritoryId );
					for ( int k = 0; k < icons.Length; k ++ )
						uvs2.AddRange( emptyUvs );
				}
				
				return uvs2;
			}

			/// <summary>
			/// Gets the icons indices.
			/// </summary>
			/// <returns>The icons indices.</returns>
			/// <param name="offset">Offset.</param>
			public List< int > getIconsIndices( int offset )
			{
				List< int > indices = new List< int >();
				
				if ( icons != null )
					for ( int k = 0; k < icons.Length; k ++ )
					indices.AddRange( Tools.getQuadIndices( k*4 + offset ) );
				
				return indices;
			}

			/// <summary>
			/// Gets the vertex offset.
			/// </summary>
			/// <returns>The vertex offset.</returns>
			public int getVertexOffset()
			{
				// Four vertices per icon quad.
				return icons == null ? 0 : icons.Length * 4;
			}

			UnityEngine.Vector4 newParameters = new UnityEngine.Vector4();
			UnityEngine.Vector2 newParameters2 = new UnityEngine.Vector2();

            private void setParameters()
            {
                // Packs flags into per-vertex tangent and uv values. Example: a protected,
                // selected clean zone gives (1, 1, 0, 1) on every vertex; a visible-only tile gets
                // uv x of 1.
                newParameters.x = _isTerritory ? 1f : 0f;
                newParameters.y = _isProtected ? 1f : 0f;
                newParameters.z = _isDanger ? 1f : 0f;
                newParameters.w = _isSelected ? 1f : 0f;

                for (int k = 0; k < parameters.Length; k ++ )
                    parameters[ k ] = newParameters;

                newParameters2.x = _isVisibleOnly ? 1 : 0;

                for (int k = 0; k < parameters2.Length; k ++ )
                    parameters2[ k ] = newParameters2;
            }

			/// <summary>
			/// Icon.
			/// </summary>
			public class Icon
			{
				/// <summary>
				/// Half-size of the unit quad; corners are scaled by floatSize.
				/// </summary>
				const float h = 0.5f;

				/// <summary>
				/// The vertices.
				/// </summary>
				public static readonly UnityEngine.Vector3[] vertices = 
				{
					new UnityEngine.Vector3(	-h,0,	-h	),
					new UnityEngine.Vector3(	-h,0,	 h	),
					new UnityEngine.Vector3(	 h,0,	-h	),
					new UnityEngine.Vector3(	 h,0,	 h	)
				};

				/// <summary>
				/// The offset from center.
				/// </summary>
				public static readonly UnityEngine.Vector4[] offsetFromCenter = 
				{
					(UnityEngine.Vector4)new UnityEngine.Vector3( -h, 0, -h ),
					(UnityEngine.Vector4)new UnityEngine.Vector3( -h, 0,  h ),
					(UnityEngine.Vector4)new UnityEngine.Vector3(  h, 0, -h ),
					(UnityEngine.Vector4)new UnityEngine.Vector3(  h, 0,  h )
				};

				/// <summary>
				/// Gets the territory identifier.
				/// </summary>
				/// <value>The territory identifier.</value>
				public long TerritoryId
				{
					get;
					private set;
				}

				/// <summary>
				/// Gets the name.
				/// </summary>
				/// <value>The name.</value>
				public string	name		
				{
					get;
					private set;
				}	

				/// <summary>
				/// Gets the position.
				/// </summary>
				/// <value>The position.</value>
				public UnityEngine.Vector3 position
				{
					get;
					private set;
				}

				/// <summary>
				/// Gets the transformed vertices.
				/// </summary>
				/// <value>The transformed vertices.</value>
				public UnityEngine.Vector3[] transformedVertices
				{
					get;
					private set;
				}

				/// <summary>
				/// Gets the uvs.
				/// </summary>
				/// <value>The uvs.</value>
				public UnityEngine.Vector2[] uvs
				{
					get;
					private set;
				}

				/// <summary>
				/// Size.
				/// </summary>
				public enum Size
				{
					Small = 0,
					Big = 1
				}

				/// <summary>
				/// Gets the size.
				/// </summary>
				/// <value>The size.</value>
				public Size size
				{
					get;
					private set;
				}

				/// <summary>
				/// Gets the float size.
				/// </summary>
				/// <value>The float size.</value>
				public float floatSize
				{
					get
					{
						// Small icons are 0.2 wide, big ones 0.35.
						return size == Size.Small ? IconSmallSize : IconBigSize;
					}
				}

				/// <summary>
				/// Initializes a new instance of the <see cref="SOLDERA.Map.MapLayerTerritoryIslands+TerritoryHexagon+Icon"/> class.
				/// </summary>
				public Icon( TerritoryHexagon parent, long TerritoryId, string name, UnityEngine.Vector3 position, Size size )	
				{
					this.TerritoryId = TerritoryId;
					this.name = name;
					this.position = position;
					this.size = size;

					// uvs start as zeros and are filled by set.
					transformedVertices = new UnityEngine.Vector3[ 4 ];
					uvs = new UnityEngine.Vector2[]
					{
						UnityEngine.Vector2.zero,UnityEngine.Vector2.zero,UnityEngine.Vector2.zero,UnityEngine.Vector2.zero
					};
					set();
				}

				private void set()
				{
					// Example: a small icon spans position plus or minus 0.1 on x and z, a big one
					// plus or minus 0.175. If the atlas has no sprite with this name the uvs stay
					// zero.
					for ( int k = 0; k < 4; k ++ )
						transformedVertices[ k ] = position + vertices[ k ]*floatSize;

					UISpriteData sp = atlas.GetSprite( name );

					if ( sp == null )
					{
						uvs = new UnityEngine.Vector2[]
						{
							UnityEngine.Vector2.zero,UnityEngine.Vector2.zero,UnityEngine.Vector2.zero,UnityEngine.Vector2.zero
						};
						return;
					}

					// Reciprocal texture size; with no texture the divisor is 1, leaving pixel
					// values.
					float width = (float)(1f / ( null == atlas.texture ? 1 : atlas.texture.width ));
					float height = (float)(1f / ( null == atlas.texture ? 1 : atlas.texture.height ));
					
					float x = (float)sp.x;
					float y = (float)sp.y;
					float w = (float)sp.width;
					float h = (float)sp.height;
					
					// Sprite y is measured from the top, so v is flipped. Example: a 1024-pixel
					// texture and a 32 by 32 sprite at x 64, y 0 give u from 0.0625 to 0.09375 and
					// v 0.96875 at corner 0, 1 at corner 1.
					uvs[ 0 ].x = x*width;   uvs[ 0 ].y = 1-( y+h )*height;
					uvs[ 1 ].x = x*width;   uvs[ 1 ].y = 1-( y )*height;
					uvs[ 2 ].x = ( x+w )*width;  uvs[ 2 ].y = 1-( y+h )*height;
					uvs[ 3 ].x = ( x+w )*width;  uvs[ 3 ].y = 1-( y )*height;
				}

				public static string getTroopTypeString(TroopType troopType)
				{
					// Looks up the portrait sprite name for the troop type through TroopToIcon,
					// passing "troop_portrait_empty" and 0 along.
					return TroopToIcon.GetPortraitIcon ( troopType, "troop_portrait_empty", 0 );
				}
			}
		}
		
		#endregion
	}
}
