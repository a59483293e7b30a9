/*
 * Runs the uninstall from the window. On the button click, a checked database box first requires
 * confirmation in WarningDialog. The options panel is then swapped for a progress panel, and
 * UninstallOtterTask.Uninstall runs on a long-running task. While it runs, canClose blocks the
 * window from closing. When the task finishes, the continuation returns to the UI thread, reports
 * any exception, and closes the window.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Shell;

namespace Privobex.Otter.Uninstaller
{
    public partial class MainWindow : Window
    {
        private bool canClose = true;

        public MainWindow()
        {
            this.InitializeComponent();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Any close request, including the user closing the window, is cancelled while the
            // uninstall is running.
            if (!this.canClose)
                e.Cancel = true;

            base.OnClosing(e);
        }

        private void UninstallButton_Click(object sender, RoutedEventArgs e)
        {
            var confirmed = true;

            if (this.chkDatabase.IsChecked == true)
                confirmed = new WarningDialog { Owner = this }.ShowDialog() == true;

            if (confirmed)
            {
                this.canClose = false;

                // The checkbox value is read here on the UI thread. WPF controls cannot be read
                // from the background task.
                var options = new UninstallOptions { DeleteDatabase = this.chkDatabase.IsChecked == true };

                this.grdOptions.Visibility = Visibility.Collapsed;
                this.grdProgress.Visibility = Visibility.Visible;
                this.TaskbarItemInfo = new TaskbarItemInfo { ProgressState = TaskbarItemProgressState.Indeterminate };

                Task.Factory.StartNew(
                    () => UninstallOtterTask.Uninstall(options),
                    TaskCreationOptions.LongRunning
                ).ContinueWith(
                    t => this.Dispatcher.BeginInvoke(
                        (Action)(() =>
                        {
                            // Task failures arrive wrapped in an AggregateException, so the
                            // message shown is that of its inner exception.
                            if (t.Exception != null)
                                MessageBox.Show(this, t.Exception.InnerException.Message, "Uninstall failed", MessageBoxButton.OK, MessageBoxImage.Error);
                            // This must be reset before Close, or OnClosing would cancel the
                            // close.
                            this.canClose = true;
                            this.Close();
                        })
                    )
                );
            }
        }
    }
}
