namespace Com.NordeVo.LifeCycle
{
  /// <summary>
  /// Event names used by the life cycle commands.
  /// </summary>
  public class LifeCycleEvent {
    public const string EVT_CTR_APP_BACKGROUND = "EVT_CTR_APP_BACKGROUND";
    
    public const string EVT_CTR_APP_FOREGROUND = "EVT_CTR_APP_FOREGROUND";
    
    // forces the game to do a background / foreground cycle
    public const string EVT_CTR_SIMULATE_BG_FG = "EVT_CTR_SIMULATE_BG_FG";
  }

}
