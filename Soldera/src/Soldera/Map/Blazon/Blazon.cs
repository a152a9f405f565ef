/*
 * Builds the map marker geometry for one sector. It draws a three-layer faction emblem
 * (background, frame, icon) decoded from a packed integer id, and a hexagon coloured by the local
 * faction's state on the sector. It also lays out a row of prestige-point digits with a star and
 * four icons around the emblem. Init(atlas) must run first: it fills the static layer and sprite
 * tables (each sprite's UVs come from the atlas) and builds the unit hexagon and the state
 * colours. Set(sector, size) then decodes the sector's blazon id, fills the colour and UV buffers,
 * places everything through SetPosition and hands digits and icons to the nested SectorInfo. Most
 * of the resulting array properties return live buffers rather than copies, so later calls change
 * arrays a caller already holds.
 */
using UnityEngine;
using System.Collections.Generic;
using SOLDERA.Map;
using SOLDERA.Map.Utils;

namespace Soldera.Map.Blazon
{
	/// <summary>
	///
	/// Blazon is a combination of Layer and Sprites.
	/// It contains methods to decode BlazonId and set the respective meshes for it.
	/// 
	/// It also has subclass SectorInfo which provides sprites for the prestige points digits and the sector icons.
	/// </summary>
	public class Blazon : System.IDisposable, Soldera.Utils.IPoolable
	{
		#region LAYER

		/// <summary>
		/// Layer keys; each is also the palette name and part of every sprite name, built as
		/// NamePrefix + key + "_" + two-digit index (for example "icon_faction_frame_03").
		/// </summary>
		public const string Background = "bg";
		public const string Middle = "frame";
		public const string Foreground = "icon";

		public const string NamePrefix = "icon_faction_";

		public const int IconsItemsCount = 4;
		public const int PrestigePointsItemsCount = 9;

		/// <summary>
		/// FromBlazonId_DEV checks for this value (as a literal -1) and returns the grey no-leader
		/// layers instead of decoding.
		/// </summary>
		public const int NoLeaderBlazonId = -1;
		public const string NoLeaderBlazonSpritename = "icon_no_faction";

		public const int DefaultBackgroundForFactionCreation = 0;
		public const int DefaultMiddleForFactionCreation = 0;
		public const int DefaultForegroundForFactionCreation = 0;

		/// <summary>
		/// Number of sprites addLayer registers per layer, numbered from 01. These counts are also
		/// the upper clamp when a decoded index is turned into a sprite name.
		/// </summary>
		private const int COUNT_BG = 1;
		private const int COUNT_MIDDLE = 8;
		private const int COUNT_FG = 16;

		public static bool DEV_TEST = false;

		public static UIAtlas Atlas { get; private set; }

		/// <summary>
		/// Stays null until Init runs, so LayersCount, addLayer and every sprite lookup need Init
		/// first.
		/// </summary>
		private static System.Collections.Generic.Dictionary<string, Layer> _layer = null;
		private static System.Collections.Generic.Dictionary<string, Layer> layer
		{
			get
			{
				return _layer;
			}
		}

		/// <summary>
		/// Kept in insertion order (bg, frame, icon), unlike the dictionary.
		/// </summary>
		private static System.Collections.Generic.List<BlazonLayer> layerList = new System.Collections.Generic.List<BlazonLayer>();
		/// <summary>
		/// Returns a fresh copy on every read, so callers cannot change the registered list through
		/// it.
		/// </summary>
		public static BlazonLayer[] Layers
		{
			get
			{
				return layerList.ToArray();
			}
		}

		/// <summary>
		/// Quads a marker needs: 3 layers plus, once any AddSectorInfo has run, 13 SectorInfo
		/// quads, giving 16 in total.
		/// </summary>
		public static int TotalQuadsCount
		{
			get
			{
				return LayersCount + SectorInfoQuadsCount;
			}
		}

		public static int LayersCount
		{
			get
			{
				return layer.Count;
			}
		}

		public static int SectorInfoQuadsCount
		{
			get; private set;
		}

		#endregion


		/// <summary>
		/// One entry per layer, all using the same no-faction sprite.
		/// </summary>
		public static readonly string[] NoLeaderBlazonSpritenames = new string[]
		{
			NoLeaderBlazonSpritename,
			NoLeaderBlazonSpritename,
			NoLeaderBlazonSpritename,
		};

		public static readonly Color NoLeaderColor = Color.grey;

		/// <summary>
		/// Layer infos for the no-leader case; all three layers use the no-faction sprite tinted
		/// grey.
		/// </summary>
		public static readonly BlazonLayerInfo[] NoLeaderBlazonLayerInfo = new BlazonLayerInfo[]
		{
			new BlazonLayerInfo(Background, NoLeaderBlazonSpritename, NoLeaderColor),
			new BlazonLayerInfo(Middle, NoLeaderBlazonSpritename, NoLeaderColor),
			new BlazonLayerInfo(Foreground, NoLeaderBlazonSpritename, NoLeaderColor),
		};


		/// <summary>
		/// Created on first read. Its constructor reads the atlas, so it must not be touched before
		/// Init sets Atlas.
		/// </summary>
		static Blazon.Sprite  noFactionSprite = null;
		private static Blazon.Sprite NoFactionSprite
		{
			get
			{
				if (noFactionSprite == null)
				{
					noFactionSprite = new Blazon.Sprite(NoLeaderBlazonSpritename);
				}
				return noFactionSprite;
			}
		}

		private static Color NoFactionColor
		{
			get
			{
				return Color.grey;
			}
		}


		#region Blazon Id Contents. 

		private static int _defaultBlazonIdForFactionCreation = -1;
		/// <summary>
		/// Encodes all-zero shapes and colours, which packs to 0. Because 0 passes the &gt;= 0
		/// test, the value is computed once and then cached.
		/// </summary>
		public static int DefaultBlazonIdForFactionCreation
		{
			get
			{

				if (_defaultBlazonIdForFactionCreation >= 0)
				{
					return _defaultBlazonIdForFactionCreation;
				}
				_defaultBlazonIdForFactionCreation = GetBlazonId_DEV(DefaultBackgroundForFactionCreation, DefaultMiddleForFactionCreation, DefaultForegroundForFactionCreation, 0, 0, 0);
				return _defaultBlazonIdForFactionCreation;
			}
		}
		/// <summary>
		/// Fan of four triangles from vertex 0 over the six hexagon vertices built in Init.
		/// </summary>
		public static readonly int[] defaultHexagonIndices = new int[]
		{
			//triangles around corners covering entire polygon
			0, 1, 2, 
            0, 2, 3, 
            0, 3, 4, 
            0, 4, 5,
		};

