/*
 * Fetches the published version JSON over HTTP and turns it into a VersionResult by comparing it
 * with the running product version. Transport, status and JSON problems are caught and logged,
 * then collapse into the same empty result as an unparseable latestVersion. Callers therefore get
 * such problems back as a result rather than as an exception.
 */
using log4net;
using log4net.Util;
using System;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using Unity;
using static System.Net.WebRequestMethods;

namespace VersionCheckService.Models
{
    public class VersionCheckService
    {
        /// <summary>
        /// 最新バージョンをWebから取得し、いま動いているバージョンと比較する
        /// </summary>
        public static async Task<VersionResult> CheckForUpdateAsync(
            string appName,
            Uri uri,
            HttpClient httpClient,
            IVersionInfo VersionInfo,
            ILog Log,
            CancellationToken cancellationToken = default)
        {
            // 1. Web から最新情報を取得
            CheckVersionInfo? checkVersionInfo = null;
            try
            {
                var req = new HttpRequestMessage(HttpMethod.Get, uri);
                req.Headers.Add("User-Agent", "VersionCheckService-App");

                using var response = await httpClient.SendAsync(req, cancellationToken);
                // A non-success status is turned into an exception carrying the code and body, so
                // the catch below logs it and falls back.
                if (!response.IsSuccessStatusCode)
                {
                    string errorBody = await response.Content.ReadAsStringAsync(cancellationToken);
                    throw new Exception($"HTTP Error {(int)response.StatusCode}: {response.StatusCode}\nBody: {errorBody}");
                }
                // Deserialize can yield null (for a JSON null body), which the check below treats
                // like a failure.
                checkVersionInfo = JsonSerializer.Deserialize<CheckVersionInfo>(await response.Content.ReadAsStringAsync(cancellationToken));

            }
            catch (Exception ex)
            {
                Log.ErrorExt(ex);
                checkVersionInfo = null;
            }

            
            if (checkVersionInfo == null || !Version.TryParse(checkVersionInfo.LatestVersion, out var latest))
            {
                // Failure result: both flags are false and every text is empty; the empty latest
                // version is what callers use to detect it.
                return new VersionResult(appName ,false, false, "","","","", "");
            }

            // 2. バージョン比較
            Version.TryParse(checkVersionInfo.MinimumRequiredVersion, out var minimum);

            // 現在動いているアプリのバージョン (ProductVersion を使う)
            var current = VersionInfo.ProductVersion;
             
            // 3. 判定ロジック
            bool newer = latest > current;

            // The update is mandatory if the JSON says so or the running version is below the
            // minimum. An unparseable minimum stays null and never forces it; for example, minimum
            // 1.2.0 with current 1.1.5 gives true.
            bool mandatoryCond = checkVersionInfo.IsMandatory || (minimum > current);

            // 4. 結果を返す
            return new VersionResult(
                checkVersionInfo.AppName,
                newer,                  // IsUpdateAvailable
                mandatoryCond,          // IsMandatory
                checkVersionInfo.LatestVersion,
                checkVersionInfo.UpdateDate,
                checkVersionInfo.DownloadUrl,
                checkVersionInfo.ReleaseNotes,
                checkVersionInfo.Precautions
            );
        }
    }
}
