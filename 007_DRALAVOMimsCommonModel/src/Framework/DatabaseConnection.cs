namespace DRALAVO.Mims.Common.Model.Framework
{
    using System.IO;
    using System.Runtime.Serialization;

    /// <summary>
    /// The database engines the model can run on.
    /// </summary>
    public enum DatabaseType
    {
        SqlServer,
        SQLite,
        Oracle
    }

    /// <summary>
    /// The database connection settings. ConnectionString holds the connection string encrypted
    /// with <see cref="Encryption"/>; the password is kept in plain text here and stored encrypted.
    /// </summary>
    [DataContract(Name = "DatabaseConnection", Namespace = "http://vendor.example/schemas/DatabaseConnection.xsd")]
    public class DatabaseConnection
    {
        [DataMember]
        public DatabaseType DatabaseType { get; set; }

        [DataMember]
        public string DatabaseSchema { get; set; }

        [DataMember]
        public string ServerName { get; set; }

        /// <summary>
        /// The database name, or the database file for SQLite.
        /// </summary>
        [DataMember]
        public string DatabaseName { get; set; }

        [DataMember]
        public int Port { get; set; }

        [DataMember]
        public string UserName { get; set; }

        [IgnoreDataMember]
        public string Password { get; set; }

        [DataMember(Name = "Password")]
        private string EncryptedPassword
        {
            get => Encryption.Encrypt(this.Password);
            set => this.Password = Encryption.Decrypt(value);
        }

        [DataMember]
        public string ConnectionString { get; set; }

        /// <summary>
        /// When set, the stored ConnectionString is used instead of one built from the fields.
        /// </summary>
        [DataMember]
        public bool OverrideDefaultConnectionString { get; set; }

        /// <summary>
        /// The plain connection string handed to the provider.
        /// </summary>
        public string DecryptedConnectionString
        {
            get
            {
                if (this.OverrideDefaultConnectionString)
                {
                    return Encryption.Decrypt(this.ConnectionString);
                }

                var server = this.Port > 0 ? $"{this.ServerName},{this.Port}" : this.ServerName;
                switch (this.DatabaseType)
                {
                    case DatabaseType.SQLite:
                        return $"Data Source={this.DatabaseName};BinaryGUID=False";
                    case DatabaseType.Oracle:
                        return $"Server={this.ServerName};Port={this.Port};Service Name={this.DatabaseName};User Id={this.UserName};Password={this.Password}";
                    default:
                        return $"Data Source={server};Initial Catalog={this.DatabaseName};User ID={this.UserName};Password={this.Password}";
                }
            }
        }
    }

    /// <summary>
    /// Reads and writes the database connection settings in their fixed file,
    /// LocalApplicationData\MIMS\Database\DatabaseConnection.xml.
    /// </summary>
    public class ConnectionFileModelPersistence
    {
        protected virtual string FileName => "DatabaseConnection.xml";

        internal static string GetPath(string fileName)
        {
            return Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "MIMS\\Database", fileName);
        }

        /// <summary>
        /// The stored settings, or null when there is no file.
        /// </summary>
        public DatabaseConnection Deserialize()
        {
            var path = GetPath(this.FileName);
            if (!File.Exists(path))
            {
                return null;
            }

            using (var stream = File.OpenRead(path))
            {
                return (DatabaseConnection)new DataContractSerializer(typeof(DatabaseConnection)).ReadObject(stream);
            }
        }

        public void Serialize(DatabaseConnection connection)
        {
            var path = GetPath(this.FileName);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var stream = File.Create(path))
            {
                new DataContractSerializer(typeof(DatabaseConnection)).WriteObject(stream, connection);
            }
        }
    }

    /// <summary>
    /// The "open" database connection settings, in their own file OpenDatabaseConnection.xml.
    /// </summary>
    public class ConnectionFileModelOpenPersistence : ConnectionFileModelPersistence
    {
        protected override string FileName => "OpenDatabaseConnection.xml";
    }

    /// <summary>
    /// The details record of the database connection, password included, saved encrypted beside
    /// the connection file as MimsDatabaseConnectionDetails.xml.
    /// </summary>
    [DataContract]
    public class MimsDatabaseConnectionDetails : DatabaseConnection
    {
        public static void SaveMimsDatabaseConnection(MimsDatabaseConnectionDetails details)
        {
            new FileModelPersistence().SerializeEncrypted(details, ConnectionFileModelPersistence.GetPath("MimsDatabaseConnectionDetails.xml"));
        }
    }
}
