/*
 * Keeps up to 128 pooled blazons keyed by sector id and merges their per-blazon mesh arrays into
 * combined vertex, color, UV and index arrays. Callers add or remove blazons and then call
 * RebuildMeshData, which refills every public array from the dictionary in one pass per channel.
 * Because every channel walks the same dictionary in the same order, the arrays stay aligned
 * blazon by blazon. Index arrays are not built per blazon: each one is a prefix copied from a
 * table precomputed for the full pool. An optional hexagonal highlight ring is appended after the
 * owned hexagons.
 */
using UnityEngine;
using SOLDERA.Map.Utils;
using Soldera.Utils;
using System.Collections.Generic;
using System;
using SOLDERA.Map;

namespace Soldera.Map.Blazon
{
	public class BlazonManager
	{

		/// <summary>
		/// Radius used both for each blazon's geometry in AddBlazon and as the base radius of the
		/// highlight ring.
		/// </summary>
		public const float BlazonSize = 10;
		/// <summary>
		/// Caps both the pool and the dictionary, and fixes the size of the precomputed index
		/// tables, so changing it resizes all of them.
		/// </summary>
		private int maxPoolSize = 128;
		private Dictionary<long, Blazon> blazons = new Dictionary<long, Blazon>();
		private ManagedPool<Blazon> blazonPool;

		/// <summary>
		/// Shared index table that blazon, prestige point and icon indices copy a leading slice
		/// from instead of rebuilding per call.
		/// </summary>
		private int[] FullPoolBlazonIndices;
		/// <summary>
		/// Hexagon indices for every pool slot in order; GetOwnedIndices copies only the prefix for
		/// the owned hexagons.
		/// </summary>
		private int[] FullPoolOwnedIndices;

		public BlazonManager(UIAtlas atlas, SOLDERA.Map.Map map)
		{
			// Blazon.Init runs before the pool is created, so the atlas is set before any pooled
			// blazon is used.
			Blazon.Init (atlas);

			blazonPool = new ManagedPool<Blazon> (maxPoolSize);

			// Sized for one slot more than the pool, times the quad count, six indices per quad
			// and two layers.
			FullPoolBlazonIndices = Tools.createMultipleQuadsIndices ((maxPoolSize + 1) * Blazon.TotalQuadsCount * 6 * 2);

			// This first array only sizes the list below; it is replaced by the list's contents
			// after the loop.
			FullPoolOwnedIndices = new int[maxPoolSize * 6 * 2];
			List<int> tmpList = new List<int> (FullPoolOwnedIndices.Length);
			for (int i = 0; i < maxPoolSize; ++i)
			{
				for (int j = 0; j < Blazon.defaultHexagonIndices.Length; ++j)
				{
					// Slot i's hexagon indices are shifted by i * 6, so slot 2 starts its
					// references at vertex 12.
					tmpList.Add(Blazon.defaultHexagonIndices[j] + i * 6);
				}
			}
			FullPoolOwnedIndices = tmpList.ToArray();


			// Creates the highlight vertex, color and index arrays up front, so GetOwnedVertices
			// and GetOwnedIndices have them on the first rebuild.
			SetHighlightPosition (Vector3.zero, false);
		}

		private static readonly Color DefaultHighlightColor = new Color( 192.0f / 255.0f, 126.0f / 255.0f, 200.0f / 255.0f);
		private static readonly Color DefaultHighlightShadowColor = new Color(88.0f / 255.0f, 53.0f / 255.0f, 93.0f / 255.0f);

		private static readonly Color LeaderHighlightColor = new Color( 255.0f / 255.0f, 144.0f / 255.0f, 0 / 255.0f);
		private static readonly Color LeaderHighlightShadowColor = new Color(116.0f / 255.0f, 69.0f / 255.0f, 8.0f / 255.0f);

		public int BlazonCount
		{
			get { return blazons.Count; }
		}

		/// <summary>
		/// Returns null for an unknown sector id rather than throwing.
		/// </summary>
		public Blazon this[long id]
		{
			get
			{
				if (blazons.ContainsKey(id))
				{
					return blazons[id];
				}

				return null;
			}
		}


		private Vector3[] blazonHighlightVertices;
		private Color[] blazonHighlightColors;
		private int[] blazonHighlightIndices;
		/// <summary>
		/// Set only through GetBlazonsIndices; RebuildMeshData passes the current value back, so
		/// the flag persists across rebuilds. It starts false.
		/// </summary>
		private bool hasHighlight;
		/// <summary>
		/// Cached highlight indices already shifted past the owned hexagons; it stays valid while
		/// previousOwnedCount matches.
		/// </summary>
		private int[] hightlightIndicesWithOffset;

