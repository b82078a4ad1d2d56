/*
 * Collects third-party sharing settings: an optional enabled flag and, per partner name, granular
 * options stored as one flat list.
 */
using System.Collections.Generic;

namespace com.adjust.sdk
{
    public class AdjustThirdPartySharing
    {
        internal bool? isEnabled = null;
        internal Dictionary<string, List<string>> granularOptions = null;

        public void addGranularOption(string partnerName, string key, string value)
        {
            // Made lazily, so it stays null until the first option is added.
            if (this.granularOptions == null)
            {
                this.granularOptions = new Dictionary<string, List<string>>();
            }
            if (!this.granularOptions.ContainsKey(partnerName))
            {
                this.granularOptions.Add(partnerName, new List<string>());               
            }
            // Appended as a pair, so a partner's list reads key, value, key, value; adding a key
            // again keeps both pairs.
            string[] options = { key, value };
            this.granularOptions[partnerName].AddRange(options);
        }
    }
}
