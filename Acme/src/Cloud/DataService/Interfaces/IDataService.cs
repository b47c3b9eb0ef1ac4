/*
 * Stores ints under string keys; GetInt returns defaultValue for unknown keys.
 */
namespace Acme.Cloud.DataService.Interfaces
{
    public interface IDataService
    {
        void Load();
        void Save();
        int GetInt(string key, int defaultValue);
        void SetInt(string key, int value);
    }
}
