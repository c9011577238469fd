/*
 * Asks which settings should replace an active profile that is being deleted, then writes that
 * choice either to the printers or to the current user's registry. The constructor copies the
 * offered public profiles into PublicProfilesList and binds the combo box to it. It also keeps the
 * printer list, the deleted profile's id and the global flag for later. DeleteOk_Click reads the
 * radio buttons and the combo box and takes one of four paths, chosen by the global flag and the
 * user's choice. UseProfileRadioButton_Checked keeps the combo box choice usable before that.
 * Setting DialogResult to true ends the dialog; a missing selection keeps it open.
 */
using CustomControls;
using Microsoft.Win32;
using NovaPDFComponent;
using ServiceClient.WAFService;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ProfileManager
{
    /// <summary>
    /// Interaction logic for ActiveProfileDeleteWindow.xaml
    /// </summary>
    public partial class ActiveProfileDeleteWindow: Window, System.ComponentModel.INotifyPropertyChanged
    {
        private System.Collections.ObjectModel.Collection<string> printers;
        private string activeProfile;
        /// <summary>
        /// Chooses the write path in DeleteOk_Click: true sends the choice to the printers through
        /// NovaUtil, false rewrites the current user's registry entries and broadcasts the change.
        /// </summary>
        private bool globalActiveProfile;
        private ObservableCollection<Preset> _publicProfilesList;

        public ObservableCollection<Preset> PublicProfilesList
        {
            get { return _publicProfilesList; }
            set 
            { 
                _publicProfilesList = value;
                NotifyPropertyChanged("PublicProfilesList");
            }
        }

        public ActiveProfileDeleteWindow(Collection<string> printers, string activeProfile, ObservableCollection<Preset> publicProfiles, ImageSource icon, bool global)
        {
            InitializeComponent();
            this.printers = printers;
            this.activeProfile = activeProfile;

            // A fresh collection is filled rather than storing publicProfiles, so later adds or
            // removals in the caller's collection don't change what the combo box offers.
            PublicProfilesList = new ObservableCollection<Preset>();

            foreach (var profile in publicProfiles)
            {
                PublicProfilesList.Add(profile);
            }

            publicProfilesComboBox.DataContext = PublicProfilesList;
            publicProfilesComboBox.ItemsSource = PublicProfilesList;
            Title = App._resources["MainWindowTitle"].ToString();
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            this.Icon = icon;

            globalActiveProfile = global;

        }

        private void DeleteOk_Click(object sender, RoutedEventArgs e)
        {
            // Default settings: globally, null is passed as the profile id for the printers;
            // locally, an empty string replaces the active profile and the change is broadcast.
            // Either way the dialog closes.
            if (DefaultSettingsRadioButton.IsChecked.Value)
            {
                if (globalActiveProfile)
                {
                    NovaUtil.UpdatePrintersPublicActiveProfile(printers, null);
                }
                else
                {
                    NovaUtil.ReplaceLocalActiveProfile(string.Empty);
                    NovaUtil.Instance.BroadcastChangedActiveMessage();
                }
                this.DialogResult = true;
            }
            else
            {
                if (publicProfilesComboBox.SelectedItem != null)
                {
                    if (globalActiveProfile)
                    {
                        NovaUtil.UpdatePrintersPublicActiveProfile(printers, (publicProfilesComboBox.SelectedItem as Preset).Id.ToString());
                    }
                    else
                    {
                        // Each subkey under this per-version, per-OEMID key in HKEY_CURRENT_USER
                        // is opened writable, and only those whose ActiveProfileGUID names the
                        // deleted profile are repointed. The stored value is lowercased and
                        // compared with the id wrapped in braces, e.g. a stored {1A2B} becomes
                        // {1a2b} and matches an activeProfile of 1a2b.
                        string mainkey = @"SOFTWARE\Prilaria\novaPDF " + App.MajorVersion + @"\" + App.OEMID;
                        Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(mainkey);
                        foreach (var sk in rk.GetSubKeyNames())
                        {
                            Microsoft.Win32.RegistryKey tmpKey = rk.OpenSubKey(sk, true);
                            // A subkey that can't be opened yields null and is skipped. The
                            // replacement id is written in the same braced form, and every opened
                            // subkey is closed whether or not it matched.
                            var val = (tmpKey != null) ? tmpKey.GetValue("ActiveProfileGUID") : null;
                            if (val != null && val.ToString() != string.Empty && val.ToString().ToLower() == '{' + this.activeProfile + '}')
                            {
                                tmpKey.SetValue("ActiveProfileGUID", '{' + (publicProfilesComboBox.SelectedItem as Preset).Id.ToString() + '}');
                            }
                            if (tmpKey != null)
                            {
                                tmpKey.Close();
                            }
                        }
                        rk.Close();
                        NovaUtil.Instance.BroadcastChangedActiveMessage();
                    }
                    this.DialogResult = true;
                }
                else if (publicProfilesComboBox.SelectedItem == null)
                {
                    // No public profile is picked, so the user is warned and DialogResult stays
                    // unset, which keeps the dialog open for another choice.
                    MessageBoxWindow msgBox = new MessageBoxWindow(CustomControls.MessageBoxWindow.MessageType.Information, CustomControls.MessageBoxWindow.BoxType.OK) { MessageCaption = Title, MessageText = App._resources["ActiveProfileWarning"].ToString(), Owner = this, WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner, Icon = Icon };
                    msgBox.ShowDialog();
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
            }
        }

        private void UseProfileRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            // With nothing to choose from, the user is warned and sent back to default settings,
            // so DeleteOk_Click can't reach the profile path with an empty list; otherwise the
            // first profile is preselected.
            if (publicProfilesComboBox.Items.Count == 0)
            {
                MessageBoxWindow msgBox = new MessageBoxWindow(CustomControls.MessageBoxWindow.MessageType.Information, CustomControls.MessageBoxWindow.BoxType.OK) { MessageCaption = Title, MessageText = App._resources["NoActiveProfilesWarning"].ToString(), Owner = this, WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner, Icon = Icon };
                msgBox.ShowDialog();
                DefaultSettingsRadioButton.IsChecked = true;
            }
            else
            {
                publicProfilesComboBox.SelectedIndex = 0;
            }
        }
    }
}
