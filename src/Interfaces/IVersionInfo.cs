/*
 * Describes an application's current version as a name plus product and file versions, with
 * init-only properties. The Deconstruct, Equals, GetHashCode and ToString members match those a
 * record generates, and the typed Equals takes the concrete VersionInfo.
 */
using System;
using Version = System.Version;

namespace VersionCheckService.Models
{
    /// <summary>
    /// アプリケーションの現在のバージョン情報を表すインターフェースです。
    /// </summary>
    public interface IVersionInfo
    {
        /// <summary>
        /// アプリケーション名を取得します。
        /// </summary>
        string AppName { get; init; }

        /// <summary>
        /// アプリケーションの製品バージョンを取得します。リリースバージョンになる予定
        /// </summary>
        Version ProductVersion { get; init; }

        /// <summary>
        /// アプリケーションのファイルバージョンを取得します。
        /// </summary>
        Version FileVersion { get; init; }

        /// <summary>
        /// Yields the three properties in declaration order, enabling tuple-style deconstruction.
        /// </summary>
        void Deconstruct(out string AppName, out Version ProductVersion, out Version FileVersion);

        bool Equals(object obj);

        bool Equals(VersionInfo other);

        int GetHashCode();

        string ToString();
    }
}
