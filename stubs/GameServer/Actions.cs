// Stand-in for the game's server: the answer to each ActionType, from what the request carries,
// what the server was told before (installs, backups, factions, chats, sectors) and the events of
// data/events.json. A plain stand-in, not the game's rules: fights compare the two armies' strength,
// scouting derives its enemies from the territory id and its distance, tasks and night attacks grow
// with the building's level.
using System;
using System.Collections.Generic;
using System.Linq;
using Com.NordeVo.Calls.Dto;

namespace GameServer
{
	public partial class Server
	{
		private class Install
		{
			public string Id, Token, Name, Lang, Country, FactionTag;
			public Role Role;
			public UserBackup Backup;
			public List<SocialId> SocialIds = new List<SocialId>();
			public Install TakenFrom;
			public bool Superseded, ShowMe, Notifs, FactionVehicle;
			public GeoCoord Geo;
			public long LastSeen, RvNextTime, BannedUntil;
			public int Xp, Rv, RvNext;
			public Dictionary<long, int> Buildings = new Dictionary<long, int>();
			public Dictionary<long, TroopArmy> Armies = new Dictionary<long, TroopArmy>();
			public Dictionary<string, Task> Tasks = new Dictionary<string, Task>();
		}

		private class FactionState
		{
			public Faction Dto;
			public List<Install> Members = new List<Install>();
			public List<Install> Applicants = new List<Install>();
			public List<Install> Invited = new List<Install>();
			public List<ChatMessage> Chat = new List<ChatMessage>();
		}

		private class SectorState
		{
			public long Id;
			public string Holder;
			public int Prestige;
			public Dictionary<Install, TroopArmy> Troops = new Dictionary<Install, TroopArmy>();
		}

		/// <summary>
		/// An event of data/events.json: it runs from start to end.
		/// </summary>
		private class GameEvent
		{
			public DateTimeOffset start, end;
		}

		private const long _HOUR = 3600000L;

		/// <summary>
		/// How far from a player the players near by are, in km (no game setting names it).
		/// </summary>
		private const double _NEAR_BY_KM = 20;

		/// <summary>
		/// The width of the rows of the client's territory and sector ids (id = r * width + q).
		/// </summary>
		private const long _ROW = 262144;

		private readonly Dictionary<string, Install> _installs = new Dictionary<string, Install>();
		private readonly Dictionary<string, Install> _socialLinks = new Dictionary<string, Install>();
		private readonly Dictionary<string, FactionState> _factions = new Dictionary<string, FactionState>();
		private readonly Dictionary<long, SectorState> _sectors = new Dictionary<long, SectorState>();
		private readonly List<FactionFightFull> _factionFights = new List<FactionFightFull>();
		private readonly List<ChatMessage> _localChat = new List<ChatMessage>();
		private List<GameEvent> _events;
		private long _uuid;

		/// <summary>
		/// The build the store offers, as GET_DBS tells it (DbType.VERSION); 0: the client's own build.
		/// </summary>
		public int StoreBuild;

