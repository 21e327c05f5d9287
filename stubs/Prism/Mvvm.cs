// Prism の代替（スタブ）：Prism.Mvvm のうち、ViewModel が呼ぶ BindableBase.SetProperty だけ。
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Prism.Mvvm
{
    /// <summary>
    /// プロパティ変更を通知する ViewModel の基底クラス
    /// </summary>
    public abstract class BindableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// 値が変わったときだけ設定し、PropertyChanged を発行します
        /// </summary>
        protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string? propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
            {
                return false;
            }
            storage = value;
            // Raised directly here, whereas Prism goes through the virtual RaisePropertyChanged
            // and OnPropertyChanged, which subclasses can override.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            return true;
        }
    }
}
