/*
 * Tells a version check whether it runs at startup or on user request.
 */
namespace VersionCheckService.Models
{
    public enum VersionCheckTiming
    {
        /// <summary>アプリ起動時</summary>
        Loading,
        /// <summary>ユーザーが手動で確認</summary>
        RunCheck,
    }
}
