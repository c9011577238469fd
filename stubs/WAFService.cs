// Stand-in for the maker's profile service client. The server isn't here: the client dials no
// endpoint and reads and writes, itself, the database file that each call names, as JSON.
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ServiceClient.WAFService
{
    public class User
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Domain { get; set; }
    }

    public class Preset
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public Guid Owner { get; set; }
        public bool IsVendor { get; set; }
        public bool IsPrivate { get; set; }
        public bool IsProfile { get; set; }
        public User User { get; set; }
        public List<Preset> Presets { get; set; } = new List<Preset>();
    }

    public interface WAFServiceContract
    {
        List<User> GetAllUsers(string path);
        List<Preset> GetAllPublicProfilesCustomPath(string path);
        List<Preset> GetAllPublicPresetsCustomPath(string path);
        List<Preset> GetAllPrivatePresetsCustomPath(string path, Guid userId);
        Preset LoadPresetTreeCustomPath(Guid id, string path);
        User GetUserCustomPath(Guid id, string path);
        void SavePresetTreeCustomPath(Preset preset, string path);
        void ResetFactoryCustomPath(string path, bool keepUsers);
        void RemoveLicensingDataCustomPath(string path);
    }

    public class WAFServiceContractClient : WAFServiceContract
    {
        /// <summary>
        /// The database file's content.
        /// </summary>
        private class Database
        {
            public List<User> Users { get; set; } = new List<User>();
            public List<Preset> Presets { get; set; } = new List<Preset>();
            public string LicensingData { get; set; }
        }

        public WAFServiceContractClient(string endpointConfigurationName)
        {
        }

        public WAFServiceContractClient(string endpointConfigurationName, string remoteAddress)
        {
        }

        /// <summary>
        /// A file that doesn't exist, or is empty, reads as an empty database.
        /// </summary>
        private static Database Read(string path)
        {
            return (File.Exists(path) ? JsonConvert.DeserializeObject<Database>(File.ReadAllText(path)) : null) ?? new Database();
        }

        private static void Write(string path, Database database)
        {
            File.WriteAllText(path, JsonConvert.SerializeObject(database, Formatting.Indented));
        }

        public List<User> GetAllUsers(string path)
        {
            return Read(path).Users;
        }

        public List<Preset> GetAllPublicProfilesCustomPath(string path)
        {
            return Read(path).Presets.Where(p => !p.IsPrivate && p.IsProfile).ToList();
        }

        public List<Preset> GetAllPublicPresetsCustomPath(string path)
        {
            return Read(path).Presets.Where(p => !p.IsPrivate && !p.IsProfile).ToList();
        }

        public List<Preset> GetAllPrivatePresetsCustomPath(string path, Guid userId)
        {
            return Read(path).Presets.Where(p => p.IsPrivate && p.Owner == userId).ToList();
        }

        public Preset LoadPresetTreeCustomPath(Guid id, string path)
        {
            return Read(path).Presets.FirstOrDefault(p => p.Id == id);
        }

        public User GetUserCustomPath(Guid id, string path)
        {
            return Read(path).Users.FirstOrDefault(u => u.Id == id);
        }

        /// <summary>
        /// Writes the preset over the one with the same Id, or adds it. Its User joins the file's
        /// users when it is missing there.
        /// </summary>
        public void SavePresetTreeCustomPath(Preset preset, string path)
        {
            Database database = Read(path);
            database.Presets.RemoveAll(p => p.Id == preset.Id);
            database.Presets.Add(preset);
            if (preset.User != null && !database.Users.Any(u => u.Id == preset.User.Id))
            {
                database.Users.Add(preset.User);
            }
            Write(path, database);
        }

        public void ResetFactoryCustomPath(string path, bool keepUsers)
        {
            Database database = Read(path);
            database.Presets.Clear();
            if (!keepUsers)
            {
                database.Users.Clear();
            }
            Write(path, database);
        }

        public void RemoveLicensingDataCustomPath(string path)
        {
            Database database = Read(path);
            database.LicensingData = null;
            Write(path, database);
        }
    }
}
