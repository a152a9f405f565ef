/*
 * Holds one chat message in reusable form: ChatMessageDataPool lends instances, UpdateWithDto
 * fills one from a server DTO, and Reset or Dispose clears it for reuse. The geolocation is itself
 * a pooled object, taken when a DTO carries coordinates and released when a later DTO has none or
 * on reset.
 */
using System;
using Com.NordeVo.Calls.Dto;
using ChatMessageDto = Com.NordeVo.Calls.Dto.ChatMessage;
using Com.NordeVo.Core.Event;
using SOLDERA.Map.Location;
using Soldera.Utils;
using Shop;

namespace Chat {
	public static class ChatMessageDataPool {
		private static ManagedPool<ChatMessageData> _pool = new ManagedPool<ChatMessageData>();

		/// <summary>
		/// Returns an instance from the shared pool; fill it with UpdateWithDto before reading it.
		/// </summary>
		public static ChatMessageData GetPooledMessageData() {
			return _pool.GetItem();
		}

		/// <summary>
		/// Null is ignored; otherwise the message goes back to the pool through ResetItem and the
		/// caller must not keep using it.
		/// </summary>
		public static void ReleasePooledMessageData(ChatMessageData message) {
			if (message == null) {
				return;
			}

			_pool.ResetItem(message);
		}
	}

	public class ChatMessageData : EventDispatcher, IDisposable, IChatMessageData, IPoolable, IGeolocCoordProvider {
		private long _timestamp;
		private ChatMessageType _type;
		private string _authorUserName;
		private string _authorUserId;
		private int _authorGradeIndex = -1;
		private string _body;
		private long _sectorId = -1L;
		private long _messageId;
		private string _factionTag = null;
		private Transaction _reward;
		private long _fightId = -1L;
		private bool _isReportable = true;
		private GeolocCoord _geolocCoord;
		private int _blazonId = -1;
		private bool _hasFactionVehicle = false;

		public ChatMessageData () {}

		/// <summary>
		/// Overwrites every field from dto and returns this for chaining; on a null dto the
		/// instance releases itself to the pool and returns null, so the caller must drop its
		/// reference.
		/// </summary>
		public ChatMessageData UpdateWithDto(ChatMessageDto dto, bool doNotForceNonReportable = false) {
			if (dto == null) {
				ChatMessageDataPool.ReleasePooledMessageData(this);
				return null;
			}

			_timestamp = dto.timestamp;
			_type = ChatMessageTypeUtility.FromDto(dto.message_type);
			_authorUserName = dto.author_name;
			_authorUserId = dto.author_id;
			_authorGradeIndex = dto.grade_index;
			_body = dto.message;
			_sectorId = dto.sector_id;
			_messageId = dto.uuid;
			_factionTag = dto.faction_tag;
			_reward = dto.reward == null ? null : Transaction.FromDto(dto.reward);
			_fightId = dto.fight_uuid;
			// Unless the flag is true the message is never reportable, whatever
			// dto.is_not_reportable says; with the flag, reportable is the inverse of that DTO
			// field.
			if (doNotForceNonReportable) {
				_isReportable = !(dto.is_not_reportable);
			} else {
				_isReportable = false;
			}
			
			if (dto.geo_coord == null) {
				if (_geolocCoord != null) {
					GeolocCoordProviderPool.ReleasePooledGeolocCoordProvider(_geolocCoord);
					_geolocCoord = null;
				}
			} else {
				// An existing coordinate object is updated in place rather than replaced, so a
				// message holds at most one pooled coordinate at a time.
				if (_geolocCoord == null) {
					_geolocCoord = GeolocCoordProviderPool.GetPooledGeolocCoordProvider();
				}
				_geolocCoord.UpdateWithDto(dto.geo_coord);
			}
			_blazonId = dto.faction_blazon_id;
			_hasFactionVehicle = dto.has_faction_vehicle;

			return this;
		}

		public long Timestamp {
			get { return _timestamp; }
		}

		public ChatMessageType Type {
			get { return _type; }
		}

		public string AuthorUserName {
			get { return _authorUserName; }
		}

		public string AuthorUserId {
			get { return _authorUserId; }
		}

		public string Body {
			get { return _body; }
		}

		public long SectorId {
			get { return _sectorId; }
		}

		public long MessageId {
			get { return _messageId; }
		}

		public string FactionTag {
			get { return _factionTag; }
		}

		public int AuthorGradeIndex {
			get { return _authorGradeIndex; }
		}
		
		public Transaction Reward {
			get { return _reward; }
		}

		public long FightId {
			get { return _fightId; }
		}

		public bool IsReportable {
			get { return _isReportable; }
		}

		public int FactionBlazonId {
			get { return _blazonId; }
		}

		public IGeolocCoordProvider SenderGeolocCoord {
			get { return _geolocCoord; }
		}

		public bool SenderHasFactionVehicule {
			get { return _hasFactionVehicle; }
		}

		/// <summary>
		/// Without a coordinate both Longitude and Latitude read 0, which looks the same as a real
		/// zero; check SenderGeolocCoord for null to tell them apart.
		/// </summary>
		public double Longitude {
			get {
				if (_geolocCoord == null) {
					return 0d;
				}
				return _geolocCoord.Longitude;
			}
		}

		public double Latitude {
			get {
				if (_geolocCoord == null) {
					return 0d;
				}
				return _geolocCoord.Latitude;
			}
		}

		public void Reset() {
			// Listeners receive EVT_WILL_DISPOSE and are then all removed, so a pooled instance
			// starts its next use with no subscribers.
			if (!_disposed) {
				DispatchEvent("EVT_WILL_DISPOSE");
				RemoveAllListeners();
			}

			_timestamp = 0;
			_type = ChatMessageType.NONE;
			_authorUserName = null;
			_authorUserId = null;
			_body = null;
			_sectorId = -1L;
			_messageId = 0;
			_factionTag = null;
			_reward = null;
			_fightId = -1L;
			_isReportable = false;
			if (_geolocCoord != null) {
				GeolocCoordProviderPool.ReleasePooledGeolocCoordProvider(_geolocCoord);
				_geolocCoord = null;
			}
			_blazonId = -1;
			_hasFactionVehicle = false;
		}

		override public void Dispose() {
			Reset();
			base.Dispose();
		}
	}//class
}//namespace
