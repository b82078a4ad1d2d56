/*
 * Checks analytics event names against character, prefix and length rules and builds a corrected
 * name alongside the list of errors. A single lazily created validator does the work. Validate
 * also raises a Unity assertion whose message is the Validation's text, while
 * ValidateWithoutAssertion only returns the result.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TalreLia.Analytics
{
    public class EventKeyValidator
    {
        private static EventKeyValidator instance;
        private string[] prohibitedPrefixes = { "firebase_", "google_", "ga_" };
        private const int MaxLength = 40;
        private char[] replaceToUnderScore = { ' ', '-', '.' };
        private HashSet<char> validChars = new HashSet<char>("abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789_");

        /// <summary>
        /// Reports a name with errors as a failed assertion.
        /// </summary>
        public static Validation Validate(string name)
        {
            var validation = ValidateWithoutAssertion(name);
            Debug.Assert(!validation.HasError, validation);
            return validation;
        }
        
        public static Validation ValidateWithoutAssertion(string name)
        {
            return (instance ?? (instance = new EventKeyValidator())).ValidateName(name);
        }
        
        /// <summary>
        /// Spaces, hyphens and dots become '_' without an error; other characters outside the valid
        /// set, a prohibited prefix and the length past MaxLength are errors, and are cut from
        /// validName.
        /// </summary>
        private Validation ValidateName(string name)
        {
            var errors = new List<string>();
            var replaced = name.Select(c => replaceToUnderScore.Contains(c) ? '_' : c).ToArray();
            // Each bad character is listed once, so "a!b!c?" reports "!?".
            var invalid = replaced.Where(c => !validChars.Contains(c)).Distinct().ToArray();
            if (invalid.Length > 0)
                errors.Add($"\"{name}\" has invalid characters \"{new string(invalid)}\"");
            var validName = new string(replaced.Where(validChars.Contains).ToArray());
            // The method-group delegate binds validName before the loop, so every prefix is tested
            // against the cleaned name, not the stripped one. Example: "ga_My Event" becomes
            // "ga_My_Event" with no error, then the prefix error leaves "My_Event".
            foreach (var prefix in prohibitedPrefixes.Where(validName.StartsWith))
            {
                errors.Add($"\"{name}\" starts with \"{prefix}\"");
                validName = validName.Substring(prefix.Length);
            }
            if (validName.Length > MaxLength)
            {
                errors.Add($"\"{name}\" is longer than {MaxLength} characters");
                // Truncation keeps the first MaxLength characters of the name after any prefix was
                // stripped.
                validName = validName.Substring(0, MaxLength);
            }
            return new Validation { errors = errors, validName = validName };
        }
    }
    
    public class Validation {
        public List<string> errors;
        public string validName;
        /// <summary>
        /// Reading this needs errors to be set, which ValidateName always does.
        /// </summary>
        public bool HasError => errors.Count > 0;

        public override string ToString() { return string.Join("; ", errors) + " (valid name: " + validName + ")"; }
    }
}
