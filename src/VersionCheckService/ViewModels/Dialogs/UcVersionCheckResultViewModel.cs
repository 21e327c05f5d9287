/*
 * View model for the version result dialog. Prism hands it the check result and the running
 * version info when the dialog opens, and it picks one status message from them for the view. An
 * open-URL command launches links through the shell, and closing the dialog disposes the view
 * model, which only logs.
 */
using log4net;
using Prism.Commands;
using Prism.Common;
using Prism.Dialogs;
using Prism.Ioc;
using Prism.Mvvm;
using System;
using System.Diagnostics;
using System.Windows;
using Unity;
using VersionCheckService.Models;

namespace VersionCheckService.ViewModels.Dialogs
{
    /// <summary>
    /// バージョン確認結果ダイアログのViewModel
    /// </summary>
    public class UcVersionCheckResultViewModel : BindableBase, IDialogAware, IDisposable
    {
        /// <summary>
        /// Backing fields set through SetProperty so that bound view elements are notified of each
        /// change.
        /// </summary>
        private IVersionInfo? versionInfo;
        private IVersionResult? versionResult;
        private string? message;

        [Dependency]
        public ILog? Log { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UcVersionCheckResultViewModel()
        {
        }

        /// <summary>
        /// 規定：IDialogAware
        /// </summary>
        /// <value>The request close.</value>
        /// <returns>The result.</returns>
        public DialogCloseListener RequestClose { get; }

        /// <summary>
        /// バージョン情報を取得または設定します
        /// </summary>
        /// <value>The version information.</value>
        /// <returns>The result.</returns>
        public IVersionInfo? VersionInfo
        {
            get { return versionInfo; }
            set { SetProperty(ref versionInfo, value); }
        }

        /// <summary>
        /// バージョン参照結果を取得または設定します
        /// </summary>
        /// <value>The version result.</value>
        /// <returns>The result.</returns>
        public IVersionResult? VersionResult
        {
            get { return versionResult; }
            set { SetProperty(ref versionResult, value); }
        }

        /// <summary>
        /// 説明メッセージを取得または設定します
        /// </summary>
        /// <value>The message.</value>
        /// <returns>The result.</returns>
        public string? Message
        {
            get => message;

            set { SetProperty(ref message, value); }
        }

        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        private DelegateCommand<string>? openUrlCommand;
        /// <summary>
        /// 指定されたURLを開く
        /// </summary>
        /// <value>The open URL command.</value>
        /// <returns>The result.</returns>
        public DelegateCommand<string>? OpenUrlCommand =>
            openUrlCommand ?? (openUrlCommand = new DelegateCommand<string>(ExecuteOpenUrlCommand));

        void ExecuteOpenUrlCommand(string url)
        {
            // A null or empty URL is ignored, so no process is started.
            if (string.IsNullOrEmpty(url))
            {
                return;
            }
            // URL開く
            Process.Start(new ProcessStartInfo
                {
                    FileName = url,
                    UseShellExecute = true // URLを開くために必要
                });
        }

        //-----------------------------------------------------------------------------
        #region IDisposable Support

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Log is dereferenced without a check, so the container must have injected it
                // before the dialog closes.
                Log!.Info("UcVersionCheckResultViewModel Dispose Called!");
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion IDisposable Support

        #region IDialogAware メンバ

        public bool CanCloseDialog()
        {
            return true;
        }

        /// <summary>
        /// Prism calls this after the dialog closes, and it is the only place in this class that
        /// triggers Dispose.
        /// </summary>
        public void OnDialogClosed()
        {
            Dispose();
        }

        /// <summary>
        /// バージョン確認プロセス開始
        /// </summary>
        /// <param name="parameters"></param>
        public void OnDialogOpened(IDialogParameters parameters)
        {
            //--------------------------
            // 外部よりResultを受け取る
            //--------------------------
            if (parameters.ContainsKey("VersionResult"))
            {
                // Keys match the parameters built by the check services; a missing key leaves the
                // previous value in place.
                VersionResult = parameters.GetValue<IVersionResult>("VersionResult");
            }
            if (parameters.ContainsKey("VersionInfo"))
            {
                VersionInfo = parameters.GetValue<IVersionInfo>("VersionInfo");
            }

            //--------------------------------
            //バージョン参照チェック処理
            //--------------------------------
            if (VersionResult == null || VersionResult.LatestVersion == string.Empty)
            {
                // Checked first because the failure result from the shared check carries an empty
                // LatestVersion; an absent result counts the same way.
                Message = $"最新バージョン情報の取得ができませんでした。\nインターネット接続を確認してください。";
            }
            else if (VersionInfo.ProductVersion == null)
            {
                // Reached only with a valid fetched result; a null product version is reported as
                // not installed.
                Message = $"インストールされていません。";
            }
            else if (VersionResult.IsUpdateAvailable)
            {
                // IsUpdateAvailable is true only when the published latest version is greater than
                // the running one.
                Message = $"最新バージョンが公開されています。";
            }
            else
            {
                // Equal or older published versions, e.g. latest 1.2.0 against running 1.2.0, land
                // here.
                Message = $"現バージョンは、最新バージョンです。";
            }            
        }
        #endregion IDialogAware メンバ
    }
}
