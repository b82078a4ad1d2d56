/*
 * Builds the scrollable list of challenge rows, one per entry of the manager's ChallengeDataList
 * at the same index, and refreshes every row each time the menu opens.
 */
using UnityEngine;
using UnityEngine.UI;
using SolroTix;

public class ChallengeMenu : Panel {
  [SerializeField]
  private ChallengeMenuItem original;
  [SerializeField]
  private RectTransform contentParent;
  [SerializeField]
  private ScrollRect scroll;
  private ChallengeMenuItem[] items;

  protected override void Awake(){
    base.Awake();
    // The row array is sized once here, so the rows match the list length as it is at Awake.
    this.items = new ChallengeMenuItem[ChallengeManager.Instance.ChallengeDataList.Length];
    for (int i = 0; i < this.items.Length; i++)
    {
      this.items[i] = Instantiate(original, this.contentParent);
      this.items[i].Init(ChallengeManager.Instance.ChallengeDataList[i], i);
    }

  }

  public override void Activate(){
    base.Activate();
    // The rows show the challenges' state as it is now: times, locks and clears change after a run.
    for (int i = 0; i < this.items.Length; i++)
    {
      this.items[i].Init(ChallengeManager.Instance.ChallengeDataList[i], i);
    }
    // A y of 1 scrolls the list back to its top.
    this.scroll.normalizedPosition = new Vector2(0, 1);
  }

}
