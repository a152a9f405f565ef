/*
 * Holds the user's tutorial progress, made of the linear tutorial state and a set of finished
 * tutorial ids. FromDto always returns an instance, and a null DTO gives defaults with
 * WasCreatedWithoutAnyBackup set to true. InitForSoftLaunchUsers uses that flag to mark the linear
 * tutorial fully done, but only for such defaulted users. ToDto reuses a single DTO object across
 * calls and rebuilds its completed list each time.
 */
using Com.NordeVo.Calls.Dto;
using SOLDERA.Tutorial;
using System.Collections.Generic;
using System.Linq;
using TutorialId = SOLDERA.Tutorial.TutorialId;

namespace Users
{
	public class UserDataTutorial
	{
        /// <summary>
        /// Stays true until FromDto receives a non-null dto.
        /// </summary>
        private bool	_bWasCreatedWithoutAnyBackup;
        /// <summary>
        /// Created by the first ToDto and returned again by later calls, so an earlier result is
        /// overwritten by the next call.
        /// </summary>
        private UserTutorialData _dto;

        public UserDataTutorialLinear				LinearData;

        /// <summary>
        /// Used as a set, with each key mapped to itself.
        /// </summary>
        private Dictionary<TutorialId,TutorialId> finishedTutos = new Dictionary<TutorialId,TutorialId>();

		private UserDataTutorial()
        {
            _bWasCreatedWithoutAnyBackup = true;
            // FromDto(null) gives an empty linear object, and the flags below are set to false
            // explicitly.
            LinearData = UserDataTutorialLinear.FromDto(null);
            LinearData.IsLinearTotallyComplete = false;
            LinearData.HasLinearBeenStarted = false;
            LinearData.WasLinearCompletionSentToServer = false;
		}

        public static UserDataTutorial FromDto(UserTutorialData dto)
		{
			UserDataTutorial udTutorial = new UserDataTutorial();

			if (dto == null)
			{
				return udTutorial;
			}

            udTutorial._bWasCreatedWithoutAnyBackup = false;

            //Copie des données linéaires
            udTutorial.LinearData.UpdateWithDto(dto.linear);

            if (dto.completed_tutorials != null)
            {
                int count = dto.completed_tutorials.Count;
                // Dictionary.Add throws ArgumentException on a duplicate key, so a repeated id in
                // completed_tutorials makes FromDto fail.
                udTutorial.finishedTutos.Clear();
                for (int i = 0; i < count; ++i)
                {
                    TutorialId id = TutorialIdUtility.FromDto(dto.completed_tutorials[i]);
                    udTutorial.finishedTutos.Add(id, id);
                }
            }

            return udTutorial;
		}

        public IEnumerator<TutorialId> FinishedTutos
        {
            // Enumerates a copy of the keys, so calls to AddFinishedTuto during enumeration do not
            // affect it. Dictionary key order is not guaranteed.
            get{return finishedTutos.Keys.ToList().GetEnumerator();}
        }

        public bool IsTutorialComplete(TutorialId i_id)
        {
            return finishedTutos.ContainsKey(i_id);
        }

        /// <summary>
        /// Calling it more than once with the same id has no extra effect.
        /// </summary>
        public void AddFinishedTuto(TutorialId i_id)
        {
            if (!finishedTutos.ContainsKey(i_id))
            {
                finishedTutos.Add(i_id, i_id);
            }
        }

        /// <summary>
        /// Indique si les données utilisateurs sont là par défaut
        /// </summary>
        public bool WasCreatedWithoutAnyBackup
        {
            get
            {
                return _bWasCreatedWithoutAnyBackup;
            }
        }

        /// <summary>
        /// Has an effect only for users created without a backup, and leaves restored progress
        /// alone.
        /// </summary>
        public void InitForSoftLaunchUsers()
        {
            //On a une backup donc on l'a pas initialisé par défaut
            if (!_bWasCreatedWithoutAnyBackup)
            {
                return;
            }

            LinearData.IsLinearTotallyComplete = true;
            LinearData.HasLinearBeenStarted = true;
            LinearData.WasLinearCompletionSentToServer = true;
            // Clears the current step, so ToDto writes a null current_step.
            LinearData.Step = null;
        }

        public UserTutorialData ToDto()
		{
            if (_dto == null)
            {
                _dto = new UserTutorialData();
            }
            _dto.linear = LinearData.ToDto();

            // A new list is built on each call, in the dictionary's enumeration order.
            _dto.completed_tutorials = new List<Com.NordeVo.Calls.Dto.TutorialId>();
            foreach (var tutoId in finishedTutos)
            {
                _dto.completed_tutorials.Add(TutorialIdUtility.ToDto(tutoId.Key));
            }
            return _dto;
		}
	}
}
