using System.IO;
using System.Xml.Serialization;

namespace Core.Utility.Xml
{
    /// <summary>
    /// Reads and writes a ConfigBase through XmlSerializer.
    /// </summary>
    public static class ReadConfig<T> where T : ConfigBase, new()
    {
        /// <summary>
        /// Reads the settings from path, or from the settings' own GetPath when path is null; gives the defaults when
        /// there is no file.
        /// </summary>
        public static T Load(string path)
        {
            path = path ?? new T().GetPath();
            if (!File.Exists(path))
            {
                return new T();
            }

            using (var stream = File.OpenRead(path))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
            }
        }

        public static void Save(T config)
        {
            using (var stream = File.Create(config.GetPath()))
            {
                new XmlSerializer(typeof(T)).Serialize(stream, config);
            }
        }
    }
}
