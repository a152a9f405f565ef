using ProtoBuf;
using System;

namespace Com.NordeVo.Calls.Dto
{
    #region enum VehicleType

    /// <summary>
    /// Type de véhicule.
    /// </summary>
	[ProtoContract()]
	public enum VehicleType
	{
        /// <summary>
        /// Récolte automatique des ressources sur le stock du chateau.
        /// 25 % des ressources stockées.
        /// </summary>
		CC1_STOCK = 1,

        /// <summary>
        /// Récolte automatique des ressources sur le stock du chateau.
        /// 50 % des ressources stockées.
        /// </summary>
		CC2_STOCK = 2,

        /// <summary>
        /// Récolte automatique des ressources sur le stock du chateau.
        /// 100 % des ressources stockées.
        /// </summary>
		CC3_STOCK = 3,

        /// <summary>
        /// Poney qui récolte 4 unité de ressource par heure.
        /// </summary>
		TC_STOCK = 4,

        /// <summary>
        /// Récolte automatique des ressources sur production.
        /// 25 % de la production.
        /// </summary>
		CC1_PROD = 5,

        /// <summary>
        /// Récolte automatique des ressources sur production.
        /// 50 % de la production.
        /// </summary>
		CC2_PROD = 6,

        /// <summary>
        /// Récolte automatique des ressources sur production.
        /// 100 % de la production.
        /// </summary>
		CC3_PROD = 7,

        /// <summary>
        /// Poney qui récolte 4 unité de ressource par heure sur la production.
        /// </summary>
		TC_PROD = 8,

		/// <summary>
		/// The numbers here are what protobuf-net writes on the wire, so client and server must
		/// agree on them. Renumbering a member or giving a retired number to a new one would make
		/// the other side read a different vehicle type. No member has the value 0, so
		/// default(VehicleType), which is 0, names no vehicle type. Code that meets an unset or
		/// zeroed field needs to treat it as no vehicle, not as the first one.
		/// </summary>
		CC1_BUILDING_COLLECT = 9,

		/// <summary>
		/// Second of the four building collect values. It sits at 10 because 9 is CC1 and 11 is CC3
		/// in the same family.
		/// </summary>
		CC2_BUILDING_COLLECT = 10,

		/// <summary>
		/// Third of the four building collect values. It comes between CC2 at 10 and TC at 12.
		/// </summary>
		CC3_BUILDING_COLLECT = 11,

		/// <summary>
		/// Last of the building collect family. A new vehicle type goes after FACTION at 17, so
		/// none of the existing numbers on the wire have to move.
		/// </summary>
		TC_BUILDING_COLLECT = 12,

        /// <summary>
        /// Camion qui reconstruire les unités morts d'un batiments.
        /// </summary>
		TROOPS_RECRUITMENT = 13,

        /// <summary>
        /// Camion qui répare les véhicules après un transport.
        /// </summary>
		RV = 14,

        /// <summary>
        /// Camion pour le transport de soldat.
        /// </summary>
		TROOPS_TRANSPORT = 15,

        /// <summary>
        /// Van de reconnaissance.
        /// </summary>
		SCOUT = 16,

        /// <summary>
        /// Bateau qui permet de rallier l'ile voisine.
        /// </summary>
		FACTION = 17,
	}
    #endregion

    #region enum VehicleCategType

    /// <summary>
    /// Catégorie de véhicule.
    /// </summary>
	[ProtoContract()]
	public enum VehicleCategType
	{
        /// <summary>
        /// Collecteur de ressource.
        /// </summary>
		RESOURCE = 1,

        /// <summary>
        /// Véhicule de combat.
        /// </summary>
		FIGHT = 2,

        /// <summary>
        /// Véhicule utilitaire.
        /// </summary>
		UTILITY = 3,
	}
    #endregion

    #region enum TutorialsLinearStepType

    /// <summary>
    /// Type des steps présent dans le tutorial linéaire.
    /// </summary>
	[ProtoContract()]
	public enum TutorialsLinearStepType
	{
        /// <summary>
        /// Step sélection du territoire [scouter le territoire]
        /// </summary>
		TUT_SEC_SCOUT_TERR__SELECT_TERRITORY = 1,

        /// <summary>
        /// Step envoi du van [scouter le territoire]
        /// </summary>
		TUT_SEC_SCOUT_TERR__SEND = 2,

        /// <summary>
        /// Step accélération [scouter le territoire]
        /// </summary>
		TUT_SEC_SCOUT_TERR__ACCELERATE = 3,

        /// <summary>
        /// Step affichage des résultats [scouter le territoire]
        /// </summary>
		TUT_SEC_SCOUT_TERR__DISPLAY_RESULT = 4,

        /// <summary>
        /// Step collecte des ressources [scouter le territoire]
        /// </summary>
		TUT_SEC_SCOUT_TERR__COLLECT = 5,

