/*
 * Shows a correction code's text by finding the first BankSettleFlowDetailContext.CorrectCode
 * entry whose Key equals the bound char.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using PELVORIO.Plugins.BankSettleFlowDetail;
using PELVORIO.Plugins.SettleDomain.Model;

namespace PELVORIO.Plugins.BankSettleFlowDetail.Converter
{
    public class CorrectCodeConverter : IValueConverter
    {
        /// <inheritdoc />
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The as-cast yields null for anything that is not a char, so a string "A" falls
            // through and returns null.
            var cvalue = value as char?;
            if (cvalue != null)
            {
                // A null list or a missing Key keeps the original char as the displayed value.
                return BankSettleFlowDetailContext.CorrectCode?.FirstOrDefault(i => i.Key == cvalue)?.Value ?? value;
            }
            return null;
        }

        /// <inheritdoc />
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