		#endregion



		/// <summary>
		/// Radius of the sector hexagon around Position. Unlike the emblem quads, it is not scaled
		/// by Size.
		/// </summary>
		public const float hexagonRadius = 9.75f;
		static Dictionary<SOLDERA.Map.FactionStateOnSector, Color> hexagonColors;
		private static Vector3[] defaultHexagonVertices;


		#region Blazon Color Pallete generation.

		private static BlazonColorPalettes colorPalettes;
		private static bool palettesAreReady = false;
		public static BlazonColorPalettes ColorPalette { get { return colorPalettes; } }

		/// <summary>
		/// Idempotent. The Foreground palette copies the five Middle colours, so both layers index
		/// the same colours, and the Background palette has four. Lock afterwards turns any further
		/// Add call into a no-op.
		/// </summary>
		public static void InitPalettes()
		{
			if (palettesAreReady)
				return;

			colorPalettes = new BlazonColorPalettes();

			colorPalettes.AddColorInPalette(Background, new Color(21.0f / 255.0f, 51.0f / 255.0f, 81.0f / 255.0f));
			colorPalettes.AddColorInPalette(Background, new Color(60.0f / 255.0f, 42.0f / 255.0f, 67.0f / 255.0f));
			colorPalettes.AddColorInPalette(Background, new Color(19.0f / 255.0f, 45.0f / 255.0f, 45.0f / 255.0f));
			colorPalettes.AddColorInPalette(Background, new Color(60.0f / 255.0f, 33.0f / 255.0f, 32.0f / 255.0f));

			colorPalettes.AddColorInPalette(Middle, new Color(0.0f / 255.0f, 255.0f / 255.0f, 247.0f / 255.0f));
			colorPalettes.AddColorInPalette(Middle, new Color(181.0f / 255.0f, 115.0f / 255.0f, 221.0f / 255.0f));
			colorPalettes.AddColorInPalette(Middle, new Color(255.0f / 255.0f, 177.0f / 255.0f, 43.0f / 255.0f));
			colorPalettes.AddColorInPalette(Middle, new Color(75.0f / 255.0f, 245.0f / 255.0f, 87.0f / 255.0f));
			colorPalettes.AddColorInPalette(Middle, new Color(243.0f / 255.0f, 21.0f / 255.0f, 53.0f / 255.0f));

			colorPalettes.AddColorInPalette(Foreground, colorPalettes[Middle, 0]);
			colorPalettes.AddColorInPalette(Foreground, colorPalettes[Middle, 1]);
			colorPalettes.AddColorInPalette(Foreground, colorPalettes[Middle, 2]);
			colorPalettes.AddColorInPalette(Foreground, colorPalettes[Middle, 3]);
			colorPalettes.AddColorInPalette(Foreground, colorPalettes[Middle, 4]);


			colorPalettes.Lock();

			palettesAreReady = true;
		}
		/// <summary>
		/// Named lists of colours, one per layer key, which become read-only once Lock is called.
		/// </summary>
		public class BlazonColorPalettes
		{
			Dictionary<string, List<Color>> palettes = new Dictionary<string, List<Color>>();
			bool locked = false;


			/// <summary>
			/// Falls back to grey for an unknown palette or an index past the end. For example,
			/// background colour index 5 yields grey because that palette holds only four colours.
			/// </summary>
			public Color this[string paletteIndex, int colorIndex]
			{
				get
				{
					if (palettes.ContainsKey(paletteIndex) == false)
						return Color.grey;

					if (palettes[paletteIndex].Count <= colorIndex)
						return Color.grey;

					return palettes[paletteIndex][colorIndex];
				}
			}

			/// <summary>
			/// Count and Get use the dictionary indexer directly, so an unknown palette name throws
			/// KeyNotFoundException instead of returning grey.
			/// </summary>
			public int Count(string paletteIndex)
			{
				return palettes[paletteIndex].Count;
			}

			public void AddPalette(string paletteName)
			{
				if (locked)
					return;

				if (palettes.ContainsKey(paletteName) == false)
				{
					palettes.Add(paletteName, new List<Color>());
				}
			}

			public void AddColorInPalette(string paletteName, Color color)
			{
				if (locked)
					return;

				if (!palettes.ContainsKey(paletteName))
				{
					AddPalette(paletteName);
				}

				palettes[paletteName].Add(color);
			}

			public void Lock()
			{
				locked = true;
			}

			public Color[] Get(string paletteName)
			{
				return palettes[paletteName].ToArray();
			}
		}
		#endregion


		/// <summary>
		/// Resolved result for one layer: layer key, sprite name and final tint.
		/// </summary>
		public class BlazonLayerInfo
		{
			public string layer { get; private set; }
			public string spriteName { get; private set; }
			public Color color { get; private set; }

			/// <summary>
			/// Resolves a palette index to a colour, initialising the palettes on first use. An
			/// out-of-range index gives grey through the palette indexer.
			/// </summary>
			public BlazonLayerInfo(string layer, string spriteName, int color)
			{
				this.layer = layer;
				this.spriteName = spriteName;

				if (!palettesAreReady)
					InitPalettes();

				this.color = colorPalettes[layer, color];
			}

			public BlazonLayerInfo(string layer, string spriteName, Color color)
			{
				this.layer = layer;
				this.spriteName = spriteName;
				this.color = color;
			}
		}


