using PELVORIO.Plugins.SettleDomain;
using PELVORIO.Plugins.SettleDomain.BusinControls;
using System.Collections;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace PELVORIO.Plugins.BankSettleFlowDetail.View
{
    /// <summary>
    /// BankDataCheckFlowView.xaml 的交互逻辑
    /// </summary>
    public partial class BankDataCheckFlowView : FlowPlugin
    {
        /// <summary>
        /// Builds the tabbed check view: a grid with pagination in a tab control.
        /// </summary>
        public BankDataCheckFlowView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the banks of the saved conditions (Tag, CheckedBankList) as chosen.
        /// </summary>
        private void Banks_Loaded(object sender, RoutedEventArgs e)
        {
            var banks = (ListBox)sender;
            foreach (var bank in ((IEnumerable)banks.Tag).Cast<object>().Where(b => !banks.SelectedItems.Contains(b)).ToList())
            {
                banks.SelectedItems.Add(bank);
            }
        }

        /// <summary>
        /// Keeps CheckedBankList to the banks chosen in the list.
        /// </summary>
        private void Banks_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var checkedBanks = (IList)((ListBox)sender).Tag;
            foreach (var bank in e.RemovedItems)
            {
                checkedBanks.Remove(bank);
            }
            foreach (var bank in e.AddedItems.Cast<object>().Where(b => !checkedBanks.Contains(b)))
            {
                checkedBanks.Add(bank);
            }
        }
    }
}
