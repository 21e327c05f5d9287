// Prism の代替（スタブ）：Prism.Dialogs の IDialogService を、コンテナに登録されたダイアログとウィンドウで実装する。
using Prism.Ioc;
using System.Windows;

namespace Prism.Dialogs
{
    /// <summary>
    /// 名前で登録されたダイアログを、名前で登録されたウィンドウに表示するサービス
    /// </summary>
    public class DialogService : IDialogService
    {
        private readonly IContainerProvider containerProvider;

        public DialogService(IContainerProvider containerProvider)
        {
            this.containerProvider = containerProvider;
        }

        public void Show(string name, IDialogParameters parameters, Action<IDialogResult>? callback, string windowName)
        {
            var window = containerProvider.Resolve<IDialogWindow>(windowName);
            var view = (FrameworkElement)containerProvider.Resolve<object>(name);
            var viewModel = containerProvider.Resolve<IDialogAware>(name);

            view.DataContext = viewModel;
            window.DataContext = viewModel;
            window.Content = view;
            // Unlike Prism's service, this one never sets Owner or wires the view model's
            // RequestClose, so the dialog ends only when the window itself is closed.
            viewModel.OnDialogOpened(parameters);

            window.Closing += (sender, e) => e.Cancel = !viewModel.CanCloseDialog();
            window.Closed += (sender, e) =>
            {
                viewModel.OnDialogClosed();
                callback?.Invoke(window.Result);
            };
            window.Show();
        }
    }
}
