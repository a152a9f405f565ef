/*
 * Turns phylactere events into comic-bubble changes in the comm room. A push event localizes the
 * event's text key, with format parameters when given, and shows the result in the bubble. A pop
 * event dismisses the bubble. PhylactereEvent is the payload and names both event types.
 */
using Com.NordeVo.Core.Event;
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Localization;

using Soldera.CommRoom;

public class CmdManagePhylactere : BasicController
{
    #region Member(s)
    Com.NordeVo.Localization.ILocalizer localizer;
    private PhylactereEvent evt = new PhylactereEvent();
    #endregion

    #region Class constructor(s)
    public CmdManagePhylactere(Com.NordeVo.Localization.ILocalizer i_localizer)
    {
        localizer = i_localizer;
    }

    #endregion

    #region Method(s)
    public override void HandleEvent( string eventType, IEventData data )
    {
        // The as cast yields null for a payload of another type. The push case then returns, while
        // the pop case never reads evt.
        evt = data as PhylactereEvent;
        switch (eventType)
        {
            case PhylactereEvent.EVT_CTR_PHYLACTERE_PUSH:
                if (evt == null)
                {
                    return;
                }
                // Without a key there is nothing to localize, so the bubble is left unchanged.
                if (string.IsNullOrEmpty(evt.LocalizedTextKey))
                {
                    return;
                }
                string refreshedText;
                // A null Params picks the overload without format arguments; both overloads
                // receive DefaultText.
                if (evt.Params == null)
                {
                    refreshedText = localizer.GetLocalizedText(evt.LocalizedTextKey, evt.DefaultText);
                }
                else
                {
                    refreshedText = localizer.GetLocalizedText(evt.LocalizedTextKey, evt.Params, evt.DefaultText);
                }
                // An empty localized result also leaves the current bubble untouched rather than
                // blanking it.
                if (!string.IsNullOrEmpty(refreshedText))
                {
                    CommRoom.instance.RefreshComicBubble(refreshedText, true);
                }
                break;

            case PhylactereEvent.EVT_CTR_PHYLACTERE_POP:
                CommRoom.instance.DismissComicBubble();
                break;
        }
    }

    public override void Dispose()
    {
        localizer = null;
        base.Dispose();
    }

    #endregion
}

public class PhylactereEvent : IEventData
{
    #region Event
    public const string EVT_CTR_PHYLACTERE_PUSH = "EVT_CTR_PHYLACTERE_PUSH";

    public const string EVT_CTR_PHYLACTERE_POP = "EVT_CTR_PHYLACTERE_POP";
    #endregion // Event
    /// <summary>
    /// Params, LocalizedTextKey and DefaultText feed the localizer directly; only LocalizedTextKey
    /// must be non-empty for a push to do anything.
    /// </summary>
    public object[] Params;
    public string LocalizedTextKey;
    public string DefaultText;
}