		/// <summary>
		/// Fills the action's payload; returns 0, or the error code of ErrorsUtils the action gets.
		/// </summary>
		private int _handle(CallActionIn a, CallActionOut o, Install me, Inject inject)
		{
			FactionState mine = me != null && me.FactionTag != null ? _factions[me.FactionTag] : null;
			switch (a.action_type)
			{
				case ActionType.GET_TOKEN:
					me = new Install { Id = "install-" + (_installs.Count + 1), Token = Guid.NewGuid().ToString("N"), Role = Role.MEMBER };
					_installs.Add(me.Id, me);
					o.get_token = new CAOGetToken { install_id = me.Id, token = me.Token };
					return 0;

				case ActionType.GET_DBS:
					o.get_dbs = new CAOGetDbs { versions = new List<DbVersion>() };
					foreach (var db in _dbs)
					{
						int version = (int)db.Value.GetType().GetField("version").GetValue(db.Value);
						o.get_dbs.versions.Add(new DbVersion { type = db.Key, version = version });
						DbVersion asked = a.get_dbs.versions == null ? null : a.get_dbs.versions.Find(v => v.type == db.Key);
						if (asked != null && asked.version < version)
						{
							typeof(CAOGetDbs).GetFields().First(f => f.FieldType == db.Value.GetType()).SetValue(o.get_dbs, db.Value);
						}
					}
					o.get_dbs.versions.Add(new DbVersion { type = DbType.VERSION, version = StoreBuild > 0 ? StoreBuild : inject.build_number });
					return 0;

				case ActionType.INIT_GAME:
					o.init_game = new CAOInitGame { utc_server_time = _now, socialIds = _orNull(me.SocialIds), backup = me.Backup };
					return 0;

				case ActionType.ACTIVATE_INSTALL:
					// This install takes over the account it linked: the other device is out of sync.
					if (me.TakenFrom != null)
					{
						me.Backup = me.TakenFrom.Backup;
						me.TakenFrom.Superseded = true;
						me.TakenFrom = null;
					}
					o.activate_install = new CAOActivateInstall();
					o.init_game = new CAOInitGame { utc_server_time = _now, socialIds = _orNull(me.SocialIds) };
					return 0;

				case ActionType.GET_BACKUP:
				{
					Install owner;
					_socialLinks.TryGetValue(_socialKey(a.get_backup.socialId), out owner);
					o.get_backup = new CAOGetBackup { backup = owner != null && owner != me ? owner.Backup : null };
					return 0;
				}

				case ActionType.LINK_SOCIAL_ID:
				{
					SocialId id = a.link_social_id.socialId;
					Install owner;
					if (_socialLinks.TryGetValue(_socialKey(id), out owner) && owner != me)
					{
						owner.SocialIds.RemoveAll(s => s.type == id.type);
						me.TakenFrom = owner;
					}
					_socialLinks[_socialKey(id)] = me;
					me.SocialIds.RemoveAll(s => s.type == id.type);
					me.SocialIds.Add(id);
					o.link_social_id = new CAOLinkSocialId();
					return 0;
				}

				case ActionType.SET_BACKUP:
					_onBackup(me, a.set_backup.backup);
					o.set_backup = new CAOSetBackup();
					return 0;

				case ActionType.SET_USERNAME:
				{
					string name = a.set_username.username;
					if (string.IsNullOrEmpty(name) || _installs.Values.Any(i => i != me && string.Equals(i.Name, name, StringComparison.OrdinalIgnoreCase)))
					{
						return 403;
					}
					me.Name = name;
					o.set_username = new CAOSetUsername();
					return 0;
				}

				case ActionType.GET_TIMESTAMP:
					return 0; // the time is the response's server_timestamp

				case ActionType.GET_DAILY_REWARDS:
				{
					GradeSubdivision grade = _gradeSubdivision(me);
					o.get_daily_rewards = new CAOGetDailyRewards { earnings = _wallet(CurrencyType.CC1, 100 + 10 * a.get_daily_rewards.points,
						CurrencyType.SC, grade == null ? 0 : grade.daily_bonus_sc) };
					return 0;
				}

				case ActionType.GET_ZOMBIE_NIGHT_ATTACKS:
				{
					// A night attack every day at 02:00 UTC on one of the player's territories, the bigger the higher its building.
					long last = _now - (_now - 2 * _HOUR) % (24 * _HOUR);
					bool hasTerritory = me.Buildings.Count > 0;
					o.get_zombie_night_attacks = new CAOGetZombieNightAttacks { has_next_attack = hasTerritory,
						next_attack_time = hasTerritory ? last + 24 * _HOUR : 0, next_imminent_time = hasTerritory ? last + 24 * _HOUR - _HOUR / 6 : 0 };
					long from = a.get_zombie_night_attacks.from_time;
					if (hasTerritory && from > 0 && from < last)
					{
						long territory = me.Buildings.Keys.ElementAt((int)(last / (24 * _HOUR) % me.Buildings.Count));
						int n = _strength(me, territory);
						o.get_zombie_night_attacks.attacks = new List<ZombieAttack> { _zombieAttack(me, territory, last, _army(TroopType.ZOMBIE_TYPE_1, 4 * n, TroopType.ZOMBIE_TYPE_2, 2 * n)) };
					}
					return 0;
				}

				case ActionType.GET_ZOMBIE_NESTS_ATTACK:
				{
					// A nest whose timer has ended attacks one of the player's territories, then waits again.
					o.get_zombie_nests_attacks = new CAOGetZombieNestsAttacks { attacks = new List<ZombieAttack>(), update = new List<ZombieNestOut>() };
					foreach (ZombieNestIn nest in a.get_zombie_nests_attacks.nests ?? new List<ZombieNestIn>())
					{
						if (nest.end_timer_date <= 0 || nest.end_timer_date > _now)
						{
							continue;
						}
						if (me.Buildings.Count > 0)
						{
							long territory = me.Buildings.Keys.ElementAt((int)(Math.Abs(nest.territory_id) % me.Buildings.Count));
							o.get_zombie_nests_attacks.attacks.Add(_zombieAttack(me, territory, nest.end_timer_date, _army(TroopType.ZOMBIE_TYPE_2, 2 * Math.Max(1, nest.attack_range))));
						}
						long next = nest.end_timer_date;
						while (next <= _now)
						{
							next += 6 * _HOUR;
						}
						o.get_zombie_nests_attacks.update.Add(new ZombieNestOut { territory_id = nest.territory_id, end_timer_date = next });
					}
					return 0;
				}

				case ActionType.START_ENEMY_TIMER:
				{
					int seconds = a.start_enemy_timer.enemy != null && a.start_enemy_timer.enemy.life_time_sec > 0 ? a.start_enemy_timer.enemy.life_time_sec : 6 * 3600;
					o.start_enemy_timer = new CAOStartEnemyTimer { territory_id = a.start_enemy_timer.territory_id, end_timer_date = _now + seconds * 1000L };
					return 0;
				}

				case ActionType.SYNC_INVENTORY:
					_onBuildingLevels(me, a.sync_inventory.territories);
					_onRvLevel(me, a.sync_inventory.rv);
					o.sync_inventory = new CAOSyncInventory();
					return 0;

				case ActionType.SET_TROOP_LEVEL:
					o.set_troop_level = new CAOSetTroopLevel();
					return 0;

				case ActionType.SET_BUILDING_LEVEL:
					_onBuildingLevels(me, a.set_building_level);
					o.set_building_level = new CAOSetBuildingLevel();
					return 0;

				case ActionType.SET_RV_LEVEL:
					_onRvLevel(me, a.set_rv_level);
					o.set_rv_level = new CAOSetRVLevel();
					return 0;

				case ActionType.SET_FACTION_VEHICLE:
					me.FactionVehicle = true;
					o.set_faction_vehicle = new CAOSetFactionVehicle();
					return 0;

				case ActionType.SET_XP_LEVEL:
					me.Xp = a.set_xp_level.level_index;
					o.set_xp_level = new CAOSetXPLevel();
					return 0;

				case ActionType.SET_LINEAR_TUTO_COMPLETE:
					o.set_linear_tuto_complete = new CAOSetLinearTutoComplete();
					return 0;

				case ActionType.SEND_ANALYTICS:
					o.send_analytics = new CAOSendAnalytics();
					return 0;

				case ActionType.INIT_RV_LOCATION:
					// The time zone of the player's position, in whole hours.
					o.init_rv_location = new CAOInitRvLocation { jetlag = me.Geo == null ? 0 : (int)Math.Round(me.Geo.longitude / 15) };
					return 0;

				case ActionType.GET_SCOUTED_TERRITORY_RESULT:
					o.get_scouted_territory_result = new CAOGetScoutedTerritoryResult { scouted_territories_results = new List<ScoutedTerritoryResult>() };
					foreach (ScoutedTerritory s in a.get_scouted_territory_result.scouted_territories ?? new List<ScoutedTerritory>())
					{
						o.get_scouted_territory_result.scouted_territories_results.Add(_scout(s, a.get_scouted_territory_result.zombie_boss_on_map));
					}
					return 0;

				case ActionType.ATTACK_HOSTILE_TERRITORY:
				{
					CAIAttackHostileTerritory r = a.attack_hostile_territory;
					TroopArmy enemy = r.enemy == null ? null : r.enemy.army;
					if (r.enemy != null && r.enemy.type == EnemyType.ZOMBIE_BOSS)
					{
						enemy = new TroopArmy { units = new List<TroopUnit>((enemy == null ? null : enemy.units) ?? new List<TroopUnit>()) };
						enemy.units.Add(new TroopUnit { type = TroopType.ZOMBIE_TYPE_BOSS, count = 1 });
					}
					Fight fight = _fight(r.territory_id, r.troop_army, enemy, me.Id);
					int difficulty = Math.Max(1, r.difficulty);
					o.attack_hostile_territory = new CAOAttackHostileTerritory { territory_id = r.territory_id, fight_result = fight,
						earnings = fight.opponent_wins ? null : _wallet(CurrencyType.CC1, 100 * difficulty, CurrencyType.TC, 10 * difficulty),
						influence_points = fight.opponent_wins ? 0 : Math.Max(1, _influence(enemy)) };
					return 0;
				}

				case ActionType.GET_NEW_TASKS:
				{
					// The tasks, their zombies and rewards grow with the level of the building asked about.
					long territory = a.get_new_tasks.territory_id;
					int n = _strength(me, territory);
					var tasks = new List<Task>
					{
						new Task { type = TaskType.ZOMBIE_ATTACK, dangerosity_index = 1, influence_points = 5 * n, earnings = _wallet(CurrencyType.CC1, 80 * n), army = _army(TroopType.ZOMBIE_TYPE_1, 3 * n) },
						new Task { type = TaskType.ZOMBIE_ATTACK, dangerosity_index = 2, influence_points = 10 * n, earnings = _wallet(CurrencyType.CC1, 150 * n, CurrencyType.CC2, 30 * n), army = _army(TroopType.ZOMBIE_TYPE_1, 4 * n, TroopType.ZOMBIE_TYPE_2, 2 * n) },
						new Task { type = TaskType.DANGEROUS_SPOT, dangerosity_index = 1, influence_points = 3 * n, timed_duration_sec = 600, earnings = _wallet(CurrencyType.CC2, 50 * n) },
					};
					foreach (Task task in tasks)
					{
						task.id = territory + "-" + (++_uuid);
						me.Tasks[task.id] = task;
					}
					o.get_new_tasks = new CAOGetNewTasks { territory_id = territory, tasks = tasks, expiration_time_sec = 3600 };
					return 0;
				}

				case ActionType.ATTACK_ZOMBIE_TASK:
				{
					CAIAttackZombieTask r = a.attack_zombie_task;
					Task task;
					me.Tasks.TryGetValue(r.task_id ?? "", out task);
					Fight fight = _fight(r.territory_id, r.troop_army, r.zombie_army ?? (task == null ? null : task.army), me.Id);
					o.attack_zombie_task = new CAOAttackZombieTask { territory_id = r.territory_id, fight_result = fight, task_id = r.task_id,
						earnings = fight.opponent_wins || task == null ? null : task.earnings };
					return 0;
				}

				case ActionType.VERIFY_IAP:
					// The stand-in cannot check a store receipt: none is valid.
					o.verify_iap = new CAOVerifyIap { order_ids = a.verify_iap.order_ids, status = (a.verify_iap.order_ids ?? new List<string>()).Select(x => IapStatus.INVALID).ToList() };
					return 0;

				case ActionType.GET_LEADERBOARD_WORLD:
					o.get_leaderboard_world = new CAOGetLeaderboardWorld { leaderboard = _leaderboard(me, _installs.Values) };
					return 0;

				case ActionType.GET_LEADERBOARD_LOCAL:
				{
					Leaderboard board = _leaderboard(me, _installs.Values.Where(i => i.Country == me.Country));
					string name = _region(me);
					o.get_leaderboard_local = new CAOGetLeaderboardLocal { leaderboard_country = board, leaderboard_region = board, name_country = name, name_region = name };
					return 0;
				}

				case ActionType.GET_LEADERBOARD_GRADE:
				{
					int grade = _grade(me);
					long nextMonday = _now - (_now + 3 * 24 * _HOUR) % (7 * 24 * _HOUR) + 7 * 24 * _HOUR;
					o.get_leaderboard_grade = new CAOGetLeaderboardGrade { grade_index = grade, cut_off_date = nextMonday,
						leaderboard = _leaderboard(me, _installs.Values.Where(i => _gradeSubdivision(i) != null && _grade(i) == grade)) }; // a league holds the players past its minimum
					return 0;
				}

				case ActionType.GET_NEAR_BY_USERS:
					// the players shown within _NEAR_BY_KM of the asker's position
					o.get_near_by_users = new CAOGetNearByUsers { near_by_users = _orNull(_installs.Values.Where(i => i != me && i.ShowMe && i.Geo != null && !i.Superseded
						&& me.Geo != null && _km(me.Geo, i.Geo) <= _NEAR_BY_KM).Select(_info).ToList()) };
					return 0;

				case ActionType.GET_EVENTS:
				{
					// The events of data/events.json running now; the end date is that of the first to end.
					List<GameEvent> running = _events.Where(e => e.start <= DateTimeOffset.UtcNow && DateTimeOffset.UtcNow < e.end).ToList();
					o.get_events = new CAOGetEvents { events_count = running.Count, event_end_date_timestamp = running.Count == 0 ? 0 : running.Min(e => e.end).ToUnixTimeMilliseconds() };
					return 0;
				}

				case ActionType.GET_FACTIONS:
				{
					List<string> tags = a.get_factions.faction_tag;
					o.get_factions = new CAOGetFactions { user_id = me.Id, my_faction = mine == null ? null : _faction(mine),
						factions = _orNull(_factions.Values.Where(f => tags == null || tags.Count == 0 || tags.Contains(f.Dto.light_data.faction_tag)).Select(_faction).ToList()) };
					return 0;
				}

				case ActionType.EDIT_FACTION:
				{
					CAIEditFaction r = a.edit_faction;
					if (_factions.Values.Any(f => f != mine && f.Dto.name == r.name))
					{
						return _GENERIC; // a name another faction holds
					}
					if (mine == null)
					{
						// The client founds a faction without a tag: the server gives it one (6 characters).
						string tag = string.IsNullOrEmpty(r.tag) ? (++_uuid).ToString("X6") : r.tag;
						if (_factions.ContainsKey(tag))
						{
							return _GENERIC;
						}
						mine = new FactionState { Dto = new Faction { light_data = new FactionLightData { faction_tag = tag }, max_members_count = 20 } };
						_factions.Add(tag, mine);
						_join(mine, me, Role.LEADER, MessageType.PLAYER_WELCOMING);
					}
					else if (!_rights(me.Role).edit_faction)
					{
						return 433;
					}
					mine.Dto.name = r.name;
					mine.Dto.description = r.description;
					mine.Dto.recruitment_type = r.recruitment_type == 0 ? RecruitmentType.OPEN : r.recruitment_type;
					mine.Dto.light_data.blazon_id = r.blason_id;
					mine.Dto.origin_code = r.origin_code;
					o.edit_faction = new CAOEditFaction { my_faction = _faction(mine) };
					return 0;
				}

				case ActionType.SEARCH_FACTIONS:
				{
					string input = (a.search_factions.input ?? "").TrimStart('#'); // "#TAG" searches by tag
					List<long> sectors = a.search_factions.player_sectors ?? new List<long>();
					o.search_factions = new CAOSearchFactions { factions = _orNull(_factions.Values
						.Where(f => f.Dto.light_data.faction_tag.IndexOf(input, StringComparison.OrdinalIgnoreCase) >= 0 || (f.Dto.name ?? "").IndexOf(input, StringComparison.OrdinalIgnoreCase) >= 0)
						.Select(f => new SearchFactionsResult { light_data = f.Dto.light_data, name = f.Dto.name, max_members_count = f.Dto.max_members_count,
							recruitment_type = f.Dto.recruitment_type, origin_code = f.Dto.origin_code, prestige_points = _prestige(f), members_count = f.Members.Count,
							matching_territories = sectors.Any(s => _sectors.ContainsKey(s) && _sectors[s].Holder == f.Dto.light_data.faction_tag) }).ToList()) };
					return 0;
				}

				case ActionType.PLAYER_SEND_FACTION_CANDIDATURE:
				{
					FactionState f;
					if (mine != null) return 428;
					if (!_factions.TryGetValue(a.player_send_faction_candidature.faction_tag ?? "", out f)) return 426;
					if (f.Dto.recruitment_type == RecruitmentType.CLOSED) return 424;
					if (f.Members.Count >= f.Dto.max_members_count) return 425;
					o.player_send_faction_candidature = new CAOPlayerSendFactionCandidature();
					if (f.Dto.recruitment_type == RecruitmentType.OPEN)
					{
						_join(f, me, Role.RECRUIT, MessageType.PLAYER_JOINED);
						o.player_send_faction_candidature.my_faction = _faction(f);
						return 0;
					}
					if (f.Applicants.Contains(me)) return 423;
					f.Applicants.Add(me);
					f.Chat.Add(_message(MessageType.PLAYER_PENDING_REQUEST, me, null, f));
					return 0;
				}

				case ActionType.ANSWER_TO_FACTION_APPLICATION:
				{
					CAIAnswerToFactionApplication r = a.answer_to_faction_application;
					if (mine == null) return 441;
					if (!_rights(me.Role).answer_application) return 433;
					Install applicant = mine.Applicants.Find(i => i.Id == r.user_id);
					if (applicant == null) return _GENERIC;
					mine.Applicants.Remove(applicant);
					if (r.accept && applicant.FactionTag != null) return 428;
					if (r.accept) _join(mine, applicant, Role.MEMBER, MessageType.PLAYER_REQUEST_ACCEPTED); // vetted, as an invited player
					else mine.Chat.Add(_message(MessageType.PLAYER_REQUEST_REFUSED, applicant, null, mine));
					o.answer_to_faction_application = new CAOAnswerToFactionApplication { my_faction = _faction(mine) };
					return 0;
				}

				case ActionType.FACTION_SEND_PLAYER_INVITATION:
				{
					Install target;
					if (mine == null) return 441;
					if (!_rights(me.Role).invite) return 433;
					if (!_installs.TryGetValue(a.faction_send_player_invitation.user_id ?? "", out target)) return _GENERIC;
					if (target.FactionTag != null) return 428;
					if (mine.Invited.Contains(target)) return 438;
					mine.Invited.Add(target);
					mine.Chat.Add(_message(MessageType.PLAYER_INVITATION_SENT, me, null, mine));
					_localChat.Add(_message(MessageType.PENDING_INVITATION, me, null, mine, 0, target.Id));
					o.faction_send_player_invitation = new CAOFactionSendPlayerInvitation();
					return 0;
				}

				case ActionType.ANSWER_TO_FACTION_INVITATION:
				{
					CAIAnswerToFactionInvitation r = a.answer_to_faction_invitation;
					FactionState f;
					if (!_factions.TryGetValue(r.faction_tag ?? "", out f)) return 426;
					if (!f.Invited.Remove(me)) return _GENERIC;
					if (r.accept && mine != null) return 428;
					if (r.accept) _join(f, me, Role.MEMBER, MessageType.PLAYER_INVITATION_ACCEPTED);
					else f.Chat.Add(_message(MessageType.PLAYER_INVITATION_REFUSED, me, null, f));
					o.answer_to_faction_invitation = new CAOAnswerToFactionInvitation { my_faction = r.accept ? _faction(f) : null };
					return 0;
				}

				case ActionType.EXCLUDE_FACTION_MEMBER:
				{
					if (mine == null) return 441;
					Install target = mine.Members.Find(i => i.Id == a.exclude_faction_member.user_id);
					if (target == null) return _GENERIC;
					if (_rights(me.Role).exclude == null || !_rights(me.Role).exclude.Contains(target.Role)) return 433;
					_leave(mine, target, MessageType.PLAYER_EXCLUDED);
					o.exclude_faction_member = new CAOExcludeFactionMember();
					return 0;
				}

				case ActionType.SET_FACTION_MEMBER_ROLE:
				{
					CAISetFactionMemberRole r = a.set_faction_member_role;
					if (mine == null) return 441;
					Install target = mine.Members.Find(i => i.Id == r.user_id);
					if (target == null || r.new_role == 0) return _GENERIC;
					FactionUserRights rights = _rights(me.Role);
					bool up = _rank(r.new_role) > _rank(target.Role);
					List<Role> allowed = up ? rights.upgrade : rights.downgrade;
					if (!(allowed != null && allowed.Contains(target.Role)) && !(r.new_role == Role.LEADER && me.Role == Role.LEADER)) return 433;
					if (r.new_role == Role.LEADER) me.Role = Role.LIEUTENANT; // the leader hands over
					target.Role = r.new_role;
					mine.Chat.Add(_message(up ? MessageType.PLAYER_ROLE_UPGRADE : MessageType.PLAYER_ROLE_DOWNGRADE, target, null, mine));
					o.set_faction_member_role = new CAOSetFactionMemberRole();
					return 0;
				}

				case ActionType.QUIT_FACTION:
				{
					if (mine == null) return 441;
					bool leader = me.Role == Role.LEADER;
					_leave(mine, me, leader ? MessageType.PLAYER_LEADER_QUIT : MessageType.PLAYER_QUIT);
					if ((leader && a.quit_faction.delete_faction) || mine.Members.Count == 0)
					{
						foreach (Install member in mine.Members.ToList())
						{
							_leave(mine, member, MessageType.PLAYER_QUIT);
						}
						_factions.Remove(mine.Dto.light_data.faction_tag);
						foreach (SectorState held in _sectors.Values.Where(x => x.Holder == mine.Dto.light_data.faction_tag))
						{
							held.Holder = null; // a deleted faction holds no sector
						}
					}
					else if (leader)
					{
						(mine.Members.Find(i => i.Role == Role.LIEUTENANT) ?? mine.Members[0]).Role = Role.LEADER;
					}
					o.quit_faction = new CAOQuitFaction();
					return 0;
				}

				case ActionType.GET_MY_FACTION_MEMBERS:
					if (mine == null) return 441;
					o.get_my_faction_members = new CAOGetMyFactionMembers { members = mine.Members.Select(_info).ToList() };
					return 0;

				case ActionType.GET_FACTION_CHAT:
					// out of a faction, the player's faction chat is empty
					o.get_faction_chat = new CAOGetFactionChat { chat = new FactionChat { messages = mine == null ? null : _orNull(mine.Chat.Where(m => m.timestamp > a.get_faction_chat.last_known_message_timestamp).ToList()) } };
					return 0;

				case ActionType.PUT_FACTION_MESSAGE:
				{
					CAIPutFactionMessage r = a.put_faction_message;
					if (mine == null) return 441;
					MessageType type = r.target_sector_id > 0 ? MessageType.SECTOR_FOCUS : r.target_backup_id != null ? MessageType.DIRECT : MessageType.NORMAL;
					mine.Chat.Add(_message(type, me, r.message, mine, r.target_sector_id, r.target_backup_id));
					o.put_faction_message = new CAOPutFactionMessage();
					return 0;
				}

				case ActionType.GET_LOCAL_CHAT:
				{
					o.get_local_chat = new CAOGetLocalChat { user_id = me.Id, name_region = _region(me), chat_id = 1,
						chat = new FactionChat { messages = _orNull(_localChat.Where(m => m.timestamp > a.get_local_chat.last_known_message_timestamp).ToList()) } };
					return 0;
				}

				case ActionType.PUT_LOCAL_CHAT_MESSAGE:
				{
					CAIPutLocalChatMessage r = a.put_local_chat_message;
					if (me.BannedUntil > _now) return 450;
					_localChat.Add(_message(r.target_backup_id != null ? MessageType.DIRECT : MessageType.NORMAL, me, r.message, mine, r.target_sector_id, r.target_backup_id));
					o.put_local_chat_message = new CAOPutLocalChatMessage();
					return 0;
				}

				case ActionType.REPORT_LOCAL_CHAT_MESSAGE:
				{
					// A reported message leaves the chat and its author may not post for the ban time.
					ChatMessage message = _localChat.Find(m => m.uuid == a.report_local_chat_message.uuid);
					if (message == null) return _GENERIC;
					_localChat.Remove(message);
					Install author;
					if (message.author_id != null && message.author_id != me.Id && _installs.TryGetValue(message.author_id, out author))
					{
						author.BannedUntil = _now + ((GameSettingsDb)_dbs[DbType.GAME_SETTINGS]).local_chat_banishment_duration_hours * _HOUR;
					}
					o.report_local_chat_message = new CAOReportLocalChatMessage();
					return 0;
				}

				case ActionType.SET_TROOP_ARMY_ON_SECTOR:
					if (mine == null) return 441;
					foreach (UserTroopArmyOnSector r in a.set_troop_army_on_sector.troop_armies_on_sectors ?? new List<UserTroopArmyOnSector>())
					{
						SectorState s = _sector(r.sector_id);
						if (r.troop_army_new == null || r.troop_army_new.units == null || _count(r.troop_army_new) == 0) s.Troops.Remove(me);
						else s.Troops[me] = r.troop_army_new;
						if (s.Holder == null) s.Holder = me.FactionTag;
					}
					o.set_troop_army_on_sector = new CAOSetTroopArmyOnSector();
					return 0;

				case ActionType.GET_SECTORS:
					// every sector within the radius, held or not
					o.get_sectors = new CAOGetSectors { sectors = _sectorsAround(a.get_sectors.central_sector_id, a.get_sectors.radius)
						.Select(id => _sectorLight(_sectorOrBlank(id))).ToList() };
					return 0;

				case ActionType.GET_MY_SECTORS:
					if (mine == null) return 441;
					o.get_my_sectors = new CAOGetMySectors {
						sectors = _orNull(_sectors.Values.Where(s => s.Troops.Keys.Any(i => i.FactionTag == me.FactionTag))
							.Select(s => new SectorMidDetailsAndFightsLight { sector = _sectorMid(s, me), fights_history = _orNull(_fightsOf(me.FactionTag).Where(f => f.light_data.sector_id == s.Id).Select(f => f.light_data).ToList()) }).ToList()),
						fights_history = _orNull(_fightsOf(me.FactionTag).Select(f => f.light_data).ToList()) };
					return 0;

				case ActionType.GET_SECTOR_DETAILS:
				{
					SectorState s = _sectorOrBlank(a.get_sector_details.sector_id);
					FactionState holder = s.Holder == null ? null : _factions[s.Holder];
					o.get_sector_details = new CAOGetSectorDetails { sector = new SectorFullDetailsAndFightsFull {
						sector = new SectorFullDetails { mid_data = _sectorMid(s, me),
							faction_above = holder == null ? null : _onSector(holder, s),
							faction_under = mine == null || mine == holder ? null : _onSector(mine, s),
							faction_members = mine == null ? null : _orNull(s.Troops.Where(t => t.Key.FactionTag == me.FactionTag).Select(t => _userOnSector(t.Key, t.Value)).ToList()),
							leaderboard = _orNull(s.Troops.Keys.Select(i => i.FactionTag).Where(t => t != null).Distinct().Select(t => _onSector(_factions[t], s)).OrderByDescending(f => f.total_troops_count).ToList()) },
						fights_history = _orNull(_factionFights.Where(f => f.light_data.sector_id == s.Id).ToList()) } };
					return 0;
				}

				case ActionType.START_FACTION_SECTOR_WAR:
				{
					// The war is fought at once: the faction with more soldiers on the sector wins it.
					FactionState attacked;
					if (mine == null) return 441;
					if (!_factions.TryGetValue(a.start_faction_sector_war.attacked_faction_tag ?? "", out attacked)) return 426;
					if (!_rights(me.Role).launch_fight) return 433;
					SectorState s = _sector(a.start_faction_sector_war.sector_id);
					int mineBefore = _soldiers(s, mine), theirsBefore = _soldiers(s, attacked);
					if (mineBefore == 0) return 443;
					bool win = mineBefore > theirsBefore;
					int minePrestige = _prestige(mine), theirsPrestige = _prestige(attacked);
					foreach (Install loser in s.Troops.Keys.Where(i => i.FactionTag == (win ? attacked : mine).Dto.light_data.faction_tag).ToList())
					{
						s.Troops.Remove(loser);
					}
					if (win)
					{
						s.Holder = mine.Dto.light_data.faction_tag;
					}
					s.Prestige += 10;
					FactionFightFull fight = new FactionFightFull {
						light_data = new FactionFightLight { fight_timestamp_ms = _now, fight_uuid = ++_uuid, sector_id = s.Id, my_tc_reward = win ? 50 : 0 },
						fight_result_type = win ? FactionFightResultType.FACTION_FIGHT_RESULT_TYPE_ATTACK_VICTORY : FactionFightResultType.FACTION_FIGHT_RESULT_TYPE_DEFENSE_VICTORY,
						attacking_faction = _inFight(mine, s, mineBefore, minePrestige),
						defending_faction = _inFight(attacked, s, theirsBefore, theirsPrestige) };
					_factionFights.Add(fight);
					mine.Chat.Add(_message(win ? MessageType.FACTION_WAR_VICTORY : MessageType.FACTION_WAR_DEFEAT, me, null, mine));
					attacked.Chat.Add(_message(win ? MessageType.FACTION_WAR_DEFEND_DEFEAT : MessageType.FACTION_WAR_DEFEND_VICTORY, me, null, mine));
					o.start_faction_sector_war = new CAOStartFactionSectorWar();
					return 0;
				}

				case ActionType.GET_FACTION_FIGHTS_HISTORY:
					if (mine == null) return 441;
					o.get_faction_fights_history = new CAOGetFactionFightsHistory { fights_history = _orNull(_fightsOf(me.FactionTag).ToList()) };
					return 0;

				case ActionType.GET_FACTION_FIGHT_RESULT:
				{
					FactionFightFull fight = _factionFights.Find(f => f.light_data.fight_uuid == a.get_faction_fight_result.fight_uuid && f.light_data.sector_id == a.get_faction_fight_result.sector_id);
					if (fight == null) return _GENERIC;
					o.get_faction_fight_result = new CAOGetFactionFightResult { fight_result = fight };
					return 0;
				}

				case ActionType.GET_FACTIONS_WORLD_LEADERBOARD:
					o.get_factions_world_leaderboard = new CAOGetFactionsWorldLearderboard { leaderboardFactions = _orNull(_factions.Values
						.Select(f => _onSector(f, null)).OrderByDescending(f => f.prestige_points).ThenByDescending(f => f.total_territories_count).ToList()) };
					return 0;

				default:
					return _GENERIC; // not served by the stand-in
			}
		}

