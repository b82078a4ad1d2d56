using SolroTix;
using UnityEngine;

public class MagnetBlock : StageObject
{
    private Rigidbody body;

    /// <summary>ゲーム中はプレイヤーが動かせるかどうか</summary>
    public bool IsMovable;

    /// <summary>設置できる磁石の加速度</summary>
    public float accel;

    /// <summary>
    /// プレイヤーが動かせるかどうかのフラグ
    /// </summary>
    private bool isStay;

    private int count;

    void Awake()
    {
        body = GetComponent<Rigidbody>();
        // The inspector constraints are kept so that SetMovable(true) can restore them.
        defaultConstraints = body.constraints;
    }

    private RigidbodyConstraints defaultConstraints;

    /// <summary>
    /// Locked blocks are kinematic with all axes frozen. Movable blocks get their original
    /// constraints back.
    /// </summary>
    public void SetMovable(bool isMovable)
    {
        if (isMovable)
        {
            body.constraints = defaultConstraints;
            body.isKinematic = false;
            IsMovable = true;
        }
        else
        {
            body.constraints = RigidbodyConstraints.FreezeAll;
            body.isKinematic = true;
            IsMovable = false;
        }
    }

    /// <summary>
    /// The block is free while something the player drags stays on it, and locked otherwise.
    /// </summary>
    private void LateUpdate()
    {
        SetMovable(isStay);
        isStay = false;
    }

    /// <summary>
    /// Sets isStay when touching any object with a DragAndDrop; LateUpdate clears it each frame.
    /// </summary>
    private void OnCollisionStay(Collision col)
    {
        if (IsMovableBlock(col.gameObject))
        {
            isStay = true;
        }
    }

    private bool IsMovableBlock(GameObject obj)
    {
        if (obj == null)
        {
            return false;
        }
        if (obj.GetComponent<DragAndDrop>() != null)
        {
            return true;
        }

        return false;
    }
}
