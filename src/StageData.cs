/*
 * Describes one stage as serialized placement tables and builds it under a parent transform. Init
 * clears the parent's children, then instantiates gadgets with their plugs, sockets, hook-up
 * gadgets and other objects, filling the runtime lists, and finally plugs the configured plugs
 * into sockets by index. IsClear and IsGameOver are then polled: clearing depends on coins or on
 * every gadget being powered, game over on the call type held by StageManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class StageData : ScriptableObject
{
    //オブジェクトの設定
    [System.Serializable]
    class ObjectData
    {
        public NoBatteryObject NoBatteryObject;
        public PhoneColor Color;

        public Vector3 ObjectPos;
        public Vector3 ObjectRot;

        [Space(0.5f)]
        public Plug Plug; //プラグ
        public SolroTix.Direction Direction; //プラグの方向
        public Vector3 PlugPos; //初期位置
        public Vector3 PlugRot; //回転
        [Space(0.5f)]
        public float RopeLength; //ロープの長さ

        /// <summary>
        /// When set, the gadget is repainted in the player's current phone colour after Color is
        /// applied, and the flag is copied to its plug.
        /// </summary>
        public bool CanViewFromMouse;
    }
    [System.NonSerialized]
    public NoBatteryObject[] objects; //合体オブジェクト

    //ソケットの設定
    [System.Serializable]
    class SocketData
    {
        public GameObject Socket;
        public Vector3 Pos;
        public Vector3 Rot;
    }
    [System.NonSerialized]
    public List<PlugSocket> sockets; //ソケットのリスト

    //フックアップオブジェクトの設定
    [System.Serializable]
    class HookUpObjectData
    {
        public NoBatteryObject NoBatteryObject;
        public PhoneColor Color;

        public Vector3 ObjectPos;
        public Vector3 ObjectRot;

        [Space]
        public HookUpObject HookUpObject;

        public Vector3 PlugPos; //初期位置
        public Vector3 PlugRot; //回転
        [Space(0.5f)]
        public float RopeLength; //ロープの長さ
    }

    //その他オブジェクトの設定情報
    [System.Serializable]
    class OtherObjectData
    {
        public StageObject Obj;
        public Vector3 Pos;
        public Vector3 Rot;
    }
    [System.NonSerialized]
    public StageObject[] OtherObjects;

    /// <summary>
    /// PlugIndex points into PlugList and SocketIndex into sockets; pairs past the end of either
    /// list are skipped by SetLinkObj.
    /// </summary>
    [SerializeField] private PlugData[] plugData;
    [System.Serializable]
    class PlugData
    {
        public int PlugIndex;
        public int SocketIndex;
    }

    //stage生成時の設定
    [SerializeField][Multiline] private string memo; //配置するObjectの説明

    public float CameraDistanceZ;
    [SerializeField] private bool isAvailable; //使用可能かどうか
    public bool IsCoinStage; //特殊ステージ:コインステージ
    public bool IsBonusStage; //特殊ステージ:ボーナスステージ
    public bool IsSkinTreasureBoxStage;
    public bool IsRumbaFailureHitWall; //特殊ステージ:ルンバ解析失敗用ステージ(壁に突っ込む)
    public bool IsRumbaFailuerEndMove; //特殊ステージ:ルンバ解析失敗用ステージ(アニメーションを指定の位置で止める)

    public TutorialType TutorialType;

    // Values index the ball materials and the slots of a 7-entry model group.
    public enum StageType
    {
        Normal = 0,
        Coin = 1,
        Skin = 2,
        Dark = 3,
        Plastic = 4,
        Bonus = 5,
        Rumba = 6,
    }

    public int DataIndex; // pack index, level % 10
    public string StageID;
    public StageType[] Type;
    public int[] StageTableIndex;
    public Transform[] TutorialObjects;
    public Transform TutorialEnd;

    // Set by StageGenerator when it builds the stage.
    [System.NonSerialized]
    public List<StageObject> StageObjects = new List<StageObject>();
    [System.NonSerialized]
    public Helper[] Helpers = new Helper[2];
    [System.NonSerialized]
    public Vector3 StageFirstPos;
    [System.NonSerialized]
    public Vector3 StageEndPos;

    /// <summary>
    /// Each entry yields one gadget and one plug, so an entry's position here equals its plug's
    /// index in PlugList, which plugData.PlugIndex uses.
    /// </summary>
    [SerializeField] private ObjectData[] objectData; //オブジェクトの設定情報:番号一致
    [SerializeField] private SocketData[] socketData; //ソケットの設定番号:番号一致
    [SerializeField] private HookUpObjectData[] hookUpObjectData; //フックアップオブジェクトの設定情報
    [SerializeField] private OtherObjectData[] otherObjectData;

    //floor color
    public FloorColor FloorColor;
    //Action
    public Action OnStageCrated;

    //通常時
    [System.NonSerialized]
    private List<StageObjectCoin> coins; //存在するコイン
    [System.NonSerialized]
    public List<Plug> PlugList; //プラグのリスト
    [System.NonSerialized]
    private bool isGameOver; //ゲームオーバー状況
    [System.NonSerialized]
    private float gameOverTime; //ゲームオーバーとなった時間

    /// <summary>
    /// ステージの初期化
    /// </summary>
    /// <param name="parent"></param>
    public void Init(Transform parent)
    {
        //初期化
        if (parent.childCount > 0)
        {
            // Old children are removed first so a rebuild does not stack a second stage on the
            // first.
            CleanStage(parent);
        }

        GenerateStage(parent);

        // Linking must follow generation, since it indexes PlugList and sockets, which
        // GenerateStage fills.
        SetLinkObj();
    }

    //plugをリンクさせる
    private void SetLinkObj()
    {
        //フックアップオブジェクト以外にプラグを刺す
        for (var i = 0; i < plugData.Length; i++)
        {
            // Out-of-range entries are passed over instead of throwing.
            if (plugData[i].PlugIndex >= PlugList.Count)
            {
                continue;
            }
            if (plugData[i].SocketIndex >= sockets.Count)
            {
                continue;
            }

            var plug = PlugList[plugData[i].PlugIndex];
            // Set before PlugIn so the flag is already in place during that call.
            plug.IsFirstPlag = true;
            PlugList[plugData[i].PlugIndex].PlugIn(sockets[plugData[i].SocketIndex]);
        }
    }

    //スマホのスキンを付け替える
    public void SetPhoneSkin(NoBatteryObject obj)
    {
        // Only Blue, Pink, Purple and White are handled; any other current colour leaves the skin
        // as it was.
        if (PlayerController.Instance.CurrentColor == PhoneColor.Blue)
        {
            obj.ChangeSkin(PhoneColor.Blue, PlayerSkinDataPack.Instance.GetMaterial(PhoneColor.Blue));
        }
        else if (PlayerController.Instance.CurrentColor == PhoneColor.Pink)
        {
            obj.ChangeSkin(PhoneColor.Pink, PlayerSkinDataPack.Instance.GetMaterial(PhoneColor.Pink));
        }
        else if (PlayerController.Instance.CurrentColor == PhoneColor.Purple)
        {
            obj.ChangeSkin(PhoneColor.Purple, PlayerSkinDataPack.Instance.GetMaterial(PhoneColor.Purple));
        }
        else if (PlayerController.Instance.CurrentColor == PhoneColor.White)
        {
            obj.ChangeSkin(PhoneColor.White, PlayerSkinDataPack.Instance.GetMaterial(PhoneColor.White));
        }
    }

    /// <summary>
    /// ステージを作る
    /// </summary>
    /// <param name="parent"></param>
    private void GenerateStage(Transform parent)
    {
        // The runtime lists are recreated on each build, dropping references from an earlier one.
        objects = new NoBatteryObject[objectData.Length];
        sockets = new List<PlugSocket>();
        PlugList = new List<Plug>();

        for (var i = 0; i < objectData.Length; i++)
        {
            var go = Instantiate((objectData[i].NoBatteryObject).gameObject, parent);
            go.transform.position = objectData[i].ObjectPos;
            go.transform.rotation = Quaternion.Euler(objectData[i].ObjectRot);
            objects[i] = go.GetComponent<NoBatteryObject>();
            // A prefab without a NoBatteryObject on its root falls back to the one shared by its
            // StageObject, so each prefab must carry one of the two.
            if (objects[i] == null)
            {
                var stageObject = go.GetComponent<StageObject>();
                if (stageObject != null)
                {
                    objects[i] = stageObject.ShareNoBatteryData;
                }
            }
            
            // The material is looked up on the prefab's own NoBatteryObject, not on the new
            // instance.
            objects[i].ChangeSkin(objectData[i].Color, objectData[i].NoBatteryObject.GetComponent<NoBatteryObject>().GetMaterial(objectData[i].Color)); //色変更
            if (objectData[i].CanViewFromMouse) { SetPhoneSkin(objects[i]); } //色変更

            // Each gadget gets its own plug, configured before SetPlug and Init run.
            var plug = Instantiate(objectData[i].Plug.gameObject, parent).GetComponent<Plug>();
            plug.inPlugPos = objectData[i].PlugPos;
            plug.inPlugRot = objectData[i].PlugRot;
            plug.ropeLength = objectData[i].RopeLength;
            plug.CanViewFromMouse = objectData[i].CanViewFromMouse;
            objects[i].SetPlug(plug);
            objects[i].Init();
            PlugList.Add(plug);
        }


        //ソケットの生成
        {
            for (var i = 0; i < socketData.Length; i++)
            {
                // Empty entries are skipped, so indices in sockets count only filled entries: for
                // socketData [A, null, B], B becomes sockets[1].
                if (socketData[i].Socket == null) { continue; }
                var go = Instantiate(socketData[i].Socket, parent);
                go.transform.position = socketData[i].Pos;
                go.transform.rotation = Quaternion.Euler(socketData[i].Rot);
                sockets.Add(go.GetComponent<PlugSocket>());
            }
        }

        //フックアップオブジェクトの生成
        {
            // Hook-up gadgets are not added to objects or PlugList, so they count neither toward
            // IsClear nor toward plugData indices.
            for (var i = 0; i < hookUpObjectData.Length; i++)
            {
                var config = hookUpObjectData[i];

                var go = Instantiate(config.NoBatteryObject.gameObject, parent);
                go.transform.position = config.ObjectPos;
                go.transform.rotation = Quaternion.Euler(config.ObjectRot);
                var noBatteryObject = go.GetComponent<NoBatteryObject>();
                if (noBatteryObject == null)
                {
                    var stageObject = go.GetComponent<StageObject>();
                    if (stageObject != null)
                    {
                        noBatteryObject = stageObject.ShareNoBatteryData;
                    }
                }
                noBatteryObject.ChangeSkin(config.Color, config.NoBatteryObject.GetComponent<NoBatteryObject>().GetMaterial(config.Color));

                // Hook-up plugs come from a shared prefab supplied by DerivativeManager, not from
                // the entry.
                var plug = Instantiate(DerivativeManager.Instance.prefabManager.Get_NoBattery_Plug, parent).GetComponent<Plug>();
                plug.inPlugPos = config.PlugPos;
                plug.inPlugRot = config.PlugRot;
                plug.ropeLength = config.RopeLength;

                // The entry's HookUpObject reference is used as is, without instantiating it, and
                // is given the new plug and gadget.
                config.HookUpObject.Init(plug, noBatteryObject);
            }
        }

        //その他のオブジェクト配置
        OtherObjects = new StageObject[otherObjectData.Length];
        coins = new List<StageObjectCoin>();
        {
            for (var i = 0; i < otherObjectData.Length; i++)
            {
                var data = otherObjectData[i];

                var go = Instantiate(data.Obj.gameObject, parent);
                // Unlike the other tables, these use local position and rotation, so placement is
                // relative to parent.
                go.transform.localPosition = data.Pos;
                go.transform.localRotation = Quaternion.Euler(data.Rot);
                OtherObjects[i] = go.GetComponent<StageObject>();
                // Coins are gathered here for the coin-stage clear check.
                if (OtherObjects[i] is StageObjectCoin coin)
                    coins.Add(coin);
            }
        }
    }

    //ステージを削除する
    private void CleanStage(Transform parent)
    {
        // Object.Destroy takes effect at the end of the frame, so childCount stays constant during
        // the loop and every child is visited.
        for (var i = 0; i < parent.childCount; i++)
        {
            UnityEngine.Object.Destroy(parent.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Schedules go for destruction one second later through an empty tween; the coroutine itself
    /// ends after one frame.
    /// </summary>
    private IEnumerator Destroy(GameObject go)
    {
        DG.Tweening.DOTween.To(() => 0f, t => { }, 1f, 1f).OnComplete(() =>
        {
            UnityEngine.Object.Destroy(go);
        });

        yield return null;
    }

    //クリアチェック
    public bool IsClear()
    {
        // A coin stage is cleared once its coins are picked up, any other stage once every gadget
        // of it is powered.
        if (IsCoinStage)
        {
            // TrueForAll on an empty list returns true, so a coin stage without coins counts as
            // cleared at once.
            return coins.TrueForAll(coin => coin.IsGet);
        }

        // The length check keeps a stage without gadgets from counting as cleared, since
        // TrueForAll on an empty array returns true.
        return objects.Length > 0 && Array.TrueForAll(objects, obj => obj.IsPowerOn);
    }

    //ゲームオーバーチェック
    public bool IsGameOver()
    {
        // The stage's objects tell StageManager when the mouse has eaten the meat or they failed.
        var call = StageManager.Current.StageCallType;
        return call == StageManager.CallType.EatMeat || call == StageManager.CallType.Failure;
    }

    //全てのプラグを非表示にするか
    private bool IsHideAllPlug()
    {
        return false;
    }
}
