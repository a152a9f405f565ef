/*
 * FactionUserRights turns a rights DTO into flags for single actions, plus three lists of roles
 * the holder may upgrade, downgrade or exclude. FromDto builds a new instance on every call. Each
 * role list is created even when its DTO list is null, so a fresh instance answers false instead
 * of failing. Role queries check list membership, and the overloads that take a member use that
 * member's Role. Dispose clears the flags and drops the lists.
 */
using System;
using System.Collections.Generic;
using Com.NordeVo.Calls;
using UnityEngine;

namespace Faction
{
	/// <summary>
	/// Faction user right. Classe qui encapsule la notion de droit dans les factions
	/// et pilote le comportement de l'interface en fonction : affichage des boutons, 
	/// enabling de menu, etc.
	/// </summary>
	public class	FactionUserRights : IFactionUserRights, IDisposable
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Faction.FactionUserRights"/> FactionUserRights.
		/// </summary>
		public FactionUserRights() {
		}

		/// <summary>
		/// Froms the dto.
		/// </summary>
		/// <returns>The dto.</returns>
		/// <param name="dto">Dto.</param>
		public static FactionUserRights	FromDto(Com.NordeVo.Calls.Dto.FactionUserRights	dto) {
			if (null == dto) {
				return null;
			}

			FactionUserRights	ret = new FactionUserRights();

			ret._canAnswerApplication = dto.answer_application;
			ret._canChat = dto.chat;
			ret._canContributeFight = dto.contribute_fight;
			// Each DTO role passes through FactionUserRoleUtility.FromDto, so an unknown role is
			// stored as NONE. Example: downgrade [MEMBER, RECRUIT] makes CanDowngrade(MEMBER) true
			// and CanDowngrade(LEADER) false.
			ret._downgradable = new List<FactionUserRole>();
			int	size = (null == dto.downgrade) ? 0 : dto.downgrade.Count;
			for (int i = 0; i < size; i++) {
				ret._downgradable.Add(FactionUserRoleUtility.FromDto(dto.downgrade[i]));
			}
			ret._canEditFaction = dto.edit_faction;
			ret._excludable = new List<FactionUserRole>();
			size = (null == dto.exclude) ? 0 : dto.exclude.Count;
			for (int i = 0; i < size; i++) {
				ret._excludable.Add(FactionUserRoleUtility.FromDto(dto.exclude[i]));
			}
			ret._canInvite = dto.invite;
			ret._canLaunchFight = dto.launch_fight;
			ret._upgradable = new List<FactionUserRole>();
			size = (null == dto.upgrade) ? 0 : dto.upgrade.Count;
			for (int i = 0; i < size; i++) {
				ret._upgradable.Add(FactionUserRoleUtility.FromDto(dto.upgrade[i]));
			}
			return ret;
		}

		#region IFactionUserRights

		/// <summary>
		/// These role checks need the lists built by FromDto; after Dispose the lists are null and
		/// the calls throw NullReferenceException.
		/// </summary>
		public bool			CanUpgrade(FactionUserRole roleToUpgrade)			{ return _upgradable.Contains(roleToUpgrade); }
		public bool			CanDowngrade(FactionUserRole roleToDowngrade)		{ return _downgradable.Contains(roleToDowngrade); }
		public bool			CanExclude(FactionUserRole roleToExclude)			{ return _excludable.Contains(roleToExclude); }
		/// <summary>
		/// The member argument must be non-null, and only its Role is consulted.
		/// </summary>
		public bool			CanUpgrade(IFactionUserDataProvider userToUpgrade)	{ return CanUpgrade(userToUpgrade.Role); }
		public bool			CanDowngrade(IFactionUserDataProvider userToDowngrade) { return CanDowngrade(userToDowngrade.Role); }
		public bool			CanExclude(IFactionUserDataProvider userToExclude)	{ return CanExclude(userToExclude.Role); }
		public bool			CanEditFaction				{ get { return _canEditFaction; } }
		public bool			CanAnswerApplication		{ get { return _canAnswerApplication; } }
		public bool			CanLaunchFight				{ get { return _canLaunchFight; } }
		public bool			CanInvite					{ get { return _canInvite; } }
		public bool			CanContributeFight			{ get { return _canContributeFight; } }
		public bool			CanChat						{ get { return _canChat; } }
		#endregion

		bool							_canAnswerApplication = false;
		bool							_canChat = false;
		bool							_canContributeFight = false;
		List<FactionUserRole>			_downgradable;
		bool							_canEditFaction = false;
		List<FactionUserRole>			_excludable;
		bool							_canInvite = false;
		bool							_canLaunchFight = false;
		List<FactionUserRole>			_upgradable;

		#region IDisposable
		/// <summary>
		/// Resets every flag to false and drops the role lists; the instance is not meant to be
		/// queried afterwards.
		/// </summary>
		public void			Dispose() {
			_canAnswerApplication = false;
			_canChat = false;
			_canContributeFight = false;
			_canEditFaction = false;
			_canInvite = false;
			_canLaunchFight = false;

			_downgradable = null;
			_excludable = null;
			_upgradable = null;
		}
		#endregion
	}
}
