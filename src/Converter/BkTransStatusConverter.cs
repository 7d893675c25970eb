/*
 * Shows the DictPrompt of the first BankSettleFlowDetailContext.BkTransStatusDict entry whose
 * SubEntry equals the bound value as text.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using PELVORIO.Plugins.BankSettleFlowDetail;

namespace PELVORIO.Plugins.BankSettleFlowDetail.Converter
{
    public class BkTransStatusConverter : IValueConverter
    {
        /// <inheritdoc />
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                // Matching is case-sensitive string equality on ToString(). A null list or no
                // match shows the raw value instead, while a null input gives null.
                return BankSettleFlowDetailContext.BkTransStatusDict?.FirstOrDefault(i => i.SubEntry == value.ToString())?.DictPrompt ?? value;
            }
            return null;
        }

        /// <inheritdoc />
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Converting back throws, so this converter is only for display.
            throw new System.NotImplementedException();
        }
    }
}