		/// <summary>
		/// Must be called before any Blazon is Set and before any Sprite is built, because Sprite
		/// reads Atlas for its UVs.
		/// </summary>
		public static void Init(UIAtlas atlas)
		{
			Atlas = atlas;

			_layer = new Dictionary<string, Layer>();

			// Four zero UVs, a quad that samples a single texel.
			emptyUvs = new Vector2[4] { Vector2.zero, Vector2.zero, Vector2.zero, Vector2.zero, };


			addLayer(Background, COUNT_BG);
			addLayer(Middle, COUNT_MIDDLE);
			addLayer(Foreground, COUNT_FG);




			// Six corners at 0°, 60° … 300° on the XZ plane. Corner 0 lies at (9.75, 0, 0) and
			// corner 1 at (4.875, 0, 8.44).
			defaultHexagonVertices  = new Vector3[6];
			float ang = Mathf.PI / 3.0f;
			for (int i = 0; i < 6; i++)
			{
				float a = ((float)i) * ang;
                defaultHexagonVertices[i] = new Vector3(
					Mathf.Cos(a), 0.0f, Mathf.Sin(a)) * hexagonRadius;
			}

			hexagonColors = new Dictionary<SOLDERA.Map.FactionStateOnSector, Color>();
			hexagonColors.Add(SOLDERA.Map.FactionStateOnSector.UNKNOWN, Color.black); // should no happened. purposedly set black color.
			hexagonColors.Add(SOLDERA.Map.FactionStateOnSector.NONE, Color.grey);
			hexagonColors.Add(SOLDERA.Map.FactionStateOnSector.COVETED, new Color(192.0f / 255.0f, 126.0f / 255.0f, 200.0f / 255.0f, 0.15f)); // Provide highlight color for the sector
			hexagonColors.Add(SOLDERA.Map.FactionStateOnSector.IN_LEADERBOARD, new Color(192.0f / 255.0f, 126.0f / 255.0f, 200.0f / 255.0f, 0.3f)); // Provide highlight color for the sector
			hexagonColors.Add(SOLDERA.Map.FactionStateOnSector.LEADER, new Color(255.0f / 255.0f, 169.0f / 255.0f, 34.0f / 255.0f, 0.25f)); // Provide highlight color for the sector

		}

		#region  Blazon ID.
		/// <summary>
		/// Packs six clamped fields: colours (0..7, 3 bits each) at 2^18, 2^15 and 2^12, and shapes
		/// (0..15, 4 bits each) at 2^8, 2^4 and 2^0. For example, shapes (0,2,5) with colours
		/// (1,3,4) give 262144 + 98304 + 16384 + 0 + 32 + 5 = 376869.
		/// </summary>
		public static int GetBlazonId_DEV(
			int background,
			int middle,
			int foreground,
			int backgroundColor,
			int middleColor,
			int foregroundColor)
		{
			return Mathf.Clamp(backgroundColor, 0, 7) * 262144 + 
                Mathf.Clamp(middleColor, 0, 7) * 32768 + 
                Mathf.Clamp(foregroundColor, 0, 7) * 4096 + 
                Mathf.Clamp(background, 0, 15) * 256 + 
                Mathf.Clamp(middle, 0, 15) * 16 + 
                Mathf.Clamp(foreground, 0, 15);
		}

		/// <summary>
		/// Reverses GetBlazonId_DEV by repeated divide-and-subtract from the highest field down.
		/// Each quotient strips one field before the next smaller divisor is applied.
		/// </summary>
		public static BlazonLayerInfo[] FromBlazonId_DEV(int blazonId)
		{
			if (blazonId == -1)
			{
				return NoLeaderBlazonLayerInfo;
			}

			// The fields come out in packing order. BackgroundPalette, Middle and Foreground hold
			// the three colour indices; SectorPalette holds the background shape, Background the
			// frame shape and Foregound the icon shape. For 376869 they come out as 1, 3, 4, 0, 2,
			// 5.
			int BackgroundPalette = blazonId / 262144;
			blazonId -= (BackgroundPalette * 262144);

			int Middle = blazonId / 32768;
			blazonId -= (Middle * 32768);

			int Foreground = blazonId / 4096;
			blazonId -= (Foreground * 4096);

			int SectorPalette = blazonId / 256;
			blazonId -= (SectorPalette * 256);

			int Background = blazonId / COUNT_FG;
			blazonId -= (Background * COUNT_FG);

			int Foregound = blazonId / 1;

			// Each sprite index is the decoded shape plus one, clamped to 1..SpriteCount and
			// formatted with two digits, so it always names a sprite addLayer registered. With the
			// example: bg_01 (the only background), frame_03 and icon_06, tinted with background
			// colour 1, middle colour 3 and foreground colour 4.
			return new List<BlazonLayerInfo>()
            {
				new BlazonLayerInfo(
						Blazon.Background,
						NamePrefix + Blazon.Background + "_" + Mathf.Clamp(SectorPalette + 1, 1, layer[Blazon.Background].SpriteCount).ToString("00"),
						BackgroundPalette),
				new BlazonLayerInfo(
					Blazon.Middle,
					NamePrefix + Blazon.Middle + "_" + Mathf.Clamp(Background + 1, 1, layer[Blazon.Middle].SpriteCount).ToString("00"),
					Middle),
				new BlazonLayerInfo(
                   Blazon.Foreground,
                   NamePrefix + Blazon.Foreground + "_" + Mathf.Clamp(Foregound + 1, 1, layer[Blazon.Foreground].SpriteCount).ToString("00"),
                   Foreground),
			}.ToArray();
		}
		#endregion




		/// <summary>
		/// Registers a layer and its sprites named "_01" to the count. A name already present is
		/// skipped, so the dictionary gets no duplicates.
		/// </summary>
		private static void addLayer(string layerName, int itemCount)
		{
			if (layer.ContainsKey(layerName))
				return;

			Layer _layer = new Layer(layerName);
			layer.Add(layerName, _layer);
			layerList.Add(_layer);
			for (int i = 1; i < itemCount + 1; i++)
			{
				layer[layerName].AddSprite(NamePrefix + layerName + "_" + i.ToString("00"));
			}
		}



		public long SectorID { get; private set; }
		public SOLDERA.Map.Utils.TileCoordQr coords { get; private set; }
		/// <summary>
		/// Edge length of the outer emblem quad and the scale factor for all SectorInfo geometry.
		/// </summary>
		float _size = 1.0f;

		public float Size { get { return _size; } }
		public SOLDERA.Map.Utils.ISectorCoordQr qr { get; private set; }
		public Vector3 Position { get; private set; }

		public static Vector2[] emptyUvs { get; private set; }

		public static Vector2[] defaultUvs { get { return NoFactionSprite.uvs; } }
		public static Color defaultColor { get { return NoFactionColor; } }


		/// <summary>
		/// x holds Time.time when Set ran and y is 1 when a hexagon is shown. It is written into
		/// uvInfo (the fourth UV channel) and copied into the icon UV2s.
		/// </summary>
		public Vector2 uvInfoValue { get; private set; }


