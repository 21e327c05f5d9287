/*
 * Tournament-app counterpart of the league service, with its own name and URL. A ticks-suffixed
 * URL is built, the shared static check fetches and compares versions, and the result plus version
 * info go to the dialog.
 */
using log4net;
using Prism.Dialogs;
using System.Windows;
using Unity;


namespace VersionCheckService.Models
{
    public class TmApp_VersionCheckService : VersionCheckService, IVersionCheckService
    {
        /// <summary>
        /// DI用HttpClient
        /// </summary>
        [Dependency]
        public System.Net.Http.HttpClient? HttpClient { get; set; }
        [Dependency]
        public IVersionInfo? VersionInfo { get; set; }
        [Dependency]
        public IDialogService? DialogService { get; set; }
        [Dependency]
        public ILog? Log { get; set; }


        private readonly string appName = "トーナメント戦運営支援ソフト（TM-App）";
        private readonly string rawUrl = "https://updates.example/tmapp/raw/TmApp_Version.json";

        public TmApp_VersionCheckService()
        { }


        public async Task CheckForUpdateAsync(VersionCheckTiming timing)
        {
            // キャッシュ回避：ticks（タイムスタンプ）を付けてCDNのキャッシュを無効化
            var requestUri = $"{rawUrl}?t={DateTime.UtcNow.Ticks}";
            var uri = new Uri(requestUri);
            // HttpClient, VersionInfo and Log are forced non-null here, so property injection must
            // already have happened.
            var Result = await CheckForUpdateAsync(appName,uri, HttpClient!, VersionInfo!, Log!);

            if (timing == VersionCheckTiming.Loading
                && Result.IsUpdateAvailable == false)
                return;

            var parameters = new DialogParameters() { { "VersionResult", Result } ,{"VersionInfo",VersionInfo! } };
            // Show opens the dialog without blocking; "VersionCheck" selects the window registered
            // under that name in the module.
            DialogService!.Show("UcVersionCheckResult", parameters, null, "VersionCheck");
            return;
        }
    }
}