		/// <summary>
		/// Builds a 24-vertex ring made of two hexagonal bands, one at the given position and one
		/// 0.5 further along forward. It only replaces the fields; the new ring shows in
		/// OwnedVertices after the next RebuildMeshData.
		/// </summary>
		public void SetHighlightPosition(Vector3 position, bool isLeader)
		{
			// Each band spans radii 9.75 to 10.25, straddling BlazonSize.
			float size = BlazonSize - .25f;
			float offset = .5f;
			blazonHighlightVertices = new Vector3[24];

			var v = new Vector3 ();
			float stepAngle = Mathf.PI / 3;	// 60°

			Vector3 positionTmp = position;
			position += Vector3.forward * offset;

			// Corner i lies at i * 60°; for i = 1 that is (0.5, 0, 0.866). Even slots take the
			// outer radius and odd slots the inner one.
			for (int i = 0; i < 6; ++i)
			{
				v.x = Mathf.Cos (i * stepAngle);
				v.z = Mathf.Sin (i * stepAngle);

				blazonHighlightVertices[i * 2] = positionTmp + v * (size + offset);
				blazonHighlightVertices[i * 2 + 1] = positionTmp + v * size;

				blazonHighlightVertices[12 + i * 2] = position + v * (size + offset);
				blazonHighlightVertices[12 + i * 2 + 1] = position + v * size;
			}

			// Recalculate the Colors so that we always take the right ones depending on leader / non leader
			if (blazonHighlightColors == null)
			{
				blazonHighlightColors = new Color[blazonHighlightVertices.Length];
            }

			if (Blazon.DEV_TEST) isLeader = UnityEngine.Random.value > 0.5f;
			
			Color hlColor = isLeader ? LeaderHighlightColor : DefaultHighlightColor;
			Color hlShadowColor = isLeader ? LeaderHighlightShadowColor : DefaultHighlightShadowColor;
 	        
			// The first 12 vertices, the band at the original position, get the shadow color; the
			// forward-shifted band gets the main color.
			for (int i = 0; i < blazonHighlightColors.Length / 2; ++i)
			{
				blazonHighlightColors[i] = hlShadowColor;
			}

			for (int i = blazonHighlightColors.Length / 2; i < blazonHighlightColors.Length; ++i)
			{
				blazonHighlightColors[i] = hlColor;
			}

			// Indices depend only on vertex order, not position, so they are built once and
			// reused.
			if (blazonHighlightIndices == null)
			{
				blazonHighlightIndices = new int[6 * 2 * 6];
                for (int i = 0; i < 6; ++i)
				{
					// Two triangles join corner pair i to pair i+1. The modulo wraps the last
					// segment: i = 5 gives (10, 11, 0) and (11, 1, 0).
					blazonHighlightIndices[i * 6] = (i * 2) % (12);
					blazonHighlightIndices[i * 6 + 1] = (i * 2 + 1) % (12);
					blazonHighlightIndices[i * 6 + 2] = (i * 2 + 2) % (12);
					blazonHighlightIndices[i * 6 + 3] = (i * 2 + 1) % (12);
					blazonHighlightIndices[i * 6 + 4] = (i * 2 + 3) % (12);
					blazonHighlightIndices[i * 6 + 5] = (i * 2 + 2) % (12);
  				}

				// The same pattern for the second band; (i * 2) % 12 restarts at 0, and the +12
				// points it at vertices 12 to 23.
				for (int i = 6; i < 12; ++i)
				{
  					blazonHighlightIndices[i * 6] = (i * 2) % (12) + 12;
					blazonHighlightIndices[i * 6 + 1] = (i * 2 + 1) % (12) + 12;
					blazonHighlightIndices[i * 6 + 2] = (i * 2 + 2) % (12) + 12;
					blazonHighlightIndices[i * 6 + 3] = (i * 2 + 1) % (12) + 12;
					blazonHighlightIndices[i * 6 + 4] = (i * 2 + 3) % (12) + 12;
					blazonHighlightIndices[i * 6 + 5] = (i * 2 + 2) % (12) + 12;
  				}
			}
		}

		/// <summary>
		/// Returns null when all 128 slots are in use, when the sector already has a blazon, or
		/// when the pool yields nothing. Unlike Remove, it does not rebuild mesh data.
		/// </summary>
		public Blazon AddBlazon(ISector sector)
		{
			if (blazons.Count == maxPoolSize)
			{
				return null;
			}

			if (blazons.ContainsKey(sector.SectorId))
			{
				return null;
			}

			Blazon blazon = blazonPool.GetItem ();

			if (blazon == null)
			{
				return null;
			}

			blazon.Set (sector, BlazonSize);

			blazons.Add (sector.SectorId, blazon);

			return blazon;
		}