		/// <summary>
		/// Call order matters here. Sprite names and colours are filled first, then the hexagon
		/// state. SetPosition must run before AddSectorInfo, because SectorInfo lays out its quads
		/// from Position and Size.
		/// </summary>
		public void Set(SOLDERA.Map.ISector sector, float size)
		{
			SectorID = sector.SectorId;

			// Ensures every layer has a key in layerSpriteName before the indexed assignments
			// below and the lookups in getUvs.
			Loop.forEach(layer, pair =>
			{
				if (layerSpriteName.ContainsKey(pair.Key) == false)
				{
					layerSpriteName.Add(pair.Key, string.Empty);
				}
			});


			BlazonLayerInfo[] layerInfos = FromBlazonId_DEV(sector.LeaderFactionBlazonId);
			// Test mode replaces the real id with a random one. Unity's integer Random.Range
			// excludes its maximum, so this draws background shape 0, frame 0..6, icon 0..14 and
			// colours up to Count-2.
			if (DEV_TEST)
			{
				int __blazonId = Blazon.GetBlazonId_DEV(
					UnityEngine.Random.Range(0, 0),
					UnityEngine.Random.Range(0, 7),
					UnityEngine.Random.Range(0, 15),

					UnityEngine.Random.Range(0, colorPalettes.Count(Blazon.Background)-1),
					UnityEngine.Random.Range(0, colorPalettes.Count(Blazon.Middle)-1),
					UnityEngine.Random.Range(0, colorPalettes.Count(Blazon.Foreground)-1));

				layerInfos = FromBlazonId_DEV(__blazonId);
			}

            // layerInfos is always ordered background, middle, foreground, both from the decoder
            // and from the no-leader table.
            layerSpriteName[Blazon.Background] = layerInfos[0].spriteName;
			layerSpriteName[Blazon.Middle] = layerInfos[1].spriteName;
			layerSpriteName[Blazon.Foreground] = layerInfos[2].spriteName;

		



			// Eight entries, one per vertex of the two quads in layerSpriteVertices. The same tint
			// goes on every vertex.
			Color _backgroundColor = layerInfos[0].color;
			backgroundColors = new Color[8] { _backgroundColor, _backgroundColor, _backgroundColor, _backgroundColor, _backgroundColor, _backgroundColor, _backgroundColor, _backgroundColor };

			// The middle colour is passed without alpha, while the foreground colour is passed
			// with alpha forced to 1.
			Vector3  _middleColor = new Vector3(layerInfos[1].color.r, layerInfos[1].color.g, layerInfos[1].color.b);
			middleColors = new Vector3[8] { _middleColor, _middleColor, _middleColor, _middleColor, _middleColor, _middleColor, _middleColor, _middleColor };

			Vector4  _foregroundColor = new Vector4(layerInfos[2].color.r, layerInfos[2].color.g, layerInfos[2].color.b, 1.0f);
			foregroundColors = new Vector4[8] { _foregroundColor, _foregroundColor, _foregroundColor, _foregroundColor, _foregroundColor, _foregroundColor, _foregroundColor, _foregroundColor };



			_size = size;

			FactionStateOnSector state = sector.StateOfMyFaction;
			if (DEV_TEST)
			{
				int RandomState = UnityEngine.Random.Range(0, 4);
				switch (RandomState)
				{
					case 0:
						state = FactionStateOnSector.NONE;
						break;
					case 1:
						state = FactionStateOnSector.COVETED;
						break;
					case 2:
						state = FactionStateOnSector.IN_LEADERBOARD;
						break;
					case 3:
						state = FactionStateOnSector.LEADER;
						break;
				}
			}


			// A state missing from hexagonColors would throw KeyNotFoundException; Init registers
			// five states.
			setHexagonColor(hexagonColors[state]);

			// Only COVETED, IN_LEADERBOARD and LEADER show the hexagon. The same flag picks full
			// or 0.25 alpha for the sector info and sets uvInfoValue.y.
			HasHexagon = state != FactionStateOnSector.UNKNOWN && state != FactionStateOnSector.NONE;

			uvInfoValue = new Vector2((Time.time), HasHexagon ? 1.0f : 0.0f);
			for (int i = 0; i < uvInfo.Length; i++)
			{
				uvInfo[i] = uvInfoValue;
			}

			// Uses the Position left from any earlier placement; SetPosition below rebuilds again
			// at the new position.
			rebuildVerticesForSizeAndPosition();



			SetPosition(sector.SectorCoord);
			AddSectorInfo(HasHexagon, sector.PrestigePoints, HasHexagon ? 1.0f : 0.25f);
		}


		/// <summary>
		/// Reuses the six-entry buffer after the first call so consumers holding OwnedColors see
		/// the update.
		/// </summary>
		private void setHexagonColor(Color color)
		{
			if (ownedColors == null)
			{
				ownedColors = new Color[6] { color, color, color, color, color, color };
			}
			else
			{
				for (int i = 0; i < ownedColors.Length; i++)
				{
					ownedColors[i] = color;
				}
			}
		}

		public bool HasHexagon { get; private set; }
		private Vector3[] ownedVertices;
		private Color[] ownedColors;




		/// <summary>
		/// Reads 0 and ignores writes until AddSectorInfo has created the SectorInfo.
		/// </summary>
		public int Points
		{
			get { return sectorInfo == null ? 0 : sectorInfo.Points; }
			set { ChangePoints(value); }
		}

		/// <summary>
		/// Only the UV buffers are republished here, not the vertices. SectorInfo's arrays are
		/// updated in place and reached through the Prestige and Icons properties.
		/// </summary>
		public void ChangePoints(int points)
		{
			if (sectorInfo == null)
				return;

			sectorInfo.ChangePoints(points);
			updateMeshUvs();
		}

		/// <summary>
		/// Expands one flag to all four icons with a new array each call, since SectorInfo keeps
		/// the array it is given.
		/// </summary>
		public void AddSectorInfo(bool iconsVisibility, int prestigePointsAmount, float alpha)
		{
			AddSectorInfo(
				new bool[4] { iconsVisibility, iconsVisibility, iconsVisibility, iconsVisibility },
				prestigePointsAmount,
				alpha);
		}