		#region state

		private void _onInject(Install me, Inject inject)
		{
			me.Lang = inject.lang;
			me.Country = inject.country ?? me.Country;
			me.Geo = inject.geoloc ?? me.Geo;
			me.ShowMe = inject.show_me_to_others_players;
			me.Notifs = inject.has_enabled_notifs;
			me.LastSeen = _now;
		}

		private void _onBackup(Install me, UserBackup backup)
		{
			me.Backup = backup;
			if (backup == null)
			{
				return;
			}
			me.Name = backup.username ?? me.Name;
			me.Xp = backup.xp_data == null ? me.Xp : backup.xp_data.index;
			UserVehicleData rv = backup.hq_data == null || backup.hq_data.vehicles == null ? null : backup.hq_data.vehicles.Find(v => v.type == VehicleType.RV);
			me.Rv = rv == null || rv.level == null ? me.Rv : rv.level.index;
			me.FactionVehicle |= backup.hq_data != null && backup.hq_data.vehicles != null && backup.hq_data.vehicles.Exists(v => v.type == VehicleType.FACTION);
			if (backup.territories_data != null && backup.territories_data.owned != null)
			{
				foreach (UserTerritoryOwned owned in backup.territories_data.owned)
				{
					me.Buildings[owned.territory_id] = owned.level == null ? 0 : owned.level.index;
					me.Armies[owned.territory_id] = owned.troops;
				}
			}
		}

