/*
 * Holds localized texts in memory, grouped by category, and serves lookups from the DEFAULT
 * category with optional variable injection. Each category's text db provider is registered with
 * listeners. When a provider completes loading, its labels are copied into that category's
 * dictionary, the provider's data is released, and the manager is marked ready for game init.
 * Lookups and additions log an error and return early until init is done and the manager is ready.
 * The nested provider loads, saves and versions one category's text file per language, using
 * threaded serializer and deserializer jobs stacked on the coroutiner.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Model;
using Com.NordeVo.Protobuf;
using Com.NordeVo.Threading;
using Com.NordeVo.Utility;
using Com.NordeVo.Version;

namespace Com.NordeVo.Localization
{

  /// <summary>
  /// Defines string / texture keys to localized resources for the available languages.
  /// </summary>
  public class LocalizationManager : BasicModel, ILocalizer
  {
    
    public const string CATEG_DEFAULT = "DEFAULT";
    
    private const string _EMPTY = "";
    
    // dic{categ, dic{key, value}}
    private Dictionary<string, Dictionary<string, string>> _textsByCateg; 

    // {categ, provider}
    private Dictionary< string, ITextDbProvider > _dbManagers;

    public LocalizationManager() : base()
    {
    }

    public void InitGameActor(ITextDbProvider dbProvider) {
      // A second call returns here, so only the provider from the first call is registered through
      // this method.
      if(_isInit) return;

      _textsByCateg = new Dictionary<string, Dictionary<string, string>>();

      _dbManagers = new Dictionary< string, ITextDbProvider >();

      // provide basic pause behavior, init is blocked when loading / deserializing text db
      InitGameActor();

      // do not wait for init to register to dh, as db loading is perfectly concurrent with other init 
      // process, and db content updating procedures/processes begin as soon as necessary events are received
      _registerDbManager(dbProvider);
    }
    
    public string GetLocalizedText(string key)
    {
      // Passing the key as the default makes a missing key come back as the key itself. For
      // example, "btn_ok" with no entry returns "btn_ok".
      return GetLocalizedText(key, key);
    }

    public string GetLocalizedText(string key, Dictionary<string, object> injectParams)
    {
      // The default is null here, so a missing key also falls back to the key before variables are
      // injected.
      return GetLocalizedText(key, injectParams, null);
    }

    public string GetLocalizedText(string key, object[] injectParams)
    {
      return GetLocalizedText(key, injectParams, null);
    }

    public string GetLocalizedText(string key, string defaultText)
    {
      // just in case...
      if(!_isInit || !IsReady){
        Debug.LogError("LocalizationManager" + "::" + "GetLocalizedText" + " - Not ready! (listen to BasicEventTypes.COMPLETE)");
        return string.Empty;
      }

      if(key == null){
        Debug.LogError("LocalizationManager" + "::" + "GetLocalizedText" + " - Invalid null key!");
        return string.Empty;
      }

      Dictionary<string, string> texts = null;
      // Only the DEFAULT category is read, so texts loaded under other categories are never
      // returned by this method.
      if(!_textsByCateg.TryGetValue(CATEG_DEFAULT, out texts)) {
        return string.Empty; // when no text localization package is loaded
      }

      string text = string.Empty;
      if(!texts.TryGetValue(key, out text)){
        // An unknown key returns defaultText, or the key when defaultText is null. A known key
        // returns its stored value, even when that value is empty.
        return defaultText == null ? key : defaultText;
      }
      
      return text;
    }

    public string GetLocalizedText(string key, Dictionary<string, object> injectParams, string defaultText)
    {
      // The text is resolved first and its placeholders are filled afterwards, so a fallback key
      // or default text gets injected too.
      return StringUtility.InjectVars(
        GetLocalizedText(key, defaultText), 
        injectParams);
    }
    
    public string GetLocalizedText(string key, object[] injectParams, string defaultText)
    {       
      return StringUtility.InjectVars(
        GetLocalizedText(key, defaultText), 
        injectParams);
    }

    public void AddIntoDefaultCategory (string key, string value) {
      // just in case...
      if(!_isInit || !IsReady){
        Debug.LogError("LocalizationManager" + "::" + "AddIntoDefaultCategory" + " - Not ready! (listen to BasicEventTypes.COMPLETE)");
        return;
      }

      Dictionary<string, string> texts = null;
      if(!_textsByCateg.TryGetValue(CATEG_DEFAULT, out texts)) {
        // Creates the DEFAULT category if no package has loaded yet. A later load of DEFAULT
        // clears this dictionary, which drops any texts added here.
        _textsByCateg.Add(CATEG_DEFAULT, texts = new Dictionary<string, string>());
      }

      // Overwrites an existing value instead of throwing, as Dictionary.Add would for a duplicate
      // key.
      if(texts.ContainsKey(key))
        texts[key] = value;
      else
        texts.Add(key, value);
    }
    
    // ---------------------------------------------------------------------
    #region IEventReceiver implementation

    public bool IsReady { get { return IsReadyForGameInit; } }


    #endregion

    // ---------------------------------------------------------------------
    #region IDisposable implementation
    
    public override void Dispose(){
      // Providers only exist after init, so an uninitialized manager goes straight to base
      // disposal.
      if(_isInit) {

        foreach (KeyValuePair< string, ITextDbProvider > pair in _dbManagers ){

          ITextDbProvider provider = pair.Value;
          
          // unreferencing current manager
          provider.RemoveEventListener(BasicEventTypes.COMPLETE, _onDbManagerEvent);
          provider.RemoveEventListener(BasicEventTypes.ERROR, _onDbManagerEvent);

          // dispose the manager
          provider.Dispose();
        }
        _dbManagers.Clear();
      }

      base.Dispose();
    }
    
    #endregion

    // --------------- PRIVATE -----------------
    
    private void _registerDbManager (ITextDbProvider dbManager) {

      // Both events go to the same handler, which switches on the event type.
      dbManager.AddEventListener(BasicEventTypes.COMPLETE, _onDbManagerEvent);
      dbManager.AddEventListener(BasicEventTypes.ERROR, _onDbManagerEvent);
      // Dictionary.Add throws if a provider for the same category is already registered.
      _dbManagers.Add(dbManager.Categ, dbManager);
      
      // A provider that already holds its db is applied at once instead of waiting for COMPLETE.
      if(dbManager.IsDbLoaded) _updateDataInMemory (dbManager.LocalizedLabels, dbManager.Categ);
    }
    
    private void _onDbManagerEvent(string eventType, IEventDispatcher target) {
      ITextDbProvider dbManager = (ITextDbProvider)target;
      
      switch(eventType) {
      case BasicEventTypes.COMPLETE: 
        _updateDataInMemory(dbManager.LocalizedLabels, dbManager.Categ);
        break;
        
      case BasicEventTypes.ERROR: 
        // On error the category keeps whatever texts it had, and readiness is not set.
        Debug.LogError("LocalizationManager" + "::" + "_onDbManagerEvent" + ":: Db loading error!");
        break;
      }
    }
    
    private void _updateDataInMemory(LocalizedLabels lLabels, string categ) {
      if(!_isInit) return;

      Dictionary<string, string> texts = null;
      // An existing category is emptied before refilling, so a reload replaces its texts instead
      // of merging them. Add throws if the labels contain the same key twice.
      if(!_textsByCateg.TryGetValue(categ, out texts)) {
        _textsByCateg.Add(categ, texts = new Dictionary<string, string>());
      }else {
        texts.Clear();
      }
      
      for(int i = lLabels.items.Count, n = 0; n < i; ++n) {
        LabelValue item = lLabels.items[n];
        texts.Add(item.key, item.value);
      }

      // text is loaded and well parsed in final locale, we can free the bytes
      _dbManagers[categ].ReleaseDb();
      
      // Readiness is set by the first category that finishes loading, not after all registered
      // categories have loaded.
      if(!IsReadyForGameInit) _setReadyForGameInit();
    }

    // ============================ CLASSES ============================

    /// <summary>
    /// A text categ db update aware.
    /// </summary>
    public class TextCategDbUpdateAware : BasicDbUpdateAware<LocalizationSet>, ITextDbProvider
    {
      private string _language;
      private LocalizedLabels _labels;
      
      private ThreadedSerializer _serializer;
      private ThreadedDeserializer _deserializer;

      private string _categ;
			
      /// <summary>
      /// The db type passed to the base is "TEXT_" plus the category, for example "TEXT_DEFAULT".
      /// _getFileEndPath later removes that prefix.
      /// </summary>
      public TextCategDbUpdateAware(
        string language,
        string categ, 
        IDbVersionsProvider dbVersionsProvider, 
        Config.ILocalPathsConfig pathsConfig,
        Coroutine.ICoroutiner coroutiner,
        string playerPrefKeyPrefix) : base(
          "TEXT_" + categ,
          dbVersionsProvider, 
          pathsConfig,
          coroutiner,
          "LocalizationManager" + categ)
      {
        _language = language;
        _categ = categ;
      }

      public LocalizedLabels LocalizedLabels { get { return _labels; } }

      public string Categ { get { return _categ; } }

      public string Language { get { return _language; } }

      protected override void _buildSerializer() {
        _serializer = new ThreadedSerializer();
        _serializer.AddEventListener(BasicEventTypes.COMPLETE, _onSerialized);
      }
      
      protected override void _buildDeserializer() {
        _deserializer = new ThreadedDeserializer();
        _deserializer.AddEventListener(BasicEventTypes.COMPLETE, _onDeserialized);
      }
      
      protected override void _disposeSerializer() {
        if(_serializer != null) {
          _serializer.RemoveEventListener(BasicEventTypes.COMPLETE, _onSerialized);
          _serializer.Dispose();
          _serializer = null;
        }
      }

      protected override void _disposeDeserializer() {
        if(_deserializer != null) {
          _deserializer.RemoveEventListener(BasicEventTypes.COMPLETE, _onDeserialized);
          _deserializer.Dispose();
          _deserializer = null;
        }
      }

      protected override void _runSerializer(string filePath, int version) {
        _resetSerializer();
        _serializer.CurrentLanguage = _language;
        _serializer.FilePath = filePath;
        _serializer.In = _db;
        _serializer.Version = version;
        // Saving runs on the local-files-saving channel, and the coroutine id is kept in
        // _coroutineId.
        _coroutineId = _coroutiner.StackCoroutine(_serializer.Run(), Coroutine.CoroutineChannel.LOCAL_FILES_SAVING);
      }
      
      protected override void _runDeserializer(byte[] bytes, bool fromBundle) {
        _resetDeserializer();
        _deserializer.In = bytes;
        _deserializer.FromBundle = fromBundle;
        // Deserializing runs on the proto channel. FromBundle is carried on the job so
        // _deserializerIsFromBundle can report where the bytes came from.
        _coroutineId = _coroutiner.StackCoroutine(_deserializer.Run(), Coroutine.CoroutineChannel.PROTO_SER);
      }

      protected override void _resetSerializer(){
        _serializer.Reset();
      }
      
      protected override void _resetDeserializer(){
        _deserializer.Reset();
      }
      
      protected override bool _deserializerIsFromBundle() {
        return _deserializer.FromBundle;
      }
      
      protected override void _fillDbFromDeserializer() {
        _labels = _deserializer.Out;
      }
      
      protected override void _saveLocalVersionFromSerializer() {
        if(_serializer.Failed) {
          Debug.LogError("TextCategDbUpdateAware" + "::" + "_saveLocalVersionFromSerializer" + " - Db saving error!");
          // Released so that no completion is reported for labels that were not saved.
          ReleaseDb();
          DispatchEvent(BasicEventTypes.ERROR);
          return;
        }
        // The written version is stored in PlayerPrefs only after a successful save, and only then
        // do the current language's labels become the held db.
        PlayerPrefs.SetInt(_pp_key_local_version, _serializer.Version);
        _labels = _serializer.Out;
      }
      
      protected override int _getVersionFromDb() {
        // -1 is returned when no labels are held.
        if(_labels == null) return -1;
        return _labels.version;
      }

      protected override string _getFileEndPath(string dbType){
        // Drops the 5-character "TEXT_" prefix; for category DEFAULT the path ends in
        // "/txt/{0}.default.soldera".
        return "/txt/{0}." + dbType.Substring(5).ToLower() + ".soldera";
      }
      
      protected override string _checkFilePath(string filePath){
        // Fills the {0} placeholder with the language, e.g. "/txt/en.default.soldera" for language
        // "en".
        return base._checkFilePath(StringUtility.InjectVars(filePath, _language));
      }

      /// <summary>
      /// Clears the labels along with the base data, so LocalizedLabels is null once the manager
      /// has copied them.
      /// </summary>
      public override void ReleaseDb()
      {
        base.ReleaseDb();

        _labels = null;
      }

      // ============================ CLASSES ============================

      /// <summary>
      /// A threaded text serializer.
      /// </summary>
      private class ThreadedSerializer: ThreadedJob 
      {
        public string FilePath;
        public LocalizationSet In;
        public string CurrentLanguage;
        public LocalizedLabels Out;
        public int Version;
        public bool Failed;
        
        public ThreadedSerializer() {}
        
        /// <summary>
        /// Writes every language in the set to its own file, with the path filled in with that
        /// language code, and stamps each one with Version. Out keeps the entry whose code matches
        /// CurrentLanguage, or stays null if none matches.
        /// </summary>
        protected override void _threadedFunction () {
          
          // With no input or no path, nothing is written and Failed stays false.
          if(In == null || FilePath == null) return;
          
          // update local version and serialize (not updated from server, only when a new version is saved)
          try {
            for(int i = In.items.Count, n = 0; n < i; ++n) {
              LocalizedLabels labels = In.items[n];
              string lang = labels.lang_code;
              
              if(lang == CurrentLanguage) Out = labels;
              
              labels.version = Version;
              
              // if one fails, whole is canceled
              ProtoLoader.saveObjectToPath(StringUtility.InjectVars(FilePath, lang), labels);
            }
            
          }catch(Exception) {
            // The failed flag marks the save as failed, even if some files were already written.
            Out = null;
            Failed = true;
          }
        }
        
        public override ThreadedJob Reset () {
          ThreadedJob job = base.Reset();
          // When the base refuses the reset and returns null, the job's fields keep their values.
          if(job == null) return null;
          Failed = false;
          
          FilePath = null;
          In = null;
          CurrentLanguage = null;
          Out = null;
          Version = 0;
          
          return this;
        }
        
        public override void Dispose () {
          // The guard stops a second Dispose from reaching base.Dispose again.
          if(_disposed) return;
          Failed = false;
          
          FilePath = null;
          In = null;
          CurrentLanguage = null;
          Out = null;
          Version = 0;
          
          base.Dispose ();
        }
      }
    }
  
    /// <summary>
    /// A threaded text deserializer.
    /// </summary>
    private class ThreadedDeserializer : ThreadedJob 
    {
      public byte[] In;
      public LocalizedLabels Out;
      public bool FromBundle;
      
      public ThreadedDeserializer() {}
      
      /// <summary>
      /// Out stays null when no bytes were given and is set to null on a parse exception, so a null
      /// Out marks a failed read.
      /// </summary>
      protected override void _threadedFunction () {
        if(In == null) return;
        
        try{
          Out = ProtoLoader.deserializeProtoObject<LocalizedLabels>(In);
        } catch(Exception) {
          Out = null;
        }
      }
      
      public override ThreadedJob Reset () {
        ThreadedJob job = base.Reset();
        // When the base refuses the reset and returns null, the job's fields keep their values.
        if(job == null) return null;
        
        In = null;
        Out = null;
        FromBundle = false;
        
        return this;
      }
      
      public override void Dispose () {
        if(_disposed) return;
        
        In = null;
        Out = null;
        FromBundle = false;
        
        base.Dispose ();
      }
    }

  }
  
}
