/*
 * Describes the outcome of a version check: whether an update exists, whether it is mandatory, and
 * the latest version's date, download link, release notes and precautions, all as init-only
 * properties. VersionResult implements it as a positional record, whose generated members supply
 * the declared Deconstruct, Equals, GetHashCode and ToString.
 */
namespace VersionCheckService.Models
{
    public interface IVersionResult 
    {
        /// <summary>対象アプリケーション名</summary>
        string AppName { get; init; }

        /// <summary>更新が利用可能かどうか</summary>
        bool IsUpdateAvailable { get; init; }

        /// <summary>強制更新かどうか</summary>
        bool IsMandatory { get; init; }

        /// <summary>最新版情報</summary>
        string LatestVersion { get; init; }

        /// <summary>更新日付</summary>
        string UpdateDate { get; init; }

        /// <summary>ダウンロードURL</summary>
        string DownloadUrl { get; init; }

        /// <summary>リリースノート</summary>
        string ReleaseNotes { get; init; }

        /// <summary>注意事項</summary>
        string Precautions { get; init; }

        /// <summary>
        /// Outputs the eight values in the same order as the VersionResult constructor parameters.
        /// </summary>
        void Deconstruct(out string AppName, out bool IsUpdateAvailable, out bool IsMandatory, out string LatestVersion, out string UpdateDate, out string DownloadUrl, out string ReleaseNotes, out string Precautions);

        bool Equals(object obj);

        bool Equals(VersionResult other);

        int GetHashCode();

        string ToString();
    }
}
