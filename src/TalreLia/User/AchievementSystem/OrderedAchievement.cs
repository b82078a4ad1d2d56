using System;
using UnityEngine;

namespace TalreLia.User.AchievementSystem
{
    /// <summary>
    /// 이전 업적이 달성되면 시도할 수 있는 업적입니다.
    /// 주로 여러 단계의 돈 획득 업적을 등록할 때 사용합니다.
    /// </summary>
    [Serializable]
    public class OrderedAchievement : Achievement
    {
        /// <summary>
        /// Locked while the achievement it is registered after is not achieved.
        /// </summary>
        public bool IsLocked => isLocked;
        [SerializeField]
        protected bool isLocked;

        /// <summary>
        /// 시도하기 전에 달성해야 하는 업적
        /// </summary>
        public void RegisterToLast(Achievement last)
        {
            // An already achieved entry does not subscribe; Unlock runs only when the earlier one
            // fires OnAchieved.
            if (!IsAchieved)
            {
                isLocked = !last.IsAchieved;
                last.OnAchieved += a => this.Unlock();
            }
        }

        /// <inheritdoc/>
        protected override bool canUnlockFirst => !isLocked;

        /// <summary>
        /// 달성 시도가 가능하도록 설정
        /// </summary>
        protected void Unlock()
        {
            // Only clears the lock; a later TryAchieving call is still needed to achieve.
            isLocked = false;
        }
    }
}
