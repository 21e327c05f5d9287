using Prism.Ioc;
using VersionCheckService.Models;

namespace VersionCheckService.Extentions
{
    /// <summary>
    /// バージョン確認サービスを DI コンテナに登録するための拡張メソッドを提供します。
    /// </summary>
    public static class VersionCheckServiceExtensions
    {
        /// <summary>
        /// 任意の型がバージョン確認サービスとして登録するメソッド
        /// </summary>
        /// <typeparam name="TService">登録するバージョン確認サービスの型。</typeparam>
        /// <param name="containerRegistry"></param>
        /// <param name="serviceName">登録名。</param>
        /// <returns>登録後の IContainerRegistry オブジェクト。</returns>
        public static IContainerRegistry RegisterVersionCheckService<TService>(
            this IContainerRegistry containerRegistry,
            string serviceName)
            where TService : class, IVersionCheckService
        {
            // The registration is named, so several services can coexist, and each must be
            // resolved by the same name.
            containerRegistry.Register<IVersionCheckService, TService>(serviceName);
            // Returns the registry so that calls can be chained.
            return containerRegistry;
        }
    }
}
