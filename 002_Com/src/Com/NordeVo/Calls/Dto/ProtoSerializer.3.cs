using Com.NordeVo.Calls.Dto;
using ProtoBuf.Meta;
// ReSharper disable all
#pragma warning disable
namespace Com.NordeVo.Calls.Dto {
    public sealed partial class ProtoSerializer : ProtoBuf.Meta.TypeModel {
        /// <summary>
        /// Writes the body of one LinearTutorialStep. Field numbers 1 to 3 here must match the
        /// cases in the Read below; changing one side alone sends values to the wrong member. a
        /// must not be null, since GetType is called on it first.
        /// </summary>
        private static void Write(global::Com.NordeVo.Calls.Dto.LinearTutorialStep a, ProtoBuf.ProtoWriter b) {
            // Only the exact type is accepted. An instance of a derived type throws instead of
            // being written without its extra members.
            if (((object)a).GetType() != (object)typeof(global::Com.NordeVo.Calls.Dto.LinearTutorialStep)) TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.LinearTutorialStep), ((object)a).GetType());
            var f = a.type;
            // Field 1 is written even when type is zero, unlike every other field in this file, so
            // the step type is always present on the wire.
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Varint, b);
            switch (f) {
            case global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.NEW_SEASON_FIRST_LOGIN:
                ProtoBuf.ProtoWriter.WriteInt32((int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.NEW_SEASON_FIRST_LOGIN, b);
                break;
            case global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.GACHA_POPUP:
                ProtoBuf.ProtoWriter.WriteInt32((int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.GACHA_POPUP, b);
                break;
            case global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.GACHA_FIRST_PULL:
                ProtoBuf.ProtoWriter.WriteInt32((int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.GACHA_FIRST_PULL, b);
                break;
            case global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.GACHA_ONBOARDING:
                ProtoBuf.ProtoWriter.WriteInt32((int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.GACHA_ONBOARDING, b);
                break;
            case global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.SHOP:
                ProtoBuf.ProtoWriter.WriteInt32((int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.SHOP, b);
                break;
            case global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.SHOP_ONBOARDING:
                ProtoBuf.ProtoWriter.WriteInt32((int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.SHOP_ONBOARDING, b);
                break;
            case global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.ADD_FRIEND_POPUP:
                ProtoBuf.ProtoWriter.WriteInt32((int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.ADD_FRIEND_POPUP, b);
                break;
            case global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.ADD_FRIEND_INPUT:
                ProtoBuf.ProtoWriter.WriteInt32((int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.ADD_FRIEND_INPUT, b);
                break;
            case global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.ADD_FRIEND_FAIL:
                ProtoBuf.ProtoWriter.WriteInt32((int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.ADD_FRIEND_FAIL, b);
                break;
            case global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.ADD_FRIEND_SUCCESS:
                ProtoBuf.ProtoWriter.WriteInt32((int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.ADD_FRIEND_SUCCESS, b);
                break;
            case global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.CHALL_SELECT_PLAYERS:
                ProtoBuf.ProtoWriter.WriteInt32((int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.CHALL_SELECT_PLAYERS, b);
                break;
            case global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.ARENA_BOSS_THEME:
                ProtoBuf.ProtoWriter.WriteInt32((int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.ARENA_BOSS_THEME, b);
                break;
            case global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.ARENA_ROUND_VICTORY:
                ProtoBuf.ProtoWriter.WriteInt32((int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.ARENA_ROUND_VICTORY, b);
                break;
            case global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.ARENA_FIRST_ROUND_DEFEAT:
                ProtoBuf.ProtoWriter.WriteInt32((int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.ARENA_FIRST_ROUND_DEFEAT, b);
                break;
            case global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.ARENA_SECOND_ROUND_DEFEAT:
                ProtoBuf.ProtoWriter.WriteInt32((int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.ARENA_SECOND_ROUND_DEFEAT, b);
                break;
            case global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.ARENA_CHEST_DROP:
                ProtoBuf.ProtoWriter.WriteInt32((int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.ARENA_CHEST_DROP, b);
                break;
            case global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.ARENA_CHEST_OPEN:
                ProtoBuf.ProtoWriter.WriteInt32((int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.ARENA_CHEST_OPEN, b);
                break;
            case global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.ARENA_CHEST_OPEN_TIMED:
                ProtoBuf.ProtoWriter.WriteInt32((int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.ARENA_CHEST_OPEN_TIMED, b);
                break;
            case global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.ARENA_CHEST_OPEN_TIMED_FREE:
                ProtoBuf.ProtoWriter.WriteInt32((int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.ARENA_CHEST_OPEN_TIMED_FREE, b);
                break;
            case global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.REWARD_POPUP_CHEST:
                ProtoBuf.ProtoWriter.WriteInt32((int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.REWARD_POPUP_CHEST, b);
                break;
            case global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.SELECTED_TEAM_EVOLUTION_NOT_AVAILABLE:
                ProtoBuf.ProtoWriter.WriteInt32((int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.SELECTED_TEAM_EVOLUTION_NOT_AVAILABLE, b);
                break;
            case global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.SELECTED_TEAM_EVOLUTION_NOT_AVAILABLE_AFTER_FIRST_ROUND:
                ProtoBuf.ProtoWriter.WriteInt32((int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.SELECTED_TEAM_EVOLUTION_NOT_AVAILABLE_AFTER_FIRST_ROUND, b);
                break;
            case global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.REWARD_POPUP_UNIT:
                ProtoBuf.ProtoWriter.WriteInt32((int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.REWARD_POPUP_UNIT, b);
                break;
            case global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.TEAM_EDIT_INTRO:
                ProtoBuf.ProtoWriter.WriteInt32((int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.TEAM_EDIT_INTRO, b);
                break;
            case global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.TEAM_EDIT_NAME:
                ProtoBuf.ProtoWriter.WriteInt32((int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.TEAM_EDIT_NAME, b);
                break;
            case global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.TEAM_EDIT_REMAINING_POINTS:
                ProtoBuf.ProtoWriter.WriteInt32((int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.TEAM_EDIT_REMAINING_POINTS, b);
                break;
            case global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.TEAM_EDIT_FIRST_SELECTION:
                ProtoBuf.ProtoWriter.WriteInt32((int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.TEAM_EDIT_FIRST_SELECTION, b);
                break;
            case global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.TEAM_EDIT_CAPTAIN_ONBOARDING:
                ProtoBuf.ProtoWriter.WriteInt32((int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.TEAM_EDIT_CAPTAIN_ONBOARDING, b);
                break;
            case global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.TEAM_EDIT_CAPTAIN:
                ProtoBuf.ProtoWriter.WriteInt32((int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.TEAM_EDIT_CAPTAIN, b);
                break;
            case global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.TEAM_EDIT_SPECIALS:
                ProtoBuf.ProtoWriter.WriteInt32((int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.TEAM_EDIT_SPECIALS, b);
                break;
            case global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.TEAM_EDIT_BAN:
                ProtoBuf.ProtoWriter.WriteInt32((int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.TEAM_EDIT_BAN, b);
                break;
            case global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.TEAM_EDIT_FIRST_SELECTION_2:
                ProtoBuf.ProtoWriter.WriteInt32((int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.TEAM_EDIT_FIRST_SELECTION_2, b);
                break;
            case global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.TEAM_EDIT_VALIDATION_BLOCKED:
                ProtoBuf.ProtoWriter.WriteInt32((int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.TEAM_EDIT_VALIDATION_BLOCKED, b);
                break;
            // A value with no named member throws rather than being written, so an integer cast
            // into the enum outside its members never reaches the stream.
            default:
                global::ProtoBuf.ProtoWriter.ThrowEnumException(b, (object)f);
                break;
            }
            // False is never written. A reader that does not see field 2 leaves is_key_step at
            // whatever the instance already holds.
            if (a.is_key_step) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Varint, b);
                ProtoBuf.ProtoWriter.WriteBoolean(a.is_key_step, b);
            }
            // Null means the field is left out. An empty string is still written, as a field of
            // length zero, so it stays distinct from null.
            if (a.text != null) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, b);
                ProtoBuf.ProtoWriter.WriteString(a.text, b);
            }
        }
        /// <summary>
        /// Fills a, or a new instance when a is null, from the fields up to the end of the current
        /// message. Field order on the wire does not matter, and a field that appears twice keeps
        /// its last value.
        /// </summary>
        private static global::Com.NordeVo.Calls.Dto.LinearTutorialStep Read(global::Com.NordeVo.Calls.Dto.LinearTutorialStep a, ProtoBuf.ProtoReader b) {
            int num;
            // ReadFieldHeader returns zero at the end of the message or sub-item, which ends the
            // loop.
            while ((num = b.ReadFieldHeader()) > 0) {
                switch(num) {
                    case 1:
                        // The instance is made lazily, at the first field that arrives. NoteObject
                        // registers it with the reader right after creation, before any member is
                        // set.
                        if ((object)a == null) {
                            a = new global::Com.NordeVo.Calls.Dto.LinearTutorialStep();
                            ProtoBuf.ProtoReader.NoteObject(a, b);
                        }
                        var f = b.ReadInt32();
                        // A number that names no step type throws here. The whole read fails
                        // instead of producing an undefined enum value.
                        switch ((int)f) {
                        case (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.NEW_SEASON_FIRST_LOGIN:
                            f = (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.NEW_SEASON_FIRST_LOGIN;
                            break;
                        case (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.GACHA_POPUP:
                            f = (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.GACHA_POPUP;
                            break;
                        case (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.GACHA_FIRST_PULL:
                            f = (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.GACHA_FIRST_PULL;
                            break;
                        case (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.GACHA_ONBOARDING:
                            f = (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.GACHA_ONBOARDING;
                            break;
                        case (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.SHOP:
                            f = (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.SHOP;
                            break;
                        case (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.SHOP_ONBOARDING:
                            f = (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.SHOP_ONBOARDING;
                            break;
                        case (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.ADD_FRIEND_POPUP:
                            f = (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.ADD_FRIEND_POPUP;
                            break;
                        case (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.ADD_FRIEND_INPUT:
                            f = (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.ADD_FRIEND_INPUT;
                            break;
                        case (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.ADD_FRIEND_FAIL:
                            f = (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.ADD_FRIEND_FAIL;
                            break;
                        case (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.ADD_FRIEND_SUCCESS:
                            f = (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.ADD_FRIEND_SUCCESS;
                            break;
                        case (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.CHALL_SELECT_PLAYERS:
                            f = (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.CHALL_SELECT_PLAYERS;
                            break;
                        case (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.ARENA_BOSS_THEME:
                            f = (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.ARENA_BOSS_THEME;
                            break;
                        case (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.ARENA_ROUND_VICTORY:
                            f = (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.ARENA_ROUND_VICTORY;
                            break;
                        case (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.ARENA_FIRST_ROUND_DEFEAT:
                            f = (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.ARENA_FIRST_ROUND_DEFEAT;
                            break;
                        case (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.ARENA_SECOND_ROUND_DEFEAT:
                            f = (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.ARENA_SECOND_ROUND_DEFEAT;
                            break;
                        case (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.ARENA_CHEST_DROP:
                            f = (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.ARENA_CHEST_DROP;
                            break;
                        case (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.ARENA_CHEST_OPEN:
                            f = (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.ARENA_CHEST_OPEN;
                            break;
                        case (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.ARENA_CHEST_OPEN_TIMED:
                            f = (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.ARENA_CHEST_OPEN_TIMED;
                            break;
                        case (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.ARENA_CHEST_OPEN_TIMED_FREE:
                            f = (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.ARENA_CHEST_OPEN_TIMED_FREE;
                            break;
                        case (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.REWARD_POPUP_CHEST:
                            f = (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.REWARD_POPUP_CHEST;
                            break;
                        case (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.SELECTED_TEAM_EVOLUTION_NOT_AVAILABLE:
                            f = (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.SELECTED_TEAM_EVOLUTION_NOT_AVAILABLE;
                            break;
                        case (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.SELECTED_TEAM_EVOLUTION_NOT_AVAILABLE_AFTER_FIRST_ROUND:
                            f = (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.SELECTED_TEAM_EVOLUTION_NOT_AVAILABLE_AFTER_FIRST_ROUND;
                            break;
                        case (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.REWARD_POPUP_UNIT:
                            f = (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.REWARD_POPUP_UNIT;
                            break;
                        case (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.TEAM_EDIT_INTRO:
                            f = (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.TEAM_EDIT_INTRO;
                            break;
                        case (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.TEAM_EDIT_NAME:
                            f = (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.TEAM_EDIT_NAME;
                            break;
                        case (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.TEAM_EDIT_REMAINING_POINTS:
                            f = (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.TEAM_EDIT_REMAINING_POINTS;
                            break;
                        case (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.TEAM_EDIT_FIRST_SELECTION:
                            f = (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.TEAM_EDIT_FIRST_SELECTION;
                            break;
                        case (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.TEAM_EDIT_CAPTAIN_ONBOARDING:
                            f = (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.TEAM_EDIT_CAPTAIN_ONBOARDING;
                            break;
                        case (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.TEAM_EDIT_CAPTAIN:
                            f = (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.TEAM_EDIT_CAPTAIN;
                            break;
                        case (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.TEAM_EDIT_SPECIALS:
                            f = (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.TEAM_EDIT_SPECIALS;
                            break;
                        case (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.TEAM_EDIT_BAN:
                            f = (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.TEAM_EDIT_BAN;
                            break;
                        case (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.TEAM_EDIT_FIRST_SELECTION_2:
                            f = (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.TEAM_EDIT_FIRST_SELECTION_2;
                            break;
                        case (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.TEAM_EDIT_VALIDATION_BLOCKED:
                            f = (int)global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType.TEAM_EDIT_VALIDATION_BLOCKED;
                            break;
                        default:
                            b.ThrowEnumException(typeof(global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType), (int)f);
                            break;
                        }
                        // This cast is only reached with a value that matched a named member.
                        a.type = (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)f;
                        break;
                    case 2:
                        if ((object)a == null) {
                            a = new global::Com.NordeVo.Calls.Dto.LinearTutorialStep();
                            ProtoBuf.ProtoReader.NoteObject(a, b);
                        }
                        var r = b.ReadBoolean();
                        a.is_key_step = r;
                        break;
                    case 3:
                        if ((object)a == null) {
                            a = new global::Com.NordeVo.Calls.Dto.LinearTutorialStep();
                            ProtoBuf.ProtoReader.NoteObject(a, b);
                        }
                        var s = b.ReadString();
                        // A null result leaves the current text as it was.
                        if (s != null) a.text = s;
                        break;
                    // Field numbers with no case here are skipped whatever their wire type, so
                    // extra fields from another writer do not break the read.
                    default:
                        if ((object)a == null) {
                            a = new global::Com.NordeVo.Calls.Dto.LinearTutorialStep();
                            ProtoBuf.ProtoReader.NoteObject(a, b);
                        }
                        b.SkipField();
                        break;
                }
            }
            // An empty message has no fields, so no case ran. A default instance is still returned
            // here, so this method never returns null.
            if ((object)a == null) {
                a = new global::Com.NordeVo.Calls.Dto.LinearTutorialStep();
                ProtoBuf.ProtoReader.NoteObject(a, b);
            }
            return (global::Com.NordeVo.Calls.Dto.LinearTutorialStep)a;
        }
        /// <summary>
        /// Fields 2 to 6 are written only when non-zero. A zero and an absent field therefore read
        /// back alike: the member keeps the value the new instance starts with.
        /// </summary>
        private static void Write(global::Com.NordeVo.Calls.Dto.NotificationsDb a, ProtoBuf.ProtoWriter b) {
            if (((object)a).GetType() != (object)typeof(global::Com.NordeVo.Calls.Dto.NotificationsDb)) TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.NotificationsDb), ((object)a).GetType());
            // A null list writes nothing, and so does an empty one. Either way the reader sees no
            // field 1 and leaves notifications as its instance holds it.
            if (a.notifications != null) {
                // The cast expects the member to hold a List<NotificationData>; any other list
                // type throws InvalidCastException here.
                var tmpCollection = (global::System.Collections.Generic.List<global::Com.NordeVo.Calls.Dto.NotificationData>)a.notifications;
                foreach (var tmp in tmpCollection) {
                    // Each entry is a separate, length-prefixed occurrence of field 1, written in
                    // list order. The reader appends them in that same order.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, b);
                    // StartSubItem and EndSubItem bracket the nested message so its length prefix
                    // can be written, and every StartSubItem needs its EndSubItem. Elements must
                    // not be null, because the nested Write calls GetType on its argument.
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(tmp, b);
                    Write((global::Com.NordeVo.Calls.Dto.NotificationData)tmp, b);
                    ProtoBuf.ProtoWriter.EndSubItem(token, b);
                }
            }
            var fvictory_count_min = a.victory_count_min;
            if (fvictory_count_min != default(int)) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Varint, b);
                // Negative values are legal but cost more. A negative Int32 is a ten-byte varint,
                // so -1 takes 10 bytes where 1 takes one.
                ProtoBuf.ProtoWriter.WriteInt32(fvictory_count_min, b);
            }
            var fvictory_count_min_second_round = a.victory_count_min_second_round;
            if (fvictory_count_min_second_round != default(int)) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Varint, b);
                ProtoBuf.ProtoWriter.WriteInt32(fvictory_count_min_second_round, b);
            }
            var fnb_ask_max = a.nb_ask_max;
            if (fnb_ask_max != default(int)) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Varint, b);
                ProtoBuf.ProtoWriter.WriteInt32(fnb_ask_max, b);
            }
            var fmax_schedulable_notifications = a.max_schedulable_notifications;
            if (fmax_schedulable_notifications != default(int)) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Varint, b);
                ProtoBuf.ProtoWriter.WriteInt32(fmax_schedulable_notifications, b);
            }
            // version follows the same rule: version 0 is never on the wire.
            var fversion = a.version;
            if (fversion != default(int)) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Varint, b);
                ProtoBuf.ProtoWriter.WriteInt32(fversion, b);
            }
        }
        /// <summary>
        /// Same pattern as the LinearTutorialStep reader: the instance is created at the first
        /// field, unknown fields are skipped, and an empty message still yields a default instance
        /// rather than null.
        /// </summary>
        private static global::Com.NordeVo.Calls.Dto.NotificationsDb Read(global::Com.NordeVo.Calls.Dto.NotificationsDb a, ProtoBuf.ProtoReader b) {
            int num;
            while ((num = b.ReadFieldHeader()) > 0) {
                switch(num) {
                    case 1:
                        if ((object)a == null) {
                            a = new global::Com.NordeVo.Calls.Dto.NotificationsDb();
                            ProtoBuf.ProtoReader.NoteObject(a, b);
                        }
                        // The new entries are appended to the list the object already holds, not
                        // put in its place. tmptmp2 keeps that original reference so the code
                        // below can tell whether a new list had to be made.
                        var tmptmp = (global::System.Collections.Generic.List<global::Com.NordeVo.Calls.Dto.NotificationData>)a.notifications;
                        var tmptmp2 = tmptmp;
                        if (tmptmp == null) {
                            tmptmp = (global::System.Collections.Generic.List<global::Com.NordeVo.Calls.Dto.NotificationData>)new System.Collections.Generic.List<global::Com.NordeVo.Calls.Dto.NotificationData>();
                        }
                        // The outer loop has already consumed the header of the first entry. Its
                        // field number is kept so the loop below can pick up the entries that
                        // follow it.
                        var tmpField = b.FieldNumber;
                        do {
                            var dataObj = tmptmp;
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(b);
                            // Null is passed, so no existing object is handed in. Each entry is
                            // added to the list as its own element.
                            var data = Read((global::Com.NordeVo.Calls.Dto.NotificationData)null, b);
                            ProtoBuf.ProtoReader.EndSubItem(token, b);
                            dataObj.Add((global::Com.NordeVo.Calls.Dto.NotificationData)data);
                        } while (b.TryReadFieldHeader(tmpField));
                        // This is null when the existing list was filled in place, and the new
                        // list otherwise. Only a newly made list needs assigning back. After that,
                        // a later run of field 1 in the same message finds this list in
                        // a.notifications and appends to it too.
                        tmptmp2 = (object)tmptmp2 == (object)tmptmp ? null : tmptmp;
                        var tmptmp1 = (global::System.Collections.Generic.List<global::Com.NordeVo.Calls.Dto.NotificationData>)tmptmp2;
                        if (tmptmp1 != null) {
                            a.notifications = (global::System.Collections.Generic.List<global::Com.NordeVo.Calls.Dto.NotificationData>)tmptmp1;
                        }
                        break;
                    case 2:
                        if ((object)a == null) {
                            a = new global::Com.NordeVo.Calls.Dto.NotificationsDb();
                            ProtoBuf.ProtoReader.NoteObject(a, b);
                        }
                        // The value is stored as read; no range check is made, so zero or negative
                        // counts pass through unchanged.
                        var rvictory_count_min = (global::System.Int32)b.ReadInt32();
                        a.victory_count_min = rvictory_count_min;
                        break;
                    case 3:
                        if ((object)a == null) {
                            a = new global::Com.NordeVo.Calls.Dto.NotificationsDb();
                            ProtoBuf.ProtoReader.NoteObject(a, b);
                        }
                        var rvictory_count_min_second_round = (global::System.Int32)b.ReadInt32();
                        a.victory_count_min_second_round = rvictory_count_min_second_round;
                        break;
                    case 4:
                        if ((object)a == null) {
                            a = new global::Com.NordeVo.Calls.Dto.NotificationsDb();
                            ProtoBuf.ProtoReader.NoteObject(a, b);
                        }
                        var rnb_ask_max = (global::System.Int32)b.ReadInt32();
                        a.nb_ask_max = rnb_ask_max;
                        break;
                    case 5:
                        if ((object)a == null) {
                            a = new global::Com.NordeVo.Calls.Dto.NotificationsDb();
                            ProtoBuf.ProtoReader.NoteObject(a, b);
                        }
                        var rmax_schedulable_notifications = (global::System.Int32)b.ReadInt32();
                        a.max_schedulable_notifications = rmax_schedulable_notifications;
                        break;
                    case 6:
                        if ((object)a == null) {
                            a = new global::Com.NordeVo.Calls.Dto.NotificationsDb();
                            ProtoBuf.ProtoReader.NoteObject(a, b);
                        }
                        var rversion = (global::System.Int32)b.ReadInt32();
                        a.version = rversion;
                        break;
                    default:
                        if ((object)a == null) {
                            a = new global::Com.NordeVo.Calls.Dto.NotificationsDb();
                            ProtoBuf.ProtoReader.NoteObject(a, b);
                        }
                        b.SkipField();
                        break;
                }
            }
            if ((object)a == null) {
                a = new global::Com.NordeVo.Calls.Dto.NotificationsDb();
                ProtoBuf.ProtoReader.NoteObject(a, b);
            }
            return (global::Com.NordeVo.Calls.Dto.NotificationsDb)a;
        }
        /// <summary>
        /// Writes the body of one NotificationData. Only the exact type is accepted, and a must not
        /// be null, since GetType is called on it first.
        /// </summary>
        private static void Write(global::Com.NordeVo.Calls.Dto.NotificationData a, ProtoBuf.ProtoWriter b) {
            if (((object)a).GetType() != (object)typeof(global::Com.NordeVo.Calls.Dto.NotificationData)) TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.NotificationData), ((object)a).GetType());
            var fid = a.id;
            // The id is compared with the enum's zero value before the switch. A zero id is
            // therefore never written and never reaches the enum check below, even when zero names
            // no member.
            if (fid != default(global::Com.NordeVo.Calls.Dto.NotificationId)) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Varint, b);
                switch (fid) {
                case global::Com.NordeVo.Calls.Dto.NotificationId.TIMED_EVENT_START:
                    ProtoBuf.ProtoWriter.WriteInt32((int)global::Com.NordeVo.Calls.Dto.NotificationId.TIMED_EVENT_START, b);
                    break;
                case global::Com.NordeVo.Calls.Dto.NotificationId.TIMED_EVENT_START_TODAY:
                    ProtoBuf.ProtoWriter.WriteInt32((int)global::Com.NordeVo.Calls.Dto.NotificationId.TIMED_EVENT_START_TODAY, b);
                    break;
                case global::Com.NordeVo.Calls.Dto.NotificationId.COMEBACK:
                    ProtoBuf.ProtoWriter.WriteInt32((int)global::Com.NordeVo.Calls.Dto.NotificationId.COMEBACK, b);
                    break;
                case global::Com.NordeVo.Calls.Dto.NotificationId.COMEBACK_SALE:
                    ProtoBuf.ProtoWriter.WriteInt32((int)global::Com.NordeVo.Calls.Dto.NotificationId.COMEBACK_SALE, b);
                    break;
                case global::Com.NordeVo.Calls.Dto.NotificationId.COMEBACK_SALE_3D:
                    ProtoBuf.ProtoWriter.WriteInt32((int)global::Com.NordeVo.Calls.Dto.NotificationId.COMEBACK_SALE_3D, b);
                    break;
                case global::Com.NordeVo.Calls.Dto.NotificationId.COMEBACK_SALE_7D:
                    ProtoBuf.ProtoWriter.WriteInt32((int)global::Com.NordeVo.Calls.Dto.NotificationId.COMEBACK_SALE_7D, b);
                    break;
                case global::Com.NordeVo.Calls.Dto.NotificationId.COMEBACK_SALE_14D:
                    ProtoBuf.ProtoWriter.WriteInt32((int)global::Com.NordeVo.Calls.Dto.NotificationId.COMEBACK_SALE_14D, b);
                    break;
                case global::Com.NordeVo.Calls.Dto.NotificationId.COMEBACK_SALE_21D:
                    ProtoBuf.ProtoWriter.WriteInt32((int)global::Com.NordeVo.Calls.Dto.NotificationId.COMEBACK_SALE_21D, b);
                    break;
                case global::Com.NordeVo.Calls.Dto.NotificationId.COMEBACK_SALE_28D:
                    ProtoBuf.ProtoWriter.WriteInt32((int)global::Com.NordeVo.Calls.Dto.NotificationId.COMEBACK_SALE_28D, b);
                    break;
                case global::Com.NordeVo.Calls.Dto.NotificationId.DAILY_SPECIAL_SALE_START_48H:
                    ProtoBuf.ProtoWriter.WriteInt32((int)global::Com.NordeVo.Calls.Dto.NotificationId.DAILY_SPECIAL_SALE_START_48H, b);
                    break;
                case global::Com.NordeVo.Calls.Dto.NotificationId.DAILY_SPECIAL_SALE_END_3H:
                    ProtoBuf.ProtoWriter.WriteInt32((int)global::Com.NordeVo.Calls.Dto.NotificationId.DAILY_SPECIAL_SALE_END_3H, b);
                    break;
                case global::Com.NordeVo.Calls.Dto.NotificationId.ARENA_CHEST_UNLOCKED:
                    ProtoBuf.ProtoWriter.WriteInt32((int)global::Com.NordeVo.Calls.Dto.NotificationId.ARENA_CHEST_UNLOCKED, b);
                    break;
                case global::Com.NordeVo.Calls.Dto.NotificationId.PASS_NEXT_SEASON_START:
                    ProtoBuf.ProtoWriter.WriteInt32((int)global::Com.NordeVo.Calls.Dto.NotificationId.PASS_NEXT_SEASON_START, b);
                    break;
                case global::Com.NordeVo.Calls.Dto.NotificationId.FROG_CHALLENGE_REMINDER:
                    ProtoBuf.ProtoWriter.WriteInt32((int)global::Com.NordeVo.Calls.Dto.NotificationId.FROG_CHALLENGE_REMINDER, b);
                    break;
                case global::Com.NordeVo.Calls.Dto.NotificationId.FROG_CHALLENGE_LAST_CHANCE:
                    ProtoBuf.ProtoWriter.WriteInt32((int)global::Com.NordeVo.Calls.Dto.NotificationId.FROG_CHALLENGE_LAST_CHANCE, b);
                    break;
                case global::Com.NordeVo.Calls.Dto.NotificationId.MISSION_REMINDER_SUN:
                    ProtoBuf.ProtoWriter.WriteInt32((int)global::Com.NordeVo.Calls.Dto.NotificationId.MISSION_REMINDER_SUN, b);
                    break;
                case global::Com.NordeVo.Calls.Dto.NotificationId.AUTO_CHESTS_RESET:
                    ProtoBuf.ProtoWriter.WriteInt32((int)global::Com.NordeVo.Calls.Dto.NotificationId.AUTO_CHESTS_RESET, b);
                    break;
                case global::Com.NordeVo.Calls.Dto.NotificationId.WISHLIST_1D:
                    ProtoBuf.ProtoWriter.WriteInt32((int)global::Com.NordeVo.Calls.Dto.NotificationId.WISHLIST_1D, b);
                    break;
                // A non-zero id with no named member throws instead of being written.
                default:
                    global::ProtoBuf.ProtoWriter.ThrowEnumException(b, (object)fid);
                    break;
                }
            }
            // The hours and priority below are written only when non-zero. An hour of 0 is never
            // on the wire, so after a round trip it reads back as whatever the reader's instance
            // starts with.
            var fpostpone_start_hour = a.postpone_start_hour;
            if (fpostpone_start_hour != default(int)) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Varint, b);
                ProtoBuf.ProtoWriter.WriteInt32(fpostpone_start_hour, b);
            }
            var fpostpone_end_hour = a.postpone_end_hour;
            if (fpostpone_end_hour != default(int)) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Varint, b);
                ProtoBuf.ProtoWriter.WriteInt32(fpostpone_end_hour, b);
            }
            var fpriority = a.priority;
            if (fpriority != default(int)) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Varint, b);
                ProtoBuf.ProtoWriter.WriteInt32(fpriority, b);
            }
            var fpostpone_hour = a.postpone_hour;
            if (fpostpone_hour != default(int)) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Varint, b);
                ProtoBuf.ProtoWriter.WriteInt32(fpostpone_hour, b);
            }
            // A repeat_count of zero is omitted like the other integers; negative counts are
            // written as ten-byte varints.
            var frepeat_count = a.repeat_count;
            if (frepeat_count != default(int)) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Varint, b);
                ProtoBuf.ProtoWriter.WriteInt32(frepeat_count, b);
            }
            // Null is omitted. An empty string is still written as a zero-length field.
            var faudio_asset = a.audio_asset;
            if (faudio_asset != null) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.String, b);
                ProtoBuf.ProtoWriter.WriteString(faudio_asset, b);
            }
        }
    }
}
