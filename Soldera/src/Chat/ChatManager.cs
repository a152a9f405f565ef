/*
 * Keeps a chat message list in step with a server by polling. After both providers report ready,
 * the collections are built; on game init a get-messages call is queued, and its answer is merged
 * into the current list. The merge adds new messages, drops collected or vanished permanent ones,
 * sorts newest first, raises will-update and updated events, then schedules the next poll through
 * a coroutine. Posting uses the same calls maker and also starts a reload. Collected message ids
 * live in the user backup, split by faction tag, and each change is announced through a controller
 * event. Messages are pooled objects, returned to the pool when removed.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using SOLDERA.Map;
using SOLDERA.Map.Utils;

using Soldera.Utils;

using Com.NordeVo.Calls;
using CallActionsUtility = Com.NordeVo.Calls.CD2.CallActionsUtility;
using Com.NordeVo.Calls.Dto;
using ChatMessageDTO = Com.NordeVo.Calls.Dto.ChatMessage;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Core.Model;
using Com.NordeVo.Coroutine;
using Com.NordeVo.Error;
using Com.NordeVo.Localization;

using Faction;

using Users;

namespace Chat
{
	public class ChatManager : BasicModel, ICallActionHandler, IChatManager
	{
		public ChatManager() { }
		/// <summary>
		/// Returns early once initialized. It subscribes _checkReady to both providers and then
		/// calls it directly, so the build happens now if both are already ready, or later from
		/// their ready events. Both providers must be non-null because _checkReady dereferences
		/// them.
		/// </summary>
		public void InitGameActor( ICallsMaker callsMaker, ICoroutiner coroutiner, IFactionsProvider factionsProvider, IUserBackupProvider backupProvider, string setUserBackupChangedEvent, ILocalizer localizer )
		{
			if( _isInit ) return;

			_callsMaker = callsMaker;
			_coroutiner = coroutiner;
			_evtSetUserBackupChanged = setUserBackupChangedEvent;

			_factionsProvider = factionsProvider;
			_factionsProvider.AddEventListener( "EVT_READY_FOR_GAME_INIT", _checkReady );

			_backupProvider = backupProvider;
			_backupProvider.AddEventListener( "EVT_READY_FOR_GAME_INIT", _checkReady );

			_localizer = localizer;

			InitGameActor();

			_checkReady();
		}

		public override void OnGameInit() { _loadMessagesFromServer(); }

		public override int OnGameInitHandlingRank { get { return 900; } }

		public UserDataChatCollectedMessages CollectedMessages { get { return _collectedMessages; } }
		/// <summary>
		/// For faction messages this searches the lists of every faction tag. A message collected
		/// while in one faction therefore still reports true after moving to another, unlike
		/// _isMessageCollectedFactionDependant, which checks only the current faction's list.
		/// </summary>
		public bool IsMessageCollected( IChatMessage message )
		{
			if( message == null ) return false;
			
			if( !message.IsPermanent || !message.IsCollectable ) return false;

			if( _collectedMessages == null ) return false;

			bool isFactionMessage = _isFactionMessage( message );
			if( isFactionMessage )
			{
				if( _collectedMessages.FactionMessages == null ) return false;
				
				foreach( var kvp in _collectedMessages.FactionMessages )
				{
					if( kvp.Value.Contains( message.MessageId ) ) return true;
				}
				return false;
			}

			if( _collectedMessages.OutOfFactionMessages == null ) return false;
			return _collectedMessages.OutOfFactionMessages.Contains( message.MessageId );
		}
		/// <summary>
		/// Non-permanent or non-collectable messages pass the first check, because that helper
		/// returns false for them, and then reach the error logs. After a new id is recorded, the
		/// backup-changed event lets the backup be stored, and the reload lets the next result drop
		/// the message.
		/// </summary>
		public void SetMessageCollected( IChatMessage message )
		{
			if( message == null ) return;

			if( _isMessageCollectedFactionDependant( message ) ) return;

			if( !message.IsPermanent ) { Debug.LogError( "Attempt to set a message as collected, but it's not a 'permanent' message!" ); return; }
			if( !message.IsCollectable ) { Debug.LogError( "Attempt to set a message as collected, but it's not a 'collectable' message!" ); return; }

			bool isFactionMessage = _isFactionMessage( message );

			if( _collectedMessages == null ) _collectedMessages = new UserDataChatCollectedMessages();
			List<long> collected = null;
			if( isFactionMessage )
			{
				// A faction message can only be recorded under the current faction's tag, so
				// nothing is stored while outside a faction.
				if( UserInFactionStatus != UserInFactionStatus.IN_FACTION ) return;
				string factionTag = _factionsProvider.MyFaction.FactionTag;
				if( factionTag == null ) return;

				if( _collectedMessages.FactionMessages == null ) _collectedMessages.FactionMessages = new Dictionary<string, List<long>>();
				if( !_collectedMessages.FactionMessages.TryGetValue( factionTag, out collected ) ) _collectedMessages.FactionMessages.Add( factionTag, collected = new List<long>() );
				if( collected.Contains( message.MessageId ) ) return;
			}
			else
			{ 
				collected = _collectedMessages.OutOfFactionMessages;
				if( collected == null ) collected = _collectedMessages.OutOfFactionMessages = new List<long>();
				if( collected.Contains( message.MessageId ) ) return;
			}

			collected.Add( message.MessageId );
			
			DispatchEventToController( _evtSetUserBackupChanged );

			_loadMessagesFromServer();
		}

		public bool PostChatSimpleMessage( string body ) { return _postMessage( body ); }
		/// <summary>
		/// A sector id of -1 means no sector. Only direct messages ask for a toast when the post
		/// succeeds.
		/// </summary>
		public bool PostChatDirectMessage( string targetUserId, string body ) { return _postMessage( body, targetUserId, -1, true ); }
		public bool PostChatSectorMessage( long sectorId, string body ) { return _postMessage( body, null, sectorId ); }
		/// <summary>
		/// Returns false while the faction status is unknown, because _loadMessagesFromServer would
		/// queue nothing.
		/// </summary>
		public bool Refresh()
		{
			if( UserInFactionStatus == UserInFactionStatus.UNKNOWN ) return false;
			_loadMessagesFromServer();
			return true;
		}
		/// <summary>
		/// After each result the list is sorted newest first, so index 0 is the newest message.
		/// </summary>
		public IChatMessage GetMessageAtIndex( int index ) { if( _aiMessages == null ) return null; if( index < 0 || index >= _aiMessages.Count ) return null; return _aiMessages[index]; }
		/// <summary>
		/// An id of 0 means no message, matching the uuid 0 entries that the result merge skips.
		/// </summary>
		public IChatMessage GetMessageFromId( long messageId ) { if( messageId == 0L ) return null; if( _dMessages == null ) return null; ChatMessage m = null; _dMessages.TryGetValue( messageId, out m ); return m; }
		public IEnumerator<IChatMessage> GetMessages() { return _aiMessages == null ? null : (IEnumerator<IChatMessage>)_aiMessages.GetEnumerator(); }

		public void SetMessagesViewed() { if( !_hasNewMessages ) return; _hasNewMessages = false; DispatchEvent( "EVT_CHAT_HAS_NEW_MESSAGES_CHANGED" ); }

		/// <summary>
		/// Only the delay for future polls changes; a coroutine already waiting keeps its delay.
		/// Switching to FAST also reloads at once, while switching back to normal waits for the
		/// current delay. If both rates are equal, nothing happens.
		/// </summary>
		public void SetRefreshMode( ChatDataRefreshMode mode ) 
		{
			float freq = mode == ChatDataRefreshMode.FAST ? _refreshFrequencySecondsFast : _refreshFrequencySecondsNormal;
			if( freq == _refreshFrequencySeconds ) return;
			_refreshFrequencySeconds = freq;
			if( mode == ChatDataRefreshMode.FAST ) _loadMessagesFromServer();
		}

		public bool IsLoadingData { get { return _caiGetMessages != null; } }
		public bool IsDataLoaded { get { return _isDataLoaded; } }
		public int MessagesCount { get { return _aiMessages == null ? 0 : _aiMessages.Count; } }
		public bool HasNewMessages { get { return _hasNewMessages; } }

		public bool DoIBelongToAFaction { get { return _factionsProvider == null ? false : _factionsProvider.DoIBelongToAFaction; } }
		public bool DoIOwnFactionVehicle { get { return _factionsProvider == null ? false : _factionsProvider.DoIOwnFactionVehicle; } }
		public UserInFactionStatus UserInFactionStatus { get { return _factionsProvider == null ? UserInFactionStatus.UNKNOWN : _factionsProvider.UserInFactionStatus; } }

		public string MyUserId { get { return _factionsProvider == null ? null : _factionsProvider.MyUserId; } }

		/// <summary>
		/// Only one post may be pending; further posts return false until its answer or error
		/// arrives. needToast is stored on the instance because the result handler reads it.
		/// </summary>
		private bool _postMessage( string message, string targetUserId = null, long sectorId = -1, bool needToast = false )
		{
			if( _caiPostMessage != null ) return false;
			if( message == null ) return false;
			if( UserInFactionStatus != UserInFactionStatus.IN_FACTION ) return false;
			this.needToast = needToast;
			_caiPostMessage = _callsMaker.AddCallAction( CallActionsUtility.Instance.BuildPostChatMessage( message, targetUserId, sectorId ), this );
			_loadMessagesFromServer();
			return true;
		}
		/// <summary>
		/// Cancels any scheduled poll so that only one reload is pending. It does not check for a
		/// get already in flight: a new call replaces _caiGetMessages, so only the latest call's
		/// answer is recognized. The newest message's timestamp is sent, or 0 when the list is
		/// empty.
		/// </summary>
		private void _loadMessagesFromServer()
		{
			_stopCoroutineGetMessagesFromServer();
			if( UserInFactionStatus == UserInFactionStatus.UNKNOWN ) return;

			long timestamp = 0;
			if( _aiMessages != null && _aiMessages.Count > 0 ) timestamp = _aiMessages[0].Timestamp;
			_caiGetMessages = _callsMaker.AddCallAction( CallActionsUtility.Instance.BuildGetChatMessages( timestamp ), this );
		}
		private void _stopCoroutineGetMessagesFromServer()
		{
			if( _getMessagesCoroutineId == null || _coroutiner == null ) return;
			_coroutiner.UnstackCoroutine( _getMessagesCoroutineId );
			_getMessagesCoroutineId = null;
		}
		private void _startCoroutineGetMessagesFromServer( float delaySeconds = -1 )
		{
			_stopCoroutineGetMessagesFromServer();
			if( _coroutiner == null ) return;
			_getMessagesCoroutineId = _coroutiner.StackCoroutine( _callLater( delaySeconds ), CoroutineChannel.DEFAULT );
		}
		/// <summary>
		/// A negative delay is replaced by the current refresh frequency when the coroutine body
		/// first runs, not when it is stacked.
		/// </summary>
		private IEnumerator _callLater( float delaySeconds = -1 )
		{
			if( delaySeconds < 0 ) delaySeconds = _refreshFrequencySeconds;
			yield return new WaitForSeconds( delaySeconds );
			_loadMessagesFromServer();
		}
		private bool _isCallAnswerForMeGetMessages( CallActionOut answer )
		{ if( _caiGetMessages == null ) return false; if( answer == null ) return false; return answer.action_id == _caiGetMessages.action_id; }
		private bool _isCallAnswerForMePostMessage( CallActionOut answer )
		{ if( _caiPostMessage == null ) return false; if( answer == null ) return false; return answer.action_id == _caiPostMessage.action_id; }

		/// <summary>
		/// A failed get is retried after the fast rate; a failed post is only reported. A null
		/// result matches neither call and is ignored.
		/// </summary>
		public void OnCallActionError( CallActionOut result )
		{
			var err = result == null ? null : result.error;
			if( _isCallAnswerForMeGetMessages( result ) )
			{
				_caiGetMessages = null;
				_startCoroutineGetMessagesFromServer( _refreshFrequencySecondsFast );
				DispatchEvent( "EVT_CHAT_ON_ERROR_GET", _getEvent( err ) );
				return;
			}
			if( _isCallAnswerForMePostMessage( result ) )
			{
				_caiPostMessage = null;
				DispatchEvent( "EVT_CHAT_ON_ERROR_POST", _getEvent( err ) );
				return;
			}
		}
		public void OnCallActionResult( CallActionOut result )
		{
			if( _isCallAnswerForMeGetMessages( result ) )
			{
				_caiGetMessages = null;

				// A missing chat payload is handled like a failed get: it is reported with a fixed
				// error code and retried at the fast rate.
				if( result.get_faction_chat.chat == null )
				{
					_startCoroutineGetMessagesFromServer( _refreshFrequencySecondsFast );
					DispatchEvent( "EVT_CHAT_ON_ERROR_GET", _getEvent( ErrorsUtils.GetError( 2001 ) ) );
					return;
				}

				_isDataLoaded = true;

				// _getEvent hands back one shared event object that is reused for every dispatch.
				var evt = _getEvent();
				_aAdded.Clear();
				_aAutoCollectedMessages.Clear();
				_aRemoved.Clear();

				int cnt, i;
				var aMessages = result.get_faction_chat.chat.messages;
				cnt = aMessages == null ? 0 : aMessages.Count;

				// _dTmpMessages collects the id map for this response. Known messages are taken
				// out of _dMessages, so after the loop _dMessages holds only previous messages
				// that this response did not list.
				_dTmpMessages.Clear();
				_aMessagesPermanent.Clear();
				ChatMessage cm;
				long uuid;
				ChatMessage toRemove;
				List<long> aProcessed = new List<long>();

				for( i = 0; i < cnt; i++ )
				{
					var messageData = aMessages[i];

					uuid = messageData.uuid;
					if( uuid == 0 ) continue;
					
					bool matchingCurrentMessage = false;
					
					if( _dMessages.ContainsKey( uuid ) )
					{
						cm = _dMessages[uuid];
						_dMessages.Remove( uuid );
						matchingCurrentMessage = true;
					}
					else
					{
						// Normal messages go to the front of _aMessagesNormal, which is capped.
						// For example, with a cap of 50 and 50 held, inserting makes 51, and the
						// entry at index 50 is removed and queued for release.
						cm = _createMessage( messageData );
						_aAdded.Add( cm );
						if( !cm.IsPermanent )
						{
							_aMessagesNormal.Insert( 0, cm );
							if( _aMessagesNormal.Count > _maxMessagesCount )
							{
								toRemove = (ChatMessage)_aMessagesNormal[_aMessagesNormal.Count - 1];
								_aMessagesNormal.Remove( toRemove );
								_aRemoved.Add( toRemove );
							}
						}
					}
					
					// Collectable permanent messages already collected are left out. If one was on
					// display it is queued for removal; if it was new it is withdrawn from
					// _aAdded. Uncollected ADMIN messages are queued for auto-collection. Every
					// collectable id goes into aProcessed, collected or not, so pruning keeps it.
					if( cm.IsPermanent )
					{
						bool isAddingMessage = true;
						if( cm.IsCollectable )
						{
							if( _isMessageCollectedFactionDependant( cm ) )
							{
								isAddingMessage = false;
								if( matchingCurrentMessage ) _aRemoved.Add( cm ); 
							}
							else if( cm.Type == ChatMessageType.ADMIN ) _aAutoCollectedMessages.Add( cm );
							aProcessed.Add( cm.MessageId );
						}
						
						if( isAddingMessage )
						{
							_aMessagesPermanent.Add( cm );
							_dTmpMessages.Add( uuid, cm );
						}
						else _aAdded.Remove( cm );
					}
					else
					{
						_dTmpMessages.Add( uuid, cm );
					}
					
					// Runs for known and new messages alike; the helper skips ids it has already
					// handled.
					_processSynchronizableMessage( cm );
				}

				_processCollectableMessages( aProcessed );

				//any remaining permanent message is sent to next step as "remove"
				Loop.forEach<KeyValuePair<long, ChatMessage>>( _dMessages, _addToRemoveIfPermanent );

				// These are the member lists themselves, so listeners must read them before the
				// next result clears them.
				evt.AddedMessages = _aAdded;
				evt.RemovedMessages = _aRemoved;
				
				if( _aAdded.Count > 0 )
				{
					_hasNewMessages = true;
					DispatchEvent( "EVT_CHAT_HAS_NEW_MESSAGES_CHANGED" );
				}

				// Raised before _aiMessages is rebuilt, so listeners still see the old list next
				// to the added and removed sets.
				DispatchEvent( "EVT_CHAT_WILL_UPDATE", evt );
				 
				// The list is rebuilt from the normal list and this response's permanent list,
				// then sorted newest first.
				_aiMessages.Clear();
				_aiMessages.AddRange( _aMessagesNormal );
				_aiMessages.AddRange( _aMessagesPermanent );

				_aiMessages.Sort( _messagesSorter );

				// The maps are swapped rather than reallocated, and the old map, holding the
				// leftovers, is cleared to serve as the next scratch map.
				var tmppMessages = _dMessages;
				_dMessages = _dTmpMessages;
				_dTmpMessages = tmppMessages;
				_dTmpMessages.Clear();
				
				DispatchEvent( "EVT_CHAT_UPDATED", evt );

				// Removed messages go back to the pool only after the updated event, so listeners
				// can still read them during both events.
				cnt = _aRemoved.Count;
				for( i = 0; i < cnt; i++ ) _releaseMessage( (ChatMessage)_aRemoved[i] );

				cnt = _aAutoCollectedMessages.Count;
				for( i = 0; i < cnt; i++ )
				{
					// Each auto-collected message is sent on the shared event. Only Error and
					// RemovedMessages are reset there, so AddedMessages still points at this
					// result's list.
					evt = _getEvent();
					evt.Message = _aAutoCollectedMessages[i];
					DispatchEventToController( "EVT_CTR_CHAT_COLLECT_MESSAGE", evt );
				}
				_aAutoCollectedMessages.Clear();

				// With no argument, the next poll waits the current refresh frequency.
				_startCoroutineGetMessagesFromServer();
				return;
			}
			if( _isCallAnswerForMePostMessage( result ) )
			{
				// The toast uses the needToast value of the last post, because only one post can
				// be pending.
				if( needToast )
				{ ToastManager.GetInstance().CreateToast( _localizer.GetLocalizedText( "TOAST_MESSAGE_SENT", "Your message has been send" ), Color.white ); }

				_caiPostMessage = null;
				DispatchEvent( "EVT_CHAT_POSTED" );
				return;
			}
		}
		private void _addToRemoveIfPermanent( KeyValuePair<long, ChatMessage> kvp ) { if( kvp.Value.IsPermanent ) _aRemoved.Add( kvp.Value ); }
		/// <summary>
		/// Orders messages by timestamp, newest first. List.Sort is unstable, so messages with
		/// equal timestamps may come out in any order.
		/// </summary>
		private int _messagesSorter( IChatMessage a, IChatMessage b )
		{
			if( a.Timestamp > b.Timestamp ) return -1; if( a.Timestamp < b.Timestamp ) return 1; return 0;
		}
		/// <summary>
		/// War-result message types with a sector id request a refresh of that sector's details,
		/// and EXCLUSION forces a refresh of all factions. Each id is acted on once. The memory of
		/// handled ids is a FIFO bounded to 200: adding the 201st evicts the oldest, which could
		/// then be handled again. Messages that trigger nothing are not recorded.
		/// </summary>
		private void _processSynchronizableMessage( ChatMessage message )
		{
			if( message == null ) return;
			if( _dProcessedSynchronizableMessages.ContainsKey( message.MessageId ) ) return;

			long sectorId = -1;
			bool hasToRefreshFactions = false;
			switch( message.Type )
			{
				case ChatMessageType.FACTION_WAR_ATTACK_INTERRUPTED: sectorId = message.SectorId; break;
				case ChatMessageType.FACTION_WAR_AUTOFORFEIT: sectorId = message.SectorId; break;
				case ChatMessageType.FACTION_WAR_DEFEAT: sectorId = message.SectorId; break;
				case ChatMessageType.FACTION_WAR_DEFEND_DEFEAT: sectorId = message.SectorId; break;
				case ChatMessageType.FACTION_WAR_DEFEND_VICTORY: sectorId = message.SectorId; break;
				case ChatMessageType.FACTION_WAR_FORFEIT: sectorId = message.SectorId; break;
				case ChatMessageType.FACTION_WAR_REINFORCEMENT: sectorId = message.SectorId; break;
				case ChatMessageType.FACTION_WAR_VICTORY: sectorId = message.SectorId; break;
				case ChatMessageType.EXCLUSION: hasToRefreshFactions = true; break;
			}

			if( sectorId < 0 && !hasToRefreshFactions ) return;
			
			if( sectorId >= 0 ) { var evt = new SectorEvent(); evt.SectorId = sectorId; DispatchEventToController( "EVT_SECTOR_CTR_REFRESH_NOW_SECTOR_DETAILS", evt ); }
			if( hasToRefreshFactions ) DispatchEventToController( "EVT_CTR_FORCE_REFRESH_ALL_FACTIONS" );
			
			_dProcessedSynchronizableMessages.Add( message.MessageId, true );
			_aProcessedSynchronizableMessages.Add( message.MessageId );
			if( _aProcessedSynchronizableMessages.Count > 200 )
			{
				long id = _aProcessedSynchronizableMessages[0];
				_aProcessedSynchronizableMessages.RemoveAt( 0 );
				_dProcessedSynchronizableMessages.Remove( id );
			}
		}
		/// <summary>
		/// On a real status change, all messages are released and a reset is raised; the incoming
		/// event is forwarded either way. Releasing also stops polling, and no reload is queued
		/// here.
		/// </summary>
		private void _onUserInFactionStatusChanged( string eventType, IEventData data )
		{ if( _lastUserInFactionStatus != UserInFactionStatus ) { _releaseAllMessages(); DispatchEvent( "EVT_CHAT_RESET" ); } _lastUserInFactionStatus = UserInFactionStatus; DispatchEvent( eventType, data ); }

		/// <summary>
		/// Runs before the map swap, when _dMessages holds only known messages that this response
		/// omitted. A stored collected id survives if the response listed it as collectable or if
		/// it is among those omitted ones; other ids are dropped. Only the current faction's list
		/// is pruned.
		/// </summary>
		private void _processCollectableMessages( List<long> processed )
		{
			if( _collectedMessages == null ) return;

			int cnt, i;
			List<long> toRemove = null;
			long msgId;
			if( _collectedMessages.OutOfFactionMessages != null )
			{
				cnt = _collectedMessages.OutOfFactionMessages.Count;
				for( i = 0; i < cnt; i++ )
				{
					msgId = _collectedMessages.OutOfFactionMessages[i];
					
					if( processed.Contains( msgId ) ) 
						continue;
					if( !_dMessages.ContainsKey( msgId ) )
					{
						if( toRemove == null ) toRemove = new List<long>();
						toRemove.Add( msgId );
					}
				}
				cnt = toRemove == null ? 0 : toRemove.Count;
				for( i = 0; i < cnt; i++ ) _collectedMessages.OutOfFactionMessages.Remove( toRemove[i] );
				// toRemove is cleared but kept non-null, so the check at the end still sees that
				// something was removed.
				if( toRemove != null ) toRemove.Clear();
			}
			if( _collectedMessages.FactionMessages != null && UserInFactionStatus == UserInFactionStatus.IN_FACTION )
			{
				List<long> col = null;
				if( _collectedMessages.FactionMessages.TryGetValue( _factionsProvider.MyFaction.FactionTag, out col ) )
				{
					cnt = col.Count;
					for( i = 0; i < cnt; i++ )
					{
						msgId = col[i];
					
						if( processed.Contains( msgId ) ) 
							continue;
						if( !_dMessages.ContainsKey( msgId ) )
						{
							if( toRemove == null ) toRemove = new List<long>();
							toRemove.Add( msgId );
						}
					}
					cnt = toRemove == null ? 0 : toRemove.Count;
					for( i = 0; i < cnt; i++ ) col.Remove( toRemove[i] );
				}
			}

			if( toRemove != null ) DispatchEventToController( _evtSetUserBackupChanged );
		}

		/// <summary>
		/// Forgetting the pending calls makes late answers fail the id match. Messages are returned
		/// to the pool through _aiMessages. The collected ids and the memory of handled
		/// synchronizable ids are kept.
		/// </summary>
		private void _releaseAllMessages()
		{
			_stopCoroutineGetMessagesFromServer();
			_caiGetMessages = null;
			_caiPostMessage = null;

			if( _aiMessages == null ) return;

			int cnt = _aiMessages == null ? 0 : _aiMessages.Count;
			for( int i = 0; i < cnt; i++ )
			{
				var p = (ChatMessage)_aiMessages[i];
				ChatMessagePool.ReleasePooledMessage( p );
			}
			_aiMessages.Clear();

			_dMessages.Clear();
			_dTmpMessages.Clear();
			_aMessagesNormal.Clear();
			_aMessagesPermanent.Clear();
			_aAdded.Clear();
			_aAutoCollectedMessages.Clear();
			_aRemoved.Clear();

			_isDataLoaded = false;
		}

		/// <summary>
		/// Cleanup runs only once initialized, but the base Dispose runs in every case. Listeners
		/// are removed before the collections are dropped.
		/// </summary>
		public override void Dispose()
		{
			if( _isInit )
			{
				_event = null;

				if( _factionsProvider != null )
				{
					_factionsProvider.RemoveEventListener( "EVT_READY_FOR_GAME_INIT", _checkReady );
					_factionsProvider.RemoveEventListener( "EVT_FACTION_USER_IN_FACTION_STATUS_CHANGED", _onUserInFactionStatusChanged );
					_factionsProvider = null;
				}
				if( _backupProvider != null )
				{
					_backupProvider.RemoveEventListener( "EVT_READY_FOR_GAME_INIT", _checkReady );
					_backupProvider = null;
				}

				_localizer = null;

				_releaseAllMessages();

				_aiMessages = null;
				_dMessages = null;
				_dTmpMessages = null;
				_aMessagesNormal = null;
				_aMessagesPermanent = null;
				_aProcessedSynchronizableMessages = null;
				_dProcessedSynchronizableMessages = null;
				_aAdded = null;
				_aAutoCollectedMessages = null;
				_aRemoved = null;

				_collectedMessages = null;
				_evtSetUserBackupChanged = null;
			}

			base.Dispose();
		}

		/// <summary>
		/// Fills a pooled data object from the DTO, then a pooled message from that data and the
		/// current user id.
		/// </summary>
		private ChatMessage _createMessage( ChatMessageDTO dto )
		{
			if( dto == null ) return null;
			var data = ChatMessageDataPool.GetPooledMessageData();
			data.UpdateWithDto( dto, false );
			var message = ChatMessagePool.GetPooledMessage();
			message.UpdateWithData( data, MyUserId );
			return message;
		}
		/// <summary>
		/// Returns the message to the pool, then removes it from both id maps (by id) and from
		/// every list (by reference).
		/// </summary>
		private void _releaseMessage( ChatMessage message )
		{
			if( message == null ) return;
			long uuid = message.MessageId;
			ChatMessagePool.ReleasePooledMessage( message );
			if( uuid != 0 ) { _dMessages.Remove( uuid ); _dTmpMessages.Remove( uuid ); }
			_aMessagesNormal.Remove( message );
			_aMessagesPermanent.Remove( message );
			_aiMessages.Remove( message );
		}
		
		/// <summary>
		/// Only Error and RemovedMessages are reset; AddedMessages and Message keep their last
		/// values.
		/// </summary>
		private ChatEvent _getEvent( CallError error = null )
		{
			if( _event == null ) _event = new ChatEvent();
			_event.Error = error;
			_event.RemovedMessages = null;
			return _event;
		}
		
		/// <summary>
		/// Unsubscribes from both ready events before building, so a later ready event cannot build
		/// a second time.
		/// </summary>
		private void _checkReady() { if( !_factionsProvider.IsReady || !_backupProvider.IsReady ) return; _factionsProvider.RemoveEventListener( "EVT_READY_FOR_GAME_INIT", _checkReady ); _backupProvider.RemoveEventListener( "EVT_READY_FOR_GAME_INIT", _checkReady ); _build(); }
		/// <summary>
		/// Reads the cap and the refresh rates from the faction provider, then allocates every
		/// collection. The faction status is stored as a snapshot so later status events can tell a
		/// real change. The collected ids come from the user backup, and they are what
		/// SetMessageCollected and the pruning step change.
		/// </summary>
		private void _build()
		{
			_maxMessagesCount = _factionsProvider.ChatMaxNormalMessagesCount;
			_refreshFrequencySecondsNormal = _factionsProvider.ChatRefreshRateSecondsNormal;
			_refreshFrequencySecondsFast = _factionsProvider.ChatRefreshRateSecondsFast;
			_refreshFrequencySeconds = _refreshFrequencySecondsNormal;
			
			_aiMessages = new List<IChatMessage>();
			_dMessages = new Dictionary<long, ChatMessage>();
			_dTmpMessages = new Dictionary<long, ChatMessage>();
			_aMessagesNormal = new List<IChatMessage>();
			_aMessagesPermanent = new List<IChatMessage>();
			_aAdded = new List<IChatMessage>();
			_aAutoCollectedMessages = new List<IChatMessage>();
			_aRemoved = new List<IChatMessage>();
			_aProcessedSynchronizableMessages = new List<long>();
			_dProcessedSynchronizableMessages = new Dictionary<long, bool>();

			_lastUserInFactionStatus = UserInFactionStatus;

			//load backuped data
			_collectedMessages = _backupProvider.UserBackup.ChatCollectedMessages;

			_factionsProvider.AddEventListener( "EVT_FACTION_USER_IN_FACTION_STATUS_CHANGED", _onUserInFactionStatusChanged );
			_setReadyForGameInit();
		}

		private bool _isFactionMessage( IChatMessage message )
		{
			if( message == null ) return false;
			// Only WORLD_LEADERBOARD_REWARD messages have their collected state stored per faction
			// tag; all others use the out-of-faction list.
			return message.Type == ChatMessageType.WORLD_LEADERBOARD_REWARD;
		}
		/// <summary>
		/// Faction messages count as collected only under the current faction's tag, and never
		/// while outside a faction.
		/// </summary>
		private bool _isMessageCollectedFactionDependant( IChatMessage message )
		{
			if( message == null ) return false;
			if( _collectedMessages == null ) return false;
			if( !message.IsPermanent || !message.IsCollectable ) return false;

			if( !_isFactionMessage( message ) ) 
				return _collectedMessages.OutOfFactionMessages != null && _collectedMessages.OutOfFactionMessages.Contains( message.MessageId );

			if( UserInFactionStatus != UserInFactionStatus.IN_FACTION ) return false;
			if( _collectedMessages.FactionMessages == null ) return false;
			List<long> a = null;
			if( !_collectedMessages.FactionMessages.TryGetValue( _factionsProvider.MyFaction.FactionTag, out a ) ) return false;
			return a.Contains( message.MessageId );
		}

		private ICallsMaker _callsMaker;
		/// <summary>
		/// A non-null handle means that call is still pending; the handles are also used to match
		/// answers.
		/// </summary>
		private CallActionIn _caiGetMessages;
		private CallActionIn _caiPostMessage;
		private ICoroutiner _coroutiner;

		/// <summary>
		/// Set while a delayed poll is stacked, and used to unstack it.
		/// </summary>
		private string _getMessagesCoroutineId;

		/// <summary>
		/// The combined, sorted list that the public accessors read.
		/// </summary>
		private List<IChatMessage> _aiMessages;
		private Dictionary<long, ChatMessage> _dMessages;
		private Dictionary<long, ChatMessage> _dTmpMessages;
		/// <summary>
		/// New normal messages are inserted at the front, capped at _maxMessagesCount.
		/// </summary>
		private List<IChatMessage> _aMessagesNormal;
		/// <summary>
		/// Rebuilt on every result from the permanent messages that the response listed.
		/// </summary>
		private List<IChatMessage> _aMessagesPermanent;
		private List<IChatMessage> _aRemoved;
		private List<IChatMessage> _aAdded;

		private List<IChatMessage> _aAutoCollectedMessages;

		private int _maxMessagesCount;
		/// <summary>
		/// The delay used when a poll is scheduled with no explicit delay; it is either the normal
		/// or the fast rate.
		/// </summary>
		private float _refreshFrequencySeconds;
		private float _refreshFrequencySecondsNormal;
		private float _refreshFrequencySecondsFast;

		private ChatEvent _event;

		private IFactionsProvider _factionsProvider;

		private bool _isDataLoaded;

		private bool _hasNewMessages;

		private ILocalizer _localizer;

		private bool needToast;

		private UserInFactionStatus _lastUserInFactionStatus;

		private UserDataChatCollectedMessages _collectedMessages;
		private IUserBackupProvider _backupProvider;
		private string _evtSetUserBackupChanged;
		
		/// <summary>
		/// The list keeps the insertion order for eviction, and the dictionary gives fast lookup of
		/// the same ids.
		/// </summary>
		private List<long> _aProcessedSynchronizableMessages;
		private Dictionary<long, bool> _dProcessedSynchronizableMessages;
	}

	/// <summary>
	/// A static pool shared by every manager instance; releasing null does nothing.
	/// </summary>
	public static class ChatMessagePool
	{
		public static ChatMessage GetPooledMessage() { return _pool.GetItem(); }
		public static void ReleasePooledMessage( ChatMessage message ) { if( message == null ) return; _pool.ResetItem( message ); }
		private static ManagedPool<ChatMessage> _pool = new ManagedPool<ChatMessage>( -1 );
	}
}
