/*
 * WPF window that Prism uses to host the version dialog; every IDialogWindow member is implemented
 * explicitly and forwards straight to the matching Window member.
 */
using Prism.Dialogs;
using System;
using System.ComponentModel;
using System.Windows;

namespace VersionCheckService.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for VersionCheckWindow.xaml
    /// </summary>
    public partial class VersionCheckWindow : Window, IDialogWindow
    {
        public VersionCheckWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only a storage slot here; nothing in this class assigns it.
        /// </summary>
        public IDialogResult Result { get; set; }

        object IDialogWindow.Content
        {
            get { return base.Content; }
            set { base.Content = value; }
        }

        /// <summary>
        /// Explicit implementations keep these out of ordinary Window calls while Prism reaches
        /// them through the interface.
        /// </summary>
        void IDialogWindow.Close() => base.Close();

        Window IDialogWindow.Owner
        {
            get { return base.Owner; }
            set { base.Owner = value; }
        }

        void IDialogWindow.Show() => base.Show();

        /// <summary>
        /// ShowDialog blocks until the window closes, unlike Show, which returns at once.
        /// </summary>
        bool? IDialogWindow.ShowDialog() => base.ShowDialog();

        object IDialogWindow.DataContext
        {
            get { return base.DataContext; }
            set { base.DataContext = value; }
        }

        /// <summary>
        /// Handlers are attached to the Window's own events, so subscribing through the interface
        /// behaves exactly like subscribing directly.
        /// </summary>
        event RoutedEventHandler IDialogWindow.Loaded
        {
            add { base.Loaded += value; }
            remove { base.Loaded -= value; }
        }

        event EventHandler IDialogWindow.Closed
        {
            add { base.Closed += value; }
            remove { base.Closed -= value; }
        }

        event CancelEventHandler IDialogWindow.Closing
        {
            add { base.Closing += value; }
            remove { base.Closing -= value; }
        }

        Style IDialogWindow.Style
        {
            get { return base.Style; }
            set { base.Style = value; }
        }
    }
}
