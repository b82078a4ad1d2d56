using System;
using TalreLia.Storages;
using UnityEngine;

namespace TalreLia.User.AchievementSystem
{
    /// <summary>
    /// 업적 클래스
    /// </summary>
    [Serializable]
    public class Achievement
    {
        /// <summary>
        /// 고유한 이름
        /// </summary>
        [field: SerializeField]
        public string Key { get; protected set; }

        /// <summary>
        /// 달성 방법에 대한 설명
        /// </summary>
        public string Description { get; protected set; }

        /// <summary>
        /// 달성되었는지에 대한 여부
        /// </summary>
        public bool IsAchieved => isAchieved;
        
        /// <summary>
        /// Only this flag and the key are serialized; key, group, description and condition are
        /// refilled by SetConstData after each load.
        /// </summary>
        [SerializeField]
        protected bool isAchieved;


        /// <summary>
        /// 달성되었을 때 호출
        /// </summary>
        [field: NonSerialized]
        public event Action<Achievement> OnAchieved;

        /// <summary>
        /// Must be set through SetConstData before TryAchieving runs, or the call throws.
        /// </summary>
        protected Func<bool> AchievingCondition;

        /// <summary>
        /// Returns this so listener and ratio registrations can be chained after creation.
        /// </summary>
        public Achievement AddListenerOnAchieved(Action<Achievement> action)
        {
            OnAchieved += action;
            return this;
        }

        protected Func<string> makeRatioText;
        protected Func<float> makeRatio;

        public Achievement RegisterRatioTextFunc(Func<string> func)
        {
            makeRatioText = func;
            return this;
        }

        public Achievement RegisterRatioFunc(Func<float> func)
        {
            makeRatio = func;
            return this;
        }


        /// <summary>
        /// Without a registered function the text is empty and the ratio is 0.
        /// </summary>
        public string RatioText => makeRatioText is null ? String.Empty : makeRatioText();

        public float Ratio => makeRatio is null ? 0 : makeRatio();

        public bool TryAchieving()
        {
            // An achieved entry never fires again; the condition is evaluated only when the
            // subclass allows trying.
            if (!IsAchieved && canUnlockFirst && AchievingCondition())
            {
                Achieve();
                return true;
            }

            return false;
        }

        /// <summary>
        /// 업적이 속한 그룹 이름
        /// </summary>
        public string GroupName { get; private set; }

        /// <summary>
        /// Called again on loaded achievements, so these values are rebound each run and never come
        /// from storage.
        /// </summary>
        public void SetConstData(string key, string group, string description, Func<bool> achievingCondition)
        {
            this.Key = key;
            this.GroupName = group;
            this.Description = description;
            this.AchievingCondition = achievingCondition;
        }

        protected virtual bool canUnlockFirst => true;

        /// <summary>
        /// 업적 획득
        /// </summary>
        protected void Achieve()
        {
            // The flag is set before listeners run, so a listener that checks IsAchieved already
            // sees true.
            isAchieved = true;
            OnAchieved?.Invoke(this);
        }
    }
}
