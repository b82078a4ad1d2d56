namespace TalreLia.Storages
{
    public interface IKeyValueStoreRepository
    {
        /// <summary>
        /// Opens the store named key with what it saved before; a new key gives an empty store.
        /// </summary>
        KeyValueStore CreateNewInstance(string key);
    }
}