		private static void _onBuildingLevels(Install me, CAISetBuildingLevel r)
		{
			if (r == null)
			{
				return;
			}
			foreach (UserBuildingLevel b in r.buildings ?? new List<UserBuildingLevel>())
			{
				if (b.current_level_index < 0 && b.delayed_level_index < 0)
				{
					me.Buildings.Remove(b.territory_id); // no level now or to come: the building left (moved away)
					continue;
				}
				me.Buildings[b.territory_id] = b.current_level_index;
			}
			foreach (UserTroopArmy t in r.troops ?? new List<UserTroopArmy>())
			{
				me.Armies[t.territory_id] = t.troop_army;
			}
		}

		private static void _onRvLevel(Install me, CAISetRVLevel r)
		{
			if (r == null)
			{
				return;
			}
			me.Rv = r.current_level_index;
			me.RvNext = r.delayed_level_index;
			me.RvNextTime = r.delayed_time;
		}

		private static string _socialKey(SocialId id)
		{
			return id == null ? "" : id.type + ":" + id.value;
		}

		private static List<T> _orNull<T>(List<T> list)
		{
			return list == null || list.Count == 0 ? null : list;
		}

		#endregion

		#region players, grades and leaderboards

		/// <summary>
		/// The distance between two positions in km, on the sphere the client measures with.
		/// </summary>
		private static double _km(GeoCoord a, GeoCoord b)
		{
			double rad = Math.PI / 180;
			return 6370.693485653058 * Math.Acos(Math.Min(1, Math.Sin(a.latitude * rad) * Math.Sin(b.latitude * rad)
				+ Math.Cos(a.latitude * rad) * Math.Cos(b.latitude * rad) * Math.Cos((a.longitude - b.longitude) * rad)));
		}

