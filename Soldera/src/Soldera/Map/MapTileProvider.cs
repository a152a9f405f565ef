/*
 * Serves 256×256 map tile textures and the file paths or URLs they are fetched from, keeping a
 * bounded pool of reusable Texture2D objects and a disk cache of downloaded tiles. init registers
 * one shared instance, and the static accessors that reach it need init to have run and destroy
 * not yet to have run. TileTextureManager tracks which pooled textures are off screen, so
 * updateTexturePool can recycle the one that left the screen longest ago. ServerProviderManager
 * turns a zoom/x/y triple into a URL for the current server and can step on to the next server.
 * TileDiskCache stores tile bytes and needs update to be called regularly for queued writes to
 * proceed.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core;
using Soldera.Console;
using SOLDERA.Map.Utils;

namespace SOLDERA.Map
{
	public class MapTileProvider
	{
		/// <summary>
		/// Set by init and cleared by destroy; isLastServer, currentServerProvider,
		/// switchToNextServer, ResetServer, getTileTextureUrl and the console command all
		/// dereference it.
		/// </summary>
		private static MapTileProvider instance;
		public Texture2D defaultTexture;

		private TileTextureManager textureManager = new TileTextureManager();
		private ServerProviderManager serverProviderManager;
		private TileDiskCache tileDiskCache = new TileDiskCache();


		public Texture2D ErrorTexture { get { return textureManager.ErrorTexture; } }
		public int CurrentTilesVersion { get { return tileDiskCache.CurrentTilesVersion; } }

		/// <summary>
		/// Registers this object as the shared instance before building the server manager, then
		/// fixes the pool limit that TileTextureManager.isFull reads and starts the disk cache.
		/// </summary>
		public void init(int maxTexturesAvailableInPool, GameSettings.IGameSettingsProvider gameSettingsProvider)
		{
			MapTileProvider.instance = this;
			serverProviderManager = new ServerProviderManager(gameSettingsProvider);
			maxTexturesInPool = maxTexturesAvailableInPool;
			tileDiskCache.init();
		}
		
		public void destroy()
		{
			tileDiskCache.destroy();
			MapTileProvider.instance = null;
		}


		public static TileProviderServer defaultTileProviderServer = TileProviderServer.NordeVo;
		public static TileProviderServer backupTileProviderServer = TileProviderServer.NordeVoGenerator;

		public static bool isLastServer { get { return instance.serverProviderManager.isLastServer; } }
		public static TileProviderServer currentServerProvider { get { return instance.serverProviderManager.currentServerProvider; } }
		/// <summary>
		/// Static so the nested TileTextureManager can read it without a reference to the provider;
		/// only init sets it.
		/// </summary>
		public static int maxTexturesInPool { get; private set; }
		
		public enum TileProviderServer
		{
			Osm,
			NordeVo,
			NordeVoGenerator
		}

		public void update()
		{
			tileDiskCache.update();	
		}

		public void outOfScreen(Texture2D texture)
		{
			textureManager.outOfScreen(texture);
		}

		public Texture2D getTextureFromPool(int zoom, int x, int y)
		{
			return textureManager.getTexture(MapLayerTiles.toHash(zoom, x, y));
		}

		private string getOldestInPool()
		{
			return textureManager.getOldest();
		}

		/// <summary>
		/// Returns the texture for hash, reusing an off-screen pooled texture when the pool is full
		/// and creating a new one otherwise. Marking hash as on screen first keeps it from being
		/// picked for recycling. Example with maxTexturesInPool 2: textures A and B are pooled and
		/// A went off screen, so lastSeen is [A]; a request for C renames A's texture to C and
		/// loads C's bytes into it.
		/// </summary>
		public Texture2D updateTexturePool(string hash, byte[] textureData)
		{
			textureManager.inScreen(hash);
			if (textureManager.ContainsKey(hash))
			{
				return textureManager[hash];
			}

			string oldest = getOldestInPool();
			// getOldest returns null both when the pool is below its limit and when nothing is off
			// screen, so in either case a new texture is created, and the pool can grow past
			// maxTexturesInPool while every pooled texture is on screen.
			if (oldest != null)
			{
				textureManager.ChangeKey(oldest, hash);
				// setData drops the entry when decoding fails or the size isn't 256×256, so null
				// is returned and the recycled texture leaves the pool.
				if (!textureManager.setData(hash, textureData))
				{
					return null;
				}
			}
			else
			{
				// Format and size match what setData accepts; LoadImage resizes the texture to the
				// decoded image, which is why the size is checked afterwards.
				Texture2D temporaryTexture = new Texture2D(256, 256, TextureFormat.RGB24, false);
				temporaryTexture.anisoLevel = 0;
				temporaryTexture.filterMode = FilterMode.Bilinear;
				if (!temporaryTexture.LoadImage(textureData) || temporaryTexture.width != 256 || temporaryTexture.height != 256)
				{
					// A rejected new texture is never added, and the shared error texture stands
					// in for the tile.
					return textureManager.ErrorTexture;
				}
				textureManager.Add(hash, temporaryTexture);
			}
			return textureManager[hash];

		}


		/** TILES PROVIDERS */

		public void ResetTilesProviders(int tilesVersion)
        {
            // Empties the disk cache and stamps it with tilesVersion, renames the pooled textures
            // so no old tile hash matches them, and re-registers the server URL builders.
            tileDiskCache.Reset(tilesVersion);
            textureManager.Clear();
			serverProviderManager.ResetProviders();
        }

		public static void switchToNextServer()
		{
			instance.serverProviderManager.switchToNextServer();
		}

		public static void ResetServer()
		{
			instance.serverProviderManager.ResetServer();
		}
		
		public static string tileTextureDirectory { get { return MapLayerTiles.tileTextureDirectory; } }

		/// <summary>
		/// Local path of a tile: the shared tile directory, then the tile hash and a .png
		/// extension.
		/// </summary>
		public static string getTileTextureFilename(int zoom, int x, int y)
		{
			return tileTextureDirectory + "/" + MapLayerTiles.toHash(zoom, x, y) + ".png";
		}
		
		public static string getTileTextureUrl(int zoom, int x, int y)
		{
			return getTileTextureUrl(zoom, x, y, defaultTileProviderServer);
		}

		public static string getTileTextureUrl(int zoom, int x, int y, TileProviderServer providerServer)
		{
			return instance.serverProviderManager.getUrl(zoom, x, y);
		}


		public static bool isOnDisk(int zoom, int x, int y)
		{
			return File.Exists(getTileTextureFilename(zoom, x, y));
		}

		public static string getTileTexture(int zoom, int x, int y)
		{
			if (isOnDisk(zoom, x, y))
			{
				return "file:///" + getTileTextureFilename(zoom, x, y);
			}
			else
			{
				return getTileTextureUrl(zoom, x, y);
			}
		}

		/// <summary>
		/// Unlike the overload above, this one does not look at the disk: fromWeb alone chooses
		/// between the local file URL and the server URL.
		/// </summary>
		public static string getTileTexture(int zoom, int x, int y, bool fromWeb)
		{
			if (!fromWeb)
			{
				return "file:///" + getTileTextureFilename(zoom, x, y);
			}
			else
			{
				return getTileTextureUrl(zoom, x, y);
			}
		}


		/// <summary>
		/// Only queues the bytes; TileDiskCache writes them during later update calls.
		/// </summary>
		public void saveTileToDisk(byte[] tileData, string filename)
        {
			tileDiskCache.addFile(tileData, filename);
        }

		/// <summary>
		/// Marks tileID as recently used, so disk cache eviction reaches it later.
		/// </summary>
		public void refreshTileInCache(string tileID)
        {
			tileDiskCache.refreshFile(tileID);
        }


		#region INNER CLASSES

		/// <summary>
		/// Pool of tile textures keyed by tile hash, with a reverse map from texture to hash and
		/// lastSeen, the hashes of pooled textures now off screen, ordered from the one that left
		/// the screen first to the one that left last.
		/// </summary>
		private class TileTextureManager
		{
			private Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();
			private Dictionary<Texture2D, string> IDs = new Dictionary<Texture2D, string>();
			private List<string> lastSeen = new List<string>();

			public int Count { get { return textures.Count; } }
			public int lastSeenCount { get { return lastSeen.Count; } }
			public bool isFull { get { return textures.Count >= MapTileProvider.maxTexturesInPool; } }

			/// <summary>
			/// The getter yields null for an unknown id; the private setter only replaces an
			/// existing entry and never adds one.
			/// </summary>
			public Texture2D this[string index] { get { return textures.ContainsKey(index) ? textures[index] : null; } private set { if (textures.ContainsKey(index)) { textures[index] = value; } } }

			/// <summary>
			/// Ignores an id or texture already present in either map, keeping the two maps
			/// one-to-one; the texture's name becomes its id, which Remove(Texture2D) later uses as
			/// the key.
			/// </summary>
			public void Add(string id, Texture2D texture)
			{
				if (textures.ContainsKey(id) || IDs.ContainsKey(texture))
				{
					return;
				}
				texture.name = id;
				textures.Add(id, texture);
				IDs.Add(texture, id);
			}

			public void Remove(Texture2D texture)
			{
				textures.Remove(texture.name);
				IDs.Remove(texture);
			}

			/// <summary>
			/// Drops id from both maps and from lastSeen and hands the texture back so ChangeKey
			/// can register it again; throws KeyNotFoundException when id is absent.
			/// </summary>
			private Texture2D Remove(string id)
			{
				Texture2D tex = textures[id];
				IDs.Remove(tex);
				textures.Remove(id);
				lastSeen.Remove(id);
				return tex;
			}

			public bool ContainsKey(string id)
			{
				return textures.ContainsKey(id);
			}

			/// <summary>
			/// Moves a texture to a new hash without allocating a new one; because Remove(string)
			/// takes the old id out of lastSeen, the renamed texture does not count as off screen
			/// until outOfScreen is called for it again.
			/// </summary>
			public void ChangeKey(string oldKey, string newKey)
			{
				Add(newKey, Remove(oldKey));
			}

			private Texture2D _errorTexture;

			public Texture2D ErrorTexture
			{
				get
				{
					if (_errorTexture == null)
					{
						_errorTexture = Resources.Load<Texture2D>("Textures/Textures2D/CompressedBest/PureBlack");
					}
					return _errorTexture;
				}
			}

			/// <summary>
			/// Decodes textureData into the texture already stored for id; a texture that fails to
			/// decode or isn't 256×256 is removed from the pool and false is returned.
			/// </summary>
			public bool setData(string id, byte[] textureData)
			{
				if (!textures.ContainsKey(id))
				{
					return false;
				}
				bool r = textures[id].LoadImage(textureData) && textures[id].width == 256 && textures[id].height == 256;
				if (!r)
				{
					Remove(id);
				}
				return r;
			}

			public void inScreen(string id)
			{
				lastSeen.Remove(id);
			}

			/// <summary>
			/// Removing before adding moves id to the end, so lastSeen[0] stays the texture that
			/// has been off screen longest; textures not in the pool are ignored.
			/// </summary>
			public void outOfScreen(Texture2D texture)
			{
				if (texture == null || !IDs.ContainsKey(texture))
				{
					return;
				}
				string id = IDs[texture];
				lastSeen.Remove(id);
				lastSeen.Add(id);


			}

			/// <summary>
			/// A lookup also counts as being on screen, so the returned texture leaves lastSeen and
			/// can't be picked for recycling.
			/// </summary>
			public Texture2D getTexture(string id)
			{
				if (textures.ContainsKey(id))
				{
					lastSeen.Remove(id);
					return textures[id];
				}
				return null;
			}

			/// <summary>
			/// Reuse is offered only once the pool has reached maxTexturesInPool and at least one
			/// texture is off screen.
			/// </summary>
			public string getOldest()
			{
				if (lastSeen.Count == 0 || !isFull)
				{
					return null;
				}
				return lastSeen[0];
			}

			/// <summary>
			/// Renames each pooled texture to Available_0, Available_1 and so on, keeping the
			/// Texture2D objects but detaching them from tile hashes; the keys are copied first
			/// because ChangeKey changes the dictionary being walked.
			/// </summary>
			public void Clear()
			{
				List<string> keys = new List<string>();

				Utils.Loop.forEach(textures, (KeyValuePair<string, Texture2D> pair) => { keys.Add(pair.Key); });
				for (int i = 0; i < keys.Count; ++i)
				{
					ChangeKey(keys[i], "Available_" + i);
				}
			}
		}

		/// <summary>
		/// Holds one URL builder per registered server and an index into their registration order,
		/// which is also the order the console command lists and selects by.
		/// </summary>
		private class ServerProviderManager
		{
			public delegate string ServerProviderUrlFunction(int zoom, int x, int y);

			private int currentServerIndex;
			private Dictionary<TileProviderServer, ServerProviderUrlFunction> providers = new Dictionary<TileProviderServer, ServerProviderUrlFunction>();
			private List<TileProviderServer> sortedProvidersList = new List<TileProviderServer>();
			public TileProviderServer[] orderedProviders;

			private GameSettings.IGameSettingsProvider gameSettingsProvider;

			/// <summary>
			/// Registers the tilesProvider console command, whose set action calls back into
			/// setProviderIndex.
			/// </summary>
			public ServerProviderManager(GameSettings.IGameSettingsProvider gameSettingsProvider)
			{
				this.gameSettingsProvider = gameSettingsProvider;

				ResetProviders();
				
				// Register command
				SolderaConsole.registerConsoleCommand(new SolderaConsoleCommandTilesProvider((int index) => {
						setProviderIndex(index);
					}));
			}

			/// <summary>
			/// An out-of-range index is logged and ignored, leaving the current server unchanged.
			/// </summary>
			private void setProviderIndex(int index)
			{
				if(index < 0 || index >= providers.Count)
				{
					Debug.Log("Error: invalid provider index [" + index + "]");
					return;
				}
				currentServerIndex = index;
			}
			

			/// <summary>
			/// Rebuilds the NordeVo and NordeVoGenerator builders from the current game settings
			/// and leaves currentServerIndex as it is. Each URL is the settings' base string with
			/// zoom/x/y.png appended directly, for example base + "3/4/2.png" for zoom 3, x 4, y 2.
			/// </summary>
			public void ResetProviders()
			{
				providers.Clear();
				sortedProvidersList.Clear();

				Add(TileProviderServer.NordeVo, (int zoom, int x, int y) => gameSettingsProvider.TilesMainServer + zoom + "/" + x + "/" + y + ".png");
				Add(TileProviderServer.NordeVoGenerator, (int zoom, int x, int y) => gameSettingsProvider.TilesGeneratorServer + zoom + "/" + x + "/" + y + ".png");
			}

			/// <summary>
			/// Registration order sets each server's index; orderedProviders is rebuilt after every
			/// Add so it matches sortedProvidersList, and registering the same server twice makes
			/// Dictionary.Add throw.
			/// </summary>
			private void Add(TileProviderServer tileProviderServer, ServerProviderUrlFunction serverProviderUrlFunction)
			{
				providers.Add(tileProviderServer, serverProviderUrlFunction);
				sortedProvidersList.Add(tileProviderServer);

				orderedProviders = sortedProvidersList.ToArray();
			}


			public TileProviderServer currentServerProvider { get { return sortedProvidersList[currentServerIndex]; } }
			public bool isLastServer { get { return currentServerIndex == sortedProvidersList.Count - 1; } }


			/// <summary>
			/// Stops at the last server: once there, further calls keep the index where it is.
			/// </summary>
			public void switchToNextServer()
			{
				Debug.Log("switchToNextServer: " + isLastServer);
				if (!isLastServer)
				{
					currentServerIndex++;
				}
				Debug.Log("Now on: " + MapTileProvider.currentServerProvider);
			}

			public void ResetServer()
			{
				currentServerIndex = 0;
			}

			public string getUrl(int zoom, int x, int y)
			{
				return getUrl(currentServerProvider, zoom, x, y);
			}

			/// <summary>
			/// A server with no registered builder, such as Osm, gives an empty string.
			/// </summary>
			public string getUrl(TileProviderServer tileProviderServer, int zoom, int x, int y)
			{
				if (providers.ContainsKey(tileProviderServer))
				{
					return providers[tileProviderServer](zoom, x, y);
				}
				return string.Empty;
			}
		}

		/// <summary>
		/// Console command tilesProvider: with no arguments it shows the current server, list
		/// prints each server with its index, and set n selects server n.
		/// </summary>
		public class SolderaConsoleCommandTilesProvider : SolderaConsoleCommand
		{
			public delegate void SetProviderIndexFunction(int index);

			private SetProviderIndexFunction setProviderIndexFunction;

			public SolderaConsoleCommandTilesProvider(SetProviderIndexFunction setProviderIndexFunction) : base("tilesProvider", "There is no available help for this command")
			{
				this.setProviderIndexFunction = setProviderIndexFunction;
			}

			public override void command(string[] args)
			{
				if (args.Length == 0) //  Display current provider
				{
					SolderaConsole.write("Tiles provider server: " + currentServerProvider);
				}
				else if (args.Length == 1 && args[0] == "list")
				{
					list();
				}
				else if (args.Length == 2 && args[0] == "set")
				{
					set(args[1]);
				}
				else
				{
					SolderaConsole.writeError("Invalid arguments or some arguments are missing");
				}
			}

			public void list()
			{
				SolderaConsole.write("Listing all tile server providers");
				for (int i = 0; i < instance.serverProviderManager.orderedProviders.Length; i++)
				{
					SolderaConsole.write(i + ": " + instance.serverProviderManager.orderedProviders[i]);
				}

				SolderaConsole.write("Current provider: " + currentServerProvider);
			}

			/// <summary>
			/// The range is checked here against orderedProviders and again inside
			/// setProviderIndex; a non-numeric argument is reported and nothing changes.
			/// </summary>
			public void set(string indexString)
			{
				int index = -1;
				if (int.TryParse(indexString, out index))
				{
					if (index < 0 || index >= instance.serverProviderManager.orderedProviders.Length)
					{
						SolderaConsole.writeError("invalid index");
						return;
					}

					setProviderIndexFunction(index);
					SolderaConsole.write("Tile server provider now set to " + instance.serverProviderManager.currentServerProvider);
				}
				else
				{
					SolderaConsole.writeError("Second argument must be a number");
				}
			}

			public override void help()
			{
				SolderaConsole.write("Tiles provider help:");
				SolderaConsole.write(" - tilesProvider");
				SolderaConsole.write("   Displays the current provider");
				SolderaConsole.write(" - tilesProvider list");
				SolderaConsole.write("   Lists all available providers");
				SolderaConsole.write(" - tilesProvider set # (number)");
				SolderaConsole.write("   Sets the tiles provider");
			}
		}
		#endregion
	}
}
