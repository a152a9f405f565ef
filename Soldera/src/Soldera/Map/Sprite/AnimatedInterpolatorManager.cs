/*
 * Keeps a static, process-wide registry of interpolators and advances them once per distinct timer
 * value. Each update calls updateCurrentValue on every entry, then drops entries that no longer
 * report isAnimated. Registrations made during that loop wait in a side list and are merged after
 * it.
 */
using System.Collections.Generic;
using SOLDERA.Map.Utils;
using System;

namespace SOLDERA.Map.Sprite
{
    public class AnimatedInterpolatorManager
    {
        public const AnimatedInterpolationMode defaultMode = AnimatedInterpolationMode.EaseInOut;
        private static List<IAnimatedInterpolatorGeneric> list = new List<IAnimatedInterpolatorGeneric>();
        /// <summary>
        /// Items parked here join list after the current pass, and are first updated on the next
        /// distinct timer value.
        /// </summary>
        private static List<IAnimatedInterpolatorGeneric> updateAdd = new List<IAnimatedInterpolatorGeneric>();

        private static bool isUpdating = false;

        public static float Timer { get; private set; }

        /// <summary>
        /// Starts at -1 so that the first update with any non-negative timer runs; later calls with
        /// the same value return early.
        /// </summary>
        private static float lastUpdateTime = -1;

        public static void registerAnimatedInterpolator(IAnimatedInterpolatorGeneric animatedInterpolator)
        {
            if (!list.Contains(animatedInterpolator))
            {
                if (!isUpdating)
                    list.Add(animatedInterpolator);
                else
                    updateAdd.Add(animatedInterpolator);
            }
        }

        public static void unregisterAnimatedInterpolator(IAnimatedInterpolatorGeneric animatedInterpolator)
        {
            list.Remove(animatedInterpolator);
        }

        public static void unregisterAllAnimatedInterpolators()
        {
            list.Clear();
        }

        public static void reset()
        {
            // lastUpdateTime is left as it is, so a later update(0) still returns early if the
            // previous update was also at 0.
            Timer = 0;
            for(int n = 0; n<list.Count; n++)
            {
                list[n].reset();
            }
        }


        public static void update(float timer)
        {
            Timer = timer;

            if (lastUpdateTime == Timer)
                return;
            lastUpdateTime = Timer;

            isUpdating = true;
            list.forEach(delegate (IAnimatedInterpolatorGeneric item)
            {
                item.updateCurrentValue();
            });

            isUpdating = false;

            if(updateAdd.Count > 0)
            { 
                updateAdd.forEach(delegate (IAnimatedInterpolatorGeneric item) 
                {
                    list.Add(item);
                });
                updateAdd.Clear();
            }

            // Pruning runs after the merge, so a just-merged item that already reports isAnimated
            // false is dropped before its first update.
            list.RemoveAll(x => !x.isAnimated);
        }
    }
}