		/// <summary>
		/// The stand-in knows no regions: a player's region is the name of its country (the game
		/// settings' countries), or the country code where they do not name it.
		/// </summary>
		private string _region(Install i)
		{
			string country = i.Country ?? "";
			FactionLocation location = (((GameSettingsDb)_dbs[DbType.GAME_SETTINGS]).countries ?? new List<FactionLocation>()).Find(c => c.country_code == country);
			return location == null ? country : location.country_name;
		}

		private UserInfo _info(Install i)
		{
			return new UserInfo { user_id = i.Id, user_name = i.Name, territories_count = i.Buildings.Count, user_xp_level = i.Xp, geo_coord = i.Geo,
				last_connexion = i.LastSeen, role = i.FactionTag == null ? 0 : i.Role, grade_index = _grade(i), has_faction_vehicle = i.FactionVehicle,
				faction_tag = i.FactionTag, faction_name = i.FactionTag == null ? null : _factions[i.FactionTag].Dto.name,
				blason_id = i.FactionTag == null ? 0 : _factions[i.FactionTag].Dto.light_data.blazon_id,
				rv_level = i.Rv, next_rv_level = i.RvNext, next_rv_level_timestamp = i.RvNextTime, lang = i.Lang, has_enabled_notif = i.Notifs,
				influence_points = i.Backup == null || i.Backup.ip_data == null ? 0 : i.Backup.ip_data.daily_ip_count };
		}

