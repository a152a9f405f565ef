/*
 * Runs background checks of the tile cache index against the .png files in the cache folder.
 * CountTiles reports through jobCallback whether the summed tile sizes disagree with the index's
 * total or the entry count differs from the number of files. FixCache adds entries for files the
 * index lacks and drops entries whose files are gone. The job disposes itself once its end event
 * has been dispatched.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Threading;
using SOLDERA.Map.Utils;

public class TileDiskCacheThreadedJob : ThreadedJob
{
    public enum Type
    {
        Unassigned,
        CountTiles,
        FixCache,
    }

    public delegate void Callback(object result);

    public Type jobType = Type.Unassigned;

    public bool Success;

    public Callback jobCallback = null;

    public MapTilesDbManager cacheFile;

    /// <summary>
    /// Passes true when either the recomputed byte total or the file count disagrees, for example
    /// 120 entries against 118 files.
    /// </summary>
    private void count()
    {
        int testedSize = 0;
        cacheFile.ForEach(delegate (MapTileFile tile) { testedSize += tile.size; });
        bool capacityMismatch = testedSize != cacheFile.size;

        bool sizeMismatch = cacheFile.Count != Directory.GetFiles(TileDiskCache.CacheDbPath, "*.png", SearchOption.TopDirectoryOnly).Length;

        jobCallback(capacityMismatch || sizeMismatch);
    }

    /// <summary>
    /// Files are matched to entries by name plus .png; an unknown file such as abc.png becomes
    /// entry abc, with its length on disk as its size.
    /// </summary>
    private void fixCache()
    {
        UnityEngine.Debug.Log("Running cache check...");
        int errors = 0;
        string[] fileEntries = Directory.GetFiles(TileDiskCache.CacheDbPath, "*.png", SearchOption.TopDirectoryOnly);
        UnityEngine.Debug.Log("Found " + fileEntries.Length + " files on disk and " + cacheFile.Count + " tile references in cache");
        // Cutting this many characters from each path assumes GetFiles returns paths that start
        // with CacheDbPath exactly as written.
        int pathSize = TileDiskCache.CacheDbPath.Length;
        for (int i = 0; i < fileEntries.Length; i++)
        {
            string filename = fileEntries[i].Substring(pathSize);

            MapTileFile tile = cacheFile.FindInCacheFile(x => x.name + ".png" == filename);

            FileInfo info = new FileInfo(TileDiskCache.CacheDbPath + filename);

            if (tile == null && info != null)
            {
                UnityEngine.Debug.Log(filename + " not found in cache file");
                createAndAddTile(filename.Substring(0, filename.Length - 4), (int)info.Length);
                errors++;
            }
        }

        cacheFile.Apply((List<MapTileFile> tiles) =>
        {
            // Walking backwards keeps RemoveAt from shifting entries that are still to be visited.
            for (int i = tiles.Count - 1; i > -1; i--)
            {
                string path = TileDiskCache.tileIdToFilepath(tiles[i].name);
                if (!File.Exists(path))
                {
                    UnityEngine.Debug.Log(path + " not found on disk");
                    cacheFile.RemoveAt(i);
                    errors++;
                }
            }
        });

        UnityEngine.Debug.Log("Cache check: " + errors + " errors found, cache size now at: " + cacheFile.size + " (" + cacheFile.Count + " files)");
        // FixCache always reports null, so its result carries no data.
        jobCallback(null);
    }

    private void createAndAddTile(string name, int size)
    {
        MapTileFile n = new MapTileFile();
        n.name = name;
        n.size = size;
        cacheFile.Add(n);
    }

    /// <summary>
    /// With no job type it fails without running; with no callback nothing runs, yet Success is
    /// true. Exceptions from the work, or from the callback, which runs inside this function, are
    /// logged and set Success to false.
    /// </summary>
    protected override void _threadedFunction()
    {
        if (jobType == Type.Unassigned)
        {
            UnityEngine.Debug.Log("A job type was not assigned to this job");
            Success = false;
            return;
        }

        try
        {
            if (jobCallback != null)
            {
                switch (jobType)
                {
                    case Type.CountTiles:
                        count();
                        break;
                    case Type.FixCache:
                        fixCache();
                        break;
                    default: break;
                }
            }

            Success = true;
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError("TileDiskCacheThreadedJob Exception:\n" + e.Message + "\n" + e.StackTrace);
            Success = false;
        }
    }

    public override ThreadedJob Reset()
    {
        var defaultReset = base.Reset();

        if (defaultReset == null) return null;

        Success = false;
        return this;
    }

    public override void Dispose()
    {
        if (_disposed)
        {
            return;
        }

        Success = false;

        base.Dispose();
    }

    /// <summary>
    /// Disposing right after the end event makes each job single use.
    /// </summary>
    protected override void _dispatchEndEvent()
    {
        base._dispatchEndEvent();

        Dispose();
    }
}
