/*
 * Holds one row of a profile import list as bindable state. Each property wraps a private field,
 * and its setter raises PropertyChanged with the property's own name, so a bound view refreshes on
 * every assignment. The class has no logic beyond these notifications; callers fill it and read it
 * back.
 */
using System;
using System.ComponentModel;

namespace ProfileManager
{
    public class ImportProfile : INotifyPropertyChanged
    {
        private string profileName;
        private bool toBeImported;
        private bool isPublic;
        private Guid id;
        private Guid userId;
        private string userName;
        private string domain;
        private bool isProfile;
        private string data;
        private Status status;
        private bool isVendor;
        private DateTime lastSave;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged only when a handler is attached; the name passed must match a
        /// public property exactly, or bindings on that property will not refresh.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public string ProfileName
        {
            get { return profileName; }
            set
            {
                profileName = value;
                OnPropertyChanged("ProfileName");
            }
        }

        public bool ToBeImported
        {
            get { return toBeImported; }
            // No setter compares old and new values, so assigning the same value still raises a
            // notification.
            set
            {
                toBeImported = value;
                OnPropertyChanged("ToBeImported");
            }
        }

        public bool IsPublic
        {
            get { return isPublic; }
            set
            {
                isPublic = value;
                OnPropertyChanged("IsPublic");
            }
        }

        /// <summary>
        /// ID and UserId are Guids, so an unset one reads as Guid.Empty rather than null.
        /// </summary>
        public Guid ID
        {
            get { return id; }
            set
            {
                id = value;
                OnPropertyChanged("ID");
            }
        }

        public Guid UserId
        {
            get { return userId; }
            set
            {
                userId = value;
                OnPropertyChanged("UserId");
            }
        }

        public string UserName
        {
            get { return userName; }
            set
            {
                userName = value;
                OnPropertyChanged("UserName");
            }
        }

        public string Domain
        {
            get { return domain; }
            set
            {
                domain = value;
                OnPropertyChanged("Domain");
            }
        }

        public bool IsProfile
        {
            get { return isProfile; }
            set
            {
                isProfile = value;
                OnPropertyChanged("IsProfile");
            }
        }

        /// <summary>
        /// Data is carried as a plain string; nothing here parses or checks it.
        /// </summary>
        public string Data
        {
            get { return data; }
            set
            {
                data = value;
                OnPropertyChanged("Data");
            }
        }

        public Status Status
        {
            get { return status; }
            set
            {
                status = value;
                OnPropertyChanged("Status");
            }
        }

        public bool IsVendor
        {
            get { return isVendor; }
            set
            {
                isVendor = value;
                OnPropertyChanged("IsVendor");
            }
        }

        /// <summary>
        /// LastSave reads as DateTime.MinValue until it is set.
        /// </summary>
        public DateTime LastSave
        {
            get { return lastSave; }
            set
            {
                lastSave = value;
                OnPropertyChanged("LastSave");
            }
        }
    }
}