		private int _grade(Install i)
		{
			List<Grade> grades = ((LeaderboardDb)_dbs[DbType.LEADERBOARD]).grade.grades;
			return Math.Max(0, grades.FindLastIndex(g => g.subdivisions[0].min_territories_count <= i.Buildings.Count));
		}

		private GradeSubdivision _gradeSubdivision(Install i)
		{
			return ((LeaderboardDb)_dbs[DbType.LEADERBOARD]).grade.grades.SelectMany(g => g.subdivisions).LastOrDefault(s => s.min_territories_count <= i.Buildings.Count);
		}

		private Leaderboard _leaderboard(Install me, IEnumerable<Install> players)
		{
			List<Install> ranked = players.Where(i => !i.Superseded).OrderByDescending(i => i.Buildings.Count).ThenBy(i => i.Id).ToList();
			int rank = ranked.IndexOf(me);
			// user_rank counts the players ahead (0 for the first), as LeaderboardInfo reads it
			return new Leaderboard { user_id = me.Id, user_rank = rank, user_territories_count = me.Buildings.Count,
				top_users = _orNull(ranked.Take(10).Select(_info).ToList()),
				neighbor_users = _orNull(ranked.Skip(Math.Max(0, rank - 2)).Take(5).Select(_info).ToList()) };
		}

		#endregion

		#region factions and sectors

		private FactionUserRights _rights(Role role)
		{
			FactionDb db = (FactionDb)_dbs[DbType.FACTIONS];
			switch (role)
			{
				case Role.LEADER: return db.leader_role_rights;
				case Role.LIEUTENANT: return db.lieutenant_role_rights;
				case Role.MEMBER: return db.member_role_rights;
				default: return db.recruit_role_rights;
			}
		}

		private static int _rank(Role role)
		{
			return role == Role.LEADER ? 3 : role == Role.LIEUTENANT ? 2 : role == Role.MEMBER ? 1 : 0;
		}

