/*
 * Tracks the rate-this-app prompt state for the platform the game runs on, while keeping the other
 * platforms' entries from the same list. FromDto splits the list into this platform's entry, whose
 * fields are copied into properties, and the rest; ToDto writes the properties back into that
 * entry and joins the others again. AddVictory and the touch handlers only change properties in
 * memory, so ToDto must be called to persist them. A console command reads or sets the victory
 * count.
 */
using System.Linq;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Model;
using Soldera.Console;
using UnityEngine;

namespace Users
{
    public class UserDataRateThisApp
    {
        /// <summary>
        /// This platform's entry from the loaded list, reused by ToDto; null when the list had
        /// none.
        /// </summary>
        Com.NordeVo.Calls.Dto.RateThisAppCycleData dto;
        /// <summary>
        /// Entries of the other platforms, keyed by platform and returned unchanged by ToDto.
        /// </summary>
        System.Collections.Generic.Dictionary<Com.NordeVo.Calls.Dto.Platform, RateThisAppCycleData> otherPlatforms;

        #region Dto

        public int RateThisAppCount { get; private set; }

        public string AppVersion { get; private set; }
        public bool IsInLaterMode { get; private set; }
        public bool ShouldShowRateThisApp { get; private set; }
        public int VictoryCountCycle { get; private set; }

        /// <summary>
        /// Registers a console command on each call, even for a null list, which returns an
        /// instance with all properties at their default values.
        /// </summary>
        public static UserDataRateThisApp FromDto(System.Collections.Generic.List<RateThisAppCycleData> i_dto, int i_rateThisAppCount)
        {
            var lTmpData = new UserDataRateThisApp();
            lTmpData.registerConsoleCommands();
            if (i_dto == null)
                return lTmpData;

            var iCount = i_dto.Count;
            // Android and iPhone map to their platforms; any other runtime maps to Platform.None.
            var thisPlatform = Application.platform == RuntimePlatform.Android ? Platform.Android : Application.platform == RuntimePlatform.IPhonePlayer ? Platform.IOS : Platform.None;

            if(lTmpData.otherPlatforms == null)
                lTmpData.otherPlatforms = new System.Collections.Generic.Dictionary<Platform, RateThisAppCycleData>();

            // Only the first entry per platform is kept. Example: two Android entries then one IOS
            // entry give two dictionary entries.
            for (int i = 0; i < iCount; i++)
            {
                if(lTmpData.otherPlatforms.ContainsKey(i_dto[i].platform) == false)
                    lTmpData.otherPlatforms.Add(i_dto[i].platform, i_dto[i]);
            }

            // Without an entry for this platform the prompt is shown, with version no_version and
            // a zero victory count.
            if(lTmpData.otherPlatforms.ContainsKey(thisPlatform))
            {
                lTmpData.dto = lTmpData.otherPlatforms[thisPlatform];
                lTmpData.otherPlatforms.Remove(thisPlatform);

                lTmpData.AppVersion = lTmpData.dto.app_version;
                lTmpData.IsInLaterMode = lTmpData.dto.is_in_later_mode;
                lTmpData.ShouldShowRateThisApp = lTmpData.dto.should_show_rate_this_app;
                lTmpData.VictoryCountCycle = lTmpData.dto.victory_count_in_cycle;
            }
            else
            {
                Debug.Log("as if thisPlatform was not in collection");
                lTmpData.AppVersion = "no_version";
                lTmpData.IsInLaterMode = false;
                lTmpData.ShouldShowRateThisApp = true;
                lTmpData.VictoryCountCycle = 0;
            }

            //careful in the future : this is a fixed value for all single platform games ! If a multiplatform game is implemented, watch out here !
            lTmpData.RateThisAppCount = i_rateThisAppCount;

            return lTmpData;
        }

