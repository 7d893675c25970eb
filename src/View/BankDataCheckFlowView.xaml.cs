using PELVORIO.Plugins.SettleDomain;
using PELVORIO.Plugins.SettleDomain.BusinControls;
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
    }
}
