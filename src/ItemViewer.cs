/*
 * Item viewer panel that readies its item groups once the database fetch completes and swaps with
 * the main canvas while open.
 */
using UnityEngine;
using Dralavel;
public class ItemViewer : GameStatePanel
{
    [SerializeField]
    GameObject canvas;

    [SerializeField]
    ItemGroupController groupController;

    [SerializeField]
    ButtonParts[] transButtons;

    [SerializeField]
    ButtonParts exitButton;

    [SerializeField]
    Camera viewerCamera;

    [SerializeField]
    Canvas mainCanvas;

    [SerializeField]
    NotiifcationMark[] marks;

    ButtonParts transButton;

    NotiifcationMark mark;

    bool isFirstShow;

    protected override void Awake()
    {
        base.Awake();

        // Item controls are prepared only after data arrives: Init, then Prepare.
        DataFetcher.databaseInitEvent.Register(AfterFetch);
    }

    void AfterFetch()
    {
        groupController.Init();

        Prepare();
    }

    void Prepare()
    {
        foreach (ButtonParts transButton in transButtons)
        {
            transButton.Show();
        }

        groupController.Prepare();

        HideMark();

        isFirstShow = true;
    }

    public override void Activate()
    {
        Store.CurrentState = GameState.ITEM;

        base.Activate();

        mainCanvas.enabled = false;

        // Items are applied on the first activation after Prepare only.
        if (isFirstShow)
        {
            groupController.ApplyItems();
            isFirstShow = false;
        }

        groupController.ActivateController();
    }

   
    public override void Deactivate()
    {
        base.Deactivate();

        // Moves to READY only if the state is still ITEM, so a state set elsewhere while the
        // viewer was open is kept.
        if (Store.CurrentState == GameState.ITEM)
            Store.CurrentState = GameState.READY;

        HideMark();

        mainCanvas.enabled = true;
    }

    public void Exit()
    {
        Deactivate();
    }

    void HideMark()
    {
        foreach (NotiifcationMark mark in marks)
        {
            mark.Hide();
        }
    }
}