		public void Remove(long id)
		{
			if (!blazons.ContainsKey(id))
			{
				return;
			}

			Blazon b = blazons[id];
			blazons.Remove (id);
			// The blazon goes back to the pool, then the arrays are rebuilt so they no longer
			// contain it.
			blazonPool.ResetItem (b);

			RebuildMeshData ();
		}

		/// <summary>
		/// The pool chooses and resets the matching blazons. Their dictionary entries are dropped
		/// by SectorID, and no mesh rebuild follows.
		/// </summary>
		public void RemoveAll(Func<Blazon, bool> canRemoveBlazon)
		{
			List<Blazon> removed = blazonPool.ResetAll (canRemoveBlazon);

			for (int i = 0; i < removed.Count; ++i)
			{
				blazons.Remove (removed[i].SectorID);
			}
		}

		public void RebuildMeshData()
		{
			GetBlazonsVertices ();
			GetBlazonsColors1 ();
			GetBlazonsColors2 ();
			GetBlazonsColors3 ();
			GetBlazonsUvs ();
			GetBlazonsUvs2 ();
			GetBlazonsUvs3 ();
			GetBlazonsUvs4 ();
			// Passes the stored flag, so a rebuild keeps the highlight shown or hidden as the last
			// GetBlazonsIndices call set it.
			GetBlazonsIndices (hasHighlight);

			GetPrestigePointsVertices ();
			GetPrestigePointsUvs ();
			GetPrestigePointsUvs2 ();
			GetPrestigePointsIndices ();

			GetIconsVertices ();
			GetIconsUvs ();
			GetIconsUvs2 ();
			GetIconsIndices ();

			GetOwnedVertices ();
			GetOwnedColors ();
			GetOwnedIndices ();
		}

		public Vector3[] BlazonsVertices
		{
			get; private set;
		}

		private Vector3[] GetBlazonsVertices()
		{
			List<Vector3> vertices = new List<Vector3>();
 			
			Loop.forEach(blazons, delegate(KeyValuePair<long, Blazon> pair) {
				vertices.AddRange(pair.Value.BlazonVertices);
			});

 			BlazonsVertices = vertices.ToArray ();

			return BlazonsVertices;
		}

		public Color[] BlazonsColors1
		{
			get; private set;
		}

		private Color[] GetBlazonsColors1()
		{
			List<Color> colors = new List<Color>();

			Loop.forEach(blazons, delegate(KeyValuePair<long, Blazon> pair) {
				colors.AddRange(pair.Value.BlazonColors1);
			});

 			BlazonsColors1 = colors.ToArray ();

			return BlazonsColors1;
		}

		public Vector3[] BlazonsColors2
		{
			get; private set;
		}

		private Vector3[] GetBlazonsColors2()
		{
			List<Vector3> colors = new List<Vector3>();

			Loop.forEach(blazons, delegate(KeyValuePair<long, Blazon> pair) {
				colors.AddRange(pair.Value.BlazonColors2);
			});

 			BlazonsColors2 = colors.ToArray ();

			return BlazonsColors2;
		}

		public Vector4[] BlazonsColors3
		{
			get; private set;
		}

		private Vector4[] GetBlazonsColors3()
		{
			List<Vector4> colors = new List<Vector4>();

			Loop.forEach(blazons, delegate(KeyValuePair<long, Blazon> pair) {
				colors.AddRange(pair.Value.BlazonColors3);
			});

 			BlazonsColors3 = colors.ToArray ();

			return BlazonsColors3;
		}

		public Vector2[] BlazonsUvs
		{
			get; private set;
		}



		/// <summary>
		/// Each blazon adds its own UVs followed by Blazon.emptyUvs, so this channel advances by
		/// both sets per blazon.
		/// </summary>
		private Vector2[] GetBlazonsUvs()
		{
			List<Vector2> uvs = new List<Vector2>();

			Loop.forEach(blazons, delegate(KeyValuePair<long, Blazon> pair) {

				uvs.AddRange(pair.Value.BlazonUvs);
				
				uvs.AddRange(Blazon.emptyUvs);
			});

 			BlazonsUvs = uvs.ToArray ();

			return BlazonsUvs;
		}

		

		public Vector2[] BlazonsUvs2
		{
			get; private set;
		}

