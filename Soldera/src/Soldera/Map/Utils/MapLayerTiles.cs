/*
 * Holds two types for tile handling. GetTileInfo bundles a tile request (zoom, x, y, the
 * requesting tile and its callback) and gets its hash key from MapLayerTiles.toHash.
 * ThreadedTileWriter is a ThreadedJob that writes encoded texture bytes to a file, creating the
 * tile directory first if it is missing. It then reports Success through its callback. After the
 * base class dispatches its end event, the writer disposes itself.
 */
using UnityEngine;
using System;
using System.IO;
using SOLDERA.Map.Managers;
using SOLDERA.Map.Input;

namespace SOLDERA.Map.Utils
{
	public struct GetTileInfo
	{
		public MapTile caller;
		public int zoom;
		public int x;
		public int y;
		public MapTileCallback callback;
		public bool DEV_wasWrapped;
		
		public GetTileInfo(MapTile caller, int zoom, int x, int y, MapTileCallback callback)
		{
			this.caller = caller;
			this.zoom = zoom;
			this.x = x;
			this.y = y;
			this.callback = callback;
			// Compares the parameters with the fields just assigned from them.
			DEV_wasWrapped = x != this.x || y != this.y;
		}
		
		public string toHash()
		{
			return MapLayerTiles.toHash(zoom, x, y);
		}
	}
	
	public class ThreadedTileWriter : Com.NordeVo.Threading.ThreadedJob
	{
		public string filename;
		public byte[] textureBytes;
		public Callback callback;
		public bool Success;
		
		public delegate void Callback(bool result);
		
		public static bool verbose = false;
		
		protected override void _threadedFunction()
		{
			// Returns before the try block, so when either field is null the callback is not
			// called and Success stays as it was.
			if (textureBytes == null || filename == null)
			{
				return;
			}
			
			try
			{
				if (!Directory.Exists(MapLayerTiles.tileTextureDirectory))
				{
					Directory.CreateDirectory(MapLayerTiles.tileTextureDirectory);
				}
				
				// FileMode.Create replaces any existing file with the same name.
				FileStream fixedTileFile = new FileStream(filename, FileMode.Create, FileAccess.Write);
				fixedTileFile.Write(textureBytes, 0, textureBytes.Length);
				fixedTileFile.Close();
				
				if (verbose)
				{
					Debug.Log("Tile saved as: " + filename);
				}
				
				Success = true;
			}
			catch (Exception e)
			{
				UnityEngine.Debug.Log("ThreadedTileWriter Exception\n" + e.Message + "\n" + e.StackTrace);
				
				Success = false;
			}
			finally
			{
				// Running in finally means the callback receives false after an exception as well
				// as true after a write.
				if (callback != null)
				{
					callback(Success);
				}
			}
		}
		
		public override Com.NordeVo.Threading.ThreadedJob Reset()
		{
			Com.NordeVo.Threading.ThreadedJob tj = base.Reset();
			
			// When the base reset returns null, the fields are left untouched and the writer is
			// not returned for reuse.
			if (tj == null)
			{
				return null;
			}
			
			filename = null;
			textureBytes = null;
			Success = false;
			
			return this;
		}
		
		public override void Dispose()
		{
			if (_disposed)
			{
				return;
			}
			
			filename = null;
			textureBytes = null;
			Success = false;
			
			base.Dispose();
		}
		
		protected override void _dispatchEndEvent()
		{
			base._dispatchEndEvent();
			
			Dispose();
		}
	}
}
