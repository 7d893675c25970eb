// Stand-in for the client's framework (PELVORIO.Framework): its context, settings and XML files.
using PELVORIO.Wpf.Core.Sdk;
using System;
using System.IO;
using System.Xml.Serialization;

namespace PELVORIO.Framework
{
    public static class PelvorioContext
    {
        /// <summary>
        /// The client's system name, from its settings.
        /// </summary>
        public static string SystemName { get; set; }

        /// <summary>
        /// Sends requests to the settlement nodes.
        /// </summary>
        public static ApiHandler ApiHandler { get; set; }
    }

    public static class Consts
    {
        /// <summary>
        /// The operator's config folder, ending with a separator; the client sets it at start.
        /// </summary>
        public static string OPERATOR_CONFIG_PATH = AppDomain.CurrentDomain.BaseDirectory;
    }

    public static class Utility
    {
        /// <summary>
        /// Reads the model from an XML file; false when the file is missing or unreadable.
        /// </summary>
        public static bool TryXml2Model<T>(string path, out T model)
        {
            model = default(T);
            if (!File.Exists(path))
            {
                return false;
            }
            try
            {
                using (var stream = File.OpenRead(path))
                {
                    model = (T)new XmlSerializer(typeof(T)).Deserialize(stream);
                }
                return true;
            }
            catch (InvalidOperationException)
            {
                return false;
            }
        }

        public static void Model2Xml<T>(string path, T model)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            using (var stream = File.Create(path))
            {
                new XmlSerializer(typeof(T)).Serialize(stream, model);
            }
        }
    }
}

namespace PELVORIO.Framework.Models.LocalStorage
{
    /// <summary>
    /// One entry of a lookup: its code and its caption.
    /// </summary>
    public class UfcDictionaryItem
    {
        public string SubEntry { get; set; }
        public string DictPrompt { get; set; }
    }
}
