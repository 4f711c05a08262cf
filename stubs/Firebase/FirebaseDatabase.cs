// Stand-in for the cloud database (a server that can't be had here): values kept in memory for the
// run, under their path.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Firebase.Database
{
    public class FirebaseDatabase
    {
        public static FirebaseDatabase DefaultInstance = new FirebaseDatabase();
        internal readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public DatabaseReference RootReference { get { return new DatabaseReference(this, ""); } }
    }

    public class DatabaseReference
    {
        readonly FirebaseDatabase database;
        readonly string path;

        internal DatabaseReference(FirebaseDatabase database, string path) { this.database = database; this.path = path; }

        public DatabaseReference Child(string pathString) { return new DatabaseReference(database, path + "/" + pathString); }

        public Task SetValueAsync(object value)
        {
            database.values[path] = value;
            return Task.CompletedTask;
        }

        public Task<DataSnapshot> GetValueAsync()
        {
            database.values.TryGetValue(path, out object value);
            return Task.FromResult(new DataSnapshot(value));
        }
    }

    public class DataSnapshot
    {
        readonly object value;
        internal DataSnapshot(object value) { this.value = value; }
        /// <summary>
        /// The stored object comes back exactly as set; the real database converts values,
        /// returning whole numbers as long and objects as dictionaries.
        /// </summary>
        public object GetValue(bool useExportFormat) { return value; }
    }
}
