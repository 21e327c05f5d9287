/*
 * Code-behind for the version result view; it only loads the XAML-defined content.
 */
using System.Windows.Controls;

namespace VersionCheckService.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for UcVersionCheckResult.xaml
    /// </summary>
    public partial class UcVersionCheckResult : UserControl
    {
        public UcVersionCheckResult()
        {
            InitializeComponent();
        }
    }
}
