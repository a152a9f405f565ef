/*
 * Keeps downloaded tile images on disk under the app's persistent data folder within a 20 MB
 * budget, with a protobuf index file that lists each tile's name and size from least to most
 * recently used. init loads the index asynchronously; until the load completes the cache stays
 * Initialising, and new tiles are accepted and written only in Ready. addFile evicts the oldest
 * tiles when the new bytes would exceed the budget and queues a write job, and update starts one
 * queued write at a time, adding the tile to the index only after the write reports success.
 * Background jobs compare the index with the files on disk and repair it, and the index is saved
 * with backgroundMode false on destroy and when the app resigns active.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;
using Com.NordeVo.LifeCycle;
using Com.NordeVo.Protobuf;
using Com.NordeVo.Coroutine;
using ProtoBuf;
using Com.NordeVo.Core;
using SOLDERA.Map;
using SOLDERA.Map.Utils;

public class TileDiskCache : ILifeCycleAware
{
    public const string cacheDbFile = "_cacheDB.pbf";

    /// <summary>
    /// 20 × 1024 × 1024 bytes.
    /// </summary>
    public const int cacheSize = 20971520; //20 MB

    /// <summary>
    /// _state starts at Initialising as the enum's first value; loadCache or onComplete move it to
    /// Ready, EVT_ERROR moves it to Error, which nothing here leaves, and destroy sets Closing
    /// unless the state is Error.
    /// </summary>
    public enum CacheState
    {
        Initialising,
        Ready,
        Error,
        Closing
    }
    private CacheState _state;
    public CacheState state { get { return _state; } }

    private static string __cacheDbFileFullPath;
    private static string __cacheDbPath;

    private MapTilesDbManager cache;
    private LocalProtoFileHelper<MapTilesDb> protoHelper;
    private Plugin plugin;
    private bool verbose = false;

    private Plugin __plugin;
    private ICoroutiner __coroutiner;

    /// <summary>
    /// Tile IDs refreshed while the index is still loading, kept without duplicates.
    /// </summary>
    private List<string> tileIdQueue = new List<string>();
    /// <summary>
    /// The job being written; while it is non-null, update starts no other job.
    /// </summary>
    private TileWritingJob currentWritingJob;
    private Queue<TileWritingJob> tileWritingJobs = new Queue<TileWritingJob>();

    public int CurrentTilesVersion { get { return cache.version; } }

    private Plugin _plugin
    {
        get
        {
            if (null != __plugin) return __plugin;
            return __plugin = Plugin.Instance;
        }
    }

    private ICoroutiner _coroutiner
    {
        get
        {
            if (__coroutiner != null) return __coroutiner;
            return __coroutiner = _plugin.GetGameActor<ICoroutiner>();
        }
    }

    /// <summary>
    /// Runs only while Initialising, so a later call does nothing; both outcomes of the index load
    /// arrive through onEvent.
    /// </summary>
    public void init()
    {
        if (state != CacheState.Initialising) return;

        plugin = Plugin.Instance;

        if (verbose)
        {
            Debug.Log("TileDiskCache init");
        }

        protoHelper = new LocalProtoFileHelper<MapTilesDb>(_cacheDbFileFullPath, _coroutiner, false);
        protoHelper.AddEventListener("EVT_COMPLETE", onEvent);
        protoHelper.AddEventListener("EVT_ERROR", onEvent);

        plugin.RegisterLifeCycleAware(this);

        loadCache();
    }

    /// <summary>
    /// Wipes the cached tiles: the in-memory index, pending refreshes and pending writes are
    /// cleared, the whole tiles folder including the index file is deleted recursively, and a fresh
    /// empty index tagged with tilesVersion takes their place.
    /// </summary>
    public void Reset(int tilesVersion)
    {
        Debug.LogWarning("TileDiskCache.Reset");
        if (cache != null)
        {
            cache.Clear();
        }
        if (tileIdQueue != null)
        {
            tileIdQueue.Clear();
        }
        if (tileWritingJobs != null)
        {
            tileWritingJobs.Clear();
        }
        if (Directory.Exists(CacheDbPath))
        {
            Debug.LogWarning("IMPORTANT: NOW DELETING TILE CACHE\nCheck stack trace if this was undesired.");
            Directory.Delete(CacheDbPath, true);
        }

        createCache();
        cache.version = tilesVersion;
        Debug.Log("Tile disk cache: tiles version is now " + cache.version);
    }

    /// <summary>
    /// Resolves to CacheDbPath followed by _cacheDB.pbf, so the index sits in the same folder as
    /// the tiles; its .pbf extension keeps it out of the *.png scans.
    /// </summary>
    private static string _cacheDbFileFullPath
    {
        get
        {
            if (__cacheDbFileFullPath == null)
            {
                __cacheDbFileFullPath = CacheDbPath + cacheDbFile;
            }
            return __cacheDbFileFullPath;
        }
    }

    public static string CacheDbPath
    {
        get
        {
            if (__cacheDbPath == null)
            {
                __cacheDbPath = Application.persistentDataPath + "/tiles/";
            }
            return __cacheDbPath;
        }
    }

    /// <summary>
    /// The index is saved after unregistering even though the state is now Closing; only Error
    /// skips the save.
    /// </summary>
    public void destroy()
    {
        if (this.state != CacheState.Error)
        {
            _state = CacheState.Closing;
        }

        if (plugin != null)
        {
            plugin.UnregisterLifeCycleAware(this);
        }
        saveCache(false);
    }

    public static string tileIdToFilepath(string tileID)
    {
        return CacheDbPath + tileID + ".png";
    }


    /// <summary>
    /// Space is freed before the write is queued, but the tile joins the index only in
    /// saveToDiskCallback. Example: with cache.size 20,900,000 and 100,000 new bytes, 21,000,000
    /// exceeds 20,971,520, so the oldest tiles are evicted until size is at most 20,871,520.
    /// </summary>
    public void addFile(byte[] tileData, string tileID)
    {
        if (this.state != CacheState.Ready) return;

        if (cache == null)
        {
            Debug.LogWarning("TileDiskCache: Tile disk cache is null: aborting...");
            return;
        }

        if (tileData == null)
        {
            Debug.LogWarning("TileDiskCache: Tile data is null: aborting...");
            return;
        }

        if (cache.size + tileData.Length > cacheSize)
        {
            updateCache(tileData.Length);
        }
        addWritingJob(new TileWritingJob(tileData, tileID));

        if (verbose)
        {
            Debug.Log("Added " + tileID + ", cache now at: " + cache.size);
        }
    }

    /// <summary>
    /// While the index loads, the ID is only remembered; once Ready, the matching entry is removed
    /// and appended, moving it to the most recently used end so updateCache evicts it last.
    /// </summary>
    public void refreshFile(string tileID)
    {
        if (this.state == CacheState.Error || this.state == CacheState.Closing)
        {
            Debug.LogWarning("TileDiskCache is not available [" + this.state + "] > aborting refreshFile: " + tileID);
            return;
        }
        if (this.state == CacheState.Initialising)
        {
            if (!tileIdQueue.Contains(tileID))
            {
                tileIdQueue.Add(tileID);
            }
        }
        else
        {
            if (cache == null)
            {
                Debug.LogWarning("TileDiskCache.refreshFile: Tile disk cache is null: aborting...");
                return;
            }

            if (verbose)
            {
                Debug.Log("Refresh file: " + tileID);
            }

            MapTileFile f = cache.Find(x => x.name == tileID);

            if (f != null)
            {
                cache.Remove(f);
                cache.Add(f);
            }
        }
    }

    /// <summary>
    /// Skipped while a load or save is under way; backgroundMode is passed straight to the helper's
    /// Save.
    /// </summary>
    public void saveCache(bool backgroundMode = true)
    {
        if (this.state != CacheState.Error)
        {
            if (protoHelper.IsLoading || protoHelper.IsSaving)
            {
                return;
            }

            protoHelper.Save(cache.GetData(), backgroundMode);
        }
    }

    /// <summary>
    /// With an index file present, Ready is reached only later, through EVT_COMPLETE and
    /// onComplete.
    /// </summary>
    public void loadCache()
    {
        if (this.state == CacheState.Error) return;

        // Without an index file onComplete never runs, so an empty index is created and the cache
        // is marked Ready here.
        if (!File.Exists(_cacheDbFileFullPath))
        {
            createCache();
            if (this.state == CacheState.Initialising)
            {
                _state = CacheState.Ready;
            }
            return;
        }

        if (protoHelper.IsLoading || protoHelper.IsSaving)
        {
            return;
        }

        protoHelper.Load();
    }

    /// <summary>
    /// Called regularly by MapTileProvider.update; it dequeues at most one job, and only after the
    /// previous job's callback has cleared currentWritingJob.
    /// </summary>
    public void update()
    {
        if (tileWritingJobs.Count == 0)
        {
            return;
        }
        if (currentWritingJob == null)
        {
            currentWritingJob = tileWritingJobs.Dequeue();
            saveNextToDisk();
        }
    }



    private void addWritingJob(TileWritingJob job)
    {
        if (job == null)
        {
            return;
        }
        tileWritingJobs.Enqueue(job);

        if (verbose)
        {
            Debug.Log("Added tile writing job to queue [" + job.tileID + "]. Currently awaiting jobs count: " + tileWritingJobs.Count);
        }
    }

    private class TileWritingJob
    {
        public byte[] tileData;
        public string tileID;

        public TileWritingJob(byte[] tileData, string path)
        {
            this.tileData = tileData;
            this.tileID = path;
        }
    }

    /// <summary>
    /// Writes the current job's bytes to the tile's .png path, with saveToDiskCallback receiving
    /// whether the write succeeded.
    /// </summary>
    private void saveNextToDisk()
    {
        if (this.state != CacheState.Ready)
        {
            return;
        }

        new ThreadedTileWriter()
        {
            textureBytes = currentWritingJob.tileData,
            filename = tileIdToFilepath(currentWritingJob.tileID),
            callback = saveToDiskCallback
        }
        .SyncRun();
    }

    /// <summary>
    /// A failed write leaves the index untouched, and clearing currentWritingJob in both cases lets
    /// update start the next job.
    /// </summary>
    private void saveToDiskCallback(bool success)
    {
        if (success)
        {
            createAndAddTile(currentWritingJob.tileID, currentWritingJob.tileData.Length);
        }
        currentWritingJob = null;
    }

    /// <summary>
    /// Makes sure the tiles folder exists and replaces the in-memory index with an empty one;
    /// warning 618, for obsolete members, is silenced around the constructor.
    /// </summary>
    private void createCache()
    {
        if (this.state == CacheState.Error) return;

        if (!Directory.Exists(CacheDbPath))
        {
            Directory.CreateDirectory(CacheDbPath);
        }
#pragma warning disable 618
        cache = new MapTilesDbManager(null);
#pragma warning restore 618
    }

    /// <summary>
    /// Evicts from the front of the list, the least recently used tiles, deleting each file when it
    /// exists, until the index plus deallocatedSize fits in cacheSize or the index is empty; the
    /// loop depends on RemoveAt lowering cache.size.
    /// </summary>
    private void updateCache(int deallocatedSize)
    {
        if (this.state == CacheState.Error) return;

        cache.Apply((List<MapTileFile> tiles) =>
        {
            while (cache.Count > 0 && cache.size + deallocatedSize > cacheSize)
            {
                MapTileFile f = tiles[0];
                if (File.Exists(tileIdToFilepath(f.name)))
                {
                    if (verbose)
                    {
                        Debug.Log("Removing oldest file: " + f.name);
                    }
                    File.Delete(tileIdToFilepath(f.name));
                }
                cache.RemoveAt(0);
            }
        }
        );
    }

    /// <summary>
    /// Starts over with an empty index, then lets checkCache rebuild it from the files on disk.
    /// </summary>
    private void rebuildCache(string message)
    {
        Debug.Log(message);

        createCache();
        checkCache();
    }

    /// <summary>
    /// Called while still Initialising, after the index file loads; null or tile-less data triggers
    /// a rebuild, and a stored version below 1 is raised to 1.
    /// </summary>
    private void initCache(MapTilesDb data)
    {
        if (this.state == CacheState.Error) return;

        if (data == null || data.tiles == null)
        {
            rebuildCache("The cache file was corrupted or empty: rebuilding cache...");
            return;
        }

        cache = new MapTilesDbManager(data);

        if (cache.version < 1)
        {
            cache.version = 1;
        }

        for (int i = 0; i < tileIdQueue.Count; ++i)
        {
            refreshFile(tileIdQueue[i]);
        }

        // With matching versions, a CountTiles job checks the index against the disk and its
        // callback decides whether FixCache runs; a version mismatch is handed to the map tiles
        // layer's reset instead.
        if (!tilesVersionMismatch)
        {
            new TileDiskCacheThreadedJob {
                jobType = TileDiskCacheThreadedJob.Type.CountTiles,
                cacheFile = cache,
                jobCallback = threadedCacheMismatch,
            }
            .SyncRun();
        }
        else
        {
            Map.Instance.getLayer<MapLayerTiles>().ResetTilesProviders();
        }
    }

    /// <summary>
    /// Compares the game settings' TilesVersion with the version stored in the index and logs the
    /// outcome on each read.
    /// </summary>
    private bool tilesVersionMismatch
    {
        get
        {
            bool mismatch = plugin.GetGameActor<GameSettings.IGameSettingsProvider>().TilesVersion != cache.version;
            Debug.Log("Tiles version are" + (mismatch ? " not " : " ") + "matching");
            return mismatch;
        }
    }

    private void threadedCacheMismatch(object mismatch)
    {
        if ((bool)mismatch)
        {
            checkCache();
        }
    }

    /// <summary>
    /// FixCache runs only when the stored version matches the settings.
    /// </summary>
    private void checkCache()
    {
        if (tilesVersionMismatch) return;

        new TileDiskCacheThreadedJob {
            jobType = TileDiskCacheThreadedJob.Type.FixCache,
            cacheFile = cache,
            jobCallback = checkCacheCallback,
        }.SyncRun();
    }

    private void checkCacheCallback(object result)
    {
    }

    private void createAndAddTile(string name, int size)
    {
        MapTileFile n = new MapTileFile();
        n.name = name;
        n.size = size;
        cache.Add(n);
    }

    /// <summary>
    /// Only a completion that arrives while Initialising builds the index and sets Ready;
    /// completions in other states are ignored.
    /// </summary>
    private void onComplete()
    {
        switch (this.state)
        {
            case CacheState.Initialising: // If not error loading file
                initCache(protoHelper.Data);
                _state = CacheState.Ready;
                break;
        }
    }

    private void onEvent(string eventType, IEventData eventData)
    {
        switch (eventType)
        {
            case "EVT_COMPLETE":
                onComplete();
                break;
            // A load error leaves the cache in Error, after which addFile accepts nothing and
            // saveCache never saves.
            case "EVT_ERROR":
                Debug.Log("Error while loading cache file...");
                _state = CacheState.Error;
                break;
            default:
                break;
        }
    }

    public int DidBecomActiveCycleRank { get { return 999999; } } // needs to be executed AFTER other events

    public void OnAppDidBecomeActive()
    { }

    public int WillResignActiveCycleRank { get { return 999999; } } // needs to be executed AFTER other events

    /// <summary>
    /// Saves with backgroundMode false, as destroy does.
    /// </summary>
    public void OnAppWillResignActive()
    {
        if (this.state != CacheState.Error)
        {
            saveCache(false);
        }
    }
}
