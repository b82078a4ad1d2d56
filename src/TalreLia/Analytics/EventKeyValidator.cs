using System.Collections.Generic;

namespace TalreLia.Analytics
{
    public class EventKeyValidator
    {
        private static EventKeyValidator instance;
        private string[] prohibitedPrefixes;
        /// <summary>
        /// Upper bound on event name length checked by this validator.
        /// </summary>
        private const int MaxLength = 40;
        private char[] replaceToUnderScore;
        private HashSet<char> validChars;

        public static Validation Validate(string name) { return null; }
        
        public static Validation ValidateWithoutAssertion(string name) { return null; }
        
        private Validation ValidateName(string name) { return null; }
    }
    
    /// <summary>
    /// The validation result holds the collected errors and the validName produced for the checked
    /// name.
    /// </summary>
    public class Validation {
        public List<string> errors;
        public string validName;
        public bool HasError { get; }

        public override string ToString() { return null; }
    }
}
