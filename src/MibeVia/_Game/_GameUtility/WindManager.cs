/*
 * Counts update ticks. When the count reaches a random target, it sets a new wind from
 * MIN_WIND..MAX_WIND, plays a cue and draws the next target of MIN_TIME to MAX_TIME seconds of
 * ticks. It shows the wind on the status bar every tick.
 */
using MibeVia._Global;
using XNACS1Lib;

namespace MibeVia._Game._GameUtility
{
    public static class WindManager
    {
        const int MIN_TIME = 25;
        const int MAX_TIME = 60;
        /// <summary>
        /// The first change comes after 30 seconds' worth of ticks.
        /// </summary>
        public static int currentUpdate, nextWindChange = XNACS1Base.World.TicksInASecond * (MAX_TIME - 30);
        const int MIN_WIND = -30, MAX_WIND = 30;

        public static void Update()
        {
            ++currentUpdate;
            // Equality works because ChangeWind resets the count to 0.
            if (currentUpdate == nextWindChange)
            {
                ChangeWind();
            }
            
            XNACS1Base.EchoToBottomStatus("Wind: " + Wind.GetWind());
        }

        public static void ChangeWind()
        {
            currentUpdate = 0;
            int tempMin = XNACS1Base.World.TicksInASecond * MIN_TIME, tempMax = XNACS1Base.World.TicksInASecond * MAX_TIME;
            nextWindChange = XNACS1Base.RandomInt(tempMin, tempMax);

            Wind.SetWind(XNACS1Base.RandomInt(MIN_WIND, MAX_WIND));

            XNACS1Base.PlayACue("windchange");
        }
    }
}
