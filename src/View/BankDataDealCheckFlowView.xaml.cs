using TORREBEX.WPF.Controls;
using System.Windows;
using System.Windows.Controls;

namespace PELVORIO.Plugins.BankSettleFlowDetail.View
{
    /// <summary>
    /// BankDataDealCheckFlowView.xaml 的交互逻辑
    /// </summary>
    public partial class BankDataDealCheckFlowView : HsWindow
    {
        public BankDataDealCheckFlowView()
        {
            InitializeComponent();
            // Owned by the application's main window, so it stays above that window and closes
            // with it.
            this.Owner = Application.Current.MainWindow;
        }

        /// <summary>
        /// Continue closes the window with a true result; cancel closes it with false.
        /// </summary>
        private void Continue_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