		private Vector2[] GetBlazonsUvs2()
		{
			List<Vector2> uvs2 = new List<Vector2>();


			Loop.forEach(blazons, delegate(KeyValuePair<long, Blazon> pair) {

				uvs2.AddRange(pair.Value.BlazonUvs2);
				
				uvs2.AddRange(Blazon.emptyUvs);
			});

 			BlazonsUvs2 = uvs2.ToArray ();

			return BlazonsUvs2;
		}

		public Vector2[] BlazonsUvs3
		{
			get; private set;
		}

		/// <summary>
		/// The order is reversed here: the empty UVs come first, then the blazon's own set.
		/// </summary>
		private Vector2[] GetBlazonsUvs3()
		{
			List<Vector2> uvs3 = new List<Vector2>();

			Loop.forEach(blazons, delegate(KeyValuePair<long, Blazon> pair) {

				uvs3.AddRange(Blazon.emptyUvs);
				uvs3.AddRange(pair.Value.BlazonUvs3);
			});
 			BlazonsUvs3 = uvs3.ToArray ();

			return BlazonsUvs3;
		}

		public Vector2[] BlazonsUvs4
		{
			get; private set;
		}

		/// <summary>
		/// The blazon's fourth UV set is added twice in a row, so it covers the same span as the
		/// other per-blazon channels.
		/// </summary>
		private Vector2[] GetBlazonsUvs4()
		{
			List<Vector2> uvs4 = new List<Vector2>();

			Loop.forEach(blazons, delegate(KeyValuePair<long, Blazon> pair) {
 				uvs4.AddRange(pair.Value.BlazonUvs4);
 				uvs4.AddRange(pair.Value.BlazonUvs4);
			});

 			BlazonsUvs4 = uvs4.ToArray ();

			return BlazonsUvs4;
		}

		public int[] BlazonsIndices
		{
			get; private set;
		}

		/// <summary>
		/// Records the highlight choice for later rebuilds, then takes 12 indices per blazon from
		/// the shared table.
		/// </summary>
		public int[] GetBlazonsIndices(bool showHighlight)
		{
			hasHighlight = showHighlight;

			BlazonsIndices = new int[blazons.Count * 6 * 2];
			
			Array.Copy(FullPoolBlazonIndices, BlazonsIndices, BlazonsIndices.Length);
				
			return BlazonsIndices;
		}

		public Vector3[] PrestigePointsVertices
		{
			get; private set;
		}

		private Vector3[] GetPrestigePointsVertices()
		{
			List<Vector3> vertices = new List<Vector3>();
 			Loop.forEach(blazons, delegate(KeyValuePair<long, Blazon> pair) {
				vertices.AddRange(pair.Value.PrestigePointsVertices);
			});
 			PrestigePointsVertices = vertices.ToArray ();

			return PrestigePointsVertices;
		}

		public Vector2[] PrestigePointsUvs
		{
			get; private set;
		}

		private Vector2[] GetPrestigePointsUvs()
		{
			List<Vector2> uvs = new List<Vector2>();

			Loop.forEach(blazons, delegate(KeyValuePair<long, Blazon> pair) {
				uvs.AddRange(pair.Value.PrestigePointsUvs);
			});
 			PrestigePointsUvs = uvs.ToArray ();

			return PrestigePointsUvs;
		}

		public Vector2[] PrestigePointsUvs2
		{
			get; private set;
		}

		private Vector2[] GetPrestigePointsUvs2()
		{
			List<Vector2> uvs2 = new List<Vector2>();

			Loop.forEach(blazons, delegate(KeyValuePair<long, Blazon> pair) {
				uvs2.AddRange(pair.Value.PrestigePointsUvs2);
			});
 			PrestigePointsUvs2 = uvs2.ToArray ();

			return PrestigePointsUvs2;
		}

		public int[] PrestigePointsIndices
		{
			get; private set;
		}

		/// <summary>
		/// Takes 54 indices per blazon, (6 + 3) * 6, from the shared table.
		/// </summary>
		public int[] GetPrestigePointsIndices()
		{
			PrestigePointsIndices = new int[blazons.Count * (6 + 3) * 6];
			
			Array.Copy(FullPoolBlazonIndices, PrestigePointsIndices, PrestigePointsIndices.Length);

			return BlazonsIndices;
		}

		public Vector3[] OwnedVertices
		{
			get; private set;
		}

		
		private Vector3[] GetOwnedVertices()
		{
			List<Vector3> vertices = new List<Vector3>();

			Loop.forEach(blazons, delegate(KeyValuePair<long, Blazon> pair) {
				vertices.AddRange(pair.Value.OwnedVertices);
			});
			// Highlight vertices are appended after every blazon even when the highlight is
			// hidden; GetOwnedIndices decides whether they are drawn.
			if (blazonHighlightVertices != null)
			{
				vertices.AddRange (blazonHighlightVertices);
			}

 			OwnedVertices = vertices.ToArray ();

			return OwnedVertices;
		}

