/*
 * Tests the version check services when they are wired the same way as the host. Each test gets
 * fresh fields and a container holding a logger, version info for "TestHost" 1.0.0 and a dialog
 * recorder that only logs Show calls. The container also holds an HttpClient over a fake handler,
 * which records request URIs and answers with a status and body the test sets. Some tests resolve
 * a named service and inspect the dialogs it asks for. Others call the static
 * Models.VersionCheckService.CheckForUpdateAsync directly, or drive the result dialog's view model
 * through OnDialogOpened.
 */
using log4net;
using Prism.Dialogs;
using Prism.Ioc;
using System.Net;
using VersionCheckService.Extentions;
using VersionCheckService.Models;
using VersionCheckService.ViewModels.Dialogs;
using VoiceVoxLibrary;
using Xunit;

namespace VersionCheckService.Tests
{
    /// <summary>
    /// ホストと同じくコンテナで組み立てたバージョン確認サービスのテスト
    /// </summary>
    public class VersionCheckServiceTests
    {
        /// <summary>
        /// Every HttpClient in a test is built over this handler, including the ones created
        /// inline. So Status, Body and the growing Requests list cover all of them.
        /// </summary>
        private readonly VersionServer server = new();
        private readonly DialogRecorder dialogs = new();
        private readonly UnityContainerRegistry registry = new();
        private readonly ILog log = LogManager.GetLogger(typeof(VersionCheckServiceTests));

        /// <summary>
        /// xUnit builds a new instance for each test, so Requests and Shown start empty every time.
        /// IVoicevoxEngineService is not registered here; the VoiceVox test adds it before
        /// resolving that service.
        /// </summary>
        public VersionCheckServiceTests()
        {
            registry.RegisterInstance(new HttpClient(server));
            registry.RegisterInstance(log);
            registry.RegisterInstance<IDialogService>(dialogs);
            registry.RegisterInstance<IVersionInfo>(Current("1.0.0"));
            registry.RegisterVersionCheckService<LmApp_VersionCheckService>("LmApp");
            registry.RegisterVersionCheckService<TmApp_VersionCheckService>("TmApp");
            registry.RegisterVersionCheckService<VoiceVox_VersionCheckService>("VoiceVox");
        }

        [Fact]
        public void RegisteredServiceIsResolvedByNameWithItsDependencies()
        {
            // Assert.Same shows that the logger and dialog recorder filled into the service's
            // properties are the exact instances registered above, not new ones.
            var service = Assert.IsType<TmApp_VersionCheckService>(registry.Resolve<IVersionCheckService>("TmApp"));

            Assert.NotNull(service.HttpClient);
            Assert.Same(log, service.Log);
            Assert.Same(dialogs, service.DialogService);
            Assert.Equal("TestHost", service.VersionInfo!.AppName);
            Assert.IsType<LmApp_VersionCheckService>(registry.Resolve<IVersionCheckService>("LmApp"));
        }

        /// <summary>
        /// The current version is 1.0.0 and latest is 1.2.0 in every case, so an update is always
        /// found. Take minimum "1.1.0": it is above 1.0.0, so the update is mandatory without the
        /// flag. Minimum "1.0.0" equals the current version, so the update is mandatory only when
        /// isMandatory is true. An empty minimum is tolerated and gives not mandatory.
        /// </summary>
        [Theory]
        [InlineData("1.0.0", false, false)]
        [InlineData("1.1.0", false, true)]
        [InlineData("1.0.0", true, true)]
        [InlineData("", false, false)]
        public async Task NewerVersionIsAnUpdateAndMandatoryWhenFlaggedOrBelowMinimum(string minimum, bool isMandatory, bool expectedMandatory)
        {
            server.Body = Json("1.2.0", minimum, isMandatory);

            var result = await Models.VersionCheckService.CheckForUpdateAsync("App", new Uri("https://updates.test/v.json"), new HttpClient(server), Current("1.0.0"), log);

            Assert.True(result.IsUpdateAvailable);
            Assert.Equal(expectedMandatory, result.IsMandatory);
            Assert.Equal("1.2.0", result.LatestVersion);
        }

