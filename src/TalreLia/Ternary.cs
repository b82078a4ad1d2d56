namespace TalreLia
{
    /// <summary>
    /// A boolean value with 3 possible values. True, false, and undefined (where undefined means
    /// the value is either not set, or no value is set).
    /// </summary>
    public enum Ternary
    {
        /// <summary>
        /// Represents false.
        /// </summary>
        False = -1,
        
        /// <summary>
        /// Represents a state before a value of type Ternary is defined.
        /// </summary>
        Undefined = 0,

        /// <summary>
        /// Undefined, under the names the consent checkers use.
        /// </summary>
        Unknown = Undefined,
        NotSet = Undefined,
        
        /// <summary>
        /// Represents true.
        /// </summary>
        True = 1
    }
}
