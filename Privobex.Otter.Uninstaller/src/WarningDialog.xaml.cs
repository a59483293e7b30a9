using System.Windows;

namespace Privobex.Otter.Uninstaller
{
    /// <summary>
    /// Asks whether the database should really be deleted; DialogResult is true only when the user confirms.
    /// </summary>
    public partial class WarningDialog : Window
    {
        public WarningDialog()
        {
            this.InitializeComponent();
        }

        private void DeleteButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }
    }
}
