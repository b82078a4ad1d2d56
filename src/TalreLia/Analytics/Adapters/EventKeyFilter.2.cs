namespace TalreLia.Analytics.Adapters
{
    /*
     * 様々な場所で定義される IEventKey から、コールバックが必要な物を間接的に判断するためのインターフェース
     */
    public interface EventKeyFilter
    {
        /// <summary>
        /// Decides from the key instance alone, so keys defined anywhere can be matched.
        /// </summary>
        bool IsTargetEventKey(IEventKey eventKey);
    }
}
