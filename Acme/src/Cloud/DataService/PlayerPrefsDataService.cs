using Acme.Cloud.DataService.Interfaces;
using UnityEngine;

namespace Acme.Cloud.DataService
{
    /// <summary>
    /// Keeps the values in PlayerPrefs, which are loaded already, so Load has nothing to do.
    /// </summary>
    public class PlayerPrefsDataService : IDataService
    {
        public void Load()
        {
        }

        public void Save()
        {
            PlayerPrefs.Save();
        }

        public int GetInt(string key, int defaultValue)
        {
            return PlayerPrefs.GetInt(key, defaultValue);
        }

        public void SetInt(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
        }
    }
}
