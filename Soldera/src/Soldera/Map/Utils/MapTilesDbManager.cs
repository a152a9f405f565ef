/*
 * Wraps a serialized tile database record, keeping a thread-safe working list of tiles and a
 * running size total in the record. Add, RemoveAt and Clear update the total along with the list.
 * GetData writes the working list's values back into the record before returning it.
 * FindInCacheFile searches the record's own list rather than the working list.
 */
using System.Collections.Generic;
using Com.NordeVo.Calls.Dto;
using System;

namespace SOLDERA.Map.Utils
{
    public class MapTilesDbManager
    {
        private MapTilesDb mapTileDb;

        private ThreadSafeList<MapTileFile> tiles;

        public MapTilesDbManager(MapTilesDb cache)
        {
            // Without a stored record, a new one starts with an empty list, size 0 and version 1.
            if(cache != null) {
                this.mapTileDb = cache;
                this.tiles = new ThreadSafeList<MapTileFile>(this.mapTileDb.tiles);
            }
            else {
                this.mapTileDb = new MapTilesDb();
                this.mapTileDb.tiles = new List<MapTileFile>();
                this.mapTileDb.size = 0;
                this.mapTileDb.version = 1;
                this.tiles = new ThreadSafeList<MapTileFile>();
            }
        }

        public int version
        {
            get
            {
                return this.mapTileDb.version;
            }
            set
            {
                this.mapTileDb.version = value;
            }
        }

        /// <summary>
        /// Starts from the stored record's size and changes only through this class's add and
        /// remove methods.
        /// </summary>
        public int size
        {
            get
            {
                return this.mapTileDb.size;
            }
        }

        public int Count
        {
            get
            {
                return this.tiles.Count;
            }
        }

        public void Add(MapTileFile item)
        {
            // Duplicates are skipped so their size is not counted twice.
            if(this.tiles.Contains(item))
                return;
            this.mapTileDb.size += item.size;
            this.tiles.Add(item);
        }

        public bool Remove(MapTileFile item)
        {
            mapTileDb.size -= item.size;
            return this.tiles.Remove(item);
        }

        public void RemoveAt(int index)
        {
            // The entry's size is read inside Apply, before the removal; for sizes 100 and 40
            // totalling 140, RemoveAt(1) leaves 100.
            tiles.Apply(list => {
                mapTileDb.size -= list[index].size;
            });
            this.tiles.RemoveAt(index);
        }

        public void Clear()
        {
            mapTileDb.size = 0;
            tiles.Clear();
        }

        public MapTileFile Find(Predicate<MapTileFile> match)
        {
            return this.tiles.Find(match);
        }

        public MapTileFile FindInCacheFile(Predicate<MapTileFile> match)
        {
            return this.mapTileDb.tiles.Find(match);
        }

        public MapTilesDb GetData()
        {
            // Copies the working list back so the returned record matches the current tiles.
            this.mapTileDb.tiles = this.tiles.GetValues();
            return this.mapTileDb;
        }

        public void ForEach(Action<MapTileFile> action)
        {
            this.tiles.ForEach(action);
        }

        public void Apply(Action<List<MapTileFile>> action)
        {
            this.tiles.Apply(action);
        }
    }
}
