/*
 * Wraps one pooled chat message record and exposes its fields, each getter falling back to a
 * neutral value (0, null, -1 or the default type) when no record is attached. UpdateWithData
 * attaches a record and works out whether the local user wrote it. Reset sends the dispose events,
 * drops listeners and hands the record back to its own pool, so the wrapper can be reused. The
 * permanence, collectability and faction checks are derived from the record's type, reward and
 * faction tag.
 */
using Com.NordeVo.Core.Event;
using Soldera.Utils;
using SOLDERA.Map.Location;
using Shop;
using System;
using UnityEngine;
namespace Chat
{
	public class ChatMessage : EventDispatcher, IDisposable, IChatMessageData, IChatMessage, IPoolable, IGeolocCoordProvider
    {
        /// <summary>
        /// Pooled record this wrapper owns; null until UpdateWithData and again after Reset, which
        /// returns it to the data pool.
        /// </summary>
        private ChatMessageData _data;
        /// <summary>
        /// Set once per UpdateWithData by comparing the given user id with the record's author id,
        /// and not recomputed afterwards.
        /// </summary>
        private bool _authorIsMe;
        /// <summary>
        /// Local override that hides the report option; only set through IsReportable and cleared
        /// on each UpdateWithData and Reset.
        /// </summary>
        private bool _forcedNotReportable;
        public ChatMessage()
        {
        }
        /// <summary>
        /// A null record sends this wrapper straight back to the message pool and returns null, so
        /// callers must use the return value rather than keep the old reference. Otherwise
        /// EVT_CHAT_UPDATED fires after the fields are set, so listeners already see the new
        /// values.
        /// </summary>
        public ChatMessage UpdateWithData(ChatMessageData data, string meUserId)
        {
            if (data == null)
            {
                ChatMessagePool.ReleasePooledMessage(this);
                return null;
            }
            this._data = data;
            // String equality here treats two nulls as equal, so a null user id matches a record
            // whose author id is null.
            this._authorIsMe = (meUserId == this._data.AuthorUserId);
            this._forcedNotReportable = false;
            base.DispatchEvent("EVT_CHAT_UPDATED", null);
            return this;
        }
        public ChatMessageData Data
        {
            get
            {
                return this._data;
            }
        }
        public long Timestamp
        {
            get
            {
                if (this._data != null)
                {
                    return this._data.Timestamp;
                }
                return 0L;
            }
        }
        public ChatMessageType Type
        {
            get
            {
                if (this._data != null)
                {
                    return this._data.Type;
                }
                return default(ChatMessageType);
            }
        }
        public string AuthorUserName
        {
            get
            {
                if (this._data != null)
                {
                    return this._data.AuthorUserName;
                }
                return null;
            }
        }
        public string AuthorUserId
        {
            get
            {
                if (this._data != null)
                {
                    return this._data.AuthorUserId;
                }
                return null;
            }
        }
        public string Body
        {
            get
            {
                if (this._data != null)
                {
                    return this._data.Body;
                }
                return null;
            }
        }
        public long SectorId
        {
            get
            {
                if (this._data != null)
                {
                    return this._data.SectorId;
                }
                return 0L;
            }
        }
        public long FightId
        {
            get
            {
                if (this._data != null)
                {
                    return this._data.FightId;
                }
                return 0L;
            }
        }
        public long MessageId
        {
            get
            {
                if (this._data != null)
                {
                    return this._data.MessageId;
                }
                return 0L;
            }
        }
        public string FactionTag
        {
            get
            {
                if (this._data != null)
                {
                    return this._data.FactionTag;
                }
                return null;
            }
        }
        public int AuthorGradeIndex
        {
            get
            {
                if (this._data != null)
                {
                    return this._data.AuthorGradeIndex;
                }
                return -1;
            }
        }
        public Transaction Reward
        {
            get
            {
                if (this._data != null)
                {
                    return this._data.Reward;
                }
                return null;
            }
        }
        /// <summary>
        /// Reads true only when a record is attached, the record allows reporting and no local
        /// override has been set.
        /// </summary>
        public bool IsReportable
        {
            get
            {
                return !this._forcedNotReportable && this._data != null && this._data.IsReportable;
            }
            set
            {
                // Only false is honoured: assigning true leaves an earlier override in place, so
                // once reported the message stays unreportable until it is refilled or reset.
                if (!value)
                {
                    this._forcedNotReportable = true;
                }
            }
        }
        /// <summary>
        /// Seven types count as permanent; the chat manager keeps these in a separate list that is
        /// rebuilt from each server answer instead of being capped.
        /// </summary>
        public bool IsPermanent
        {
            get
            {
                return this.Type == ChatMessageType.WORLD_LEADERBOARD_REWARD || this.Type == ChatMessageType.PENDING_INVITATION || this.Type == ChatMessageType.PLAYER_PENDING_REQUEST || this.Type == ChatMessageType.FACTION_WAR_REINFORCEMENT || this.Type == ChatMessageType.INFOBUG || this.Type == ChatMessageType.ADMIN || this.Type == ChatMessageType.EVENT_REWARD;
            }
        }
        public bool AuthorIsMe
        {
            get
            {
                return this._authorIsMe;
            }
        }
        /// <summary>
        /// Leaderboard rewards and INFOBUG messages are always collectable; ADMIN and EVENT_REWARD
        /// messages only when they carry a non-null, non-zero reward.
        /// </summary>
        public bool IsCollectable
        {
            get
            {
                return this.Type == ChatMessageType.WORLD_LEADERBOARD_REWARD || this.Type == ChatMessageType.INFOBUG || (this.Type == ChatMessageType.ADMIN && this.Reward != null && !this.Reward.IsZero()) || (this.Type == ChatMessageType.EVENT_REWARD && this.Reward != null && !this.Reward.IsZero());
            }
        }
        public bool SenderIsInFaction
        {
            get
            {
                return !string.IsNullOrEmpty(this.FactionTag);
            }
        }
        /// <summary>
        /// True for a sender with no faction tag who still has a faction vehicle; both checks read
        /// false without a record.
        /// </summary>
        public bool SenderIsInvitableInAFaction
        {
            get
            {
                return !this.SenderIsInFaction && this.SenderHasFactionVehicule;
            }
        }
        /// <summary>
        /// -1 stands for no blazon, both without a record and when the faction tag is empty, even
        /// if the record carries a blazon id.
        /// </summary>
        public int FactionBlazonId
        {
            get
            {
                if (this._data == null || !this.SenderIsInFaction)
                {
                    return -1;
                }
                return this._data.FactionBlazonId;
            }
        }
        public IGeolocCoordProvider SenderGeolocCoord
        {
            get
            {
                IGeolocCoordProvider result;
                if (this._data == null)
                {
                    result = null;
                }
                else
                {
                    result = this._data.SenderGeolocCoord;
                }
                return result;
            }
        }
        public bool SenderHasFactionVehicule
        {
            get
            {
                return this._data != null && this._data.SenderHasFactionVehicule;
            }
        }
        public double Longitude
        {
            get
            {
                if (this._data != null)
                {
                    return this._data.Longitude;
                }
                return 0.0;
            }
        }
        public double Latitude
        {
            get
            {
                if (this._data != null)
                {
                    return this._data.Latitude;
                }
                return 0.0;
            }
        }
        /// <summary>
        /// The events and listener removal are skipped once the base object is disposed, but the
        /// record is still released. The events fire before the record is dropped, so handlers can
        /// still read the message's fields.
        /// </summary>
        public void Reset()
        {
            if (!this._disposed)
            {
                base.DispatchEvent("EVT_WILL_DISPOSE", null);
                base.DispatchEvent("EVT_CHAT_WILL_DISPOSE", null);
                base.RemoveAllListeners();
            }
            if (this._data != null)
            {
                ChatMessageDataPool.ReleasePooledMessageData(this._data);
                this._data = null;
            }
            this._authorIsMe = false;
            this._forcedNotReportable = false;
        }
        /// <summary>
        /// Clears the message through Reset, which also returns its record to the data pool, before
        /// the base class disposes.
        /// </summary>
        public override void Dispose()
        {
            this.Reset();
            base.Dispose();
        }
    }
}
