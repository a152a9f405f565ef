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
	}
    #endregion

}