        /// <summary>
        /// Three failure forms are tested: a non-success status, a body that is not JSON, and a
        /// latestVersion that does not parse as a version. Each must give a result with only the
        /// passed app name set, both flags false and all strings empty.
        /// </summary>
        [Theory]
        [InlineData(HttpStatusCode.InternalServerError, "{}")]
        [InlineData(HttpStatusCode.OK, "not json")]
        [InlineData(HttpStatusCode.OK, "{\"latestVersion\":\"1.x\"}")]
        public async Task FailedFetchGivesEmptyResultWithAppName(HttpStatusCode status, string body)
        {
            server.Status = status;
            server.Body = body;

            var result = await Models.VersionCheckService.CheckForUpdateAsync("App", new Uri("https://updates.test/v.json"), new HttpClient(server), Current("1.0.0"), log);

            Assert.Equal(new VersionResult("App", false, false, "", "", "", "", ""), result);
        }

        [Theory]
        [InlineData("LmApp", "/lmapp/raw/LmApp_Version.json")]
        [InlineData("TmApp", "/tmapp/raw/TmApp_Version.json")]
        public async Task AppCheckShowsResultUnlessLoadingFindsNoUpdate(string name, string path)
        {
            var service = registry.Resolve<IVersionCheckService>(name);
            // Latest and minimum both equal the current 1.0.0, so there is no update.
            server.Body = Json("1.0.0", "1.0.0");

            await service.CheckForUpdateAsync(VersionCheckTiming.Loading);
            Assert.Empty(dialogs.Shown);
            // This is checked before the second call, because every later check adds another
            // request. Only the prefix of the query string is asserted.
            Assert.Equal(path, server.Requests.Single().AbsolutePath);
            Assert.StartsWith("?t=", server.Requests.Single().Query);

            // RunCheck shows the dialog even when there is no update, which Loading did not do.
            await service.CheckForUpdateAsync(VersionCheckTiming.RunCheck);
            var shown = Assert.Single(dialogs.Shown);
            Assert.Equal(("UcVersionCheckResult", "VersionCheck"), (shown.Name, shown.WindowName));
            Assert.False(shown.Parameters.GetValue<IVersionResult>("VersionResult").IsUpdateAvailable);
            Assert.Equal("TestHost", shown.Parameters.GetValue<IVersionInfo>("VersionInfo").AppName);

            server.Body = Json("1.1.0", "1.0.0");
            await service.CheckForUpdateAsync(VersionCheckTiming.Loading);
            // Index 1 is the dialog from this call, because index 0 came from the RunCheck above.
            // Latest 1.1.0 is newer than 1.0.0, so Loading now shows it.
            Assert.True(dialogs.Shown[1].Parameters.GetValue<IVersionResult>("VersionResult").IsUpdateAvailable);
        }

        [Theory]
        [InlineData("0.14.0")]
        [InlineData(null)]
        public async Task VoiceVoxCheckComparesInstalledEngineVersion(string? installed)
        {
            var folder = Directory.CreateTempSubdirectory().FullName;
            if (installed != null)
            {
                File.WriteAllText(Path.Combine(folder, "version.txt"), installed);
            }
            // Registering after the constructor still works, because the VoiceVox service is only
            // resolved below.
            registry.RegisterInstance<IVoicevoxEngineService>(new VoicevoxEngineService(folder));
            server.Body = Json("0.15.0", "0.1.0");

            await registry.Resolve<IVersionCheckService>("VoiceVox").CheckForUpdateAsync(VersionCheckTiming.Loading);

            Assert.Equal("/raw/VoiceVox_Version.json", server.Requests.Single().AbsolutePath);
            var shown = Assert.Single(dialogs.Shown);
            Assert.True(shown.Parameters.GetValue<IVersionResult>("VersionResult").IsUpdateAvailable);
            Assert.Equal(installed is null ? null : Version.Parse(installed), shown.Parameters.GetValue<IVersionInfo>("VersionInfo").ProductVersion);
        }

