/*
 * Looks up a value in BankSettleFlowDetailContext.BkAccountRegflag for display, returning the
 * DictPrompt of the first entry whose SubEntry matches.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using PELVORIO.Plugins.BankSettleFlowDetail;

namespace PELVORIO.Plugins.BankSettleFlowDetail.Converter
{
    public class BkAccountRegflagConverter : IValueConverter
    {
        /// <inheritdoc />
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                // Matching uses ToString(), so any value type is compared as text. A null list or
                // no match returns the original value.
                return BankSettleFlowDetailContext.BkAccountRegflag?.FirstOrDefault(i => i.SubEntry == value.ToString())?.DictPrompt ?? value;
            }
            return null;
        }

        /// <inheritdoc />
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // This converter cannot serve two-way bindings, because converting back throws.
            throw new System.NotImplementedException();
        }
    }
}
