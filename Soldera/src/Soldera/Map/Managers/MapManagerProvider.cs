using UnityEngine;
using SOLDERA.Map;
using SOLDERA.Map.UI;

namespace SOLDERA.Map.Managers {
    /// <summary>
    /// Provides managers (usually as singletons for better performance relative to FindObject) to other components that needs it.
    /// </summary>
    public class MapManagerProvider : MonoBehaviour {

        /// <summary>
        /// The map managers group.
        /// </summary>
        private static GameObject mapManagers = null;
        /// <summary>
        /// The map UI managers group.
        /// </summary>
        private static GameObject mapUIManagers;
        /// <summary>
        /// The map controller.
        /// </summary>
        private static MapController mapController;
        /// <summary>
        /// The map UI manager.
        /// </summary>
        private static SOLDERA.Map.UI.MapUI mapUIManager;

        /// <summary>
        /// Private constructor: everything is reached through the static members.
        /// </summary>
        private MapManagerProvider() {
        }

        public static GameObject MapManagers {
            get {
                // The Unity null check also catches a destroyed object, so the group is looked up
                // again after a scene reload.
                if(mapManagers == null) {
                    // The lookup is by exact object name; renaming the scene object makes this
                    // return null.
                    mapManagers = GameObject.Find("[MapManagers]");
                }
                return mapManagers;
            }
        }

        public static GameObject MapUIManagers {
            get {
                if(mapUIManagers == null) {
                    mapUIManagers = GameObject.Find("[MapUIManagers]");
                }
                return mapUIManagers;
            }
        }

        public static MapController MapController {
            get {
                if(mapController == null) {
                    // Needs MapManagers to exist; if the group is not found this call throws.
                    mapController = MapManagers.GetComponent<MapController>();
                }
                return mapController;
            }
        }

        public static SOLDERA.Map.UI.MapUI MapUIManager {
            get {
                if(mapUIManager == null) {
                    mapUIManager = MapUIManagers.GetComponent<SOLDERA.Map.UI.MapUI>();
                }
                return mapUIManager;
            }
        }

        /// <summary>
        /// Call when the map scene unloads so stale references are not returned.
        /// </summary>
        public static void CleanManagers() {
            mapUIManager = null;
            mapUIManagers = null;
            mapManagers = null;
            mapController = null;
        }

        void OnApplicationQuit() {
            Destroy(this);
        }
    }
}
