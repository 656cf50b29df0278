/*
 * Server time window for the battlefield; UpdateOpenState sets isOpen to true only while curTime
 * is before closeTime.
 */
namespace Battle
{
    public class WorldTimeInfo
    {
        public int curTime;
        public int closeTime;
        public int reOpenTime;
        public bool isOpen;

        public WorldTimeInfo()
        {
        }

        /// <summary>
        /// With curTime 100 and closeTime 200, isOpen is true; equal values close it. reOpenTime is
        /// not consulted.
        /// </summary>
        public void UpdateOpenState()
        {
            if (curTime < closeTime)
            {
                isOpen = true;
            }
            else
            {
                isOpen = false;
            }
        }
    }
}
