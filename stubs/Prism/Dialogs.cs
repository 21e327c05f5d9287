// Prism の代替（スタブ）：Prism.Dialogs のうち、このモジュールが呼ぶ・実装するメンバだけ。
using Prism.Common;
using System.ComponentModel;
using System.Windows;

namespace Prism.Dialogs
{
    /// <summary>
    /// 名前で登録されたダイアログを、名前で登録されたウィンドウに表示するサービス
    /// </summary>
    public interface IDialogService
    {
        void Show(string name, IDialogParameters parameters, Action<IDialogResult>? callback, string windowName);
    }

    /// <summary>
    /// ダイアログに渡すパラメータ
    /// </summary>
    public interface IDialogParameters
    {
        bool ContainsKey(string key);

        T GetValue<T>(string key);
    }

    /// <summary>
    /// ダイアログに渡すパラメータ
    /// </summary>
    public class DialogParameters : ParameterCollection, IDialogParameters
    {
    }

    /// <summary>
    /// ダイアログの結果
    /// </summary>
    public interface IDialogResult
    {
    }

    /// <summary>
    /// ダイアログを閉じる要求の受け口
    /// </summary>
    public struct DialogCloseListener
    {
    }

    /// <summary>
    /// ダイアログの ViewModel
    /// </summary>
    public interface IDialogAware
    {
        /// <summary>
        /// The listener struct here has no members, so a view model cannot invoke it to close the
        /// dialog as it can with Prism's.
        /// </summary>
        DialogCloseListener RequestClose { get; }

        bool CanCloseDialog();

        void OnDialogClosed();

        void OnDialogOpened(IDialogParameters parameters);
    }

    /// <summary>
    /// ダイアログを載せるウィンドウ
    /// </summary>
    public interface IDialogWindow
    {
        object Content { get; set; }

        Window Owner { get; set; }

        object DataContext { get; set; }

        Style Style { get; set; }

        /// <summary>
        /// IDialogResult is empty in this stub, whereas Prism's result carries a ButtonResult and
        /// parameters.
        /// </summary>
        IDialogResult Result { get; set; }

        event RoutedEventHandler Loaded;

        event EventHandler Closed;

        event CancelEventHandler Closing;

        void Close();

        void Show();

        bool? ShowDialog();
    }
}
