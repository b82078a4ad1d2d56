/*
 * Item icon whose content and object display hooks all do nothing; exposes modelParent.
 */
using UnityEngine;
using Dralavel;

public class ThreeDObjIcon : ItemIcon
{
    [SerializeField]
    protected Transform modelParent;

    public override void HideContent()
    {
       
    }

    public override void ShowContent()
    {

    }

    protected override void ShowObj()
    {
       
    }
}
