/*
 * Builds a Unity-backed container holding an HttpClient, a log4net logger, version info taken from
 * this assembly, a dialog service and a VOICEVOX engine service, then lets
 * VersionCheckServiceModule register and initialize its types. It registers the three version
 * check services under the names LmApp, TmApp and VoiceVox. On WPF startup it resolves the service
 * named by the first argument and runs one check, using the timing parsed from the second
 * argument.
 */
using log4net;
using log4net.Config;
using Prism.Dialogs;
using Prism.Ioc;
using System.Net.Http;
using System.Reflection;
using System.Windows;
using VersionCheckService;
using VersionCheckService.Extentions;
using VersionCheckService.Models;
using VoiceVoxLibrary;

namespace VersionCheckHost
{
    /// <summary>
    /// ホストの例：VersionCheckServiceModule を読み込み、バージョン確認を一度行う。
    /// 引数：サービス名（LmApp / TmApp / VoiceVox）、タイミング（Loading / RunCheck）、VOICEVOX のインストールフォルダ
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            BasicConfigurator.Configure(LogManager.GetRepository(Assembly.GetExecutingAssembly()));
            var version = Assembly.GetExecutingAssembly().GetName().Version!;

            var container = new UnityContainerRegistry();
            container.RegisterInstance(new HttpClient());
            container.RegisterInstance(LogManager.GetLogger(typeof(Program)));
            container.RegisterInstance<IVersionInfo>(new VersionInfo("VersionCheckHost", version, version));
            // DialogService resolves windows, views and view models by name from this same
            // container when Show runs, so registrations the module adds below are visible to it.
            container.RegisterInstance<IDialogService>(new DialogService(container));
            // With fewer than three arguments the install folder falls back to the current
            // directory; the first two arguments have no such fallback.
            container.RegisterInstance<IVoicevoxEngineService>(new VoicevoxEngineService(args.ElementAtOrDefault(2) ?? "."));

            var module = new VersionCheckServiceModule();
            module.RegisterTypes(container);
            module.OnInitialized(container);

            container.RegisterVersionCheckService<LmApp_VersionCheckService>("LmApp");
            container.RegisterVersionCheckService<TmApp_VersionCheckService>("TmApp");
            container.RegisterVersionCheckService<VoiceVox_VersionCheckService>("VoiceVox");

            // ダイアログが閉じると終了する（最後のウィンドウが閉じたとき）。表示しなかったときはすぐ終了する
            var app = new Application();
            app.Startup += async (sender, e) =>
            {
                // A missing argument, a name with no registration or a text that is not a
                // VersionCheckTiming member throws here, inside the Startup handler.
                await container.Resolve<IVersionCheckService>(args[0]).CheckForUpdateAsync(Enum.Parse<VersionCheckTiming>(args[1]));
                if (app.Windows.Count == 0)
                {
                    app.Shutdown();
                }
            };
            app.Run();
        }
    }
}
