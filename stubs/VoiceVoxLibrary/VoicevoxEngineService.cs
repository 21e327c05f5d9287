// VoiceVoxLibrary の代替（スタブ）：VOICEVOX エンジンのライブラリ（入手不可）のうち、
// インストール済みバージョンの取得だけ。インストールフォルダの version.txt を読みます。
using System.IO;

namespace VoiceVoxLibrary
{
    /// <summary>
    /// VOICEVOX エンジンのサービス
    /// </summary>
    public interface IVoicevoxEngineService
    {
        /// <summary>
        /// インストール済みのバージョンを取得します（未インストールは null）
        /// </summary>
        string? GetInstalledVersion();
    }

    /// <summary>
    /// インストールフォルダの version.txt からバージョンを読む IVoicevoxEngineService
    /// </summary>
    public class VoicevoxEngineService : IVoicevoxEngineService
    {
        private readonly string installFolder;

        public VoicevoxEngineService(string installFolder)
        {
            this.installFolder = installFolder;
        }

        public string? GetInstalledVersion()
        {
            var versionFile = Path.Combine(installFolder, "version.txt");
            return File.Exists(versionFile) ? File.ReadAllText(versionFile).Trim() : null;
        }
    }
}
