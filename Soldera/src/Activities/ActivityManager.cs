/*
 * Keeps the current activities keyed by unique id and announces changes through its base model's
 * dispatch. Each add or remove re-sorts the whole collection: untimed entries come first, then
 * timed ones by ascending remaining time. It then dispatches a specific added or removed event,
 * followed by a general refresh. Removed activities are disposed here, while an activity refused
 * by AddActivity stays with the caller.
 */
using Com.NordeVo.Core.Model;
using Com.NordeVo.Core.Event;
using System.Collections.Generic;
using SOLDERA.Map;
using SOLDERA.Timer;
using IActivityList = System.Collections.Generic.IEnumerator<Activities.IActivity>;

namespace Activities
{
    public class ActivityManager : BasicModel, IActivityManager
    {
        /// <summary>
        /// One payload object is reused by every dispatch. A listener that keeps the instance will
        /// see its Activity overwritten by the next add or remove.
        /// </summary>
        ActivityEvent                       activityEvent = new ActivityEvent();

        Dictionary<string, IActivity>       allActivities = new Dictionary<string, IActivity>();

        public ActivityManager()
        {

        }

        public override void InitGameActor()
        {
            // Repeated initialisation returns early once _isInit is set.
            if(_isInit)
            {
                return;
            }

            base.InitGameActor();

            _setReadyForGameInit();
        }

        #region Public methods
        /// <summary>
        /// Returns false for null, an empty id or an id already present. In those cases the
        /// collection is unchanged, no event is sent, and callers dispose the refused activity
        /// themselves. On success, the list is re-sorted before the added event goes out, so
        /// listeners already see the new order.
        /// </summary>
        public bool AddActivity(IActivity activity)
        {
            bool result = false;

            if (activity == null)
            {
                return false;
            }

            string uniqueId = activity.UniqueId;

            if (!string.IsNullOrEmpty(uniqueId) && !allActivities.ContainsKey(uniqueId))
            {
                allActivities.Add(uniqueId, activity);

                result = true;

                SortActivities();

                DispatchActivityEvent(ActivityEvent.EVT_ACTIVITY_WAS_ADDED, activity);
            }

            return result;
        }

        /// <summary>
        /// Unknown or empty ids are ignored, which lets callers remove every candidate id of a
        /// territory without checking first.
        /// </summary>
        public void RemoveActivity(string uniqueId)
        {
            if (!string.IsNullOrEmpty(uniqueId) && allActivities.ContainsKey(uniqueId))
            {
                IActivity activity = allActivities[uniqueId];

                allActivities.Remove(uniqueId);

                SortActivities();

                // The removed event goes out before Dispose, so listeners still receive the
                // activity with its territory attached.
                DispatchActivityEvent(ActivityEvent.EVT_ACTIVITY_WAS_REMOVED, activity);

                activity.Dispose();
                activity = null;
            }
        }

        /// <summary>
        /// Each read creates a new enumerator over the values. AddActivity and RemoveActivity
        /// modify the dictionary, and a standard Dictionary enumerator throws on the next MoveNext
        /// after such a change.
        /// </summary>
        public IActivityList AllActivities
        {
            get { return allActivities.Values.GetEnumerator(); }
        }

        /// <summary>
        /// Counts entries of the two ready types, meaning scouts that have finished and troops that
        /// have arrived.
        /// </summary>
        public int NumberActivitiesFinished()
        {
            int nb = 0;

            foreach (KeyValuePair<string, IActivity> entry in allActivities)
            {
                if(entry.Value.ActivityType == ActivityType.SCOUT_READY || entry.Value.ActivityType == ActivityType.TROOPS_READY)
                {
                    nb++;
                }
            }
          
            return nb;
        }
        #endregion

        #region Internal methods
        void SortActivities()
        {
            // Sort activities by eta
            // First no timed activities follow by timed activities

            List<IActivity> noTimedActivities   = new List<IActivity>();
            List<IActivity> timedActivities     = new List<IActivity>();

            foreach(KeyValuePair<string, IActivity> entry in allActivities)
            {
                IActivity activity = entry.Value;

                if (activity.ActivityCountdown == null)
                {
                    noTimedActivities.Add(activity);
                }
                else
                {
                    timedActivities.Add(activity);
                }
            }

            // Countdown Bubble Sort
            int num_t       = timedActivities.Count;
            // Bubble sort with early exit. The flag is set when a pass swapped anything, and the
            // loop continues only then. Each pass shrinks the range by one, because the largest
            // remaining time has moved to the end. Example with 30, 10 and 20 seconds: the first
            // pass swaps twice to give 10, 20, 30; the second compares 10 and 20, swaps nothing
            // and stops.
            bool isSorted   = true;

            IActivity tmpAct = null;

            while (num_t > 0 && isSorted)
            {
                isSorted = false;

                for (int i = 0; i < num_t-1; i++)
                {
                    // Remaining time is read anew at each comparison. Equal times are not swapped,
                    // so ties keep their previous order.
                    float etaA = (float)timedActivities[i].ActivityCountdown.GetTimeSpanToEnd().TotalSeconds;
                    float etaB = (float)timedActivities[i + 1].ActivityCountdown.GetTimeSpanToEnd().TotalSeconds;

                    if (etaA > etaB)
                    {
                        // Exchange
                        tmpAct = timedActivities[i];
                        timedActivities[i] = timedActivities[i + 1];
                        timedActivities[i + 1] = tmpAct;

                        isSorted = true;
                    }
                }

                num_t--;
            }

            // The dictionary is rebuilt by inserting untimed entries first, then timed entries in
            // sorted order. Each key is the activity's own UniqueId, the same key it was stored
            // under, so the adds cannot collide.
            allActivities.Clear();

            int j;

            for (j = 0; j < noTimedActivities.Count; j++)
            {
                allActivities.Add(noTimedActivities[j].UniqueId, noTimedActivities[j]);
            }

            for (j = 0; j < timedActivities.Count; j++)
            {
                allActivities.Add(timedActivities[j].UniqueId, timedActivities[j]);
            }            
        }

        /// <summary>
        /// Sends the specific event with the shared payload, then a refresh event passed no data. A
        /// listener that only redraws the whole list can subscribe to the refresh alone.
        /// </summary>
        void DispatchActivityEvent(string eventType, IActivity activity)
        {
            activityEvent.Activity      = activity;

            DispatchEvent(eventType, activityEvent);
            DispatchEvent(ActivityEvent.EVT_ACTIVITY_WAS_REFRESHED);
        }
        #endregion

        #region Actor lifecycle
        /// <summary>
        /// Only calls the base teardown; the stored activities are neither disposed nor cleared
        /// here.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
        }
        #endregion
    }
}
