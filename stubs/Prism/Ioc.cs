// Prism の代替（スタブ）：Prism.Ioc のうち、このモジュールとホストが呼ぶメンバだけを Unity コンテナの上に実装する。
using Unity;

namespace Prism.Ioc
{
    /// <summary>
    /// 型を登録するコンテナ
    /// </summary>
    public interface IContainerRegistry
    {
        /// <summary>
        /// TFrom を TTo として名前付きで登録します
        /// </summary>
        IContainerRegistry Register<TFrom, TTo>(string name) where TTo : TFrom;

        /// <summary>
        /// インスタンスを登録します
        /// </summary>
        IContainerRegistry RegisterInstance<TInterface>(TInterface instance);
    }

    /// <summary>
    /// 登録された型を解決するコンテナ
    /// </summary>
    public interface IContainerProvider
    {
        /// <summary>
        /// 名前付きで登録された型を解決します（[Dependency] プロパティも注入されます）
        /// </summary>
        T Resolve<T>(string name);
    }

    /// <summary>
    /// Unity の UnityContainer による IContainerRegistry / IContainerProvider
    /// </summary>
    public class UnityContainerRegistry : IContainerRegistry, IContainerProvider
    {
        private readonly IUnityContainer container = new UnityContainer();

        public UnityContainerRegistry()
        {
            container.RegisterInstance<IContainerProvider>(this);
        }

        public IContainerRegistry Register<TFrom, TTo>(string name) where TTo : TFrom
        {
            container.RegisterType<TFrom, TTo>(name);
            return this;
        }

        public IContainerRegistry RegisterInstance<TInterface>(TInterface instance)
        {
            container.RegisterInstance(instance);
            return this;
        }

        public T Resolve<T>(string name)
        {
            return container.Resolve<T>(name);
        }
    }
}
