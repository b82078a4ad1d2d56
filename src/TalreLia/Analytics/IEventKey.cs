/*
 * Each key pairs an event name with parameter names and types, and marks one parameter as the main
 * one by index.
 */
namespace TalreLia.Analytics
{
    /*
     * 任意のサービスに対してアナリティクスのログを送信する際に使用するキーを定義するインターフェース
     */
    public interface IEventKey
    {
        string EventName { get; }   // ログの名前（サーバーに渡されます）
        int ParameterCount { get; } // パラメーターにセットする値（ログとともにサーバーに渡されます）の要素数
        string[] ParameterNames { get; }    // パラメーター名のリスト
        System.Type[] ParameterTypes { get; }   // パラメーターの型のリスト
        int MainParamIndex { get; } // メインとなるパラメーターの位置
    }
}