		private Faction _faction(FactionState f)
		{
			Faction dto = f.Dto;
			return new Faction { light_data = dto.light_data, name = dto.name, description = dto.description, max_members_count = dto.max_members_count,
				recruitment_type = dto.recruitment_type, origin_code = dto.origin_code, prestige_points = _prestige(f),
				members = f.Members.Select(_info).ToList() };
		}

		/// <summary>
		/// The prestige of the sectors the faction holds.
		/// </summary>
		private int _prestige(FactionState f)
		{
			return _sectors.Values.Where(s => s.Holder == f.Dto.light_data.faction_tag).Sum(s => s.Prestige);
		}

		private void _join(FactionState f, Install i, Role role, MessageType message)
		{
			f.Members.Add(i);
			f.Applicants.Remove(i);
			i.FactionTag = f.Dto.light_data.faction_tag;
			i.Role = role;
			f.Chat.Add(_message(message, i, null, f));
		}

		private void _leave(FactionState f, Install i, MessageType message)
		{
			f.Chat.Add(_message(message, i, null, f));
			f.Members.Remove(i);
			i.FactionTag = null;
			i.Role = Role.MEMBER;
			foreach (SectorState s in _sectors.Values)
			{
				s.Troops.Remove(i);
			}
		}

		private ChatMessage _message(MessageType type, Install author, string text, FactionState f, long sector = 0, string target = null)
		{
			return new ChatMessage { timestamp = _now, message_type = type, author_name = author.Name, author_id = author.Id, message = text, uuid = ++_uuid, sector_id = sector, invited_user_id = target,
				grade_index = _grade(author), geo_coord = author.Geo, has_faction_vehicle = author.FactionVehicle,
				faction_tag = f == null ? null : f.Dto.light_data.faction_tag, faction_blazon_id = f == null ? 0 : f.Dto.light_data.blazon_id };
		}

		private SectorState _sector(long id)
		{
			SectorState s;
			if (!_sectors.TryGetValue(id, out s))
			{
				_sectors.Add(id, s = new SectorState { Id = id });
			}
			return s;
		}

		/// <summary>
		/// The sector's state, or a blank one (held by none, no troops) that is not kept.
		/// </summary>
		private SectorState _sectorOrBlank(long id)
		{
			SectorState s;
			return _sectors.TryGetValue(id, out s) ? s : new SectorState { Id = id };
		}

		private int _soldiers(SectorState s, FactionState f)
		{
			return s.Troops.Where(t => t.Key.FactionTag == f.Dto.light_data.faction_tag).Sum(t => _count(t.Value));
		}

		/// <summary>
		/// The ids of the sectors at most radius steps from the central one, on the client's grid of
		/// flat-top hexagons in odd-q rows (q wrapped round the date line).
		/// </summary>
		private static IEnumerable<long> _sectorsAround(long centralId, int radius)
		{
			long x = centralId % _ROW, z = centralId / _ROW - (x - (x & 1)) / 2; // cube coordinates
			for (long dx = -radius; dx <= radius; dx++)
			{
				for (long dz = Math.Max(-radius, -dx - radius); dz <= Math.Min(radius, radius - dx); dz++)
				{
					long q = x + dx;
					yield return (z + dz + (q - (q & 1)) / 2) * _ROW + (q + _ROW) % _ROW;
				}
			}
		}

		private Sector _sectorLight(SectorState s)
		{
			return new Sector { sector_id = s.Id, prestige_points = s.Prestige, faction_data = s.Holder == null ? null : _factions[s.Holder].Dto.light_data };
		}

		private SectorMidDetails _sectorMid(SectorState s, Install me)
		{
			TroopArmy mineThere;
			s.Troops.TryGetValue(me, out mineThere);
			return new SectorMidDetails { light_data = _sectorLight(s), my_territories_count = me.Buildings.Count,
				my_faction = me.FactionTag == null ? null : _onSector(_factions[me.FactionTag], s),
				my_troops = mineThere == null ? null : _troops(mineThere, me.Id) };
		}

		private FactionOnSector _onSector(FactionState f, SectorState s)
		{
			return new FactionOnSector { faction_light_data = f.Dto.light_data, faction_name = f.Dto.name, prestige_points = _prestige(f),
				total_troops_count = s == null ? _sectors.Values.Sum(x => _soldiers(x, f)) : _soldiers(s, f),
				total_territories_count = f.Members.Sum(i => i.Buildings.Count), total_average_abilities = new Abilities() };
		}

		private UserOnSector _userOnSector(Install i, TroopArmy army)
		{
			return new UserOnSector { user_id = i.Id, user_name = i.Name, territories_count = i.Buildings.Count, user_xp_level = i.Xp, geo_coord = i.Geo,
				last_connexion = i.LastSeen, role = i.Role, grade_index = _grade(i),
				troops = _troops(army, i.Id) };
		}

		/// <summary>
		/// A user's army on a sector as one unit: its first unit's type and level, all its soldiers.
		/// </summary>
		private static TroopUnit _troops(TroopArmy army, string owner)
		{
			return new TroopUnit { type = army.units[0].type, level = army.units[0].level, count = _count(army), owner_id = owner };
		}

		/// <summary>
		/// A faction in a sector war, once the war is fought: its soldiers on the sector and its
		/// prestige, before (as given) and now.
		/// </summary>
		private FactionInFight _inFight(FactionState f, SectorState s, int troopsBefore, int prestigeBefore)
		{
			return new FactionInFight { faction_light_data = f.Dto.light_data, faction_name = f.Dto.name, total_troops_count_before = troopsBefore,
				total_troops_count_after = _soldiers(s, f), total_average_abilities = new Abilities(), prestige_points_before = prestigeBefore, prestige_points_after = _prestige(f) };
		}

		private IEnumerable<FactionFightFull> _fightsOf(string tag)
		{
			return _factionFights.Where(f => f.attacking_faction.faction_light_data.faction_tag == tag || f.defending_faction.faction_light_data.faction_tag == tag);
		}

		#endregion

		#region armies and fights

		private static TroopArmy _army(params object[] typesAndCounts)
		{
			TroopArmy army = new TroopArmy { units = new List<TroopUnit>() };
			for (int i = 0; i < typesAndCounts.Length; i += 2)
			{
				army.units.Add(new TroopUnit { type = (TroopType)typesAndCounts[i], count = (int)typesAndCounts[i + 1] });
			}
			return army;
		}

		private static Wallet _wallet(params object[] typesAndValues)
		{
			Wallet wallet = new Wallet { items = new List<WalletItem>() };
			for (int i = 0; i < typesAndValues.Length; i += 2)
			{
				if ((int)typesAndValues[i + 1] > 0)
				{
					wallet.items.Add(new WalletItem { type = (CurrencyType)typesAndValues[i], value = (int)typesAndValues[i + 1] });
				}
			}
			return wallet;
		}

		private static int _count(TroopArmy army)
		{
			return army == null || army.units == null ? 0 : army.units.Sum(u => u.count);
		}