		/// <summary>
		/// A null array or one whose length is not 4 is ignored and leaves any earlier sector info
		/// unchanged.
		/// </summary>
		public void AddSectorInfo(bool[] sectorIconVisibility, int prestigePointsAmount, float alpha)
		{
			if (sectorIconVisibility == null || sectorIconVisibility.Length != SectorInfo.icons)
				return;

			if (sectorInfo == null)
			{
				sectorInfo = new SectorInfo();
			}

			sectorInfo.Set(this, sectorIconVisibility, true, prestigePointsAmount, alpha);
			// Static, so it is shared by all blazons and feeds TotalQuadsCount.
			SectorInfoQuadsCount = SectorInfo.totalQuads;

			updateMeshData();
		}

		/// <summary>
		/// Needs Map.Instance for the world offset. The hexagon is the unit hexagon moved to
		/// Position, with no Size scaling.
		/// </summary>
		public void SetPosition(ISectorCoordQr qr)
		{
			this.qr = qr;
			Position = (Vector3)MapCoordConvert.OddQ.sectorOddqToWorldDouble(qr) + SOLDERA.Map.Map.Instance.worldOffset;

			if (ownedVertices == null)
				ownedVertices = new Vector3[defaultHexagonVertices.Length];

			for (int i = 0; i < defaultHexagonVertices.Length; i++)
				ownedVertices[i] = defaultHexagonVertices[i] + Position;

			rebuildVerticesForSizeAndPosition();
			updateMeshData();
		}




		#region IPoolable
		public void Reset()
		{
		}

		public void Dispose()
		{
		}
		#endregion

		/// <summary>
		/// Refreshes every published vertex and UV reference; updateMeshUvs skips the vertices and
		/// the uvInfo channel.
		/// </summary>
		void updateMeshData()
		{
			GetBlazonVertices();
			GetBlazonUvs();
			GetBlazonUvs2();
			GetBlazonUvs3();
			GetBlazonUvs4();
		}

		void updateMeshUvs()
		{
			GetBlazonUvs();
			GetBlazonUvs2();
			GetBlazonUvs3();
		}



		/// <summary>
		/// Eight vertices: an outer quad of edge Size followed by an inner quad of edge Size/2,
		/// both centred on Position.
		/// </summary>
		Vector3[] layerSpriteVertices = new Vector3[2 * 4];
		Color[] backgroundColors = new Color[2 * 4];
		Vector3[] middleColors = new Vector3[2 * 4];
		Vector4[] foregroundColors = new Vector4[2 * 4];
		Vector2[] uvInfo = new Vector2[4];



		/// <summary>
		/// Layer key to current sprite name, used by getUvs. Entries start empty and are created in
		/// Set.
		/// </summary>
		System.Collections.Generic.Dictionary<string, string> layerSpriteName = new System.Collections.Generic.Dictionary<string, string>();



		/// <summary>
		/// Shared empty results for OwnedVertices and OwnedColors when no hexagon is shown.
		/// </summary>
		Vector3[] emptyVertices = new Vector3[0];
		Color[] emptyColors = new Color[0];

		/// <summary>
		/// Corner order is (-x,-z), (-x,+z), (+x,-z), (+x,+z), matching the UV order Sprite.Set
		/// produces. With Size 2 the outer corners are ±1 and the inner corners ±0.5 around
		/// Position.
		/// </summary>
		void rebuildVerticesForSizeAndPosition()
		{
			float halfSize = _size * 0.5f;
			layerSpriteVertices[0] = new Vector3(-halfSize, 0.0f, -halfSize) + Position;
			layerSpriteVertices[1] = new Vector3(-halfSize, 0.0f, +halfSize) + Position;
			layerSpriteVertices[2] = new Vector3(+halfSize, 0.0f, -halfSize) + Position;
			layerSpriteVertices[3] = new Vector3(+halfSize, 0.0f, +halfSize) + Position;

			halfSize *= 0.5f;
			layerSpriteVertices[4] = new Vector3(-halfSize, 0.0f, -halfSize) + Position;
			layerSpriteVertices[5] = new Vector3(-halfSize, 0.0f, +halfSize) + Position;
			layerSpriteVertices[6] = new Vector3(+halfSize, 0.0f, -halfSize) + Position;
			layerSpriteVertices[7] = new Vector3(+halfSize, 0.0f, +halfSize) + Position;
		}
		/// <summary>
		/// Set to layerSpriteVertices itself, so later rebuilds change it in place.
		/// </summary>
		public Vector3[] BlazonVertices { get; private set; }
		Vector3[] GetBlazonVertices()
		{
			BlazonVertices = layerSpriteVertices;
			return BlazonVertices;
		}

		public Color[] BlazonColors1 { get { return backgroundColors; } }
		public Vector3[] BlazonColors2 { get { return middleColors; } }
		public Vector4[] BlazonColors3 { get { return foregroundColors; } }

		/// <summary>
		/// The no-faction name maps to the default UVs. Any other name is looked up in the layer
		/// and throws KeyNotFoundException if it was not registered.
		/// </summary>
		Vector2[] getUvs(string layerName)
		{
			if (layerSpriteName[layerName] == NoLeaderBlazonSpritename)
				return defaultUvs;

			return layer[layerName].sprite[layerSpriteName[layerName]].uvs;
		}

		public Vector2[] BlazonUvs { get; private set; }  
		Vector2[] GetBlazonUvs()
		{
			BlazonUvs = getUvs(Blazon.Background);
			return BlazonUvs;
		}

		public Vector2[] BlazonUvs2  { get; private set; }  
		Vector2[] GetBlazonUvs2()
		{
			BlazonUvs2 = getUvs(Blazon.Middle);
			return BlazonUvs2;
		}

		public Vector2[] BlazonUvs3  { get; private set; }  
		Vector2[] GetBlazonUvs3()
		{
			BlazonUvs3 = getUvs(Blazon.Foreground);
			return BlazonUvs3;
		}

		public Vector2[] BlazonUvs4  { get; private set; }  
		Vector2[] GetBlazonUvs4()
		{
			BlazonUvs4 = uvInfo;
			return BlazonUvs4;
		}

		/// <summary>
		/// When no sector info exists these return a new empty array on every read.
		/// </summary>
		public Vector3[] PrestigePointsVertices { get { return sectorInfo == null ? new Vector3[0] : sectorInfo.PrestigePointsVertices; } }
		public Vector2[] PrestigePointsUvs { get { return sectorInfo == null ? new Vector2[0] : sectorInfo.PrestigePointsUvs; } }
		public Vector2[] PrestigePointsUvs2 { get { return sectorInfo == null ? new Vector2[0] : sectorInfo.PrestigePointsUvs2; } }

