/*
 * Each lasting property goes straight to PlayerPrefs on every get and set, with no cached copy, so
 * all screens share one value; a key never written reads as 0, false or "Player".
 */
using UnityEngine;

namespace DefaultNamespace
{
    /// <summary>
    /// Player-wide counters and settings. Lasting ones are kept in PlayerPrefs under their own
    /// names; IsButtle, AimingTaimer and IsWriteAimingData last for the session only.
    /// </summary>
    public static class Global
    {
        /// <summary>
        /// Starting a level with a higher levelID stores "Level5Unlock".
        /// </summary>
        public static int StartAdsLevel
        {
            // Fixed at 4 and never stored, so a level with levelID 5 or more is past it.
            get { return 4; }
        }

        public static bool LevelXUnlock
        {
            // Stays false until "Level5Unlock" holds exactly 1, because a missing key reads 0.
            get { return PlayerPrefs.GetInt("Level5Unlock") == 1; }
        }

        /// <summary>
        /// These plain static auto-properties start as false or 0 on each launch and are never
        /// written to PlayerPrefs.
        /// </summary>
        public static bool IsButtle { get; set; }
        public static float AimingTaimer { get; set; }
        public static bool IsWriteAimingData { get; set; }

        /// <summary>
        /// The getter and setter share one key, so StartGameCount++ reads the stored value, adds
        /// one and writes it back.
        /// </summary>
        public static int StartGameCount
        {
            get { return PlayerPrefs.GetInt("StartGameCount"); }
            set { PlayerPrefs.SetInt("StartGameCount", value); }
        }

        public static int StartLevelsCount
        {
            get { return PlayerPrefs.GetInt("StartLevelsCount"); }
            set { PlayerPrefs.SetInt("StartLevelsCount", value); }
        }

        public static bool IsTipsOff
        {
            get { return PlayerPrefs.GetInt("IsTipsOff") == 1; }
            set { PlayerPrefs.SetInt("IsTipsOff", value ? 1 : 0); }
        }

        public static string PlayerName
        {
            get { return PlayerPrefs.GetString("PlayerName", "Player"); }
            set { PlayerPrefs.SetString("PlayerName", value); }
        }

        public static int WinLevelsCount
        {
            get { return PlayerPrefs.GetInt("WinLevelsCount"); }
            set { PlayerPrefs.SetInt("WinLevelsCount", value); }
        }

        public static int MedalsCount
        {
            get { return PlayerPrefs.GetInt("MedalsCount"); }
            set { PlayerPrefs.SetInt("MedalsCount", value); }
        }

        public static int ShootCount
        {
            get { return PlayerPrefs.GetInt("ShootCount"); }
            set { PlayerPrefs.SetInt("ShootCount", value); }
        }

        public static int HittingCount
        {
            get { return PlayerPrefs.GetInt("HittingCount"); }
            set { PlayerPrefs.SetInt("HittingCount", value); }
        }

        public static int ScoreCount
        {
            get { return PlayerPrefs.GetInt("ScoreCount"); }
            set { PlayerPrefs.SetInt("ScoreCount", value); }
        }

        public static int KillCount
        {
            get { return PlayerPrefs.GetInt("KillCount"); }
            set { PlayerPrefs.SetInt("KillCount", value); }
        }

        /// <summary>
        /// Hits per hundred shots, 0 before the first shot.
        /// </summary>
        public static int AccuracyShoot
        {
            // Integer division truncates: 2 hits from 3 shots gives 200 / 3 = 66, and the
            // ShootCount check avoids dividing by zero.
            get { return ShootCount > 0 ? HittingCount * 100 / ShootCount : 0; }
        }

        /// <summary>
        /// Seconds spent aiming, summed over all shots.
        /// </summary>
        public static float AimingTime
        {
            // The only float value here, saved with SetFloat so that fractions of a second add up
            // across shots.
            get { return PlayerPrefs.GetFloat("AimingTime"); }
            set { PlayerPrefs.SetFloat("AimingTime", value); }
        }
    }
}
