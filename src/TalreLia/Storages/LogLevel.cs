namespace TalreLia.Storages
{
    public enum LogLevel
    {
        /// <summary>
        /// Underlying values follow declared order: Vorbose is 0 and Info is 1.
        /// </summary>
        Vorbose, Info
    }
}
