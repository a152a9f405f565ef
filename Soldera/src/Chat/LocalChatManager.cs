/*
 * Keeps the local region's chat in sync with the server through queued call actions and a polling
 * coroutine. InitGameActor stores the services and waits until both the factions provider and the
 * game settings report ready; _build then reads the cap and refresh rates, allocates the
 * collections and signals readiness, and OnGameInit issues the first fetch. Each fetch answer
 * carrying a chat is merged into a map of pooled messages keyed by uuid, the visible list is
 * rebuilt newest first, update events go out, dropped messages return to the pool and the next
 * poll is scheduled. The pending fetch, post and report are each kept in one field and matched to
 * answers by action id.
 */
using Com.NordeVo.Calls;
using Com.NordeVo.Calls.CD2;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Core.Model;
using Com.NordeVo.Coroutine;
using Com.NordeVo.Error;
using Com.NordeVo.Localization;
using Faction;
using GameSettings;
using SOLDERA.Map.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ChatMessageDto = Com.NordeVo.Calls.Dto.ChatMessage;
namespace Chat
{
	public class LocalChatManager : BasicModel, IDisposable, ICallActionHandler, ILocalChatProvider, IGlobalChatProvider
    {
        private ICallsMaker _callsMaker;
        /// <summary>
        /// Pending fetch request; non-null while its answer is awaited, which IsLoadingData
        /// reports. Its stored timestamp is read back when the answer arrives.
        /// </summary>
        private CallActionIn _caiGetMessages;
        private CallActionIn _caiPostMessage;
        private CallActionIn _caiReportMessage;
        private ICoroutiner _coroutiner;
        /// <summary>
        /// Handle of the scheduled poll; null when none is stacked.
        /// </summary>
        private string _getMessagesCoroutineId;
        /// <summary>
        /// Visible list of normal and permanent messages together, sorted newest first, so index 0
        /// holds the newest timestamp.
        /// </summary>
        private List<IChatMessage> _aiMessages;
        /// <summary>
        /// Every tracked message keyed by server uuid. Each fetch answer builds the next map in
        /// _dTmpMessages and swaps it in, so the two dictionaries trade roles instead of being
        /// reallocated.
        /// </summary>
        private Dictionary<long, ChatMessage> _dMessages;
        private Dictionary<long, ChatMessage> _dTmpMessages;
        /// <summary>
        /// Non-permanent messages, newest insert first, capped at _maxMessagesCount.
        /// </summary>
        private List<IChatMessage> _aMessagesNormal;
        /// <summary>
        /// Permanent messages, rebuilt from scratch out of each fetch answer.
        /// </summary>
        private List<IChatMessage> _aMessagesPermanent;
        /// <summary>
        /// Reused lists handed to listeners through the ChatEvent; their contents change on the
        /// next fetch answer.
        /// </summary>
        private List<IChatMessage> _aRemoved;
        private List<IChatMessage> _aAdded;
        private int _maxMessagesCount;
        /// <summary>
        /// Delay used when a poll is scheduled without an explicit delay; holds either the normal
        /// or the fast rate.
        /// </summary>
        private float _refreshFrequencySeconds;
        private float _refreshFrequencySecondsNormal;
        private float _refreshFrequencySecondsFast;
        /// <summary>
        /// Single ChatEvent reused for every dispatch.
        /// </summary>
        private ChatEvent _event;
        private IFactionsProvider _factionsProvider;
        private IGameSettingsProvider _mGameSettings;
        private ILocalizer _localizer;
        private bool _isDataLoaded;
        private bool _hasNewMessages;
        /// <summary>
        /// Whether the pending post shows a sent toast; only direct messages set it.
        /// </summary>
        private bool needToast;
        private string _myUserId;
        private string _regionName;
        /// <summary>
        /// Chat id from the last fetch answer; sent with posts and reports.
        /// </summary>
        private long _chatId;
        public LocalChatManager()
        {
        }
        /// <summary>
        /// Runs once; later calls return at once. _checkReady is registered on both providers and
        /// also called directly, so _build happens right away if both are already ready, otherwise
        /// on whichever ready event completes the pair. Both providers must be non-null.
        /// </summary>
        public void InitGameActor(ICallsMaker callsMaker, ICoroutiner coroutiner, IFactionsProvider factionsProvider, ILocalizer localizer, IGameSettingsProvider mGameSettings)
        {
            if (this._isInit)
            {
                return;
            }
            this._callsMaker = callsMaker;
            this._coroutiner = coroutiner;
            this._factionsProvider = factionsProvider;
            this._factionsProvider.AddEventListener("EVT_READY_FOR_GAME_INIT", new EventListener(this._checkReady));
            this._mGameSettings = mGameSettings;
            this._mGameSettings.AddEventListener("EVT_READY_FOR_GAME_INIT", new EventListener(this._checkReady));
            this._localizer = localizer;

            this.InitGameActor();
            this._checkReady();
        }
        public override void OnGameInit()
        {
            this._loadMessagesFromServer();
        }
        public override int OnGameInitHandlingRank
        {
            get
            {
                return 1000;
            }
        }
        /// <summary>
        /// The three post wrappers differ only in the target and sector they pass, using null or -1
        /// for the unused one; only a direct message asks for a toast.
        /// </summary>
        public bool PostChatSimpleMessage(string body)
        {
            return this._postMessage(body, null, -1L, false);
        }
        public bool PostChatDirectMessage(string targetUserId, string body)
        {
            return this._postMessage(body, targetUserId, -1L, true);
        }
        public bool PostChatSectorMessage(long sectorId, string body)
        {
            return this._postMessage(body, null, sectorId, false);
        }
        public bool ReportChatMessage(long messageId)
        {
            return this._reportMessage(messageId);
        }
        /// <summary>
        /// Always returns true; any scheduled poll is cancelled and a fetch is queued at once.
        /// </summary>
        public bool Refresh()
        {
            this._loadMessagesFromServer();
            return true;
        }
        public IChatMessage GetMessageAtIndex(int index)
        {
            if (this._aiMessages == null)
            {
                return null;
            }
            if ((index < 0) || (index >= this._aiMessages.Count))
            {
                return null;
            }
            return this._aiMessages[index];
        }
        /// <summary>
        /// 0 is treated as no id and always yields null.
        /// </summary>
        public IChatMessage GetMessageFromId(long messageId)
        {
            if (messageId == 0L)
            {
                return null;
            }
            if (this._dMessages == null)
            {
                return null;
            }
            ChatMessage result = null;
            this._dMessages.TryGetValue(messageId, out result);
            return result;
        }
        /// <summary>
        /// Null before _build has created the list. The enumerator runs over the live list, so one
        /// kept across the next fetch answer becomes invalid once that answer rebuilds the list.
        /// </summary>
        public IEnumerator<IChatMessage> GetMessages()
        {
            if (this._aiMessages == null)
            {
                return null;
            }
            return this._aiMessages.GetEnumerator();
        }
        /// <summary>
        /// EVT_CHAT_HAS_NEW_MESSAGES_CHANGED goes out only on a true-to-false change.
        /// </summary>
        public void SetMessagesViewed()
        {
            if (!this._hasNewMessages)
            {
                return;
            }
            this._hasNewMessages = false;
            base.DispatchEvent("EVT_CHAT_HAS_NEW_MESSAGES_CHANGED", null);
        }
        /// <summary>
        /// Nothing happens when the chosen rate equals the current one, which includes the case
        /// where the fast and normal rates are equal. Switching to FAST also fetches at once;
        /// switching back only changes the rate for polls scheduled later.
        /// </summary>
        public void SetRefreshMode(ChatDataRefreshMode mode)
        {
            float frequencySeconds = (mode == ChatDataRefreshMode.FAST) ? this._refreshFrequencySecondsFast : this._refreshFrequencySecondsNormal;
            if (frequencySeconds == this._refreshFrequencySeconds)
            {
                return;
            }
            this._refreshFrequencySeconds = frequencySeconds;
            if (mode == ChatDataRefreshMode.FAST)
            {
                this._loadMessagesFromServer();
            }
        }
        public bool IsLoadingData
        {
            get
            {
                return this._caiGetMessages != null;
            }
        }
        public bool IsDataLoaded
        {
            get
            {
                return this._isDataLoaded;
            }
        }
        public int MessagesCount
        {
            get
            {
                if (this._aiMessages == null)
                {
                    return 0;
                }
                return this._aiMessages.Count;
            }
        }
        public bool HasNewMessages
        {
            get
            {
                return this._hasNewMessages;
            }
        }
        public string RegionName
        {
            get
            {
                return this._regionName;
            }
        }
        /// <summary>
        /// Returns false for a null body or while a post is still pending. After queueing the post
        /// it also queues a fetch right away.
        /// </summary>
        private bool _postMessage(string message, string targetUserId = null, long sectorId = -1L, bool needToast = false)
        {
            if (this._caiPostMessage != null)
            {
                return false;
            }
            if (message == null)
            {
                return false;
            }
            this.needToast = needToast;
            this._caiPostMessage = this._callsMaker.AddCallAction(CallActionsUtility.Instance.BuildPostLocalChatMessage(message, this._chatId, targetUserId, sectorId), this);
            this._loadMessagesFromServer();
            return true;
        }
        /// <summary>
        /// Returns false for id 0 or while a report is still pending.
        /// </summary>
        private bool _reportMessage(long messageId)
        {
            if (this._caiReportMessage != null)
            {
                return false;
            }
            if (messageId == 0L)
            {
                return false;
            }
            this._caiReportMessage = this._callsMaker.AddCallAction(CallActionsUtility.Instance.BuildReportLocalChatMessage(messageId, this._chatId), this);
            return true;
        }
        /// <summary>
        /// Any scheduled poll is cancelled first so only one timer runs. The request carries the
        /// newest known timestamp, or 0 when the list is empty: with messages stamped 500 and 300
        /// it sends 500. The new request replaces any pending one, so an answer to the older fetch
        /// no longer matches and is ignored.
        /// </summary>
        private void _loadMessagesFromServer()
        {
            this._stopCoroutineGetMessagesFromServer();
            long timestamp = 0L;
            if (this._aiMessages != null && this._aiMessages.Count > 0)
            {
                timestamp = this._aiMessages[0].Timestamp;
            }
            this._caiGetMessages = this._callsMaker.AddCallAction(CallActionsUtility.Instance.BuildGetLocalChatMessages(timestamp), this);
        }
        private void _stopCoroutineGetMessagesFromServer()
        {
            if (this._getMessagesCoroutineId == null)
            {
                return;
            }
            if (this._coroutiner == null)
            {
                return;
            }
            this._coroutiner.UnstackCoroutine(this._getMessagesCoroutineId);
            this._getMessagesCoroutineId = null;
        }
        /// <summary>
        /// A negative delay is passed on to _callLater, which swaps in the current refresh
        /// frequency. Nothing is scheduled without a coroutiner.
        /// </summary>
        private void _startCoroutineGetMessagesFromServer(float delaySeconds = -1f)
        {
            this._stopCoroutineGetMessagesFromServer();
            if (this._coroutiner == null)
            {
                return;
            }
            this._getMessagesCoroutineId = this._coroutiner.StackCoroutine(this._callLater(delaySeconds), CoroutineChannel.DEFAULT);
        }
        /// <summary>
        /// Waits, then queues a fetch; that fetch's answer schedules the next wait, which is what
        /// keeps polling going.
        /// </summary>
        private IEnumerator _callLater(float delaySeconds = -1f)
        {
            if (delaySeconds < 0f)
            {
                delaySeconds = this._refreshFrequencySeconds;
            }
            yield return new WaitForSeconds(delaySeconds);
            this._loadMessagesFromServer();
            yield break;
        }
        /// <summary>
        /// Answers are matched by action id against the pending request. A cleared request means no
        /// answer is expected, so an answer arriving after the field was cleared is ignored; the
        /// post and report matchers below work the same way.
        /// </summary>
        private bool _isCallAnswerForMeGetMessages(CallActionOut answer)
        {
            if (this._caiGetMessages == null)
            {
                return false;
            }
            if (answer == null)
            {
                return false;
            }
            if (answer.action_id != this._caiGetMessages.action_id)
            {
                return false;
            }
            return true;
        }
        private bool _isCallAnswerForMePostMessage(CallActionOut answer)
        {
            if (this._caiPostMessage == null)
            {
                return false;
            }
            if (answer == null)
            {
                return false;
            }
            if (answer.action_id != this._caiPostMessage.action_id)
            {
                return false;
            }
            return true;
        }
        private bool _isCallAnswerForMeReportMessage(CallActionOut answer)
        {
            if (this._caiReportMessage == null)
            {
                return false;
            }
            if (answer == null)
            {
                return false;
            }
            if (answer.action_id != this._caiReportMessage.action_id)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// A fetch error clears the pending fetch and retries after the fast interval. Post and
        /// report errors each clear their own pending call and both dispatch
        /// EVT_CHAT_ON_ERROR_POST. An answer matching none of the three is ignored.
        /// </summary>
        public void OnCallActionError(CallActionOut result)
        {
            CallError error = (result == null) ? null : result.error;
            if (this._isCallAnswerForMeGetMessages(result))
            {
                this._caiGetMessages = null;
                this._startCoroutineGetMessagesFromServer(this._refreshFrequencySecondsFast);
                base.DispatchEvent("EVT_CHAT_ON_ERROR_GET", this._getEvent(error));
                return;
            }
            if (this._isCallAnswerForMePostMessage(result))
            {
                this._caiPostMessage = null;
                base.DispatchEvent("EVT_CHAT_ON_ERROR_POST", this._getEvent(error));
                return;
            }
            if (this._isCallAnswerForMeReportMessage(result))
            {
                this._caiReportMessage = null;
                base.DispatchEvent("EVT_CHAT_ON_ERROR_POST", this._getEvent(error));
                return;
            }
        }
        public void OnCallActionResult(CallActionOut result)
        {
            if (this._isCallAnswerForMeGetMessages(result))
            {
                if (result.get_local_chat != null && result.get_local_chat.user_id != null)
                {
                    // Kept for _createMessage, which compares it with each new author id to set
                    // AuthorIsMe.
                    this._myUserId = result.get_local_chat.user_id;
                }
                bool regionChanged = false;
                // The region event is held back until the lists are rebuilt, or sent on the
                // missing-chat path, so listeners read the new state.
                if (result.get_local_chat != null && result.get_local_chat.name_region != null && this._regionName != result.get_local_chat.name_region)
                {
                    this._regionName = result.get_local_chat.name_region;
                    regionChanged = true;
                }
                // A changed chat id on an incremental fetch (stored timestamp above 0) means the
                // cached messages belong to another chat. Everything is released, EVT_CHAT_RESET
                // goes out and no poll is scheduled here. With the list now empty, the next fetch
                // sends timestamp 0 and loads the new chat in full. On a full fetch, such as the
                // very first one, the answer is simply processed.
                if (result.get_local_chat != null && this._chatId != result.get_local_chat.chat_id)
                {
                    this._chatId = result.get_local_chat.chat_id;
                    if (this._caiGetMessages.get_local_chat.last_known_message_timestamp > 0L)
                    {
                        this._releaseAllMessages();
                        base.DispatchEvent("EVT_CHAT_RESET", null);
                        this._caiGetMessages = null;
                        return;
                    }
                }
                this._caiGetMessages = null;
                // A missing chat payload is reported as a fetch error and retried after the fast
                // interval.
                if (result.get_local_chat == null || result.get_local_chat.chat == null)
                {
                    this._startCoroutineGetMessagesFromServer(this._refreshFrequencySecondsFast);
                    base.DispatchEvent("EVT_CHAT_ON_ERROR_GET", this._getEvent(ErrorsUtils.GetError(2001)));
                    if (regionChanged)
                    {
                        base.DispatchEvent("EVT_CHAT_REGION_CHANGED", null);
                    }
                    return;
                }
                this._isDataLoaded = true;
                ChatEvent eventData = this._getEvent(null);
                this._aAdded.Clear();
                this._aRemoved.Clear();
                int i = 0;
                List<ChatMessageDto> messages = result.get_local_chat.chat.messages;
                int count = (messages == null) ? 0 : messages.Count;
                // _dTmpMessages collects the next uuid map; the permanent list is rebuilt from
                // this answer alone.
                this._dTmpMessages.Clear();
                this._aMessagesPermanent.Clear();
                i = 0;
                while (i < count)
                {
                    ChatMessageDto chatMessage = messages[i];
                    ChatMessage message;
                    long uuid = chatMessage.uuid;
                    // Messages with uuid 0 are skipped entirely.
                    if (uuid != 0L)
                    {
                        // A known message is reused and taken out of _dMessages, so what remains
                        // there afterwards is exactly the tracked messages this answer did not
                        // list.
                        if (this._dMessages.ContainsKey(uuid))
                        {
                            message = this._dMessages[uuid];
                            this._dMessages.Remove(uuid);
                        }
                        else
                        {
                            message = this._createMessage(chatMessage);
                            this._aAdded.Add(message);
                            // New normal messages go to the front of the normal list, and when it
                            // passes the cap the last, earliest inserted entry moves to _aRemoved:
                            // with a cap of 3, list [c, b, a] and new d, the list becomes [d, c,
                            // b] and a is released after the update events.
                            if (!message.IsPermanent)
                            {
                                this._aMessagesNormal.Insert(0, message);
                                if (this._aMessagesNormal.Count > this._maxMessagesCount)
                                {
                                    ChatMessage evictedMessage = (ChatMessage)this._aMessagesNormal[this._aMessagesNormal.Count - 1];
                                    this._aMessagesNormal.Remove(evictedMessage);
                                    this._aRemoved.Add(evictedMessage);
                                }
                            }
                        }
                        // Every listed message enters the new map, and permanent ones also the new
                        // permanent list. A uuid repeated within one answer reaches Dictionary.Add
                        // twice, which throws.
                        if (message.IsPermanent)
                        {
                            this._aMessagesPermanent.Add(message);
                            this._dTmpMessages.Add(uuid, message);
                        }
                        else
                        {
                            this._dTmpMessages.Add(uuid, message);
                        }
                    }
                    i++;
                }
                // Leftovers not listed in this answer: permanent ones are queued for removal,
                // normal ones are carried into the new map so older normal messages survive
                // incremental fetches.
                Loop.forEach<KeyValuePair<long, ChatMessage>>(this._dMessages, new Loop.ForEachFunction<KeyValuePair<long, ChatMessage>>(this._addToRemoveIfPermanent));
                eventData.AddedMessages = this._aAdded;
                eventData.RemovedMessages = this._aRemoved;
                // HasNewMessages turns on whenever this answer brought at least one message not
                // tracked before.
                if (this._aAdded.Count > 0)
                {
                    this._hasNewMessages = true;
                    base.DispatchEvent("EVT_CHAT_HAS_NEW_MESSAGES_CHANGED", null);
                }
                // EVT_CHAT_WILL_UPDATE fires while _aiMessages still holds the previous list.
                base.DispatchEvent("EVT_CHAT_WILL_UPDATE", eventData);
                this._aiMessages.Clear();
                this._aiMessages.AddRange(this._aMessagesNormal);
                this._aiMessages.AddRange(this._aMessagesPermanent);
                // Newest first, so index 0 supplies the next fetch's timestamp.
                this._aiMessages.Sort(new Comparison<IChatMessage>(this._messagesSorter));
                // Swap instead of copy: the new map becomes current and the old one, once cleared,
                // becomes the scratch map for the next answer.
                Dictionary<long, ChatMessage> dMessages = this._dMessages;
                this._dMessages = this._dTmpMessages;
                this._dTmpMessages = dMessages;
                this._dTmpMessages.Clear();
                if (regionChanged)
                {
                    base.DispatchEvent("EVT_CHAT_REGION_CHANGED", null);
                }
                base.DispatchEvent("EVT_CHAT_UPDATED", eventData);
                // Removed messages are released only after EVT_CHAT_UPDATED, so listeners can
                // still read them through RemovedMessages during that event.
                count = this._aRemoved.Count;
                i = 0;
                while (i < count)
                {
                    this._releaseMessage((ChatMessage)this._aRemoved[i]);
                    i++;
                }
                // Regular polling resumes at the current refresh frequency.
                this._startCoroutineGetMessagesFromServer(-1f);
                return;
            }
            else if (this._isCallAnswerForMePostMessage(result))
            {
                // The toast flag was set by whichever post was queued, and only one post can be
                // pending.
                if (this.needToast)
                {
                    ToastManager.GetInstance().CreateToast(this._localizer.GetLocalizedText("TOAST_MESSAGE_SENT", "Your message has been send"), Color.white);
                }
                this._caiPostMessage = null;
                base.DispatchEvent("EVT_CHAT_POSTED", null);
                return;
            }
            else if (this._isCallAnswerForMeReportMessage(result))
            {
                // The id comes from the pending report request, not from the answer. The message
                // is flagged as not reportable until it is reset or refilled; no toast is shown
                // when the message is no longer tracked.
                long uuid2 = this._caiReportMessage.report_local_chat_message.uuid;
                if (uuid2 != 0L)
                {
                    IChatMessage messageFromId = this.GetMessageFromId(uuid2);
                    if (messageFromId != null)
                    {
                        ((ChatMessage)messageFromId).IsReportable = false;
                        ToastManager.GetInstance().CreateToast(this._localizer.GetLocalizedText("TOAST_MESSAGE_REPORT_MESSAGE", "You have report this message"), Color.white);
                    }
                }
                this._caiReportMessage = null;
                base.DispatchEvent("EVT_CHAT_REPORTED", null);
                return;
            }
        }
        /// <summary>
        /// Runs on each leftover after a fetch answer; the error log covers a key that is already
        /// present in the new map.
        /// </summary>
        private void _addToRemoveIfPermanent(KeyValuePair<long, ChatMessage> kvp)
        {
            if (kvp.Value.IsPermanent)
            {
                this._aRemoved.Add(kvp.Value);
            }
            else if (this._dTmpMessages != null && !this._dTmpMessages.ContainsKey(kvp.Key))
            {
                this._dTmpMessages.Add(kvp.Key, kvp.Value);
            }
            else
            {
                UnityEngine.Debug.LogError("WHAT?! DOUBLED MESSAGE IN LOCAL CHAT! (or _dTmpMessages is null)");
            }
        }
        /// <summary>
        /// Descending by timestamp: comparing 300 with 500 returns 1, so 500 sorts first. List.Sort
        /// is not stable, so messages with equal timestamps may change order between rebuilds.
        /// </summary>
        private int _messagesSorter(IChatMessage a, IChatMessage b)
        {
            if (a.Timestamp > b.Timestamp)
            {
                return -1;
            }
            if (a.Timestamp < b.Timestamp)
            {
                return 1;
            }
            return 0;
        }
        /// <summary>
        /// Cancels polling and forgets all pending calls, so their answers are ignored. Returns
        /// early when _build never ran; otherwise every message in the visible list goes back to
        /// the pool before all collections are cleared.
        /// </summary>
        private void _releaseAllMessages()
        {
            this._stopCoroutineGetMessagesFromServer();
            this._caiGetMessages = null;
            this._caiPostMessage = null;
            this._caiReportMessage = null;
            if (this._aiMessages == null)
            {
                return;
            }
            int count = (this._aiMessages == null) ? 0 : this._aiMessages.Count;
            int i = 0;
            while (i < count)
            {
                ChatMessage message = (ChatMessage)this._aiMessages[i];
                ChatMessagePool.ReleasePooledMessage(message);
                i++;
            }
            this._aiMessages.Clear();
            this._dMessages.Clear();
            this._dTmpMessages.Clear();
            this._aMessagesNormal.Clear();
            this._aMessagesPermanent.Clear();
            this._aAdded.Clear();
            this._aRemoved.Clear();
            this._isDataLoaded = false;
        }
        /// <summary>
        /// Teardown only runs after init. The early return in _releaseAllMessages covers disposal
        /// before _build created the collections.
        /// </summary>
        public override void Dispose()
        {
            if (this._isInit)
            {
                this._event = null;
                if (this._factionsProvider != null)
                {
                    this._factionsProvider.RemoveEventListener("EVT_READY_FOR_GAME_INIT", new EventListener(this._checkReady));
                    this._factionsProvider = null;
                }
                if (this._mGameSettings != null)
                {
                    this._mGameSettings.RemoveEventListener("EVT_READY_FOR_GAME_INIT", new EventListener(this._checkReady));
                    this._mGameSettings = null;
                }
                this._localizer = null;
                this._releaseAllMessages();
                this._aiMessages = null;
                this._dMessages = null;
                this._dTmpMessages = null;
                this._aMessagesNormal = null;
                this._aMessagesPermanent = null;
                this._aAdded = null;
                this._aRemoved = null;
                this._myUserId = null;
                this._regionName = null;
                this._chatId = 0L;
            }
            base.Dispose();
        }
        /// <summary>
        /// Pairs a pooled record with a pooled wrapper; the wrapper then owns the record and
        /// returns it to the data pool when reset.
        /// </summary>
        private ChatMessage _createMessage(ChatMessageDto dto)
        {
            if (dto == null)
            {
                return null;
            }
            ChatMessageData pooledMessageData = ChatMessageDataPool.GetPooledMessageData();
            pooledMessageData.UpdateWithDto(dto, true);
            ChatMessage pooledMessage = ChatMessagePool.GetPooledMessage();
            pooledMessage.UpdateWithData(pooledMessageData, this._myUserId);
            return pooledMessage;
        }
        /// <summary>
        /// The id is read before release because Reset drops the record and MessageId would then
        /// read 0. The message is then taken out of every collection it might be in.
        /// </summary>
        private void _releaseMessage(ChatMessage message)
        {
            if (message == null)
            {
                return;
            }
            long messageId = message.MessageId;
            ChatMessagePool.ReleasePooledMessage(message);
            if (messageId != 0L)
            {
                this._dMessages.Remove(messageId);
                this._dTmpMessages.Remove(messageId);
            }
            this._aMessagesNormal.Remove(message);
            this._aMessagesPermanent.Remove(message);
            this._aiMessages.Remove(message);
        }
        /// <summary>
        /// Returns the shared event with the given error and RemovedMessages cleared; AddedMessages
        /// keeps its last value until a fetch answer sets it again.
        /// </summary>
        private ChatEvent _getEvent(CallError error = null)
        {
            if (this._event == null)
            {
                this._event = new ChatEvent();
            }
            this._event.Error = error;
            this._event.RemovedMessages = null;
            return this._event;
        }
        /// <summary>
        /// Needs both providers ready; once they are, both listeners are removed so the events lead
        /// to _build only once.
        /// </summary>
        private void _checkReady()
        {
            if (!this._factionsProvider.IsReady || !this._mGameSettings.IsReady)
            {
                return;
            }
            this._factionsProvider.RemoveEventListener("EVT_READY_FOR_GAME_INIT", new EventListener(this._checkReady));
            this._mGameSettings.RemoveEventListener("EVT_READY_FOR_GAME_INIT", new EventListener(this._checkReady));
            this._build();
        }
        /// <summary>
        /// The game-settings cap wins, and 0 or less falls back to the factions provider: a setting
        /// of 0 and a provider cap of 50 gives 50. Polling starts at the normal rate. Readiness is
        /// signalled last, once every collection exists.
        /// </summary>
        private void _build()
        {
            this._maxMessagesCount = this._mGameSettings.LocalChatMaxNormalMessagesCount;
            if (this._maxMessagesCount <= 0)
            {
                this._maxMessagesCount = this._factionsProvider.ChatMaxNormalMessagesCount;
            }
            this._refreshFrequencySecondsNormal = this._factionsProvider.ChatRefreshRateSecondsNormal;
            this._refreshFrequencySecondsFast = this._factionsProvider.ChatRefreshRateSecondsFast;
            this._refreshFrequencySeconds = this._refreshFrequencySecondsNormal;
            this._aiMessages = new List<IChatMessage>();
            this._dMessages = new Dictionary<long, ChatMessage>();
            this._dTmpMessages = new Dictionary<long, ChatMessage>();
            this._aMessagesNormal = new List<IChatMessage>();
            this._aMessagesPermanent = new List<IChatMessage>();
            this._aAdded = new List<IChatMessage>();
            this._aRemoved = new List<IChatMessage>();
            this._setReadyForGameInit();
        }
    }
}