        /// <summary>
        /// Creates the entry when none was loaded and stamps it with the current platform. Example:
        /// loaded from Android and IOS entries on Android, the result holds the updated Android
        /// entry plus the unchanged IOS one.
        /// </summary>
        public System.Collections.Generic.List<RateThisAppCycleData> ToDto()
        {
            if (dto == null)
                dto = new RateThisAppCycleData();

            dto.app_version = AppVersion;
            dto.is_in_later_mode = IsInLaterMode;
            dto.should_show_rate_this_app = ShouldShowRateThisApp;
            dto.victory_count_in_cycle = VictoryCountCycle;

            System.Collections.Generic.Dictionary<Platform, RateThisAppCycleData> lTmpData = new System.Collections.Generic.Dictionary<Platform, RateThisAppCycleData>();

            Platform thisPlatform = Application.platform == RuntimePlatform.Android ? Platform.Android : Application.platform == RuntimePlatform.IPhonePlayer ? Platform.IOS : Platform.None;

            dto.platform = thisPlatform;
            lTmpData.Add(thisPlatform, dto);

            if(otherPlatforms != null)
            {
                foreach(System.Collections.Generic.KeyValuePair<Platform, RateThisAppCycleData> kvp in otherPlatforms)
                {
                    // Skips a platform already added, so the current platform's entry wins.
                    if (lTmpData.ContainsKey(kvp.Key) == false)
                        lTmpData.Add(kvp.Key, kvp.Value);
                }
            }
            return lTmpData.Values.ToList();
        }

        #endregion

        /// <summary>
        /// Add a victory to the session. Does not save the local data!
        /// </summary>
        public void AddVictory()
        {
            ++VictoryCountCycle;
        }

        /// <summary>
        /// Reset the session if the passed argument is different than the saved app_version
        /// </summary>
        /// <param name="i_appVersion"></param>
        public void ResetCycle(string i_appVersion)
        {
            // Example: a saved version equal to the argument leaves the state as is; any other
            // value restarts the cycle with the prompt shown and the count at 0.
            if (AppVersion == i_appVersion)
                return;

            AppVersion = i_appVersion;
            ShouldShowRateThisApp = true;
            IsInLaterMode = false;
            VictoryCountCycle = 0;
        }

        /// <summary>
        /// SHOULD only be used after device callback
        /// </summary>
        public void OnRateThisAppDidAppear()
        {
            ++RateThisAppCount;
        }

        /// <summary>
        /// Keeps the prompt enabled but in later mode and restarts the victory count.
        /// </summary>
        public void OnTouchLater()
        {
            ShouldShowRateThisApp = true;
            IsInLaterMode = true;
            VictoryCountCycle = 0;
        }

        /// <summary>
        /// No and yes have the same effect: the prompt is turned off and the count restarted.
        /// </summary>
        public void OnTouchNo()
        {
            ShouldShowRateThisApp = false;
            IsInLaterMode = false;
            VictoryCountCycle = 0;
        }

        public void OnTouchYes()
        {
            ShouldShowRateThisApp = false;
            IsInLaterMode = false;
            VictoryCountCycle = 0;
        }

        #region Console Commands

        private void registerConsoleCommands()
        {
            SolderaConsole.registerConsoleCommand(new RateAppFights(this));
        }

        /// <summary>
        /// Console command rtafights: without arguments it prints the victory count; with a number
        /// it sets the count through the private setter, which a nested class may use; other input
        /// writes an error.
        /// </summary>
        private class RateAppFights : SolderaConsoleCommand
        {
            private UserDataRateThisApp manager;

            public RateAppFights(UserDataRateThisApp i_manager) : base("rtafights", "Use this command to make the rate this app popup come quicker. After this command is launched, win 1 fight to make the popup appear.")
            {
                manager = i_manager;
            }

            public override void command(string[] args)
            {
                if (args.Length == 0)
                {
                    SolderaConsole.write("Rate this app victory count cycle is currently at : " + manager.VictoryCountCycle);
                    return;
                }

                int outInt;
                // Only the first argument is read; extra arguments are ignored.
                if (int.TryParse(args[0], out outInt))
                {
                    manager.VictoryCountCycle = outInt;
                    SolderaConsole.write("Rate this app victory count cycle is now at : " + manager.VictoryCountCycle);
                }
                else
                {
                    SolderaConsole.writeError("Nicolas cage could not read this value.");
                }
            }
        }

        #endregion
    }
}
