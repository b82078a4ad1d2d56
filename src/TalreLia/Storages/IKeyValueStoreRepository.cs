namespace TalreLia.Storages
{
    public interface IKeyValueStoreRepository
    {
        /// <summary>
        /// Looks up a store by string key; unknown keys are handled by the implementation.
        /// </summary>
        KeyValueStore Get(string key);
    }
}
