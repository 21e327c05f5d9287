/*
 * Prism module that registers the version-result view with its view model, and the custom dialog
 * window under the name "VersionCheck", which the check services pass when showing the dialog.
 */
using log4net;
using Prism.Ioc;
using Prism.Modularity;
using VersionCheckService.Models;
using VersionCheckService.ViewModels.Dialogs;
using VersionCheckService.Views.Dialogs;

namespace VersionCheckService
{
    public class VersionCheckServiceModule : IModule
    {
        public void OnInitialized(IContainerProvider containerProvider)
        {
        }

        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterDialog<UcVersionCheckResult, UcVersionCheckResultViewModel>();
            containerRegistry.RegisterDialogWindow<VersionCheckWindow>("VersionCheck");
        }
    }
}
