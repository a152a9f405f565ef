/*
 * Tests of the hex map coordinate helpers that need no game run. They cover the tile id round trip
 * and the wrap on q, neighbour directions and distances, the mapping from tile to sector, world
 * position and longitude/latitude conversions, and the DTO round trip.
 */
using SOLDERA.Map;
using SOLDERA.Map.Utils;
using UnityEngine;
using Xunit;

namespace Soldera.Tests
{
	public class MapCoordTests
	{
		[Fact]
		public void TileIdRoundTripsAndWrapsAcrossTheDateLine()
		{
			TileCoordQr tile = new TileCoordQr(1234, 5678);
			TileCoordQr back = new TileCoordQr(tile.id);

			Assert.Equal(1234, back.q);
			Assert.Equal(5678, back.r);
			// A q of -1 gives the same id as TERRITORIES_COUNT_X - 1 on the same row, so the q
			// axis wraps around.
			Assert.Equal(new TileCoordQr(MapConstants.TERRITORIES_COUNT_X - 1, 7).id, new TileCoordQr(-1, 7).id);
			// Going to cube coordinates and back through cubeToOddr must give the same tile.
			Assert.Equal(tile.id, MapCoordConvert.cubeToOddr(tile.cube).id);
		}

		[Fact]
		public void NeighboursAreOneStepAwayAndOppositesCancel()
		{
			TileCoordQr center = new TileCoordQr(100, 41);
			for (int i = 0; i < 6; i++)
			{
				TileCoordQr next = MapCoordConvert.getNeighbour(center, (HexagonNeighbourPointy)i);
				Assert.Equal(1, MapCoordConvert.qrDistance(center, next));
				// Direction (i + 3) % 6 is the opposite of direction i. For i = 1 it is 4, so the
				// step back lands on the centre again.
				Assert.Equal(center.id, MapCoordConvert.getNeighbour(next, (HexagonNeighbourPointy)((i + 3) % 6)).id);
			}
			// The three-argument getNeighbour takes three steps in one direction, which gives a
			// distance of three.
			Assert.Equal(3, MapCoordConvert.qrDistance(center, MapCoordConvert.getNeighbour(center, HexagonNeighbourPointy.NORTH_EAST, 3)));
		}

		[Fact]
		public void TileBelongsToTheSectorWhoseCentreItIsNear()
		{
			TileCoordQr tile = new TileCoordQr(131500, 151200);
			SectorCoordQr sector = SectorCoordQr.FromTileCoordQr(tile);

			// FromTileCoordQr must agree with the odd-q sector conversion, and the sector id, its
			// round trip, the sector of its central tile and CentralTerritoryId must all agree.
			Assert.Equal(MapCoordConvert.OddQ.oddrToSectorOddq(tile).id, sector.id);
			Assert.Equal(sector.id, new SectorCoordQr(sector.id).id);
			Assert.Equal(sector.id, SectorCoordQr.FromTileCoordQr(sector.CentralTerritoryQr).id);
			Assert.Equal(sector.CentralTerritoryId, sector.CentralTerritoryQr.id);
			// A sector is 39 territories across, so no tile of it is more than about 23 steps from its centre.
			Assert.True(MapCoordConvert.qrDistance(tile, sector.CentralTerritoryQr) < MapCoordConvert.TERRITORY_TO_SECTOR * 0.6);
		}

		[Fact]
		public void WorldPositionMapsBackToTheSameTile()
		{
			TileCoordQr tile = new TileCoordQr(131072, 151349);
			Vector3 position = tile.position;

			Assert.Equal(tile.id, MapCoordConvert.worldToOddr(position).id);
			// A shift of 0.4 of the tile width stays in the tile, and 0.6 crosses into the next
			// one, so the edge lies between them.
			Assert.Equal(tile.id, MapCoordConvert.worldToOddr(position + new Vector3(MapCoordConvert.width * 0.4f, 0, 0)).id);
			Assert.NotEqual(tile.id, MapCoordConvert.worldToOddr(position + new Vector3(MapCoordConvert.width * 0.6f, 0, 0)).id);
		}

		[Fact]
		public void LngLatMapsToATileAndBack()
		{
			TileCoordQr here = TileCoordQr.CreateFromLngLat(2.3522, 48.8566);

			Assert.Equal(MapCoordConvert.lngLatToOddr(2.3522, 48.8566).id, here.id);
			Assert.True(Vector3.Distance(LngLatConvert.lngLatToWorld(here.Lng, here.Lat), here.position) < MapCoordConvert.height);
			TileCoordQr world = LngLatConvert.worldToLngLat(LngLatConvert.lngLatToWorld(here.Lng, here.Lat));
			// A precision of 3 compares the values to three decimal places.
			Assert.Equal(48.8566, world.Lat, 3);
			Assert.Equal(2.3522, world.Lng, 3);

			TileCoordQr stored = TileCoordQr.FromDto(here.ToDto());
			Assert.Equal(here.id, stored.id);
			Assert.Equal(here.Lat, stored.Lat);
			Assert.Null(TileCoordQr.FromDto(null));
		}
	}
}
