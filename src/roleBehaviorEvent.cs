/*
 * Wraps a RoleCombat for a role object: it is created in Awake, bound to the object's
 * xdBaseRoleLogic in Start, advanced by UpdateRegen every frame, and torn down in OnDestroy.
 */
using UnityEngine;
using Battle2;

public class roleBehaviorEvent : MonoBehaviour
{
    public RoleCombat inner;

    #region 参与战斗的属性脚本

    /// <summary>
    /// 暂停角色自动回复血量
    /// </summary>
    /// <param name="_reduceRecHealth"></param>
    /// <param name="_reduceRecHealthAge"></param>
    public void setRecoveryHealthPause(float _reduceRecHealth, float _reduceRecHealthAge)
    {
        inner.reduceRecHealth = _reduceRecHealth;
        inner.reduceRecHealthAge = _reduceRecHealthAge;
    }

    #endregion

    public void OnDestroy()
    {
        // Unlinks the role logic and props, then disposes every non-null update event prop before
        // emptying the list.
        inner.RoleLogic = null;
        inner.mProp = null;
        for (int i = 0; i < inner.mUpdateEventPropList.Count; i++)
        {
            if (inner.mUpdateEventPropList[i] != null)
            {
                inner.mUpdateEventPropList[i].dispose();
            }
        }
        inner.mUpdateEventPropList.Clear();
    }

    public void Awake()
    {
        inner = new RoleCombat();
    }

    public void Start()
    {
        inner.SetRoleLogic(this.GetComponent<xdBaseRoleLogic>());
    }

    void Update()
    {
        inner.UpdateRegen();
    }
}
