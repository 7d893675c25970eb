// Stand-in for the host library's packet types (TORREBEX.Communication): a request is packed as
// named fields, and each reply row is read back by field name.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace TORREBEX.Communication
{
    public enum MetaDataType
    {
        String,
        Int,
        Char
    }

    public interface IT2Packer
    {
        void AddField(string name, MetaDataType type, object value);
    }

    public interface IT2UnPacker
    {
        int GetInt(string name);
        string GetStr(string name);
        char GetChar(string name);
        double GetDouble(string name);
    }

    /// <summary>
    /// Keeps the packed fields by name; a field added twice keeps its last value.
    /// </summary>
    public class T2Packer : IT2Packer
    {
        public IDictionary<string, object> Fields { get; } = new Dictionary<string, object>();

        public void AddField(string name, MetaDataType type, object value)
        {
            Fields[name] = value;
        }
    }

    /// <summary>
    /// Reads one reply row; a field the row lacks reads as 0, an empty string or the zero char.
    /// </summary>
    public class T2UnPacker : IT2UnPacker
    {
        private readonly IDictionary<string, object> row;

        public T2UnPacker(IDictionary<string, object> row)
        {
            this.row = row;
        }

        public int GetInt(string name)
        {
            return row.TryGetValue(name, out object value) && value != null ? Convert.ToInt32(value, CultureInfo.InvariantCulture) : 0;
        }

        public string GetStr(string name)
        {
            return row.TryGetValue(name, out object value) ? Convert.ToString(value, CultureInfo.InvariantCulture) ?? "" : "";
        }

        public char GetChar(string name)
        {
            string value = GetStr(name);
            return value.Length > 0 ? value[0] : '\0';
        }

        public double GetDouble(string name)
        {
            return row.TryGetValue(name, out object value) && value != null ? Convert.ToDouble(value, CultureInfo.InvariantCulture) : 0;
        }
    }
}
