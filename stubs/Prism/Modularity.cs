// Prism の代替（スタブ）：Prism.Modularity のうち、このモジュールが実装する IModule だけ。
using Prism.Ioc;

namespace Prism.Modularity
{
    /// <summary>
    /// ホストが読み込むモジュール
    /// </summary>
    public interface IModule
    {
        /// <summary>
        /// モジュールの型をコンテナに登録します
        /// </summary>
        void RegisterTypes(IContainerRegistry containerRegistry);

        /// <summary>
        /// 登録の後、モジュールを初期化します
        /// </summary>
        void OnInitialized(IContainerProvider containerProvider);
    }
}
