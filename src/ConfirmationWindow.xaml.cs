/*
 * Backs a modal yes/cancel dialog whose XAML binds to its own two flags. The constructor makes the
 * window its own DataContext, and each button sets SetActiveProfile before setting DialogResult.
 * The caller can then read DoNotShowAgain and SetActiveProfile after the dialog closes.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace ProfileManager
{
    /// <summary>
    /// Interaction logic za ConfirmationWindow.xaml
    /// </summary>
    public partial class ConfirmationWindow : Window
    {
        private bool _doNotShowAgain;
        private bool _setActiveProfile;

        public ConfirmationWindow()
        {
            InitializeComponent();

            // Pointing DataContext at the window lets the XAML bind to DoNotShowAgain and
            // SetActiveProfile without naming a source.
            DataContext = this;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(String property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        public bool DoNotShowAgain
        {
            get { return _doNotShowAgain; }
            set
            {
                _doNotShowAgain = value;
                NotifyPropertyChanged("DoNotShowAgain");
            }
        }

        public bool SetActiveProfile
        {
            get { return _setActiveProfile; }
            set
            {
                _setActiveProfile = value;
                NotifyPropertyChanged("SetActiveProfile");
            }
        }

        private void YesButton_Click(object sender, RoutedEventArgs e)
        {
            SetActiveProfile = true;
            // On a window opened with ShowDialog, setting DialogResult closes it and makes
            // ShowDialog return this value, so SetActiveProfile is assigned first.
            DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            SetActiveProfile = false;
            DialogResult = false;
        }
    }
}
