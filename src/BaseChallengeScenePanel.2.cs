using SolroTix;
using UnityEngine;
using UnityEngine.UI;

public class BaseChallengeScenePanel : Panel {
  /// <summary>
  /// Subclasses override these handlers; the base versions do nothing.
  /// </summary>
  protected virtual void OnOk(){
  }

  protected virtual void OnNo(){
  }
}
