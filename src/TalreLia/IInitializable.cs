namespace TalreLia
{
    /// <summary>
    /// An interface for objects which need to be initialized, and have a knowledge if they are already
    /// are initialized.
    /// </summary>
    public interface IInitializable
    {
        /// <summary>
        /// Returns true if <see cref="Init"/> was alread called, and the initialization was finished.
        /// </summary>
        bool IsInitialized { get; }
        
        /// <summary>
        /// Initializes the current instance. That usually includes loading things from file system,
        /// setting initial state for fields and objects, etc.
        /// Sets <see cref="IsInitialized"/> to true.
        /// </summary>
        void Init();
    }
}
