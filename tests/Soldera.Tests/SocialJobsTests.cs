/*
 * Integration tests that launch the game against the test server and drive its faction, chat,
 * leaderboard, shop, starter pack and achievement actors, mostly by dispatching EVT_CTR events on
 * the plugin's front dispatcher. Other accounts are played by OtherDevice, which sends built call
 * actions straight to the server, so the launched player can be invited, applied to or reported.
 * Results come from FactionView's record of handler callbacks, from the server log and from actor
 * state. Each is awaited with RunUntil because the calls complete over later frames.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Achievements;
using Chat;
using Com.NordeVo.Calls.CD2;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Error;
using Faction;
using Leaderboard.Grade;
using Leaderboard.LocalLeaderboard;
using Leaderboard.WorldLeaderboard;
using Shop;
using UnityEngine;
using Xunit;
using Dto = Com.NordeVo.Calls.Dto;

namespace Soldera.Tests
{
	/// <summary>
	/// Factions, chats, leaderboards, shop, starter pack and achievements, from the launched game.
	/// </summary>
	[Collection("EngineRunLoop")]
	public class SocialJobsTests : IDisposable
	{
		private readonly GameRun _game = new GameRun();

		public void Dispose()
		{
			_game.Dispose();
		}

		// What a faction view is told of its action.
		private class FactionView : IFactionActionHandler
		{
			public readonly List<string> Calls = new List<string>();
			public void OnFactionActionServerCallStart(FactionActionType actionType) { Calls.Add("start " + actionType); }
			public void OnFactionActionError(FactionActionType actionType, Dto.CallError error) { Calls.Add("error " + actionType + " " + error.code); }
			public void OnFactionActionSuccess(FactionActionType actionType, IEventData data, string successEventType) { Calls.Add("ok " + actionType); }
		}

		private void _dispatch(string eventType, IEventData data = null)
		{
			// Going through the plugin's front dispatcher lets the event reach the game's own
			// listeners for it.
			_game.Plugin.FrontDispatcher.DispatchEvent(eventType, data);
		}

		/// <summary>The launched player's account as the server knows it, used from another device.</summary>
		private OtherDevice _myAccount()
		{
			// Uses the install id and token that the launch saved in PlayerPrefs, so calls from
			// this device act as the launched player.
			return new OtherDevice(_game.Port, PlayerPrefs.GetString("AppInstallID"), PlayerPrefs.GetString("AppToken"));
		}

		/// <summary>The returning player with a built faction vehicle, launched until the factions are loaded.</summary>
		private FactionsManager _launchWithFactionVehicle()
		{
			Dto.UserBackup saved = GameRun.ReturningPlayer();
			// Adds a faction vehicle to the saved HQ at grid (2, 0), already marked viewed, before
			// the launch.
			saved.hq_data.vehicles.Add(new Dto.UserVehicleData { type = Dto.VehicleType.FACTION, grid_coord = new Dto.GridCoord { x = 2, y = 0 }, level = new Dto.UserDataLevel { viewed = true } });
			_game.LaunchReady(saved);
			FactionsManager factions = null;
			// factions is assigned inside the predicate so the loaded manager can be returned.
			// NOT_IN_FACTION confirms the faction data has loaded.
			Assert.True(_game.RunUntil(() => (factions = _game.Actor<FactionsManager>()) != null && factions.UserInFactionStatus == UserInFactionStatus.NOT_IN_FACTION));
			return factions;
		}

		/// <summary>The game reloads the factions (as the chat has it do on a change) and finds the player in one.</summary>
		private void _reloadFactionsUntilInOne(FactionsManager factions)
		{
			// This refresh makes the game ask the server again, so it picks up a membership made
			// from another device.
			_dispatch("EVT_CTR_FORCE_REFRESH_ALL_FACTIONS");
			Assert.True(_game.RunUntil(() => factions.UserInFactionStatus == UserInFactionStatus.IN_FACTION));
		}

		/// <summary>The player founds a faction as the create tab's Confirm does.</summary>
		private void _foundInGame(FactionsManager factions, string name, IFactionActionHandler view, FactionRecruitmentType recruitment = FactionRecruitmentType.INVITATION)
		{
			IEditableFaction draft = factions.InitFactionToCreate();
			draft.FactionName = name;
			draft.RecruitmentType = recruitment;
			// The view may be null. The wait below checks the result through UserInFactionStatus
			// instead.
			draft.Confirm(view);
			Assert.True(_game.RunUntil(() => factions.UserInFactionStatus == UserInFactionStatus.IN_FACTION));
		}

		/// <summary>The first message of the type in a chat, once it has come.</summary>
		private IChatMessage _awaitMessage(IGlobalChatProvider chat, ChatMessageType type)
		{
			IChatMessage found = null;
			// Scans all messages on each try and keeps the first one of the type, so the wait ends
			// as soon as such a message has arrived.
			Assert.True(_game.RunUntil(() => (found = Enumerable.Range(0, chat.MessagesCount).Select(chat.GetMessageAtIndex).FirstOrDefault(m => m.Type == type)) != null));
			return found;
		}

		private static Dto.CallActionIn _found(string name, Dto.RecruitmentType recruitment)
		{
			// Builds the EDIT_FACTION action that other devices send to found a faction with the
			// given name and recruitment type. The other arguments are fixed.
			return CallActionsUtility.Instance.BuildEditFaction("", recruitment, 3, null, name, "FR");
		}

		// Factions --------------------------------------------------------------------------------

		[Fact]
		public void FactionLeaderInvitesAPlayerWhoThenShowsAmongTheMembers()
		{
			FactionsManager factions = _launchWithFactionVehicle();
			_foundInGame(factions, "Survivors", null);
			string tag = factions.MyFaction.FactionTag;
			// A second account for the leader to invite.
			OtherDevice cid = new OtherDevice(_game.Port, "Cid");
			FactionView view = new FactionView();

			_dispatch("EVT_CTR_FACTION_INVITE", new FactionEvent { UserId = cid.Id, FactionActionHandler = view });
			// Waits for the handler callback before the other device answers, so the invitation is
			// on the server by then.
			Assert.True(_game.RunUntil(() => view.Calls.Count > 0));
			// The other device accepts with the faction tag. The remaining arguments are 0 or
			// null.
			Assert.True(cid.Do(CallActionsUtility.Instance.BuildAnswerFactionInvitation(true, tag, 0, null, null, null)).success);
			// Asks the game to reload its member list, which the loop below polls.
			_dispatch("EVT_CTR_FACTION_GET_MY_FACTION_MEMBERS");

			// For the invitation only the success callback is expected, with no start entry before
			// it.
			Assert.Equal(new[] { "ok INVITE_TO_MY_FACTION" }, view.Calls);
			Assert.Equal(1, _game.Logged("FACTION_SEND_PLAYER_INVITATION ok"));
			List<string> members = new List<string>();
			Assert.True(_game.RunUntil(() =>
			{
				members.Clear();
				// GetMyMembers is enumerated again on each try, after clearing, so only the latest
				// list is kept.
				IEnumerator<SOLDERA.Player.IZZPlayer> e = factions.GetMyMembers();
				while (e.MoveNext()) members.Add(e.Current.UserNameZZPlayer);
				return members.Count > 0;
			}));
			Assert.Equal(new[] { "Cid" }, members);
		}

		[Fact]
		public void PlayerFoundsAFactionAcceptsAnApplicantPromotesHerAndQuits()
		{
			FactionsManager factions = _launchWithFactionVehicle();
			FactionView view = new FactionView();
			_foundInGame(factions, "Survivors", view);
			// Counting GET_FACTIONS ok before the refresh makes the wait need a new answer and not
			// the one from the founding.
			int gets = _game.Logged("GET_FACTIONS ok");
			_dispatch("EVT_CTR_FORCE_REFRESH_ALL_FACTIONS");
			Assert.True(_game.RunUntil(() => _game.Logged("GET_FACTIONS ok") > gets && !factions.IsLoadingFactions));
			Assert.Equal("Survivors", factions.MyFaction.FactionName);
			Assert.Equal(FactionUserRole.LEADER, factions.MyFaction.Me.Role);

			OtherDevice bea = new OtherDevice(_game.Port, "Bea");
			// The second account applies. The game learns of it from its faction chat after a
			// refresh.
			Assert.True(bea.Do(CallActionsUtility.Instance.BuildSendFactionCandidature(factions.MyFaction.FactionTag)).success);
			_dispatch("EVT_CTR_CHAT_REFRESH");
			// what the request's Yes in the faction chat sends
			IChatMessage request = _awaitMessage(_game.Actor<ChatManager>(), ChatMessageType.PLAYER_PENDING_REQUEST);
			// The fields are copied from the chat request: its id, the faction tag and the author.
			// acceptApplication set to true is the Yes answer.
			_dispatch("EVT_CTR_FACTION_ANSWER_APPLICATION", new FactionEvent { chatMessageId = request.MessageId, acceptApplication = true, Tag = request.FactionTag, UserId = request.AuthorUserId, FactionActionHandler = view });
			// Four callbacks: start and ok for the creation, then start and ok for the answer.
			Assert.True(_game.RunUntil(() => view.Calls.Count == 4));
			Assert.Equal(FactionUserRole.MEMBER, factions.MyFaction.GetMember(bea.Id).Role);
			// the member's contextual menu offers the leader a promotion, not a demotion
			Assert.False(factions.MyFaction.Me.CanDowngrade(factions.MyFaction.GetMember(bea.Id)));
			Assert.True(factions.MyFaction.Me.CanUpgrade(factions.MyFaction.GetMember(bea.Id)));
			// The promotion passes the member object as well as its id.
			_dispatch("EVT_CTR_FACTION_UPGRADE_MEMBER", new FactionEvent { UserId = bea.Id, FactionUser = factions.MyFaction.GetMember(bea.Id), FactionActionHandler = view });
			Assert.True(_game.RunUntil(() => factions.MyFaction.GetMember(bea.Id).Role == FactionUserRole.LIEUTENANT));
			_dispatch("EVT_CTR_FACTION_QUIT", new FactionEvent { FactionActionHandler = view });
			Assert.True(_game.RunUntil(() => factions.UserInFactionStatus == UserInFactionStatus.NOT_IN_FACTION));

			// Each action gives a start and then an ok callback, in dispatch order, eight entries
			// in all.
			Assert.Equal(new[] { "CREATE_FACTION", "ANSWER_TO_FACTION_APPLICATION", "UPGRADE_FACTION_USER", "QUIT_FACTION" }.SelectMany(a => new[] { "start " + a, "ok " + a }), view.Calls);
			// the lieutenant took over the faction the leader left
			Dto.UserInfo beaNow = bea.Do(CallActionsUtility.Instance.BuildGetFactions()).get_factions.my_faction.members.Single();
			Assert.Equal(Dto.Role.LEADER, beaNow.role);
		}

		[Fact]
		public void FactionNameTakenIsRefusedByTheServerSoThePlayerJoinsTheFactionFound()
		{
			FactionsManager factions = _launchWithFactionVehicle();
			// Another account founds Raiders first, so the name is already taken when the player
			// tries it.
			new OtherDevice(_game.Port, "Bea").Do(_found("Raiders", Dto.RecruitmentType.OPEN));
			FactionView view = new FactionView();
			_dispatch("EVT_CTR_FACTION_SEARCH_FACTIONS", new FactionEvent { SearchedInput = "Raid", FactionActionHandler = view });
			// Two callbacks: start and ok of the search.
			Assert.True(_game.RunUntil(() => view.Calls.Count == 2));
			IFactionSearchResult found = factions.GetSearchResult(0);
			Assert.Equal("Raiders", found.FactionName);

			IEditableFaction draft = factions.InitFactionToCreate();
			draft.FactionName = "Raiders";
			draft.Confirm(view);
			Assert.True(_game.RunUntil(() => view.Calls.Count == 4));
			// The server's refusal shows as a generic message carrying the error code, read from
			// the label of the newest toast.
			Assert.Equal("Something went wrong (9001)", ToastManager.GetInstance().GetToasts().Last().transform.Find("Label").GetComponent<UILabel>().text);
			Assert.Equal(UserInFactionStatus.NOT_IN_FACTION, factions.UserInFactionStatus);
			// the join popup loads the faction, its Yes applies
			Assert.True(_game.RunUntil(() => factions.GetFaction(found.FactionTag) != null));
			_dispatch("EVT_CTR_FACTION_APPLY", new FactionEvent { Tag = found.FactionTag, FactionActionHandler = view });
			Assert.True(_game.RunUntil(() => view.Calls.Count == 6));

			Assert.Equal(new[] { "start SEARCH_FACTIONS", "ok SEARCH_FACTIONS", "start CREATE_FACTION", "error CREATE_FACTION " + ErrorsUtils.GENERIC,
				"start SEND_APPLICATION_TO_FACTION", "ok SEND_APPLICATION_TO_FACTION" }, view.Calls);
			// The creation went out as one EDIT_FACTION call, which the server refused with that
			// code.
			Assert.Equal(1, _game.Logged("EDIT_FACTION error 9001"));
			Assert.Equal(UserInFactionStatus.IN_FACTION, factions.UserInFactionStatus);
			Assert.Equal("Raiders", factions.MyFaction.FactionName);
		}

		[Fact]
		public void InvitationInTheLocalChatIsAcceptedAndMakesThePlayerAMember()
		{
			FactionsManager factions = _launchWithFactionVehicle();
			OtherDevice bea = new OtherDevice(_game.Port, "Bea");
			bea.Do(_found("Raiders", Dto.RecruitmentType.INVITATION));
			// The other account invites the launched player's id, so the invitation lands in the
			// launched player's local chat.
			Assert.True(bea.Do(CallActionsUtility.Instance.BuildInvitePlayerToMyFaction(factions.MyUserId)).success);
			LocalChatManager chat = _game.Actor<LocalChatManager>();
			// Refresh makes the chat fetch its messages, so the invitation can arrive.
			chat.Refresh();
			IChatMessage invitation = _awaitMessage(chat, ChatMessageType.PENDING_INVITATION);
			FactionView view = new FactionView();

			// what the invitation's Yes sends
			FactionEvent yes = new FactionEvent { chatMessageId = invitation.MessageId, acceptApplication = true, Tag = invitation.FactionTag, UserId = factions.MyUserId, FactionActionHandler = view };
			// The chat event carries the inviter's id and name, taken from the message.
			yes.chatEvent.SenderUserId = invitation.AuthorUserId;
			yes.chatEvent.SenderUsername = invitation.AuthorUserName;
			_dispatch("EVT_CTR_FACTION_ANSWER_INVITATION", yes);
			Assert.True(_game.RunUntil(() => view.Calls.Count == 2));

			Assert.Equal(new[] { "start ANSWER_TO_FACTION_INVITATION", "ok ANSWER_TO_FACTION_INVITATION" }, view.Calls);
			Assert.Equal(UserInFactionStatus.IN_FACTION, factions.UserInFactionStatus);
			Assert.Equal("Raiders", factions.MyFaction.FactionName);
			Assert.Equal(FactionUserRole.MEMBER, factions.MyFaction.Me.Role);
		}

		[Fact]
		public void RecruitCannotBePromotedOrDemotedButCanBeExcluded()
		{
			FactionsManager factions = _launchWithFactionVehicle();
			FactionView view = new FactionView();
			// With OPEN recruitment an applicant joins without the leader's answer, which the wait
			// for GetMember below relies on.
			_foundInGame(factions, "Survivors", null, FactionRecruitmentType.OPEN);
			OtherDevice bea = new OtherDevice(_game.Port, "Bea");
			Assert.True(bea.Do(CallActionsUtility.Instance.BuildSendFactionCandidature(factions.MyFaction.FactionTag)).success);
			_dispatch("EVT_CTR_FORCE_REFRESH_ALL_FACTIONS");
			Assert.True(_game.RunUntil(() => factions.MyFaction.GetMember(bea.Id) != null));
			IFactionUserDataProvider recruit = factions.MyFaction.GetMember(bea.Id);

			// The upgrade, the downgrade and the exclude without a UserId are each refused with
			// code 9001, and no role call reaches the server. Only the fourth event, which names
			// the member, excludes it.
			_dispatch("EVT_CTR_FACTION_UPGRADE_MEMBER", new FactionEvent { UserId = bea.Id, FactionUser = recruit, FactionActionHandler = view });
			_dispatch("EVT_CTR_FACTION_DOWNGRADE_MEMBER", new FactionEvent { UserId = bea.Id, FactionUser = recruit, FactionActionHandler = view });
			_dispatch("EVT_CTR_FACTION_EXCLUDE_MEMBER", new FactionEvent { FactionActionHandler = view });
			_dispatch("EVT_CTR_FACTION_EXCLUDE_MEMBER", new FactionEvent { UserId = bea.Id, FactionActionHandler = view });
			Assert.True(_game.RunUntil(() => factions.MyFaction.GetMember(bea.Id) == null));

			Assert.Equal(new[] { "error UPGRADE_FACTION_USER 9001", "error DOWNGRADE_FACTION_USER 9001", "error EXCLUDE_MEMBER 9001", "ok EXCLUDE_MEMBER" }, view.Calls);
			Assert.DoesNotContain(_game.Server.Log, l => l.StartsWith("SET_FACTION_MEMBER_ROLE"));
			Assert.Equal(1, _game.Logged("EXCLUDE_FACTION_MEMBER ok"));
			// Seen from the excluded account, the server lists no faction for it any more.
			Assert.Null(bea.Do(CallActionsUtility.Instance.BuildGetFactions()).get_factions.my_faction);
		}

		[Fact]
		public void NewEmblemIsPaidOnceTheServerHasAcceptedTheEdit()
		{
			FactionsManager factions = _launchWithFactionVehicle();
			_foundInGame(factions, "Survivors", null);
			IWalletItem sc = _game.Actor<ShopManager>().Wallet.GetItem(CurrencyType.STRONG_CURRENCY);
			// The next blazon id is taken so the edit really changes the emblem.
			int before = sc.Amount, blazon = factions.MyFaction.BlazonId + 1;
			IEditableFaction draft = factions.InitFactionToEdit();
			FactionView view = new FactionView();

			// the emblem editor's choice, then the edit tab's Confirm
			draft.SetBlazonId(blazon, null);
			draft.FactionDesc = "We hold the bridge";
			// Choosing the emblem and the text charges nothing. The payment waits for the server's
			// answer to Confirm.
			Assert.Equal(before, sc.Amount);
			draft.Confirm(view);
			Assert.True(_game.RunUntil(() => view.Calls.Count == 2));

			Assert.Equal(new[] { "start EDIT_FACTION", "ok EDIT_FACTION" }, view.Calls);
			Assert.Equal("We hold the bridge", factions.MyFaction.FactionDesc);
			Assert.Equal(blazon, factions.MyFaction.BlazonId);
			// The price value is negative, so adding it lowers the balance: a price value of -50
			// on a balance of 100 leaves 50. The next line checks that the balance really fell.
			Assert.Equal(before + factions.FactionBlazonEditionPrice.GetItemValue(CurrencyType.STRONG_CURRENCY), sc.Amount);
			Assert.True(sc.Amount < before);
		}

		[Fact]
		public void FactionActionsBreakingTheirRulesAreRefusedBeforeAnyCall()
		{
			FactionsManager factions = _launchWithFactionVehicle();
			// Another account founds a faction with CLOSED recruitment, and its tag is read from
			// the edit answer.
			string closed = new OtherDevice(_game.Port, "Bea").Do(_found("Closed", Dto.RecruitmentType.CLOSED)).edit_faction.my_faction.light_data.faction_tag;
			FactionView view = new FactionView();
			IEditableFaction draft = factions.InitFactionToCreate();
			// The draft is confirmed with only a one-character name set.
			draft.FactionName = "X";

			draft.Confirm(view);
			// Both searches are too short, one by tag and one by name, and are refused before any
			// call is made.
			_dispatch("EVT_CTR_FACTION_SEARCH_FACTIONS", new FactionEvent { SearchedInput = "#AB", FactionActionHandler = view });
			_dispatch("EVT_CTR_FACTION_SEARCH_FACTIONS", new FactionEvent { SearchedInput = "S", FactionActionHandler = view });
			// Quitting while in no faction is refused in the game.
			_dispatch("EVT_CTR_FACTION_QUIT", new FactionEvent { FactionActionHandler = view });
			// An unknown faction is loaded first; once known, its closed recruitment refuses the application.
			_dispatch("EVT_CTR_FACTION_APPLY", new FactionEvent { Tag = closed, FactionActionHandler = view });
			Assert.True(_game.RunUntil(() => factions.GetFaction(closed) != null));
			_dispatch("EVT_CTR_FACTION_APPLY", new FactionEvent { Tag = closed, FactionActionHandler = view });

			// Six refusals in dispatch order, each with an error code set in the game. The server
			// log below shows that no search, quit or candidature call was made.
			Assert.Equal(new[] { "error CREATE_FACTION " + ErrorsUtils.DESCRIPTION_TOO_LONG, "error SEARCH_FACTIONS " + ErrorsUtils.FACTION_SEARCH_BY_TAG_TOO_SHORT,
				"error SEARCH_FACTIONS " + ErrorsUtils.FACTION_SEARCH_BY_NAME_TOO_SHORT, "error QUIT_FACTION " + ErrorsUtils.NOT_IN_FACTION,
				"error SEND_APPLICATION_TO_FACTION " + ErrorsUtils.GENERIC, "error SEND_APPLICATION_TO_FACTION " + ErrorsUtils.FACTION_RECRUITEMENT_CLOSED }, view.Calls);
			Assert.Equal(1, _game.Logged("EDIT_FACTION ok")); // Bea's
			Assert.DoesNotContain(_game.Server.Log, l => l.StartsWith("SEARCH_FACTIONS") || l.StartsWith("QUIT_FACTION") || l.StartsWith("PLAYER_SEND_FACTION_CANDIDATURE"));
			Assert.Equal(UserInFactionStatus.NOT_IN_FACTION, factions.UserInFactionStatus);
		}

		[Fact]
		public void RecruitsInvitationIsRefusedByTheServerAndTheNextOneGoesOutAgain()
		{
			FactionsManager factions = _launchWithFactionVehicle();
			// Another account founds an OPEN faction, and the launched player's own account
			// applies from outside the game, so the player joins as a recruit.
			string tag = new OtherDevice(_game.Port, "Bea").Do(_found("Survivors", Dto.RecruitmentType.OPEN)).edit_faction.my_faction.light_data.faction_tag;
			Assert.True(_myAccount().Do(CallActionsUtility.Instance.BuildSendFactionCandidature(tag)).success);
			_reloadFactionsUntilInOne(factions);
			Assert.Equal(FactionUserRole.RECRUIT, factions.MyFaction.Me.Role);
			OtherDevice cid = new OtherDevice(_game.Port, "Cid");
			FactionView view = new FactionView();

			_dispatch("EVT_CTR_FACTION_INVITE", new FactionEvent { UserId = cid.Id, FactionActionHandler = view });
			Assert.True(_game.RunUntil(() => view.Calls.Count == 1));
			// The second try shows that a server refusal does not stop the next invite: it goes
			// out again and is refused again.
			_dispatch("EVT_CTR_FACTION_INVITE", new FactionEvent { UserId = cid.Id, FactionActionHandler = view });
			Assert.True(_game.RunUntil(() => view.Calls.Count == 2));

			string refused = "error INVITE_TO_MY_FACTION " + ErrorsUtils.UNAUTHORIZED_ACTION_FOR_PLAYER_ROLE;
			Assert.Equal(new[] { refused, refused }, view.Calls);
			// Both tries reached the server, and each was refused with code 433.
			Assert.Equal(2, _game.Logged("FACTION_SEND_PLAYER_INVITATION error 433"));
		}

		// Chat ------------------------------------------------------------------------------------

		[Fact]
		public void LocalChatMessageIsReadBackAndAnotherPlayersOneCanBeReported()
		{
			_game.LaunchReady();
			LocalChatManager chat = _game.Actor<LocalChatManager>();
			List<string> events = new List<string>();
			// The listeners record event names, so the order of the posted and reported events can
			// be compared.
			chat.AddEventListener("EVT_CHAT_POSTED", (string t) => events.Add(t));
			chat.AddEventListener("EVT_CHAT_REPORTED", (string t) => events.Add(t));
			OtherDevice bea = new OtherDevice(_game.Port, "Bea");

			Assert.True(chat.PostChatSimpleMessage("Anyone near the bridge?"));
			Assert.True(_game.RunUntil(() => chat.MessagesCount == 1));
			Assert.True(bea.Do(CallActionsUtility.Instance.BuildPostLocalChatMessage("I am", 1)).success);
			chat.Refresh();
			Assert.True(_game.RunUntil(() => chat.MessagesCount == 2));
			// Index 0 holds the other account's later message and index 1 the player's own, so the
			// list is ordered newest first.
			IChatMessage mine = chat.GetMessageAtIndex(1), hers = chat.GetMessageAtIndex(0);
			Assert.True(chat.ReportChatMessage(hers.MessageId));
			Assert.True(_game.RunUntil(() => events.Contains("EVT_CHAT_REPORTED")));

			Assert.Equal(new[] { "EVT_CHAT_POSTED", "EVT_CHAT_REPORTED" }, events);
			Assert.Equal("Anyone near the bridge?", mine.Body);
			Assert.True(mine.AuthorIsMe);
			Assert.Equal("Bea", hers.AuthorUserName);
			// Read after the report, the message is no longer offered for reporting.
			Assert.False(hers.IsReportable);
			Assert.Equal(1, _game.Logged("REPORT_LOCAL_CHAT_MESSAGE ok"));
		}

		[Fact]
		public void LocalChatAuthorReportedByAnotherPlayerIsRefusedWith450()
		{
			_game.LaunchReady();
			LocalChatManager chat = _game.Actor<LocalChatManager>();
			List<int> postErrors = new List<int>();
			// Records the error code of each failed post, taken from the ChatEvent data.
			chat.AddEventListener("EVT_CHAT_ON_ERROR_POST", (string t, IEventData d) => postErrors.Add(((ChatEvent)d).Error.code));
			Assert.True(chat.PostChatSimpleMessage("Spam"));
			Assert.True(_game.RunUntil(() => chat.MessagesCount == 1));
			OtherDevice bea = new OtherDevice(_game.Port, "Bea");
			// The other account reports the player's message, after which the server refuses the
			// player's next post.
			Assert.True(bea.Do(CallActionsUtility.Instance.BuildReportLocalChatMessage(chat.GetMessageAtIndex(0).MessageId, 1)).success);

			Assert.True(chat.PostChatSimpleMessage("Spam again"));
			Assert.True(_game.RunUntil(() => postErrors.Count == 1));

			Assert.Equal(new[] { ErrorsUtils.LOCAL_CHAT_BLOCKED_USER }, postErrors);
			Assert.Equal(1, _game.Logged("PUT_LOCAL_CHAT_MESSAGE error 450"));
			// the refused post no longer blocks the next one
			Assert.True(chat.PostChatSimpleMessage("Sorry"));
		}

		[Fact]
		public void FactionChatMessagesGoBothWaysBetweenMembers()
		{
			FactionsManager factions = _launchWithFactionVehicle();
			OtherDevice bea = new OtherDevice(_game.Port, "Bea");
			string tag = bea.Do(_found("Survivors", Dto.RecruitmentType.OPEN)).edit_faction.my_faction.light_data.faction_tag;
			Assert.True(_myAccount().Do(CallActionsUtility.Instance.BuildSendFactionCandidature(tag)).success);
			_reloadFactionsUntilInOne(factions);
			ChatManager chat = _game.Actor<ChatManager>();

			Assert.True(chat.PostChatSimpleMessage("Hello all"));
			// A PUT_FACTION_MESSAGE ok count of 1 shows that the server accepted the post.
			Assert.True(_game.RunUntil(() => _game.Logged("PUT_FACTION_MESSAGE ok") == 1));
			Assert.True(bea.Do(CallActionsUtility.Instance.BuildPostChatMessage("Welcome Ada")).success);
			_dispatch("EVT_CTR_CHAT_REFRESH");
			// Waits until the newest message, at index 0, is the other account's reply.
			Assert.True(_game.RunUntil(() => chat.MessagesCount > 0 && chat.GetMessageAtIndex(0).Body == "Welcome Ada"));

			// Reads the faction chat as the other account, to check that the player's message
			// arrived under the player's name.
			List<Dto.ChatMessage> seenByBea = bea.Do(CallActionsUtility.Instance.BuildGetChatMessages(0)).get_faction_chat.chat.messages;
			Assert.Contains(seenByBea, m => m.message == "Hello all" && m.author_name == "Ada");
			IChatMessage hello = Enumerable.Range(0, chat.MessagesCount).Select(chat.GetMessageAtIndex).Single(m => m.Body == "Hello all");
			Assert.True(hello.AuthorIsMe);
			Assert.Equal("Bea", chat.GetMessageAtIndex(0).AuthorUserName);
		}

		// Leaderboards ----------------------------------------------------------------------------

		[Fact]
		public void WorldLeaderboardRanksThePlayerAheadOfAPlayerWithFewerTerritories()
		{
			_game.LaunchReady();
			// Creates a second account on the server only, so the boards have another player to
			// rank.
			new OtherDevice(_game.Port, "Bea");
			WorldLeaderboardManager world = _game.Actor<WorldLeaderboardManager>();
			LocalLeaderboardManager local = _game.Actor<LocalLeaderboardManager>();

			world.RefreshData();
			local.RefreshData();
			// IsInvalid turns false once each board has received its data.
			Assert.True(_game.RunUntil(() => !world.IsInvalid && !local.IsInvalid));

			Assert.Equal(1, world.MyTerritoryCount);
			Assert.Equal(1, world.Me.UserRank);
			Assert.Equal(new[] { "Ada:1", "Bea:2" }, world.GetNeighborRanking().Select(u => u.UserName + ":" + u.UserRank));
			Assert.Equal(new[] { "Ada:1", "Bea:2" }, world.GetTopRanking().Select(u => u.UserName + ":" + u.UserRank));
			// The local board starts on the Country type.
			Assert.Equal(LocalLeaderboardManager.LeaderboardType.Country, local.CurrentType);
			Assert.Equal(1, local.GetTopRanking().Count(u => u.IsMe));
		}

		[Fact]
		public void LeagueRefreshThatFailsIsToldAsAFailure()
		{
			_game.LaunchReady();
			GradeManager grade = _game.Actor<GradeManager>();
			List<string> events = new List<string>();
			grade.AddEventListener(GradeEvent.EVT_GRADE_DATA_REFRESHED, (string t) => events.Add(t));
			grade.AddEventListener(GradeEvent.EVT_GRADE_DATA_REFRESH_ERROR, (string t) => events.Add(t));
			// With the server stopped, the refresh can only fail.
			_game.Server.Stop();

			grade.RefreshData();
			Assert.True(_game.RunUntil(() => events.Count > 0));

			// Only the error event is raised, not the refreshed event.
			Assert.Equal(new[] { GradeEvent.EVT_GRADE_DATA_REFRESH_ERROR }, events);
		}

		[Fact]
		public void FactionWorldLeaderboardIsAskedOnFirstReadAndRanksFactionsByTerritories()
		{
			_game.LaunchReady();
			new OtherDevice(_game.Port, "Bea").Do(_found("Raiders", Dto.RecruitmentType.OPEN));
			// The launched player's account founds its faction from outside the game, so the
			// game's manager has no faction data for it yet.
			_myAccount().Do(_found("Survivors", Dto.RecruitmentType.OPEN));
			FactionsManager factions = _game.Actor<FactionsManager>();

			// The first read returns null and starts the request. The wait repeats the read until
			// the data has come.
			Assert.Null(factions.GetFactionWorldLeaderboard());
			IEnumerator<SOLDERA.Map.IFactionOnSector> board = null;
			Assert.True(_game.RunUntil(() => (board = factions.GetFactionWorldLeaderboard()) != null));

			List<string> names = new List<string>();
			while (board.MoveNext()) names.Add(board.Current.FoSName + ":" + board.Current.FoSTotalTerritoriesCount);
			// Factions are ordered by territory count, 1 before 0, and a single leaderboard call
			// served every read.
			Assert.Equal(new[] { "Survivors:1", "Raiders:0" }, names);
			Assert.Equal(1, _game.Logged("GET_FACTIONS_WORLD_LEADERBOARD ok"));
		}

		// Shop ------------------------------------------------------------------------------------

		[Fact]
		public void RefillingAWeakCurrencyIsPaidInStrongCurrency()
		{
			_game.LaunchReady();
			ShopManager shop = _game.Actor<ShopManager>();
			IWalletItem cc1 = shop.Wallet.GetItem(CurrencyType.CONSTRUCTION_CURRENCY_1);
			IWalletItem sc = shop.Wallet.GetItem(CurrencyType.STRONG_CURRENCY);
			// PriceToRefill holds the cost as a negative value, so it is negated: a value of -30
			// gives a price of 30.
			int price = -cc1.PriceToRefill.GetItemValue(CurrencyType.STRONG_CURRENCY);
			Assert.True(cc1.IsRefillable && price > 0 && price <= sc.Amount);

			// what the fill-currency popup's Yes sends
			_dispatch(WalletEvent.EVT_CMD_WALLET_REFILL_WALLET_ITEM, new WalletEvent { CurrencyType = CurrencyType.CONSTRUCTION_CURRENCY_1 });

			Assert.Equal(cc1.MaxAmount, cc1.Amount);
			// The balance was 100 before the refill, so a price of 30 would leave 70.
			Assert.Equal(100 - price, sc.Amount);
		}

		[Fact]
		public void StoredReceiptTheServerFindsInvalidCreditsNothing()
		{
			Dto.UserBackup saved = GameRun.ReturningPlayer();
			// A paid pack's receipt as the game saves it until the server has checked it.
			Dto.Wallet earnings = new Dto.Wallet { items = new List<Dto.WalletItem> { new Dto.WalletItem { type = Dto.CurrencyType.SC, value = 500 } } };
			Dto.ShopProduct pack = new Dto.ShopProduct { id = "500_SC", regular_sku = "sc_500", shop_category = Dto.ShopCategory.STRONG_CURRENCY_PACKS, highlight_type = Dto.ShopProductHighlightType.NOT_HIGHLIGHTED, earnings = earnings };
			saved.shop_data.shop_receipts_to_verify = new List<Dto.IapShopReceipt> { new Dto.IapShopReceipt { product = pack, receipt = new Dto.IapReceipt { sku = "sc_500", order_id = "GPA.0001",
				token = "token", signature = "signature", price = "4.99", currency_code = "EUR", title = "500 SC", description = "", payload = "", data = "{}", earnings = earnings, status = Dto.IapStatus.VALIDATION_PENDING } } };
			_game.LaunchReady(saved);
			Assert.True(_game.RunUntil(() => _game.Logged("VERIFY_IAP ok") == 1));
			ShopManager shop = _game.Actor<ShopManager>();

			Assert.True(_game.RunUntil(() => shop.InAppShopReceipts.Single().Receipt.Status == InAppPurchaseReceiptStatus.Invalid));
			// The balance stays at 100, so the pack's 500 were not credited.
			Assert.Equal(100, _game.Amount(CurrencyType.STRONG_CURRENCY));
		}

		// Starter pack ----------------------------------------------------------------------------

		[Fact]
		public void StarterPackIsOfferedForItsLengthAndItsPurchaseEndsUnpaid()
		{
			_game.LaunchReady();
			ShopManager shop = _game.Actor<ShopManager>();
			StarterPack pack = shop.GetMutableStarterPack();
			List<InAppPurchaseResult> ends = new List<InAppPurchaseResult>();
			// Records the result carried by each purchase end event.
			shop.AddEventListener("EVT_INAPPPURCHASE_END", (string t, IEventData d) => ends.Add(((InAppPurchaseEvent)d).Result));

			Assert.True(shop.IsStarterPackAvailable);
			Assert.NotNull(pack.StarterPackCountdown);
			// Dividing the milliseconds left by 3600000 gives whole hours. For example, 7199999 ms
			// gives 1, which lies in the range LengthHours - 1 to LengthHours for a two-hour pack.
			long hoursLeft = (shop.StarterPackEndTimestampUtc - DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()) / 3600000;
			Assert.InRange(hoursLeft, pack.LengthHours - 1, pack.LengthHours);
			// The purchase fails within the dispatch, since the checks below do not wait.
			_dispatch("EVT_CTR_SHOP_BUY_STARTER_PACK");

			// The failure ends in the "Sorry" message popup.
			Assert.Equal("Sorry", SOLDERA.UI.PopupManager.GetInstance().GetPopup<SOLDERA.UI.PopupMessage>().title.text);
			Assert.Equal(new[] { InAppPurchaseResult.ERROR_GENERIC }, ends);
			Assert.False(shop.HasBoughtStartedPack);
			Assert.Empty(shop.InAppShopReceipts);
			Assert.Equal(100, _game.Amount(CurrencyType.STRONG_CURRENCY));
		}

		// Achievements ---------------------------------------------------------------------------

		[Fact]
		public void QuestAchievementIsKeptForLaterWhileNotSignedIn()
		{
			_game.LaunchReady();
			((Quests.QuestsListLogicManager)_game.Actor<Quests.QuestsLogicManager>().DailyQuests).SendQuestAchievement("ACH_FIRST_SCOUT");

			Assert.False(_game.Actor<Users.UserLogicManager>().IsSocialSignedIn);
			// CmdAchievementSend, listening to the manager, keeps the id until the player signs in.
			CmdAchievementSend send = _game.Actor<AchievementsManager>().GetListeners().OfType<CmdAchievementSend>().Single();
			// pendingIds is a private field, so it is read by reflection.
			List<string> pending = (List<string>)typeof(CmdAchievementSend).GetField("pendingIds", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(send);
			Assert.Equal(new[] { "ACH_FIRST_SCOUT" }, pending);
		}
	}
}