        /// <summary>
        /// Step sélection du territoire [Attaque du territoire]
        /// </summary>
		TUT_SEC_ATTACK_TERR__SELECT_TERRITORY = 6,

        /// <summary>
        /// Step affichage pop up recrutement [Attaque du territoire]
        /// </summary>
		TUT_SEC_ATTACK_TERR__OPEN_RECRUITMENT = 7,

        /// <summary>
        /// Step remplissage des slots d'attaques [Attaque du territoire]
        /// </summary>
		TUT_SEC_ATTACK_TERR__FILL_SLOT = 8,

        /// <summary>
        /// Step confirmation du recrutement [Attaque du territoire]
        /// </summary>
		TUT_SEC_ATTACK_TERR__CONFIRM_RECRUITMENT = 9,

        /// <summary>
        /// Step accélération [Attaque du territoire]
        /// </summary>
		TUT_SEC_ATTACK_TERR__ACCELERATE = 10,

        /// <summary>
        /// Step lancement du combat [Attaque du territoire]
        /// </summary>
		TUT_SEC_ATTACK_TERR__LAUNCH_FIGHT = 11,

        /// <summary>
        /// Step collecte des ressources [Attaque du territoire]
        /// </summary>
		TUT_SEC_ATTACK_TERR__COLLECT = 12,

        /// <summary>
        /// Step sélection du territoire [construire un batiments (mine et carrière)]
        /// </summary>
		TUT_SEC_BUILD_BUILDING__SELECT_TERRITORY = 13,

        /// <summary>
        /// Step affichage popup de construction [construire un batiments (mine et carrière)]
        /// </summary>
		TUT_SEC_BUILD_BUILDING__DISPLAY_CONSTRUCTION_POPUP = 14,

        /// <summary>
        /// Step lancement de la constrution [construire un batiments (mine et carrière)]
        /// </summary>
		TUT_SEC_BUILD_BUILDING__LAUNCH_CONSTRUCTION = 15,

        /// <summary>
        /// Step accélération [construire un batiments (mine et carrière)]
        /// </summary>
		TUT_SEC_BUILD_BUILDING__ACCELERATE = 16,

        /// <summary>
        /// Step affichage popup de recrutement [construire un batiments (mine et carrière)]
        /// </summary>
		TUT_SEC_BUILD_BUILDING__OPEN_RECRUITMENT = 17,

        /// <summary>
        /// Step remplissage des slots de défenses[construire un batiments (mine et carrière)]
        /// </summary>
		TUT_SEC_BUILD_BUILDING__FILL_SLOT = 18,

        /// <summary>
        /// Step confirmation du recrutement [construire un batiments (mine et carrière)]
        /// </summary>
		TUT_SEC_BUILD_BUILDING__CONFIRM_RECRUITMENT = 19,

        /// <summary>
        /// Step retour De carte à la base [construire un vehicles]
        /// </summary>
		TUT_SEC_BUILD_VEHICLE__OPEN_HQ = 20,

        /// <summary>
        /// Step collecte automatique des ressources [construire un vehicles]
        /// </summary>
		TUT_SEC_BUILD_VEHICLE__COLLECT_PROD = 21,

        /// <summary>
        /// Step Ouvrir l'hotel des ventes [construire un vehicles]
        /// </summary>
		TUT_SEC_BUILD_VEHICLE__OPEN_VEHICLES_SHOP = 22,

        /// <summary>
        /// Step sélection du véhicule [construire un vehicles]
        /// </summary>
		TUT_SEC_BUILD_VEHICLE__SELECT_VEHICLE_IN_SHOP = 23,

        /// <summary>
        /// Step confirmation de l'achat d'un véhicule [construire un vehicles]
        /// </summary>
		TUT_SEC_BUILD_VEHICLE__CONFIRM_PURCHASE = 24,

        /// <summary>
        /// Step comment utilisé un véhicule [construire un vehicles] 
        /// </summary>
		TUT_SEC_BUILD_VEHICLE__OPEN_MAP = 25,

        /// <summary>
        /// Step cliquez sur la main  qui clignote [Final Collect]
        /// </summary>
		TUT_SEC_FINAL_COLLECT__PRESS_REWARD_BUBBLE = 26,

        /// <summary>
        /// Step click bouton OK [Final Collect]
        /// </summary>
		TUT_SEC_FINAL_COLLECT__COLLECT_REWARD = 27,

        /// <summary>
        /// Step Ouverture des quêtes [Evenement]
        /// </summary>
		TUT_SEC_EVT_UNIQUE__QUESTS_OPEN = 28,

        /// <summary>
        /// Step presentation quête evenementielle [Evenement]
        /// </summary>
		TUT_SEC_EVT_UNIQUE__QUESTS_SURVIVAL = 29,

