// Stand-in for the client's helpers (PELVORIO.Plugins.SettleDomain.Tools) and its plug-in loading.
using Newtonsoft.Json;
using PELVORIO.Framework;
using PELVORIO.Framework.Models.LocalStorage;
using PELVORIO.Plugins.SettleDomain.Interface;
using PELVORIO.Plugins.SettleDomain.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows;

namespace PELVORIO.Plugins.SettleDomain
{
    /// <summary>
    /// Static helpers: lookup entries read from the settlement node service through
    /// PelvorioContext, WPF message boxes captioned with the system name, Json.NET conversion,
    /// exact invariant-culture date parsing, grid columns built from FieldColumn properties in
    /// Ordinal order, and creation of a plug-in's first concrete IFlowEntry type by reflection,
    /// where First throws when the assembly has none.
    /// </summary>
    public enum MessageBoxEm
    {
        Info,
        Error
    }

    public static class Tools
    {
        /// <summary>
        /// The entries of a lookup, as the settlement node service holds them.
        /// </summary>
        public static IList<UfcDictionaryItem> GetDictEntry(string system, string dictId)
        {
            return PelvorioContext.ApiHandler.Service.GetDictEntry(dictId);
        }

        public static void MessageBox(string message)
        {
            MessageBox(message, MessageBoxEm.Info, MessageBoxButton.OK);
        }

        public static void MessageBox(string message, MessageBoxEm em, MessageBoxButton button)
        {
            System.Windows.MessageBox.Show(message, PelvorioContext.SystemName, button, em == MessageBoxEm.Error ? MessageBoxImage.Error : MessageBoxImage.Information);
        }

        public static string ObjectToJson(object value)
        {
            return JsonConvert.SerializeObject(value);
        }

        public static T JsonToObject<T>(this string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        /// <summary>
        /// The grid columns of T's [FieldColumn] properties, in Ordinal order.
        /// </summary>
        public static ObservableCollection<AppendColumn> GetFieldColumn<T>()
        {
            var columns = from property in typeof(T).GetProperties()
                          let field = property.GetCustomAttribute<FieldColumnAttribute>()
                          where field != null
                          orderby field.Ordinal
                          select new AppendColumn
                          {
                              Ordinal = field.Ordinal,
                              Header = field.Header,
                              BindingField = property.Name,
                              SortMemberPath = property.Name,
                              StringFormat = field.StringFormat,
                              Converter = field.Converter == null ? null : Activator.CreateInstance(field.Converter),
                              ColumnAlign = field.ColumnAlign
                          };
            return new ObservableCollection<AppendColumn>(columns);
        }

        public static DateTime FormatDateTime(this string value, string format)
        {
            return DateTime.ParseExact(value, format, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Creates the plug-in's IFlowEntry, found by reflection in its assembly.
        /// </summary>
        public static IFlowEntry CreateFlowEntry(Assembly plugin)
        {
            Type[] types;
            try
            {
                types = plugin.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                // Types that can't load here (WPF ones off Windows) are passed over.
                types = ex.Types.Where(t => t != null).ToArray();
            }
            var entryType = types.First(t => typeof(IFlowEntry).IsAssignableFrom(t) && !t.IsAbstract);
            return (IFlowEntry)Activator.CreateInstance(entryType, true);
        }
    }
}
