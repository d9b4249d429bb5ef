/*
 * Settings window that edits a shared UserSettings object, here only the update-check option. The
 * checkbox is filled from the settings on opening and after Reset. OK and Apply copy the checkbox
 * back and save, and OK also closes. Cancel closes without saving, though anything already applied
 * stays saved.
 */
using System.Windows;
using System.Windows.Controls;

namespace Balance_Equation
{
    /// <summary>
    /// Logique d'interaction pour option.xaml
    /// </summary>
    public partial class Option : Window
    {
        public UserSettings stg;

        public Option(UserSettings _stg)
        {
            InitializeComponent();

            stg = _stg;

            UpdateComponent();
        }


        private void UpdateComponent()
        {
            Properties_Update.IsChecked = stg.CheckForUpdate;
        }

        private void SaveChange(){

            // IsChecked is a nullable bool, and .Value expects the box to hold true or false.
            stg.CheckForUpdate = Properties_Update.IsChecked.Value;

            stg.Save();
        }


        private void OK_Click(object sender, RoutedEventArgs e)
        {
            SaveChange();
            Close();
        }

        private void Apply_Click(object sender, RoutedEventArgs e)
        {
            SaveChange();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Reset_Click(object sender, RoutedEventArgs e)
        {
            // The checkbox is reloaded afterwards so it shows what the reset left in the settings.
            stg.Reset();
            UpdateComponent();
        }


    }
}
