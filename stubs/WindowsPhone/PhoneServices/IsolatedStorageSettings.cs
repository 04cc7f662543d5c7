// Stand-in for Silverlight for Windows Phone 7: System.IO.IsolatedStorage.IsolatedStorageSettings (one file in the phone's folder).
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace System.IO.IsolatedStorage
{
    public sealed class IsolatedStorageSettings
    {
        private static string folder;
        private static IsolatedStorageSettings applicationSettings;
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        // The phone's folder: PHONE_DATA, else ./phone-data. Setting it makes the next ApplicationSettings load from there.
        public static string Folder
        {
            get => folder ?? (folder = Environment.GetEnvironmentVariable("PHONE_DATA") ?? Path.Combine(Environment.CurrentDirectory, "phone-data"));
            set { folder = value; applicationSettings = null; }
        }

        private static string FilePath => Path.Combine(Folder, "settings.xml");

        public static IsolatedStorageSettings ApplicationSettings
        {
            get
            {
                if (applicationSettings == null)
                {
                    var settings = new IsolatedStorageSettings();
                    if (File.Exists(FilePath))
                        foreach (var e in XDocument.Load(FilePath, LoadOptions.PreserveWhitespace).Root.Elements("setting"))
                            settings.values[(string)e.Attribute("key")] = Parse(e.Value, Type.GetType((string)e.Attribute("type"), true));
                    applicationSettings = settings;
                }
                return applicationSettings;
            }
        }

        private static object Parse(string text, Type type) => type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);

        public object this[string key] { get => values[key]; set => values[key] = value; }
        public int Count => values.Count;
        public ICollection<string> Keys => values.Keys;
        public void Add(string key, object value) => values.Add(key, value);
        public bool Contains(string key) => values.ContainsKey(key);
        public bool Remove(string key) => values.Remove(key);
        public void Clear() => values.Clear();

        public bool TryGetValue<T>(string key, out T value)
        {
            object o;
            bool found = values.TryGetValue(key, out o) && o is T;
            value = found ? (T)o : default(T);
            return found;
        }

        /// <summary>
        /// Save in this stub writes settings.xml in Folder, leaves out entries whose value is null,
        /// and on load can rebuild only values that parse back from text, such as primitives and
        /// enums. Silverlight instead serializes the whole dictionary, nulls included, into
        /// isolated storage.
        /// </summary>
        public void Save()
        {
            Directory.CreateDirectory(Folder);
            new XDocument(new XElement("settings", values.Where(p => p.Value != null).Select(p => new XElement("setting",
                new XAttribute("key", p.Key), new XAttribute("type", p.Value.GetType().Assembly == typeof(object).Assembly ? p.Value.GetType().FullName : p.Value.GetType().AssemblyQualifiedName),
                p.Value is IFormattable f ? f.ToString(p.Value is double || p.Value is float ? "R" : null, CultureInfo.InvariantCulture) : p.Value.ToString()))))
                .Save(FilePath);
        }
    }
}
