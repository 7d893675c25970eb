/*
 * Turns a source flag into its DictPrompt text from BankSettleFlowDetailContext.SourceFlagDict,
 * matching SubEntry against the value's ToString().
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using PELVORIO.Plugins.BankSettleFlowDetail;

namespace PELVORIO.Plugins.BankSettleFlowDetail.Converter
{
    public class SourceFlagConverter:IValueConverter
    {
        /// <inheritdoc />
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                // The first match wins. A null list or no match returns the input unchanged, so
                // unknown flags still show their raw code.
                return BankSettleFlowDetailContext.SourceFlagDict?.FirstOrDefault(i => i.SubEntry == value.ToString())?.DictPrompt ?? value;
            }
            return null;
        }

        /// <inheritdoc />
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Converting back throws, so only one-way bindings work with this converter.
            throw new System.NotImplementedException();
        }
    }
}