		public Vector3[] IconsVertices { get { return sectorInfo == null ? new Vector3[0] : sectorInfo.IconsVertices; } }
		public Vector2[] IconsUvs { get { return sectorInfo == null ? new Vector2[0] : sectorInfo.IconsUvs; } }
		public Vector2[] IconsUvs2 { get { return sectorInfo == null ? new Vector2[0] : sectorInfo.IconsUvs2; } }

		/// <summary>
		/// Return the hexagon buffers only while HasHexagon is true, otherwise the shared empty
		/// arrays.
		/// </summary>
		public Vector3[] OwnedVertices { get { return HasHexagon ? ownedVertices : emptyVertices; } }
		public Color[] OwnedColors { get { return HasHexagon ? ownedColors : emptyColors; } }





		/// <summary>
		/// Read-only view of a layer, used by the static Layers list.
		/// </summary>
		public interface BlazonLayer
		{
			string Name { get; }
			BlazonSprite[] Sprites { get; }
		}
		
		public interface BlazonSprite
		{
			string Name { get; }
		}




		public class Layer : BlazonLayer
		{
			public string Name { get; private set; }


			/// <summary>
			/// Sprite name to Sprite; spriteList keeps the same sprites in insertion order for
			/// Sprites.
			/// </summary>
			public Dictionary<string, Sprite> sprite = new Dictionary<string, Sprite>();
			List<BlazonSprite> spriteList = new List<BlazonSprite>();


			public int SpriteCount
			{
				get
				{
					return sprite.Count;
				}
			}

			public Layer(string name)
			{
				this.Name = name;
			}

			public BlazonSprite[] Sprites
			{
				get
				{
					return spriteList.ToArray();
				}
			}

			/// <summary>
			/// A name already registered is ignored, so SpriteCount counts unique names.
			/// </summary>
			public void AddSprite(string spriteName)
			{
				if (sprite.ContainsKey(spriteName))
					return;

				Sprite _sprite = new Sprite(spriteName);
				sprite.Add(spriteName, _sprite);
				spriteList.Add(_sprite);
			}
		}



		public class Sprite : BlazonSprite
		{
			public string Name { get; private set; }

			public Vector3[] vertices = new Vector3[4];
			public int[] indices = new int[4];
			public Vector2[] uvs = new Vector2[4];

			public Sprite(string name)
			{
				Set(name);
			}



			/// <summary>
			/// Falls back to defaultUvs when the atlas has no sprite of that name.
			/// </summary>
			public void Set(string name)
			{
				Name = name;


				UISpriteData atlasData = Atlas.GetSprite(name);

				if (atlasData == null)
				{
					uvs = defaultUvs;
					return;
				}

				// Converts atlas pixels to UVs. The atlas y is flipped with 1 - y/height to turn a
				// top-origin measure into a bottom-origin UV. On a 1024×1024 texture, a 64×64
				// sprite at (0,0) gets u from 0 to 0.0625 and v from 0.9375 to 1.
				float unitWidth = 1.0f / Atlas.texture.width;
				float unitHeight = 1.0f / Atlas.texture.height;
				float x = atlasData.x;
				float y = atlasData.y;
				float w = atlasData.width;
				float h = atlasData.height;

				// UV order: 0 is left-bottom, 1 left-top, 2 right-bottom and 3 right-top. u
				// follows the quad's x and v its z.
				uvs[0].x = x * unitWidth;
				uvs[0].y = 1f - ((y + h) * unitHeight);

				uvs[1].x = x * unitWidth;
				uvs[1].y = 1f - (y * unitHeight);

				uvs[2].x = (x + w) * unitWidth;
				uvs[2].y = 1f - ((y + h) * unitHeight);

				uvs[3].x = (x + w) * unitWidth;
				uvs[3].y = 1f - (y * unitHeight);
			}
		}






		private SectorInfo sectorInfo;
		/// <summary>
		/// Builds the 13 extra quads of a marker: eight digit slots and a star for the prestige
		/// points, plus four icons. All offsets are in units of parent.Size.
		/// </summary>
		private class SectorInfo
		{
			/// <summary>
			/// 4 icon quads + 8 digit quads + 1 star quad = totalQuads 13, and digits + star =
			/// symbols 9.
			/// </summary>
			public const int icons = 4;
			const float iconSize = 45f / 100f;
			const float iconsRadius = 65f / 100f;
			const float iconsAngle = 150f;

			const int digits = 8;
			public const int symbols = 9;
			const float digitSize = 20f / 100f;
			const float digitSpacing = 1f / 100f;

			const float starSize = 20f / 100f;

			public const int totalQuads = 13;





			#region Sector Info string literals. 
			const string ICON_0 = "icon_faction_icon_01";
			const string ICON_1 = "icon_faction_icon_02";
			const string ICON_2 = "icon_faction_icon_03";
			const string ICON_3 = "icon_faction_icon_04";

			const string DIGIT_0 = "numbers_0";
			const string DIGIT_1 = "numbers_1";
			const string DIGIT_2 = "numbers_2";
			const string DIGIT_3 = "numbers_3";
			const string DIGIT_4 = "numbers_4";
			const string DIGIT_5 = "numbers_5";
			const string DIGIT_6 = "numbers_6";
			const string DIGIT_7 = "numbers_7";
			const string DIGIT_8 = "numbers_8";
			const string DIGIT_9 = "numbers_9";
			const string STAR = "icon_prestige";
			#endregion


			Blazon parent;

			/// <summary>
			/// Keys into sectorSprite for the four icon sprites, in icon order.
			/// </summary>
			char[] iconsSpriteIndex = new char[4] { 'a', 'b', 'c', 'd', };

			Vector3[] iconsVertices = new Vector3[icons * 4];
			Vector2[] iconsUvs = new Vector2[icons * 4];
			Vector2[] iconsUvs2 = new Vector2[icons * 4];

			/// <summary>
			/// Nine quads of four vertices: eight digit slots followed by the star at vertex 32.
			/// </summary>
			Vector3[] prestigePointsVertices = new Vector3[(digits + 1) * 4];
			Vector2[] prestigePointsUvs = new Vector2[(digits + 1) * 4];
			Vector2[] prestigePointsUvs2 = new Vector2[(digits + 1) * 4];