        /// <summary>
        /// Step presentation du défie évenementielle du jour [Evenement]
        /// </summary>
		TUT_SEC_EVT_UNIQUE__STEP_UNIQUE = 30,

        /// <summary>
        /// Step prensentation de la boutique [Evenement]
        /// </summary>
		TUT_SEC_EVT_UNIQUE__SHOW_SHOP = 31,

		/// <summary>
		/// Evenement section, placed after SHOW_SHOP. Like every member of this enum, its number is
		/// sent between client and server, so it must stay at 32 once any client uses it.
		/// </summary>
		TUT_SEC_EVT_UNIQUE__SHOW_UTILITIES = 32,

		/// <summary>
		/// This step is in the Attaque du territoire section but has value 33, not a value between
		/// 6 and 12. Putting it there would have shifted every later step by one. Because of this,
		/// numeric order does not match tutorial order. Code that finds the next step by adding 1,
		/// or sorts steps by value, would go to SHOW_UTILITIES and skip this step. Add any further
		/// step after 33 too, so the numbers already in use stay the same.
		/// </summary>
		TUT_SEC_ATTACK_TERR__EXPLAIN_FIGHT = 33,

		// Names the game uses for the steps above.
		SCOUT_TERRITORY = TUT_SEC_SCOUT_TERR__SEND,
		STEP_SCOUT_ACCELERATE = TUT_SEC_SCOUT_TERR__ACCELERATE,
		SCOUT_BUTTON = TUT_SEC_SCOUT_TERR__DISPLAY_RESULT,
		SCOUT_MAP = TUT_SEC_SCOUT_TERR__COLLECT,
		STEP_SEND_ARMY = TUT_SEC_ATTACK_TERR__OPEN_RECRUITMENT,
		TUTO_STEP_TROOP_PLANTING_1_1 = TUT_SEC_ATTACK_TERR__FILL_SLOT,
		TUTO_STEP_TROOP_PLANTING_2_1 = TUT_SEC_ATTACK_TERR__CONFIRM_RECRUITMENT,
		STEP_VEHICLE_ACCELERATE = TUT_SEC_ATTACK_TERR__ACCELERATE,
		STEP_ATTACK_ZONE = TUT_SEC_ATTACK_TERR__LAUNCH_FIGHT,
		STEP_USER_FIGHT_COLLECT_KEY = TUT_SEC_ATTACK_TERR__COLLECT,
		MAIN_BUILDING_OPEN_CREATION_BUBBLE = TUT_SEC_BUILD_BUILDING__DISPLAY_CONSTRUCTION_POPUP,
		POPUP_BUILDING_BUILD_CONFIRM = TUT_SEC_BUILD_BUILDING__LAUNCH_CONSTRUCTION,
		TUTO_STEP_TROOP_REINFORCEMENT_2_1 = TUT_SEC_BUILD_BUILDING__FILL_SLOT,
		TUTO_STEP_TROOP_REINFORCEMENT_2_2 = TUT_SEC_BUILD_BUILDING__CONFIRM_RECRUITMENT,
		DISPLAY_MAP_PROGRESSION = TUT_SEC_BUILD_VEHICLE__COLLECT_PROD,
		DISPLAY_SHOP_VEHICLE_PROGRESSION = TUT_SEC_BUILD_VEHICLE__OPEN_VEHICLES_SHOP,
		DISPLAY_SHOP_VEHICLE = TUT_SEC_BUILD_VEHICLE__SELECT_VEHICLE_IN_SHOP,
		TUT_SHOW_VEHICLE_BUY = TUT_SEC_BUILD_VEHICLE__SELECT_VEHICLE_IN_SHOP,
		DISPLAY_SHOP_PURCHASE = TUT_SEC_BUILD_VEHICLE__CONFIRM_PURCHASE,
		DISPLAY_MAP = TUT_SEC_BUILD_VEHICLE__OPEN_MAP,
		REWARDS_BUTTON = TUT_SEC_FINAL_COLLECT__PRESS_REWARD_BUBBLE,
		TUTORIAL_STEP_POPUP_COLLECT = TUT_SEC_FINAL_COLLECT__COLLECT_REWARD,
		TutorialHelpSurvivialQuests = TUT_SEC_EVT_UNIQUE__QUESTS_SURVIVAL,

		/// <summary>
		/// No step (default value).
		/// </summary>
		NONE = 0,

