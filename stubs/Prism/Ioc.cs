// Prism の代替（スタブ）：Prism.Ioc のうち、このモジュールとホストが呼ぶメンバだけを Unity コンテナの上に実装する。
using Prism.Dialogs;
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

        /// <summary>
        /// View を ViewModel とともに、View の型名のダイアログとして登録します
        /// </summary>
        IContainerRegistry RegisterDialog<TView, TViewModel>() where TViewModel : IDialogAware;

        /// <summary>
        /// ダイアログを載せるウィンドウを名前付きで登録します
        /// </summary>
        IContainerRegistry RegisterDialogWindow<TWindow>(string name) where TWindow : IDialogWindow;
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

        public IContainerRegistry RegisterDialog<TView, TViewModel>() where TViewModel : IDialogAware
        {
            // Here the view model is also registered under the view's type name as IDialogAware so
            // that DialogService can resolve it. Prism instead links the view model to the view
            // through ViewModelLocationProvider, and its RegisterDialog also accepts an optional
            // dialog name.
            container.RegisterType<object, TView>(typeof(TView).Name);
            container.RegisterType<IDialogAware, TViewModel>(typeof(TView).Name);
            return this;
        }

        public IContainerRegistry RegisterDialogWindow<TWindow>(string name) where TWindow : IDialogWindow
        {
            container.RegisterType<IDialogWindow, TWindow>(name);
            return this;
        }

        public T Resolve<T>(string name)
        {
            return container.Resolve<T>(name);
        }
    }
}