			public int Points { get; private set; }
			bool[] iconVisibility = new bool[icons];


			/// <summary>
			/// Either 1 or 0, set through _showPrestigePoints.
			/// </summary>
			float _prestigePointsVisibility;

			public Vector3[] IconsVertices { get { return iconsVertices; } }
			public Vector2[] IconsUvs { get { return iconsUvs; } }
			public Vector2[] IconsUvs2 { get { return iconsUvs2; } }

			public Vector3[] PrestigePointsVertices { get { return prestigePointsVertices; } }
			public Vector2[] PrestigePointsUvs { get { return prestigePointsUvs; } }
			public Vector2[] PrestigePointsUvs2 { get { return prestigePointsUvs2; } }

			/// <summary>
			/// Loads the shared sprites on first use and stores the parent for positioning. Every
			/// prestige UV2 gets (Time.time, alpha), then the mesh is rebuilt through ChangePoints.
			/// </summary>
			public void Set(Blazon parent, bool[] sectorIconVisibility, bool showPrestigePoints, int prestigePointsAmount, float alpha)
			{
				if (isReady == false)
					Init();

				this.parent = parent;

				// Stores the caller's array reference, not a copy.
				if (sectorIconVisibility != null && sectorIconVisibility.Length == icons)
					iconVisibility = sectorIconVisibility;

				Vector2 visibilityAlpha = new Vector2((Time.time), alpha);
				for (int i = 0; i < prestigePointsUvs2.Length; i++)
				{
					prestigePointsUvs2[i] = visibilityAlpha;
				}



				// setMesh is false because ChangePoints rebuilds the mesh right after.
				_showPrestigePoints(showPrestigePoints, false);
				ChangePoints(prestigePointsAmount);
			}

			/// <summary>
			/// Changes only the flags; the quads change on the next setMeshData.
			/// </summary>
			public void ShowIcons(bool showIcon0, bool showIcon1, bool showIcon2, bool showIcon3)
			{
				iconVisibility[0] = showIcon0;
				iconVisibility[1] = showIcon1;
				iconVisibility[2] = showIcon2;
				iconVisibility[3] = showIcon3;
			}

			public void ShowPrestigePoints(bool visible)
			{
				_showPrestigePoints(visible, true);
			}

			public void _showPrestigePoints(bool visible, bool setMesh)
			{
				_prestigePointsVisibility = visible ? 1.0f : 0.0f;

				if (setMesh)
					setMeshData(Points);
			}

			/// <summary>
			/// Builds the geometry first, because setMeshData zeroes the digit UVs. The digit
			/// sprites are then written over it.
			/// </summary>
			public void ChangePoints(int points)
			{
				// 10^8 - 1 = 99,999,999 is the largest value that fits eight slots; negatives
				// become 0.
				points = Mathf.Clamp(points, 0, (int)Mathf.Pow(10, digits) - 1);

				setMeshData(points);
				// For 305 this gives "     305*": slots 0-4 are spaces, slots 5-7 get 3, 0 and 5.
				// The star slot is filled in setMeshData, not in this loop.
				string _points = points.ToString().PadLeft(digits, ' ') + "*";
				for (int i = 0; i < digits; i++)
				{
					char _point = _points[i];

					// A space has no sprite, so that slot gets zero UVs and samples a single
					// texel.
					if (sectorSprite.ContainsKey(_point))
					{
						Vector2[] sprite = sectorSprite[_point].uvs;

						prestigePointsUvs[i * 4 + 0] = sprite[0];
						prestigePointsUvs[i * 4 + 1] = sprite[1];
						prestigePointsUvs[i * 4 + 2] = sprite[2];
						prestigePointsUvs[i * 4 + 3] = sprite[3];
					}
					else
					{
						prestigePointsUvs[i * 4 + 0] = Vector2.zero;
						prestigePointsUvs[i * 4 + 1] = Vector2.zero;
						prestigePointsUvs[i * 4 + 2] = Vector2.zero;
						prestigePointsUvs[i * 4 + 3] = Vector2.zero;
					}
				}

				Points = points;
			}


