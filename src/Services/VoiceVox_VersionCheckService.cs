/*
 * Checks for a newer version of the voice engine: it reads the installed engine version, wraps it
 * in a version info with an empty name and no file version, runs the inherited five-argument check
 * against a fixed JSON address, and shows the result in a dialog. Every collaborator arrives
 * through Unity property injection via the Dependency attribute, so these properties stay null on
 * an instance created by hand. The engine service, HttpClient, Log and DialogService must all be
 * set before CheckForUpdateAsync runs.
 */
using log4net;
using Prism.Dialogs;
using Prism.Ioc;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Unity;
using VoiceVoxLibrary;

namespace VersionCheckService.Models
{
    /// <summary>
    /// アプリケーションのバージョンを確認するサービス。
    /// 専用のバージョン情報ファイルを取得し、現在のアプリケーションバージョンと比較して、更新の有無を判定する。
    /// </summary>
    public class VoiceVox_VersionCheckService : VersionCheckService, IVersionCheckService
    {
        #region 依存プロパティ

        /// <summary>
        /// Http通信に利用する HttpClient を取得または設定します。
        /// </summary>
        [Dependency]
        public HttpClient HttpClient { get; set; }

        /// <summary>
        /// Prism のダイアログサービスを取得または設定します。
        /// </summary>
        [Dependency]
        public IDialogService DialogService { get; set; }

        /// <summary>
        /// Log4Net のロガーインスタンスを取得または設定します。
        /// </summary>
        [Dependency]
        public ILog Log { get; set; }

        /// <summary>
        /// Prism の Ioc コンテナを取得または設定します。
        /// </summary>
        [Dependency]
        public IContainerProvider Container { get; set; }
        [Dependency]
        public IVoicevoxEngineService VoicevoxEngineService { get; set; }
        #endregion

        #region プロパティ

        private readonly string appName = "自動音声拡張機能";
        private readonly string rawUrl = "https://updates.example/raw/VoiceVox_Version.json";

        #endregion

        #region コンストラクタ

        public VoiceVox_VersionCheckService() { }

        #endregion

        #region メソッド

        public async Task CheckForUpdateAsync(VersionCheckTiming timing)
        {
            // Appending the current UTC tick count gives each request a distinct URL, so a cached
            // copy of the file is not reused.
            string url = $"{rawUrl}?t={DateTime.UtcNow.Ticks}";

            // A null result leaves ProductVersion null. A string such as "0.14.5" parses to
            // Version 0.14.5, and a malformed one makes Version.Parse throw.
            string? installedVersion = VoicevoxEngineService.GetInstalledVersion();
            IVersionInfo versionInfo = new VersionInfo
            (
                "",
                installedVersion is null ? null : System.Version.Parse(installedVersion),
                null
            );

            VersionResult result = await CheckForUpdateAsync(appName, new Uri(url), HttpClient, versionInfo, Log);
            // At startup the dialog appears only when an update exists; a manual check always
            // shows the result, including "up to date".
            if (timing == VersionCheckTiming.Loading && !result.IsUpdateAvailable) return;

            var parameters = new DialogParameters
            {
                {"VersionResult",result },
                {"VersionInfo", versionInfo },
            };
            // No callback is passed, so nothing runs when the dialog closes.
            DialogService.Show("UcVersionCheckResult", parameters, null, "VersionCheck");
        }
        #endregion
    }
}
