using System.Collections.Generic;
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// Base of the battle units' controllers: a unit's model, HP, movement, animation and abilities.
    /// </summary>
    public class MobController : BaseController
    {
        protected virtual void Move()
        {
        }

        public virtual void Reset()
        {
        }

        protected virtual void ShowHudText(int hp, bool isCritical)
        {
        }

        protected virtual void DispatchDie()
        {
        }

        protected virtual void MoveByCurMoveDir()
        {
        }

        protected virtual void ChooseTargetByDistance(int type = 0)
        {
        }

        protected virtual void PlayDefaultAnimator()
        {
        }

        protected virtual void PlayAnim()
        {
        }

        public virtual void Drag(int index, int count, Vector3 vec)
        {
        }

        public virtual void DragEnd()
        {
        }

        protected virtual void DoStoryInit()
        {
        }

        protected virtual void Attack()
        {
        }

        public virtual void AddjustHp(BattleDamage damage, BaseController damageFrom, DamageType dt, bool isCritical = false,
            bool isNormalAttack = false, bool showNumber = true, bool justShow = false, int showHP = 0)
        {
        }

        protected virtual void addjustMoveSpeed(float speed = 0)
        {
        }

        public virtual void SetSummonPos()
        {
        }

        protected virtual void SaveRecord()
        {
        }

        protected virtual void MulRecord()
        {
        }

        protected virtual void LoadRecord()
        {
        }

        protected virtual void DispatchAnimatorEvent(string name)
        {
        }

        protected virtual void DispatchAnimatorFinishEvent(string name)
        {
        }

        public virtual void ChangePropertyPerTurn()
        {
        }
    }
}
