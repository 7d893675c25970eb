/*
 * Turns a status code into display text for a WPF binding by looking up the first entry in
 * BankSettleFlowDetailContext.AdjustStatus whose Key matches it. Only a boxed char passes the
 * test; a string such as "1" or an int gives null.
 */
using System;
using System.Linq;
using System.Windows.Data;

namespace PELVORIO.Plugins.BankSettleFlowDetail.Converter
{
    public class AdjustStatusConverter : IValueConverter
    {
        /// <inheritdoc />
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var status = value as char?;
            if (status != null)
            {
                // If the list is null or no Key matches, the raw char is returned unchanged.
                return BankSettleFlowDetailContext.AdjustStatus?.FirstOrDefault(i => i.Key == status)?.Value ?? value;
            }
            return null;
        }

        /// <inheritdoc />
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Bindings must be one-way, because converting back throws.
            throw new NotImplementedException();
        }
    }
}
