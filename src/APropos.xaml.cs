using System.Windows;

namespace Balance_Equation
{
    /// <summary>
    /// Logique d'interaction pour APropos.xaml
    /// </summary>
    public partial class APropos : Window
    {
        /// <summary>
        /// The year and the version shown, handed in by the main window.
        /// </summary>
        public int Year;
        public string Version;

        public APropos()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Writes the version and the year handed in into the dialog's text.
        /// </summary>
        public void Reassigne()
        {
            Info_Version.Content = "Version " + Version;
            Info_Annee.Content = "© " + Year.ToString();
        }

        private void Fermer_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