		/// <summary>
		/// 1 + the level of the player's building on the territory (1 where the server knows none).
		/// </summary>
		private static int _strength(Install me, long territory)
		{
			int level;
			me.Buildings.TryGetValue(territory, out level);
			return 1 + Math.Max(0, level);
		}

		/// <summary>
		/// The troop's level of the TroopDb (humans and zombies; the boss is the first boss).
		/// </summary>
		private TroopLevel _level(TroopType type, int level)
		{
			TroopDb db = (TroopDb)_dbs[DbType.TROOP];
			if (type == TroopType.ZOMBIE_TYPE_BOSS)
			{
				return new TroopLevel { fighter = db.bosses[0].fighter, influence_points = db.bosses[0].influence_points };
			}
			Troop troop = db.troops.Concat(db.zombies).FirstOrDefault(t => t.type == type);
			return troop == null ? new TroopLevel { fighter = new FighterDef { abilities = new Abilities { attack = 1, defense = 1, speed = 1 } } }
				: troop.levels[Math.Max(0, Math.Min(level, troop.levels.Count - 1))];
		}

		private int _influence(TroopArmy army)
		{
			return army == null || army.units == null ? 0 : army.units.Sum(u => u.count * _level(u.type, u.level).influence_points);
		}

		/// <summary>
		/// The side with more attack and defense wins; the loser loses all, the winner the share of
		/// its strength the loser had.
		/// </summary>
		private Fight _fight(long territoryId, TroopArmy me, TroopArmy opponent, string owner)
		{
			Fight fight = new Fight { territory_id = territoryId, time = _now, me_start = _states(me, owner, 1), opp_start = _states(opponent, null, 1) };
			int mePower = fight.me_start.Sum(s => s.abilities.attack + s.abilities.defense);
			int oppPower = fight.opp_start.Sum(s => s.abilities.attack + s.abilities.defense);
			fight.opponent_wins = oppPower >= mePower;
			fight.me_end = _states(me, owner, fight.opponent_wins ? 0 : 1 - (double)oppPower / mePower);
			fight.opp_end = _states(opponent, null, !fight.opponent_wins ? 0 : oppPower == 0 ? 1 : 1 - (double)mePower / oppPower);
			fight.turns = new List<FightTurn>();
			fight.attack_order = new List<FightTurn>();
			_turn(fight, false, fight.me_start, fight.opp_start, fight.opp_end);
			_turn(fight, true, fight.opp_start, fight.me_start, fight.me_end);
			return fight;
		}

		private List<FighterState> _states(TroopArmy army, string owner, double left)
		{
			var states = new List<FighterState>();
			foreach (TroopUnit unit in army == null || army.units == null ? new List<TroopUnit>() : army.units)
			{
				int count = (int)Math.Ceiling(unit.count * left);
				Abilities one = _level(unit.type, unit.level).fighter.abilities;
				states.Add(new FighterState { id = new FighterId { fighter_type = FighterType.FIGHTER_TROOP, troop_type = unit.type, level_index = unit.level },
					count = count, ownerId = owner, abilities = new Abilities { attack = one.attack * count, defense = one.defense * count, speed = one.speed } });
			}
			return states;
		}

		private static void _turn(Fight fight, bool opponentAttacks, List<FighterState> attackers, List<FighterState> defendersStart, List<FighterState> defendersEnd)
		{
			if (attackers.Count == 0 || defendersStart.Count == 0)
			{
				return;
			}
			fight.attack_order.Add(new FightTurn { opponent_attacks = opponentAttacks, attacker = attackers[0].id });
			fight.turns.Add(new FightTurn { opponent_attacks = opponentAttacks, attacker = attackers[0].id,
				attacked_results = defendersEnd.Select((d, i) => new FightTurnResults { fighter = d.id, remaining_count = d.count,
					remaining_defense = d.abilities.defense, sustained_damages = defendersStart[i].abilities.defense - d.abilities.defense }).ToList() });
		}

		/// <summary>
		/// A zombie wave against one territory and its troops; a lost fight loses the territory.
		/// </summary>
		private ZombieAttack _zombieAttack(Install me, long territory, long date, TroopArmy zombies)
		{
			TroopArmy defenders;
			me.Armies.TryGetValue(territory, out defenders);
			Fight fight = _fight(territory, defenders, zombies, me.Id);
			fight.time = date;
			ZombieAttack attack = new ZombieAttack { attack_date = date, zombie_attacks = new List<Fight> { fight } };
			if (fight.opponent_wins)
			{
				attack.lost_territories = new List<LostTerritory> { new LostTerritory { territory_id = territory, influence_points = _influence(defenders) } };
				me.Buildings.Remove(territory);
				me.Armies.Remove(territory);
			}
			return attack;
		}

		/// <summary>
		/// What a scout finds: always zombies; a nest, or a boss when none is on the map, on some
		/// territory ids; more of them the farther the territory is from the player's buildings. A nest
		/// reaches the nearest ring of the player's territories the request counts (1 when none is near).
		/// </summary>
		private ScoutedTerritoryResult _scout(ScoutedTerritory s, bool bossOnMap)
		{
			long h = Math.Abs(s.territory_id % 1000);
			int difficulty = 1 + Math.Min(4, s.distance_to_nearest_building / 2);
			EnemyType type = !bossOnMap && h % 13 == 0 ? EnemyType.ZOMBIE_BOSS : h % 5 == 0 ? EnemyType.ZOMBIE_NEST : EnemyType.ZOMBIE_ZONE;
			TroopArmy army = _army(TroopType.ZOMBIE_TYPE_1, 2 + 2 * difficulty);
			if (difficulty >= 2) army.units.Add(new TroopUnit { type = TroopType.ZOMBIE_TYPE_2, count = difficulty });
			if (difficulty >= 4) army.units.Add(new TroopUnit { type = TroopType.ZOMBIE_TYPE_3, count = difficulty - 2 });
			int range = type == EnemyType.ZOMBIE_NEST ? Math.Max(1, (s.territories_by_attack_range ?? new List<int>()).FindIndex(c => c > 0) + 1) : 0;
			int life = _states(army, null, 1).Sum(x => x.abilities.defense) + (type == EnemyType.ZOMBIE_BOSS ? _level(TroopType.ZOMBIE_TYPE_BOSS, 0).fighter.abilities.defense : 0);
			return new ScoutedTerritoryResult { territory_id = s.territory_id, type = ScoutedResultType.HOSTILE, difficulty = difficulty,
				earnings = _wallet(CurrencyType.CC1, 60 * difficulty, CurrencyType.CC2, 20 * difficulty), influence_points = 10 * difficulty,
				enemy = new Enemy { type = type, army = army, attack_range = range, enemy_initial_attack_range = range, enemy_initial_life_points = life,
					life_time_sec = type == EnemyType.ZOMBIE_ZONE ? 0 : type == EnemyType.ZOMBIE_NEST ? 6 * 3600 : 24 * 3600 } };
		}

		#endregion
	}
}
