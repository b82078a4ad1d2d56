/// <summary>タグの名前</summary>
public class TagName
{
	#region Definition

	/// <summary>タグ名</summary>
	public static string
	Untagged = "Untagged",
	Respawn = "Respawn",
	Finish = "Finish",
	EditorOnly = "EditorOnly",
	MainCamera = "MainCamera",
	Player = "Player",
	GameController = "GameController",
	Plug = "Plug",
	PlugSocket = "PlugSocket",
	PlugBody = "PlugBody",
	Dust = "Dust",
	SocketBody = "SocketBody",
	Wall = "Wall",
	Miror = "Miror",
	SolarPanel = "SolarPanel",
	MovementObj = "MovementObj",
	Paper = "Paper",
	Bullet = "Bullet",
	Floor = "Floor",
	Coin = "Coin",
	Pusher = "Pusher";

	/// <summary>全タグ</summary>
	public static readonly string[] TAGS = { Untagged, Respawn, Finish, EditorOnly, MainCamera, Player, GameController, Plug, PlugSocket, PlugBody, Dust, SocketBody, Wall, Miror, SolarPanel, MovementObj, Paper, Bullet, Floor, Coin, Pusher };

	#endregion Definition
}