        [Fact]
        public void ResultDialogMessageFollowsTheResult()
        {
            // Four cases are checked. An empty latest with no update gives the fetch-failure
            // message. A null ProductVersion gives the not-installed message even when an update
            // exists. An available update gives the newer-version message. Otherwise the
            // up-to-date message is shown.
            var current = Current("1.0.0");

            Assert.Equal("最新バージョン情報の取得ができませんでした。\nインターネット接続を確認してください。", Message(Result("", false), current));
            Assert.Equal("インストールされていません。", Message(Result("1.1.0", true), current with { ProductVersion = null! }));
            Assert.Equal("最新バージョンが公開されています。", Message(Result("1.1.0", true), current));
            Assert.Equal("現バージョンは、最新バージョンです。", Message(Result("1.0.0", false), current));
        }

        [Fact]
        public void OpenUrlWithEmptyUrlDoesNothing()
        {
            // Record.Exception returns null when the delegate does not throw, so this passes only
            // if executing the command with an empty URL raises nothing.
            Assert.Null(Record.Exception(() => new UcVersionCheckResultViewModel().OpenUrlCommand!.Execute("")));
        }

        #region ヘルパー

        /// <summary>
        /// Uses the same version for both version arguments, so a test can change ProductVersion
        /// alone through a with-expression.
        /// </summary>
        private static VersionInfo Current(string version)
        {
            return new VersionInfo("TestHost", Version.Parse(version), Version.Parse(version));
        }

        /// <summary>
        /// The $$ raw string treats single braces as literal JSON and {{...}} as interpolation.
        /// isMandatory is written as a lowercase JSON boolean, so Json("1.1.0", "1.0.0") yields
        /// latestVersion "1.1.0", minimumRequiredVersion "1.0.0" and isMandatory false.
        /// </summary>
        private static string Json(string latest, string minimum, bool isMandatory = false)
        {
            return $$"""{"AppName":"App","latestVersion":"{{latest}}","updateDate":"2026-12-01","minimumRequiredVersion":"{{minimum}}","downloadUrl":"https://updates.test/app.zip","releaseNotes":"notes","isMandatory":{{(isMandatory ? "true" : "false")}},"precautions":""}""";
        }

        /// <summary>
        /// Only the app name, the update flag and the latest version are set; IsMandatory is false
        /// and the remaining strings are empty.
        /// </summary>
        private static VersionResult Result(string latest, bool isUpdateAvailable)
        {
            return new VersionResult("App", isUpdateAvailable, false, latest, "", "", "", "");
        }

        private static string? Message(VersionResult result, IVersionInfo info)
        {
            var viewModel = new UcVersionCheckResultViewModel();
            // The collection initializer calls ParameterCollection.Add. It uses the same two keys
            // the services put on the result dialog's parameters.
            viewModel.OnDialogOpened(new DialogParameters { { "VersionResult", result }, { "VersionInfo", info } });
            return viewModel.Message;
        }

        /// <summary>
        /// バージョン JSON を返す HttpMessageHandler
        /// </summary>
        private sealed class VersionServer : HttpMessageHandler
        {
            public HttpStatusCode Status { get; set; } = HttpStatusCode.OK;
            public string Body { get; set; } = "";
            public List<Uri> Requests { get; } = new();

            /// <summary>
            /// The URI is recorded before answering, and every request gets the same status and
            /// body whatever its URI. A new StringContent is built for each response, so repeated
            /// requests each get a readable body.
            /// </summary>
            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                Requests.Add(request.RequestUri!);
                return Task.FromResult(new HttpResponseMessage(Status) { Content = new StringContent(Body) });
            }
        }

        /// <summary>
        /// Show の呼び出しを記録する IDialogService
        /// </summary>
        private sealed class DialogRecorder : IDialogService
        {
            public List<(string Name, IDialogParameters Parameters, string WindowName)> Shown { get; } = new();

            /// <summary>
            /// The callback is ignored and no window is created, so each test checks only the name,
            /// parameters and window name that were requested.
            /// </summary>
            public void Show(string name, IDialogParameters parameters, Action<IDialogResult>? callback, string windowName)
            {
                Shown.Add((name, parameters, windowName));
            }
        }

        #endregion
    }
}