		// Steps the game names that the list above lacks, numbered after the last one.
		ASSIGN_UNITS = 34,
		ATTACK_HOSTILE_TERRITORY = 35,
		ATTACK_ZOMBIE = 36,
		BasicArmy = 37,
		DISPLAY_HINT = 38,
		DISPLAY_SHOP_VEHICLE_PROGRESSION_WITHOUT_FADE = 39,
		DISPLAY_WHEN_HQ_OPEN = 40,
		EVT_QUESTS_DAILY_3 = 41,
		EVT_QUESTS_TOUCH_QUEST_1 = 42,
		EVT_QUEST_1 = 43,
		EVT_QUEST_2 = 44,
		FIGHT_ANIMATION_PAUSE = 45,
		FIGHT_MISSION_TIMER = 46,
		FIGHT_VERIFY_MISSION_END_2 = 47,
		FROM_HEIGHT_4_TO_5 = 48,
		FROM_HEIGHT_5_DO_ME_A_FAVOR = 49,
		FROM_HEIGHT_5_DO_ME_A_FAVOR_2 = 50,
		GET_CHEST = 51,
		GOTO_PILLAR_PRIMA_NOUA = 52,
		GOTO_PILLAR_PRIMA_NOUA_RETURN_FROM_VISIT = 53,
		GRADE_REWARD = 54,
		HC_BUY_NIGHT_CLUB = 55,
		HC_CLAIM_QUESTS = 56,
		HC_CLAIM_QUESTS_2 = 57,
		HC_CLAIM_QUESTS_3 = 58,
		HC_CLAIM_QUESTS_4 = 59,
		HC_CLAIM_QUESTS_5 = 60,
		HC_CLAIM_QUESTS_FINISH = 61,
		HC_CLAIM_TASK_REWARD = 62,
		HC_COMPLETE_GO = 63,
		HC_MARKET_BUY_PARTS = 64,
		HC_MARKET_CHANGE_PARTS = 65,
		HC_MARKET_GO_TO_MARKET = 66,
		HC_MARKET_UPGRADE_PARTS = 67,
		HC_QUEST_TRACKER = 68,
		HC_RUNNING_GOS_1 = 69,
		HC_RUNNING_GOS_1_RUSTY_METAL = 70,
		HC_RUNNING_GOS_2 = 71,
		HC_RUNNING_GOS_4 = 72,
		HC_TASK_DOING = 73,
		HC_TASK_FIRST_TASK = 74,
		HC_TUTO_20 = 75,
		HC_UPGRADE_STRUCTURE = 76,
		HC_UPGRADE_STRUCTURE_CHOOSE = 77,
		HC_UPGRADE_STRUCTURE_CLICK = 78,
		HC_UPGRADE_STRUCTURE_NEW = 79,
		HC_UPGRADE_STRUCTURE_NO = 80,
		HC_UPGRADE_STRUCTURE_NO_ETERNUM = 81,
		HC_UPGRADE_STRUCTURE_TO_5 = 82,
		LAST_STEP = 83,
		LEAVE_FACTION = 84,
		LINEARIZED_PROGRESSION_RETURN_FROM_VISIT = 85,
		PILLAR_PRIMA_NOUA_OWNED = 86,
		POPUP_DAILY_REWARDS = 87,
		SCOUTING_MISSION_TIMER = 88,
		STEP_DISPLAY_CONTEXTUAL_MIXER = 89,
		STEP_DISPLAY_FREE_REWARDS_BUTTON = 90,
		STEP_DISPLAY_IRL_TIME_SPENT_ZONE = 91,
		STEP_DISPLAY_LINEAR_END = 92,
		STEP_DISPLAY_POPUP_BULK_PACK = 93,
		STEP_DISPLAY_POPUP_QUESTS = 94,
		STEP_DISPLAY_WINDOW_FREE_REWARDS = 95,
		STEP_EVT_DISPLAY_HINT = 96,
		STEP_EVT_QUEST_ACTION_SHORTCUT = 97,
		STEP_GO_SECTORS_ZOOM_OUT_BUTTON = 98,
		STEP_INTRODUCTION_1 = 99,
		STEP_MOVING = 100,
		STEP_SCOUT_1 = 101,
		STEP_SCOUT_SHOW_ZONE = 102,
		STEP_THEME = 103,
		STEP_UPGRADE_1_BUILDING_INFO = 104,
		STEP_UPGRADE_2_RESOURCES_INFO = 105,
		STEP_UPGRADE_3_GAUGE = 106,
		STEP_UPGRADE_5 = 107,
		STEP_UPGRADE_6 = 108,
		STEP_USER_WAIT_BATTEL_END_KEY = 109,
		TUTORIAL_STEP_CONDITION = 110,
		TUTORIAL_STEP_SCREEN_SAVE1 = 111,
		TUTO_STEP_EVT_TROOP_UNLOCK_2_1 = 112,
		TUT_EVT_BUY_FACTION_VEH = 113,
		TUT_EVT_ZNA_UNSEEN_REPORT = 114,
		TUT_LEAGUES_EXPLAIN_LEAGUE_STEP = 115,
		TroopLoad = 116,
		TutorialHelpDailyQuests = 117,
		WAIT_FOR_FACTION = 118,
	}
    #endregion

}
