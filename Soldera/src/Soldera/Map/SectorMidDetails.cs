/*
 * Holds a sector's mid-tier data: its sector number for my faction, shield and attack timestamps,
 * my troops and my territory count, with the remaining faction fields kept by the FactionOnSector
 * base. UpdateFromDto refills these in place from a server DTO, and Reset returns them to sentinel
 * values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Com.NordeVo.Calls.Dto;
using Soldera.Utils;
using Faction;
using Troops;
using SOLDERA.UI;
using TroopUnit = Troops.TroopUnit;
using TroopType = Troops.TroopType;

namespace SOLDERA.Map
{
	public class SectorMidDetails : FactionOnSector, IDisposable, IPoolable, ISectorMidDetailsAndFightsLight
	{	
		/// EVENTS/
		public const string EVT_STATE_OF_MY_FACTION_CHANGED = "EVT_STATE_OF_MY_FACTION_CHANGED";

		/// ATTRIBUTES
		private long shieldEndTimestampUtc = 0;
		private long attackDateTimestampUtc = 0;

		private TroopUnit myTroops = null;
		private int myFactionSectorId = -1;
		private int myTerritoriesCount = 0;
		
		/// constructor
		public SectorMidDetails ()
		{
		}
		/// <summary>
		/// A null DTO logs an error and returns null with all fields unchanged.
		/// </summary>
		public SectorMidDetails UpdateFromDto(Com.NordeVo.Calls.Dto.SectorMidDetails i_dtoSector, List<FactionFightLight> i_dtoFights, string i_myFactionTag, IFaction myFaction = null)
		{
			if (i_dtoSector == null)
			{
				Debug.LogError("Trying to init sector mid details data data from null dto");
				return null;
			}

			myFactionSectorId = i_dtoSector.sector_id_for_my_faction;
			shieldEndTimestampUtc = i_dtoSector.shield_end_timestamp;
			attackDateTimestampUtc = i_dtoSector.attack_date_timestamp;

			// The troop unit is created once and updated in place; a DTO without troops resets it
			// to NONE, 0, -1.
			if (myTroops == null)
			{
				myTroops = new TroopUnit (TroopType.NONE, 0, -1);
			}
			if (i_dtoSector.my_troops != null)
			{
				myTroops.UpdateData (TroopTypeUtility.FromDto(i_dtoSector.my_troops.type), i_dtoSector.my_troops.count, i_dtoSector.my_troops.level);
			}
			else
			{
				myTroops.UpdateData (TroopType.NONE, 0, -1);
			}

			myTerritoriesCount = i_dtoSector.my_territories_count;

			// The faction part goes to another UpdateFromDto overload together with my faction's
			// tag and object.
			UpdateFromDto(i_dtoSector.my_faction,i_myFactionTag, myFaction);

			return this;
		}
		/// GETTERS
		public int MyFactionSectorId { get { return myFactionSectorId; } }
		public bool MyFactionHasSectorId { get { return MyFactionSectorId > 0; } }
		public long ShieldEndTimestampUtc { get { return shieldEndTimestampUtc; } }
		public long AttackDateTimestampUtc { get { return attackDateTimestampUtc; } }

		public ITroopUnit MyTroops { get { return myTroops; } }
		public int MyTerritoriesCount { get { return myTerritoriesCount; } }

		/// HELPERS

		public override void Reset ()
		{
			base.Reset ();

			myFactionSectorId = -1;
			shieldEndTimestampUtc = 0;
			attackDateTimestampUtc = 0;

			// The troop unit is disposed and dropped, so the next UpdateFromDto builds a new one.
			if (myTroops != null)
				myTroops.Dispose ();

			myTroops = null;
			myTerritoriesCount = 0;
		}
	}

}
