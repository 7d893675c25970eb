/*
 * Sets up a bank-data export step built on the checked-row variant of the flow-detail base class.
 * Its only addition is the grid layout. A selection column comes first at ordinal 0, followed by
 * the sub-flow name, the bank and interface captions taken from the sub-flow parameters, elapsed
 * time, progress, file path and the sub-flow message.
 */
using PELVORIO.Framework;
using PELVORIO.Plugins.BankSettleFlowDetail.Sdk.Request;
using PELVORIO.Plugins.BankSettleFlowDetail.ViewModel;
using PELVORIO.Plugins.SettleDomain;
using PELVORIO.Plugins.SettleDomain.Interface;
using PELVORIO.Plugins.SettleDomain.Model;
using PELVORIO.Plugins.SettleDomain.ViewModel;
using PELVORIO.Wpf.Core.Threading;
using System.Collections.ObjectModel;

namespace PELVORIO.Plugins.BankSettleFlowDetail.Flow
{
    public class BankDataExportFlow : BankFlowDetailChecked<FlowLog>
    {
        protected override void AddAppedColumns(ObservableCollection<AppendColumn> appendColumns)
        {
            // The selection column has an empty SortMemberPath and no BindingField; both its
            // header and its cells come from the checked templates.
            AppendColumn column = new AppendColumn() { Ordinal = 0, Header = "是否选中", SortMemberPath = "", HeaderTempKey = "CheckedHeaderTemplate", CellTempKey = "CheckedTemplate" };
            appendColumns.Add(column);
            column = new AppendColumn() { Ordinal = 1, Header = "子流程", BindingField = "SubFlowName" };
            appendColumns.Add(column);
            column = new AppendColumn() { Ordinal = 2, Header = "银行号", BindingField = "SubFlowParam.BankCaption" };
            appendColumns.Add(column);
            column = new AppendColumn() { Ordinal = 3, Header = "接口号", BindingField = "SubFlowParam.InterfaceCaption" };
            appendColumns.Add(column);
            // Shows the formatted ExecuteTimeStr but sorts by the raw ExecuteTime value, as the
            // progress and message columns also sort by their own SortMemberPath.
            column = new AppendColumn() { Ordinal = 4, Header = "历时", BindingField = "ExecuteTimeStr", SortMemberPath = "ExecuteTime" };
            appendColumns.Add(column);
            column = new AppendColumn() { Ordinal = 5, Header = "进度", SortMemberPath = "SubFlowProgress", CellTempKey = "ProgressTemplate" };
            appendColumns.Add(column);
            column = new AppendColumn() { Ordinal = 6, Header = "文件路径", BindingField = "SubFlowParam.FilePath" };
            appendColumns.Add(column);
            column = new AppendColumn() { Ordinal = 7, Header = "子流程消息", SortMemberPath = "SubFlowFormatData", CellTempKey = "SubFlowInfoTemplate" };
            appendColumns.Add(column);
        }
        public BankDataExportFlow(IBatch batch, StepInfo step)
            : base(batch, step)
        {
        }
    }
}
