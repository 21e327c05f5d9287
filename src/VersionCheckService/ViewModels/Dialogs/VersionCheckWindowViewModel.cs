/*
 * Empty view model for the dialog window; it only exposes an injectable logger.
 */
using log4net;
using Prism.Mvvm;
using Unity;

namespace VersionCheckService.ViewModels.Dialogs
{
    public class VersionCheckWindowViewModel : BindableBase
    {
        [Dependency]
        public ILog? Log { get; set; }
        public VersionCheckWindowViewModel()
        { }
    }
}
