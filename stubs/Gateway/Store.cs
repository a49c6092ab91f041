// Stand-in gateway: its store, JSON tables kept in store.json in the data folder and seeded
// from seed.json there (or from the seed.json beside the program).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DRALAVO.Mims.Gateway.StandIn
{
    public class Store
    {
        private readonly string file;
        private readonly JObject data;

        public Store(string folder)
        {
            Folder = folder;
            Directory.CreateDirectory(Path.Combine(folder, "files"));
            file = Path.Combine(folder, "store.json");
            var seed = Path.Combine(folder, "seed.json");
            if (!File.Exists(seed))
            {
                seed = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "seed.json");
            }

            data = JObject.Parse(File.ReadAllText(File.Exists(file) ? file : seed));
        }

        public string Folder { get; }

        public JObject Settings => (JObject)(data["Settings"] ?? (data["Settings"] = new JObject()));

        public JArray Table(string name)
        {
            return (JArray)(data[name] ?? (data[name] = new JArray()));
        }

        /// <summary>
        /// The row's key: ID in any case, or the key that the model names otherwise for the
        /// client configuration and the configuration classes.
        /// </summary>
        private static JProperty Key(JObject row)
        {
            return new[] { "ID", "ClientConfigurationID", "ClassID" }
                .Select(key => row.Properties().FirstOrDefault(p => p.Name.Equals(key, StringComparison.OrdinalIgnoreCase))).FirstOrDefault(p => p != null);
        }

        public static Guid Id(JToken row)
        {
            var id = Key((JObject)row);
            return id == null ? Guid.Empty : id.Value.ToObject<Guid>();
        }

        public JObject Find(string table, Guid id)
        {
            return Table(table).OfType<JObject>().FirstOrDefault(r => Id(r) == id);
        }

        public IEnumerable<JObject> Where(string table, string field, object value)
        {
            return Table(table).OfType<JObject>().Where(r => Matches(r[field], value));
        }

        public static bool Matches(JToken token, object value)
        {
            return token != null && token.Type != JTokenType.Null && string.Equals(token.ToObject<string>(), value?.ToString(), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Inserts the row, or replaces the row with its ID; a row without an ID gets a new one.
        /// </summary>
        public Guid Upsert(string table, JObject row)
        {
            var id = Id(row);
            if (id == Guid.Empty)
            {
                id = Guid.NewGuid();
                row[Key(row)?.Name ?? "ID"] = id;
            }

            Find(table, id)?.Remove();
            Table(table).Add(row);
            Save();
            return id;
        }

        public bool Delete(string table, Guid id)
        {
            var row = Find(table, id);
            row?.Remove();
            Save();
            return row != null;
        }

        public string FilePath(Guid id)
        {
            return Path.Combine(Folder, "files", id.ToString());
        }

        public void Save()
        {
            lock (data)
            {
                File.WriteAllText(file, data.ToString(Formatting.Indented));
            }
        }
    }
}
