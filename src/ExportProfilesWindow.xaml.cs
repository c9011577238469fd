/*
 * Copies a profile database into a new .nvd file, then writes the chosen public profiles and
 * per-user private profile trees from the source into it through the WAF service client. The user
 * picks the source either with the default radio button, which builds the default path, or by
 * browsing. Both routes set FileName and call LoadUsers, which creates the shared client once and
 * fills UsersList and the list view. OkButton_Click validates the paths and selections, copies the
 * file and saves each profile tree after stamping it with its owner. IsOpened is set while the
 * window exists and cleared on closing.
 */
using CustomControls;
using Microsoft.Win32;
using Newtonsoft.Json;
using ServiceClient.WAFService;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace ProfileManager
{
    /// <summary>
    /// Interaction logic for ExportProfilesWindow.xaml
    /// </summary>
    public partial class ExportProfilesWindow : Window, System.ComponentModel.INotifyPropertyChanged
    {
        private bool exportDefault;
        private string fileName;
        private string exportToFileName;
        private bool exportPublic;
        private bool exportPrivate;
        private List<ExportProfile> usersList;
        /// <summary>
        /// Static, so it is shared by all instances: set in the constructor and cleared in
        /// Window_Closing.
        /// </summary>
        public static bool IsOpened;
        /// <summary>
        /// Created lazily on the first LoadUsers and reused by OkButton_Click. It stays null
        /// until a source database has been chosen.
        /// </summary>
        private WAFServiceContract client;

        public bool ExportDefault
        {
            get
            {
                return exportDefault;
            }

            set
            {
                exportDefault = value;
                this.OnPropertyChanged("ExportDefault");
            }
        }

        public string FileName
        {
            get
            {
                return fileName;
            }

            set
            {
                fileName = value;
                OnPropertyChanged("FileName");
            }
        }

        public string ExportToFileName
        {
            get
            {
                return exportToFileName;
            }

            set
            {
                exportToFileName = value;
                this.OnPropertyChanged("ExportToFileName");
            }
        }

        public bool ExportPublic
        {
            get
            {
                return exportPublic;
            }

            set
            {
                exportPublic = value;
                OnPropertyChanged("ExportPublic");
            }
        }

        public bool ExportPrivate
        {
            get
            {
                return exportPrivate;
            }

            set
            {
                exportPrivate = value;
                OnPropertyChanged("ExportPrivate");
            }
        }

        public List<ExportProfile> UsersList
        {
            get
            {
                return usersList;
            }

            set
            {
                usersList = value;
                OnPropertyChanged("UsersList");
            }
        }

        public ExportProfilesWindow(ImageSource icon)
        {
            InitializeComponent();

            // The window binds to its own properties, so the defaults set below reach the controls
            // through PropertyChanged.
            this.DataContext = this;
            IsOpened = true;
            UsersList = new List<ExportProfile>();

            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            Title = App._resources["ExportProfilesWindowTitle"].ToString();

            // All three start checked: the default source, public profiles and private profiles.
            ExportDefault = true;
            ExportPublic = true;
            ExportPrivate = true;

            this.Icon = icon;
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        private void BrowseExportFileButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                OpenFileDialog dlg = new OpenFileDialog();

                // Lets the user type a path that doesn't exist. Any exception from the dialog or
                // from LoadUsers ends in the error message below.
                dlg.CheckFileExists = false;
                dlg.Filter = "Database Files |*.db";

                bool? result = dlg.ShowDialog();

                if (result == true)
                {
                    FileName = dlg.FileName;

                    LoadUsers();
                }
            }
            catch (Exception)
            {
                MessageBoxWindow msgBox = new MessageBoxWindow(CustomControls.MessageBoxWindow.MessageType.Error, CustomControls.MessageBoxWindow.BoxType.OK) { MessageCaption = Title, MessageText = App._resources["ErrorExportFile"].ToString(), Owner = this, WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner, Icon = Icon };
                msgBox.ShowDialog();
            }
        }

        private void LoadUsers()
        {
            // Both the backing list and the view are cleared, since users are added to each of
            // them separately below.
            UsersList.Clear();
           
            try
            {
                // ItemCollection.Clear throws when a ListView is driven by ItemsSource; the empty
                // catch lets loading go on in that case.
                UsersListView.Items.Clear();
            }
            catch
            { 
            }

            // The client is built once and kept for OkButton_Click. A non-empty App.Port selects
            // App.RemoteAddress as the endpoint; otherwise the address from the named binding
            // configuration is used.
            if (client == null)
            {
                if (App.Port != null && App.Port != string.Empty)
                {
                    client = new WAFServiceContractClient("BasicHttpBinding_WAFServiceContract", App.RemoteAddress);
                }
                else
                {
                    client = new WAFServiceContractClient("BasicHttpBinding_WAFServiceContract");
                }
            }
            
            // Users are read from the chosen source file. UsersList is a plain List, which raises
            // no change events, so each accepted user is also added to the view directly. Every
            // user starts ticked for export.
            var users = client.GetAllUsers(FileName);

            foreach(var usr in users)
            {
                if (IsUserValid(usr))
                {
                    ExportProfile user = new ExportProfile() { ToBeExported = true, UserId = usr.Id, UserName = usr.Name, Domain = usr.Domain };
                    UsersList.Add(user);
                    UsersListView.Items.Add(user);
                }
            }

            this.DataContext = this;
        }

        /// <summary>
        /// Hides one fixed name and domain pair from the list unless the current Windows user is
        /// that same account; every other user passes. E.g. a current user with that name but
        /// another domain still doesn't see it.
        /// </summary>
        private bool IsUserValid(User user)
        {
            if(user.Name == "Admin" && user.Domain == "WS-25" && (Environment.UserName != "Admin" || Environment.UserDomainName != "WS-25"))
            {
                return false;
            }

            return true;
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            // Validation failures return at once; later failures only set this flag, which stops
            // the final close.
            bool error = false;

            #region validations
            // The source must exist on disk. The target must be non-empty and either contain no
            // dot or end in .nvd: out and out.nvd pass, out.txt fails, and so does C:\my.dir\out,
            // since the dot check covers the whole path.
            if (FileName == null || FileName == string.Empty || !File.Exists(FileName) || ExportToFileName == null || ExportToFileName == string.Empty || (ExportToFileName.Contains('.') && 
                !ExportToFileName.EndsWith(".nvd")))
            {
                MessageBoxWindow msgBox = new MessageBoxWindow(CustomControls.MessageBoxWindow.MessageType.Information, CustomControls.MessageBoxWindow.BoxType.OK) { MessageCaption = Title, MessageText = App._resources["ExportFilesErrorMessage"].ToString(), Owner = this, WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner, Icon = Icon };
                msgBox.ShowDialog();
                error = true;

                return;
            }

            // Refuses when neither kind is ticked, or when only private export is on but the user
            // list is empty or no user is ticked.
            if ((!ExportPublic && !ExportPrivate) || (!ExportPublic && ExportPrivate && (this.UsersList == null || this.UsersList.Count == 0 || this.UsersList.Count(user => user.ToBeExported) == 0)))
            {
                MessageBoxWindow msgBox = new MessageBoxWindow(CustomControls.MessageBoxWindow.MessageType.Error, CustomControls.MessageBoxWindow.BoxType.OK) { MessageCaption = Title, MessageText = App._resources["NothingToBeExportedMessage"].ToString(), Owner = this, WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner, Icon = Icon };
                msgBox.ShowDialog();
                error = true;

                return;
            }
            #endregion validations

            try
            {
                #region copy selected profiles
                // A target without the extension gets it appended, e.g. out becomes out.nvd.
                if (!ExportToFileName.EndsWith(".nvd"))
                {
                    ExportToFileName += ".nvd";
                }
                // File.Create makes or truncates the target and is closed at once so File.Copy can
                // overwrite it with the whole source. The two service calls then act on that copy
                // before any profile is saved into it.
                File.Create(ExportToFileName).Close(); 
                File.Copy(FileName, ExportToFileName, true);
                client.ResetFactoryCustomPath(ExportToFileName, false);
                client.RemoveLicensingDataCustomPath(ExportToFileName);

                if (ExportPublic)
                {
                    // Both lists are read from the source; each item becomes one tree saved into
                    // the target.
                    var publicProfiles = client.GetAllPublicProfilesCustomPath(FileName);
                    var publicPresets = client.GetAllPublicPresetsCustomPath(FileName);

                    // An empty public set only counts as an error when no private profiles will be
                    // exported either. In that case the public loops are skipped, but the private
                    // section still runs. A null list from the service is taken as empty.
                    if (publicProfiles == null || publicProfiles.Count == 0)
                    {
                        if (publicPresets == null || publicPresets.Count == 0)
                        {
                            if(!ExportPrivate || (ExportPrivate && (this.UsersList == null || this.UsersList.Count == 0 || this.UsersList.Count(user => user.ToBeExported) == 0)))
                            {
                                MessageBoxWindow msgBox = new MessageBoxWindow(CustomControls.MessageBoxWindow.MessageType.Error, CustomControls.MessageBoxWindow.BoxType.OK) { MessageCaption = Title, MessageText = App._resources["NothingToBeExportedMessage"].ToString(), Owner = this, WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner, Icon = Icon };
                                msgBox.ShowDialog();
                                error = true;
                            }
                        }
                    }

                    if (!error)
                    {
                        foreach (Preset p in publicProfiles ?? Enumerable.Empty<Preset>())
                        {
                            // Each tree is loaded by id from the source and its owner is looked up
                            // there too. A found owner is copied in as a new User, an unknown
                            // owner of a vendor item gets a fixed user record, and any other item
                            // keeps the User the loaded tree already has.
                            var profile = client.LoadPresetTreeCustomPath(p.Id, FileName);
                            var usr = client.GetUserCustomPath(p.Owner, FileName);
                            if (usr != null)
                            {
                                profile.User = new User() { Domain = usr.Domain, Name = usr.Name, Id = usr.Id };
                            }
                            else if (p.IsVendor)
                            {
                                profile.User = new User() { Domain = "Prilaria", Name = "Vendor", Id = Guid.Parse("e631aa7dd6bb489c8f25cfdb1b4fd367") };
                            }
                            client.SavePresetTreeCustomPath(profile, ExportToFileName);
                        }

                        // Public presets get the same owner handling as the public profiles above.
                        foreach (Preset p in publicPresets ?? Enumerable.Empty<Preset>())
                        {
                            var preset = client.LoadPresetTreeCustomPath(p.Id, FileName);
                            var usr = client.GetUserCustomPath(p.Owner, FileName);
                            if (usr != null)
                            {
                                preset.User = new User() { Domain = usr.Domain, Name = usr.Name, Id = usr.Id };
                            }
                            else if (p.IsVendor)
                            {
                                preset.User = new User() { Domain = "Prilaria", Name = "Vendor", Id = Guid.Parse("e631aa7dd6bb489c8f25cfdb1b4fd367") };
                            }
                            client.SavePresetTreeCustomPath(preset, ExportToFileName);
                        }
                    }
                }
                #endregion

                #region export user presets
                // Private export reads each ticked user's private presets by user id; unticked
                // users are skipped.
                if (ExportPrivate)
                {
                    foreach (ExportProfile user in UsersList)
                    {
                        if (user.ToBeExported)
                        {
                            var privatePresets = client.GetAllPrivatePresetsCustomPath(FileName, user.UserId);

                            foreach (Preset p in privatePresets ?? Enumerable.Empty<Preset>())
                            {
                                var privateProfile = client.LoadPresetTreeCustomPath(p.Id, FileName);
                                var usr = client.GetUserCustomPath(p.Owner, FileName);
                                if (usr != null)
                                {
                                    privateProfile.User = new User() { Domain = usr.Domain, Name = usr.Name, Id = usr.Id };
                                }
                                else if (p.IsVendor)
                                {
                                    privateProfile.User = new User() { Domain = "Prilaria", Name = "Vendor", Id = Guid.Parse("e631aa7dd6bb489c8f25cfdb1b4fd367") };
                                }
                                client.SavePresetTreeCustomPath(privateProfile, ExportToFileName);
                                // Non-private presets inside a private profile's tree are loaded
                                // from the source and saved into the target as well, with the same
                                // owner rules. They may already have been saved by the public
                                // section.
                                foreach (var item in privateProfile.Presets)
                                {
                                    if (!item.IsPrivate)
                                    {
                                        var tmp = client.LoadPresetTreeCustomPath(item.Id, FileName);
                                        var owner = client.GetUserCustomPath(item.Owner, FileName);
                                        if (owner != null)
                                        {
                                            tmp.User = new User() { Domain = owner.Domain, Name = owner.Name, Id = owner.Id };
                                        }
                                        else if (item.IsVendor)
                                        {
                                            tmp.User = new User() { Domain = "Prilaria", Name = "Vendor", Id = Guid.Parse("e631aa7dd6bb489c8f25cfdb1b4fd367") };
                                        }
                                        client.SavePresetTreeCustomPath(tmp, ExportToFileName);
                                    }
                                }
                            }
                        }
                    }
                }
                #endregion
            }
            catch (Exception)
            {
                // A failed read or write, such as a locked target or a service failure, is reported
                // and the window stays open.
                MessageBoxWindow msgBox = new MessageBoxWindow(CustomControls.MessageBoxWindow.MessageType.Error, CustomControls.MessageBoxWindow.BoxType.OK) { MessageCaption = Title, MessageText = App._resources["ErrorExportFile"].ToString(), Owner = this, WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner, Icon = Icon };
                msgBox.ShowDialog();
                error = true;
            }

            // The window closes only when no step set the error flag; every error path above has
            // already shown its message.
            if (!error)
            {
                this.DialogResult = true;
                Close();
            }
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a window shown with ShowDialog; Close also covers a
            // window shown without it.
            this.DialogResult = false;
            Close();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            IsOpened = false;
        }

        /// <summary>
        /// Only the ExportProfile flags change, and their PropertyChanged lets bound row check
        /// boxes refresh. With an empty view nothing happens.
        /// </summary>
        private void SelectAllUsersButton_Click(object sender, RoutedEventArgs e)
        {
            if (UsersListView.HasItems)
            {
                UsersList.ForEach(user => user.ToBeExported = true);
            }
        }

        private void UnselectAllUsersButton_Click(object sender, RoutedEventArgs e)
        {
            if (UsersListView.HasItems)
            {
                UsersList.ForEach(user => user.ToBeExported = false);
            }
        }

        private void ExportToBrowseButton_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();

            dlg.CheckFileExists = false;
            // Only the target path is chosen here. Unlike the source browse, nothing is loaded and
            // there is no error handling.
            dlg.Filter = "Database Files |*.nvd";

            bool? result = dlg.ShowDialog();

            if (result == true)
            {
                ExportToFileName = dlg.FileName;
            }
        }

        private void exportDefaultRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            // Builds the default source under the common application data folder from MajorVersion
            // and OEMID: with OEMID ABC the path ends in \ABC\ABC.prf.
            FileName = (Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)) + @"\Softland\novaPDF " + App.MajorVersion + @"\" + App.OEMID + @"\" + App.OEMID + ".prf";

            // This runs from the constructor too, when the window isn't shown and can't own the box
            // yet. A failure to load leaves the list empty and is reported.
            try
            {
                LoadUsers();
            }
            catch (Exception)
            {
                MessageBoxWindow msgBox = new MessageBoxWindow(CustomControls.MessageBoxWindow.MessageType.Error, CustomControls.MessageBoxWindow.BoxType.OK) { MessageCaption = Title, MessageText = App._resources["ErrorExportFile"].ToString(), Owner = IsLoaded ? this : null, WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner, Icon = Icon };
                msgBox.ShowDialog();
            }
        }
    }

    /// <summary>
    /// One row of the user list: a user's identity in the source file plus the ToBeExported tick
    /// that OkButton_Click reads. Each setter raises PropertyChanged, even when the value is
    /// unchanged.
    /// </summary>
    public class ExportProfile : System.ComponentModel.INotifyPropertyChanged
    {
        private string userName;
        private string domain;
        private bool toBeExported;
        private Guid userId;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        public string UserName
        {
            get
            {
                return userName;
            }

            set
            {
                userName = value;
                this.OnPropertyChanged("UserName");
            }
        }

        public string Domain
        {
            get
            {
                return domain;
            }

            set
            {
                domain = value;
                this.OnPropertyChanged("Domain");
            }
        }

        public bool ToBeExported
        {
            get
            {
                return toBeExported;
            }

            set
            {
                toBeExported = value;
                this.OnPropertyChanged("ToBeExported");
            }
        }

        public Guid UserId
        {
            get
            {
                return userId;
            }

            set
            {
                userId = value;
                this.OnPropertyChanged("UserId");
            }
        }
    }

}
