using Dralavel;
using UnityEngine;

/// <summary>
/// The item screen's groups and their tab buttons: a tab shows its group; the decide button
/// decides the shown group's selected item when it is unlocked.
/// </summary>
public class ItemGroupController : MonoBehaviour
{
    [SerializeField]
    private ItemGroup[] groups;

    [SerializeField]
    private ItemTabButton[] tabs;

    [SerializeField]
    private ButtonParts decideButton;

    private int current;

    public void Init()
    {
        for (int i = 0; i < groups.Length; i++)
            tabs[i].Prepare(i, groups[i].thumbnail, tab => Show(tab.Id));
        decideButton.ResistEvent(() =>
        {
            if (groups[current].Selected.Active)
                groups[current].DecideItem();
        });
    }

    public void Prepare()
    {
        foreach (var group in groups)
            group.Pepare();
    }

    public void ApplyItems()
    {
        foreach (var group in groups)
            group.ShowCurrent();
    }

    public void ActivateController()
    {
        Show(current);
    }

    private void Show(int index)
    {
        current = index;
        for (int i = 0; i < groups.Length; i++)
        {
            if (i == index)
            {
                groups[i].Activate();
                tabs[i].On();
            }
            else
            {
                groups[i].Deactivate();
                tabs[i].Off();
            }
        }
    }
}
