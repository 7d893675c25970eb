/*
 * Maps a bank code to its entry in BankSettleFlowDetailContext.BankDict for display, and falls
 * back to the input when nothing matches. A null input returns null.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using PELVORIO.Plugins.BankSettleFlowDetail;

namespace PELVORIO.Plugins.BankSettleFlowDetail.Converter
{
    public class BankArgConverter:IValueConverter
    {
        /// <inheritdoc />
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                // The input's ToString() is what gets compared, so an int 102 matches the string
                // Key "102".
                return BankSettleFlowDetailContext.BankDict?.FirstOrDefault(i => i.Key == value.ToString())?.Value ?? value;
            }
            return null;
        }

        /// <inheritdoc />
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only one-way bindings can use this converter, because converting back throws.
            throw new System.NotImplementedException();
        }
    }
}
