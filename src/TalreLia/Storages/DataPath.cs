namespace TalreLia.Storages
{
    public interface DataPath
    {
        /// <summary>
        /// Implementations supply the location as a string; the interface fixes no format.
        /// </summary>
        string Path { get; }
    }
}
