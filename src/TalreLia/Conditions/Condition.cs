namespace TalreLia.Conditions
{
    /// <summary>
    /// 条件判定
    /// </summary>
    public abstract class Condition 
    {
        /// <summary>
        /// 成り立つかどうか
        /// </summary>
        /// <returns></returns>
        public abstract bool IsSatisfied();

    }

}