		public Color[] OwnedColors
		{
			get; private set;
		}

		private Color[] GetOwnedColors()
		{
			List<Color> colors = new List<Color>();

			Loop.forEach(blazons, delegate(KeyValuePair<long, Blazon> pair) {
				colors.AddRange(pair.Value.OwnedColors);
			});
			if (blazonHighlightColors != null)
			{
				colors.AddRange (blazonHighlightColors);
			}
 			OwnedColors = colors.ToArray ();

			return OwnedColors;
		}

		public int[] OwnedIndices
		{
			get; private set;
		}

		/// <summary>
		/// Starts at -1, which no real count matches, so the first highlighted call computes the
		/// offset indices.
		/// </summary>
		private int previousOwnedCount = -1;

		/// <summary>
		/// Only blazons with a hexagon count toward the owned index prefix, 12 indices each.
		/// Highlight indices are added when hasHighlight is set.
		/// </summary>
		public int[] GetOwnedIndices()
		{
			int ownedCount = 0;
			Loop.forEach(blazons, delegate(KeyValuePair<long, Blazon> pair) {
				if (pair.Value.HasHexagon)
				{
					++ownedCount;
				}
			});

			ownedCount *= 6 * 2;

			OwnedIndices = new int[ownedCount + (hasHighlight ? blazonHighlightIndices.Length : 0)];
			

			Array.Copy(FullPoolOwnedIndices, OwnedIndices, ownedCount);

			if (hasHighlight)
			{
				if (ownedCount != previousOwnedCount)
				{
					hightlightIndicesWithOffset = new int[blazonHighlightIndices.Length];
					// The highlight indices start one past the last index copied for the owned
					// hexagons. With 3 owned hexagons the prefix holds 36 indices and the offset
					// is OwnedIndices[35] + 1. With none the offset is 0.
					int offset = ownedCount > 0 ? OwnedIndices[ownedCount - 1]+1 : 0;

					for (int i = 0; i < blazonHighlightIndices.Length; ++i)
					{
						hightlightIndicesWithOffset[i] = blazonHighlightIndices[i] + offset;
					}

					previousOwnedCount = ownedCount;
				}

				Array.Copy (hightlightIndicesWithOffset, 0, OwnedIndices, ownedCount, hightlightIndicesWithOffset.Length);
			}
			return OwnedIndices;
		}

		public Vector3[] IconsVertices
		{
			get; private set;
		}

		private Vector3[] GetIconsVertices()
		{
			List<Vector3> vertices = new List<Vector3>();

			Loop.forEach(blazons, delegate(KeyValuePair<long, Blazon> pair) {
				vertices.AddRange(pair.Value.IconsVertices);
			});
 			IconsVertices = vertices.ToArray ();

			return IconsVertices;
		}

		public Vector2[] IconsUvs
		{
			get; private set;
		}

		private Vector2[] GetIconsUvs()
		{
			List<Vector2> uvs = new List<Vector2>();

			Loop.forEach(blazons, delegate(KeyValuePair<long, Blazon> pair) {

				uvs.AddRange(pair.Value.IconsUvs);
			});
 			IconsUvs = uvs.ToArray ();

			return IconsUvs;
		}

		public Vector2[] IconsUvs2
		{
			get; private set;
		}

		private Vector2[] GetIconsUvs2()
		{
			List<Vector2> uvs2 = new List<Vector2>();

			Loop.forEach(blazons, delegate(KeyValuePair<long, Blazon> pair) {

				uvs2.AddRange(pair.Value.IconsUvs2);
			});
 			IconsUvs2 = uvs2.ToArray ();

			return IconsUvs2;
		}

		public int[] IconsIndices
		{
			get; private set;
		}

		/// <summary>
		/// Takes 24 indices per blazon, 4 * 6, from the shared table.
		/// </summary>
		public int[] GetIconsIndices()
		{
			IconsIndices = new int[blazons.Count * 4 * 6];

			Array.Copy (FullPoolBlazonIndices, IconsIndices, IconsIndices.Length);
			return BlazonsIndices;
		}

		/// <summary>
		/// Disposes only the pool; the dictionary and the built arrays are left as they are.
		/// </summary>
		public void Destroy()
		{
			blazonPool.Dispose ();
		}
	}
}
