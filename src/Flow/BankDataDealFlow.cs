/*
 * Sets up a bank-data processing step that uses the base flow-detail grid together with its own
 * check window. Each time the base class asks for them, a new window and a new view-model bound to
 * this flow are created. The grid gets five extra columns, in ordinal order 1 to 5: the sub-flow
 * name, its elapsed time, a progress template, the sub-flow file path, and a message template
 * sorted by the formatted sub-flow data.
 */
using PELVORIO.Framework;
using PELVORIO.Plugins.BankSettleFlowDetail.Model;
using PELVORIO.Plugins.BankSettleFlowDetail.Sdk.Request;
using PELVORIO.Plugins.BankSettleFlowDetail.View;
using PELVORIO.Plugins.BankSettleFlowDetail.ViewModel;
using PELVORIO.Plugins.SettleDomain;
using PELVORIO.Plugins.SettleDomain.Interface;
using PELVORIO.Plugins.SettleDomain.Model;
using PELVORIO.Plugins.SettleDomain.ViewModel;
using PELVORIO.Wpf.Core.Threading;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace PELVORIO.Plugins.BankSettleFlowDetail.Flow
{
    public class BankDataDealFlow : UFTFlowDetail<FlowLog>
    {
        protected override TORREBEX.WPF.Controls.HsWindow CurrentCheckFlowView
        {
            get { return new BankDataDealCheckFlowView(); }
        }
        protected override CheckFlowViewModel CheckFlowViewModel
        {
            get { return new BankDataDealCheckFlowViewModel(this); }
        }
        protected override void AddAppedColumns(ObservableCollection<AppendColumn> appendColumns)
        {
            // Templated columns have no BindingField: their cells come from the named CellTempKey
            // resources, and SortMemberPath gives the sort key.
            AppendColumn column = new AppendColumn() { Ordinal = 1, Header = "子流程", BindingField = "SubFlowName" };
            appendColumns.Add(column);
            // Shows the formatted ExecuteTimeStr but sorts by the raw ExecuteTime value.
            column = new AppendColumn() { Ordinal = 2, Header = "历时", BindingField = "ExecuteTimeStr", SortMemberPath="ExecuteTime" };
            appendColumns.Add(column);
            column = new AppendColumn() { Ordinal = 3, Header = "进度",SortMemberPath= "SubFlowProgress", CellTempKey = "ProgressTemplate" };
            appendColumns.Add(column);
            column = new AppendColumn() { Ordinal = 4, Header = "文件路径",BindingField = "SubFlowParam.FilePath" };
            appendColumns.Add(column);
            column = new AppendColumn() { Ordinal = 5, Header = "子流程消息", SortMemberPath= "SubFlowFormatData", CellTempKey = "SubFlowInfoTemplate" };
            appendColumns.Add(column);
        }
        public BankDataDealFlow(IBatch batch, StepInfo step)
            : base(batch, step)
        {
        }
    }
}
