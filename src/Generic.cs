/*
 * Shared enums for game state, panels, colours, tutorials and continue prompts; explicit values
 * fix each member's number, so reordering members leaves it unchanged.
 */
using UnityEngine;

public enum FloorColor
{
    Blue = 0,
    Pink = 1,
    Orange = 2,
    Purple = 3,
    Green = 4,
    DarkPurple = 5,
}

public enum PanelType
{
    None = 0,
    Title = 1,
    InGame = 2,
	GameOver = 3,
    StageClear = 4,
    ChestSkinGet = 5,
}
public enum HandImageType
{
    Default = 0,
    Dragging = 1,
}

public enum PhoneColor
{
    Blue = 0,
    Yellow = 1,
    Green = 2,
    Purple = 3,
    Pink = 4,
    Gray = 5,
    White = 6,
}

public enum GameState
{
	Ready = 0,
	InGame = 1,
	GameOver = 2,
    StageClear = 3,
    // The item screen is open; READY is the state it hands back.
    ITEM = 4,
    /// <summary>
    /// READY is an alias of Ready, so both compare equal, and ToString on value 0 may return either
    /// name.
    /// </summary>
    READY = Ready,
}

public enum TutorialType
{
    None = 0,
    First = 1,
    Fan = 2,
    RemovePlug = 3,
}

public enum ContinueRequestType
{
    Continue = 0,
    NoThanks = 1,
    TimeOut = 2,
}

public enum MapObjType
{
    ThreeD = 0,
    TwoD = 1,
}