			/// <summary>
			/// Lays out the digit slots, the star and the four icons from parent.Position and
			/// parent.Size, writing UVs only for the star and icons.
			/// </summary>
			private void setMeshData(int points)
			{
				int vertexIndex = 0;

				// Full row width: 8 × (0.1 + 0.01) + 0.2 = 1.08 units.
				float charSpacingMultiplier = digits * (digitSize * 0.5f + digitSpacing) + starSize;

				// The row starts half its width left of centre and 0.65 units toward -z, on the
				// side opposite the icons.
				Vector3 position = parent.Position + (positionOffset - Vector3.right * charSpacingMultiplier * 0.5f) * parent.Size;
				string pointsString = points.ToString();


				// Shifts left by half the width of the blank slots. For 305, five blanks move it
				// 0.11 × 5 × 0.5 = 0.275, so the visible digits and star span -0.265 to +0.265
				// (times Size) around centre.
				position.x -= ((digitSize * 0.5f + digitSpacing) * parent.Size) * (digits - pointsString.Length) * 0.5f;
				// adjust position based on number of characters to center the whole text

				for (int i = 0; i < digits; i++)
				{
					vertexIndex = i * 4;

					// Each slot is 0.1 wide in x and 0.2 deep in z. Only corner 0 is multiplied by
					// the visibility factor.
					prestigePointsVertices[vertexIndex + 0] = position + (digitBottomLeft * parent.Size * _prestigePointsVisibility);
					prestigePointsVertices[vertexIndex + 1] = position + (digitBottomRight * parent.Size);
					prestigePointsVertices[vertexIndex + 2] = position + (digitTopLeft * parent.Size);
					prestigePointsVertices[vertexIndex + 3] = position + (digitTopRight * parent.Size);

					prestigePointsUvs[vertexIndex + 0] = Vector2.zero;
					prestigePointsUvs[vertexIndex + 1] = Vector2.zero;
					prestigePointsUvs[vertexIndex + 2] = Vector2.zero;
					prestigePointsUvs[vertexIndex + 3] = Vector2.zero;

					position.x += (digitSize * 0.5f + digitSpacing) * parent.Size;
				}

				// Index of the ninth quad (vertex 32), placed where the digit loop left position.
				vertexIndex = ((digits + 1) - 1) * 4;
				prestigePointsVertices[vertexIndex + 0] = position + (starBottomLeft * parent.Size);
				prestigePointsVertices[vertexIndex + 1] = position + (starBottomRight * parent.Size);
				prestigePointsVertices[vertexIndex + 2] = position + (starTopLeft * parent.Size);
				prestigePointsVertices[vertexIndex + 3] = position + (starTopRight * parent.Size);

				Vector2[] _uvs = sectorSprite['*'].uvs;
				prestigePointsUvs[vertexIndex + 0] = _uvs[0];
				prestigePointsUvs[vertexIndex + 1] = _uvs[1];
				prestigePointsUvs[vertexIndex + 2] = _uvs[2];
				prestigePointsUvs[vertexIndex + 3] = _uvs[3];

				// 150° / 3 = 50° between icons.
				float angleSpacing = iconsAngle / (icons - 1);

				for (int i = 0; i < icons; i++)
				{
					int vi = i;

					// Angles are 15°, 65°, 115° and 165°. With (-cos, sin) at radius 0.65, icon 0
					// sits at about (-0.63, 0.17) and icon 3 at (0.63, 0.17): an arc on the +z
					// side.
					float angle = ((180f - iconsAngle) * 0.5f + angleSpacing * vi) * Mathf.Deg2Rad;
					position = parent.Position + new Vector3(-Mathf.Cos(angle), 0.0f, Mathf.Sin(angle)) * iconsRadius * parent.Size;

					vertexIndex = i * 4;
					// A hidden icon gets factor 0, which collapses its quad to a point.
					float iconVisibility = parent.Size * (this.iconVisibility[vi] ? 1.0f : 0.0f);

					iconsVertices[vertexIndex + 0] = position + (iconBottomLeft * iconVisibility);
					iconsVertices[vertexIndex + 1] = position + (iconBottomRight * iconVisibility);
					iconsVertices[vertexIndex + 2] = position + (iconTopLeft * iconVisibility);
					iconsVertices[vertexIndex + 3] = position + (iconTopRight * iconVisibility);

					_uvs = sectorSprite[iconsSpriteIndex[vi]].uvs;
					iconsUvs[vertexIndex + 0] = _uvs[0];
					iconsUvs[vertexIndex + 1] = _uvs[1];
					iconsUvs[vertexIndex + 2] = _uvs[2];
					iconsUvs[vertexIndex + 3] = _uvs[3];
				}

				// All icon UV2s share the parent's time and hexagon flag.
				for (int i = 0; i < iconsUvs2.Length; i++)
				{
					iconsUvs2[i] = parent.uvInfoValue;
				}
			}


			#region Initialization.
			/// <summary>
			/// Runs once for all SectorInfo instances and needs Atlas set, since each Sprite reads
			/// its UVs from it.
			/// </summary>
			private static void Init()
			{
				if (isReady)
					return;

				sectorSprite.Clear();

				sectorSprite.Add('a', new Sprite(ICON_0)); // icon_faction_icon_01
				sectorSprite.Add('b', new Sprite(ICON_1)); // icon_faction_icon_02
				sectorSprite.Add('c', new Sprite(ICON_2)); // icon_faction_icon_03
				sectorSprite.Add('d', new Sprite(ICON_3)); // icon_faction_icon_04

				sectorSprite.Add('0', new Sprite(DIGIT_0));
				sectorSprite.Add('1', new Sprite(DIGIT_1));
				sectorSprite.Add('2', new Sprite(DIGIT_2));
				sectorSprite.Add('3', new Sprite(DIGIT_3));
				sectorSprite.Add('4', new Sprite(DIGIT_4));
				sectorSprite.Add('5', new Sprite(DIGIT_5));
				sectorSprite.Add('6', new Sprite(DIGIT_6));
				sectorSprite.Add('7', new Sprite(DIGIT_7));
				sectorSprite.Add('8', new Sprite(DIGIT_8));
				sectorSprite.Add('9', new Sprite(DIGIT_9));
				sectorSprite.Add('*', new Sprite(STAR));

				isReady = true;
			}

			/// <summary>
			/// Same corner order as the emblem quads, (-x,-z), (-x,+z), (+x,-z), (+x,+z), for a
			/// 0.45-unit square.
			/// </summary>
			static readonly Vector3 iconBottomLeft = new Vector3(-iconSize * 0.5f, 0.0f, -iconSize * 0.5f);
			static readonly Vector3 iconBottomRight = new Vector3(-iconSize * 0.5f, 0.0f, +iconSize * 0.5f);
			static readonly Vector3 iconTopLeft = new Vector3(+iconSize * 0.5f, 0.0f, -iconSize * 0.5f);
			static readonly Vector3 iconTopRight = new Vector3(+iconSize * 0.5f, 0.0f, +iconSize * 0.5f);

			static readonly Vector3 positionOffset = new Vector3(0.0f, 0.0f, -iconsRadius);

			/// <summary>
			/// Digit corners run from the slot origin; the star uses the same layout at 0.2 × 0.2.
			/// </summary>
			static readonly Vector3 digitBottomLeft = new Vector3(0.0f, 0.0f, 0.0f);
			static readonly Vector3 digitBottomRight = new Vector3(0.0f, 0.0f, digitSize);
			static readonly Vector3 digitTopLeft = new Vector3(digitSize * 0.5f, 0.0f, 0.0f);
			static readonly Vector3 digitTopRight = new Vector3(digitSize * 0.5f, 0.0f, digitSize);

			static readonly Vector3 starBottomLeft = new Vector3(0.0f, 0.0f, 0.0f);
			static readonly Vector3 starBottomRight = new Vector3(0.0f, 0.0f, starSize);
			static readonly Vector3 starTopLeft = new Vector3(starSize, 0.0f, 0.0f);
			static readonly Vector3 starTopRight = new Vector3(starSize, 0.0f, starSize);

			/// <summary>
			/// Shared by every instance. Keys are 'a'-'d' for icons, '0'-'9' for digits and '*' for
			/// the star.
			/// </summary>
			static System.Collections.Generic.Dictionary<char, Sprite> sectorSprite = new System.Collections.Generic.Dictionary<char, Sprite>();
			static bool isReady  = false;
			#endregion
		}
	}
}
