/*
 * Lazily created singleton that holds the current Android activity and caches Java plugin objects
 * keyed by Java class name. Register loads a class, calls its static "instance" method, optionally
 * passes the activity through setContext, and stores the result once per key. GetJavaObj returns
 * the cached object, or null for a key that was never registered, so Register must come first.
 */
using UnityEngine;
using System.Collections.Generic;

namespace SOLDERA.Utils
{
    public class AndroidBridgeNatif {
        public const string MILPLUGIN_KEY_GET_COUNTRY_CODE = "com.NordeVo.milplugingetcountrycode.GetCountryCodeClass";
        public const string MILPLUGIN_KEY_HANDLE_EXCEPTION = "com.NordeVo.milpluginexception.HandleExceptionClass";
        public const string MILPLUGIN_KEY_GET_LAT_LNG = "com.NordeVo.milplugingetlatlng.GetLatLngClass";
        public const string MILPLUGIN_KEY_GET_USER_EMAIL = "com.NordeVo.milplugingetuseremail.GetUserEmailClass";

        private bool alreadyInit = false;
        private Dictionary<string, AndroidJavaObject> androidJavaObj = new Dictionary<string, AndroidJavaObject>();
        /// <summary>
        /// The field initializer reads the activity before the constructor runs, and Init then
        /// reads it again and overwrites it.
        /// </summary>
        private AndroidJavaObject context = (new AndroidJavaClass("com.unity3d.player.UnityPlayer")).GetStatic<AndroidJavaObject>("currentActivity");
        
        static private AndroidBridgeNatif instance = null;
        
        static public AndroidBridgeNatif GetInstance() {
            if (instance == null) {
                instance = new AndroidBridgeNatif();
            }
            return instance;
        }

        // Constructeur
        public AndroidBridgeNatif() {
            Init();
        }
        
        public AndroidJavaObject Context {
            get {
                return context;
            }
        }
        
        // Permet d'initialiser le contexte
        private void Init() {
            using (AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
                context = player.GetStatic<AndroidJavaObject>("currentActivity");
            }
			
            this.alreadyInit = true;
        }
        
        // Permet de définoir une classe JAVA comme classe natif
        public void Register( string key, bool i_passContext = true ) {
            // Registering the same key again does nothing, so callers can register right before
            // every use without creating duplicate plugin objects.
            if (!androidJavaObj.ContainsKey(key)) {
                using (AndroidJavaClass androidClass = new AndroidJavaClass(key)) {
                    AndroidJavaObject obj = androidClass.CallStatic<AndroidJavaObject>("instance");
                    if (i_passContext) {
                        obj.Call("setContext", context);
                    }
                    this.androidJavaObj.Add(key, obj);
                }
            }
        }
        
        // Permet de récupéré une plugin JAVA en utilisant sa clé
        public AndroidJavaObject GetJavaObj(string key) {
            if (!this.alreadyInit) {
                this.Init();
            }
            if (this.androidJavaObj.ContainsKey(key)) {
                return this.androidJavaObj[key];
            }
            return null;
        }
    }
}
