using UnityEngine;

namespace TalreLia.Ads {
  [System.Serializable]
  internal class AdmobAdMediation : AdMediation {
    public override void InitSdk() {
    }
    
    /// <summary>
    /// MemberwiseClone makes a shallow copy, so reference fields stay shared with the original.
    /// </summary>
    public AdmobAdMediation Clone() {
      return (AdmobAdMediation)MemberwiseClone();
    }
  }
}
