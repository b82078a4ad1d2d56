namespace TalreLia.Storages
{
    public interface OverwriteChecker<T>
    {
        /// <summary>
        /// Argument order matters: stored value first, incoming value second; true means overwrite.
        /// </summary>
        bool NeedOverwrite(T onStorage, T passed);
    }
}
