/*
 * Shows a dialog that holds a bindable list of presets and a SelectedPreset slot for the caller to
 * fill and read. The constructor starts the list empty and sets the localized title and the icon.
 * PresetList raises PropertyChanged on every assignment, so a replaced list reaches the bindings.
 * Button_Click only sets DialogResult to true, which closes the window and makes ShowDialog return
 * true.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using WAFramework;

namespace ProfileManager
{
    /// <summary>
    /// Interaction logic for DeleteBox.xaml
    /// </summary>
    public partial class DeleteBox : Window, System.ComponentModel.INotifyPropertyChanged
    {
        private ObservableCollection<Preset> _presetList;

        public DeleteBox(ImageSource icon)
        {
            InitializeComponent();
            PresetList = new ObservableCollection<Preset>();
            this.Title = App._resources["DeleteBoxTitle"].ToString();
            this.Icon = icon;
        }

        public ObservableCollection<WAFramework.Preset> PresetList
        {
            get
            {
                return _presetList;
            }

            set
            {
                _presetList = value;
                NotifyPropertyChanged("PresetList");
            }
        }

        public Preset SelectedPreset { get; set; }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }
    }
}
