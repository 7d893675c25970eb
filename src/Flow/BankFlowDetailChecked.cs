/*
 * Manages a grid of sub-flows that the user can tick, with a header checkbox that sets every row
 * at once, and passes the ticked sub-flow IDs to the flow as JSON start info. BeginBefore saves
 * the ticked IDs in selectedSubFlowId, and OpenPlugin and BeginAfter later reapply that saved set
 * to the rows. ParamDataDeal can instead set the ticks from a comma-separated ID list in parameter
 * data. The two flags isAllChanging and isAllowAllChange keep the header setter and
 * OnSubFlowChecked from setting each other again.
 */
using PELVORIO.Plugins.SettleDomain;
using PELVORIO.Plugins.SettleDomain.Interface;
using PELVORIO.Plugins.SettleDomain.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace PELVORIO.Plugins.BankSettleFlowDetail.Flow
{
    /// <summary>
    /// 计划任务勾选详细流程
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class BankFlowDetailChecked<T> : UFTFlowDetail<T>, IFlowDetailChecked where T : IFlowLog, new()
    {
        /// <summary>
        /// 已选中的子流程
        /// </summary>
        private dynamic selectedSubFlowId = null;
        /// <summary>
        /// True only while the header setter is writing every row, so OnSubFlowChecked skips its
        /// header recount for those writes.
        /// </summary>
        private bool isAllChanging = false; //全选控制
        /// <summary>
        /// OnSubFlowChecked sets this to false just before it writes the header; the setter then
        /// stores the value without touching the rows and sets it back to true.
        /// </summary>
        private bool isAllowAllChange = true;
        private bool isHeaderChecked = true;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="batch"></param>
        /// <param name="step"></param>
        public BankFlowDetailChecked(IBatch batch, StepInfo step) : base(batch, step) { }

        /// <summary>
        /// 全选属性
        /// </summary>
        public bool IsHeaderChecked
        {
            get
            {
                return isHeaderChecked;
            }
            set
            {
                isHeaderChecked = value;
                OnPropertyChanged("IsHeaderChecked");
                if (this.isAllowAllChange)
                {
                    this.isAllChanging = true;
                    // With no sub-flows, only the header value changes.
                    if (SubFlows != null && SubFlows.Count > 0)
                    {
                        foreach (var m in SubFlows?.Values)
                        {
                            m.IsChecked = isHeaderChecked;
                        }
                    }
                    this.isAllChanging = false;
                }
                else { isAllowAllChange = true; }
            }
        }

        /// <summary>
        /// 界面逻辑
        /// </summary>
        /// <param name="tasks"></param>
        /// <param name="taskCallBack"></param>
        /// <returns></returns>
        protected override bool OpenPlugin(out IList<Task<ITaskResult>> tasks, out Action<IList<Task<ITaskResult>>> taskCallBack)
        {
            // A saved selection from an earlier start takes priority, so the grid shows exactly
            // that set; otherwise the header setter ticks every row.
            if (this.selectedSubFlowId != null && this.SubFlows != null)
            {
                foreach (SubFlowModel m1 in this.SubFlows.Values) { m1.IsChecked = false; }
                foreach (dynamic m in this.selectedSubFlowId) { if (this.SubFlows.TryGetValue(m, out SubFlowModel s1)) { s1.IsChecked = true; } }
            }
            else { this.IsHeaderChecked = true; }
            return base.OpenPlugin(out tasks, out taskCallBack);
        }

        /// <summary>
        /// 参数预处理，构建UFT内核必须参数
        /// </summary>
        /// <returns></returns>
        protected override string PrepareFlowStartInfo()
        {
            // An empty string is returned when no sub-flow is ticked, so in that case no start
            // info is built.
            var json = string.Empty;
            var sel = new List<string>();
            var startInfo = new FlowStartInfo()
            {
                SkipLastFinishedSubflow = this.SkipLastFinishedSubflow
            };
            if (this.SubFlows != null && this.SubFlows.Count > 0)
            {
                foreach (var subflow in this.SubFlows.Values)
                {
                    if (subflow.IsChecked)
                    {
                        sel.Add(subflow.SubFlowId);
                    }
                }
            }
            // Example: if rows A and C are ticked, SelectedSubFlowId becomes ["A","C"] and is
            // serialized together with SkipLastFinishedSubflow.
            if (sel.Count > 0)
            {
                startInfo.SelectedSubFlowId = sel.ToArray();
                json = SettleDomain.Tools.ObjectToJson(startInfo);
            }
            return json;
        }

        /// <summary>
        /// 开始执行前
        /// </summary>
        /// <returns></returns>
        protected override bool BeginBefore()
        {
            // The check runs only when IsOpened is true; otherwise the start goes ahead without
            // it.
            if (IsOpened)//只有在未完成状态下检测子流程选中个数
            {
                if (this.SubFlows != null && this.SubFlows.Count > 0)
                {
                    var items = this.SubFlows.Values.Where(subflow => subflow.IsChecked)?.Select(subflow => subflow.SubFlowId);
                    if (items != null && items.Count() > 0)
                    {
                        // The IDs are copied into an array so the saved selection stays fixed even
                        // if ticks change later.
                        this.selectedSubFlowId = items.ToArray();
                        return true;
                    }
                }
                // Returning false after the message means no sub-flow is ticked, or there are no
                // sub-flows at all.
                Tools.MessageBox($"{this.FlowName}未选中任何子流程!");
                return false;
            }
            return true;
        }

        /// <summary>
        /// 开始执行后
        /// </summary>
        protected override void BeginAfter()
        {
            base.BeginAfter();
            if (IsOpened && this.SubFlows != null && this.selectedSubFlowId != null)
            {
                // The ticks are reapplied through the WPF dispatcher, so the row changes run on
                // the UI thread; rows whose IDs are not in the saved set end up unticked.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    foreach (var m in this.SubFlows.Values)
                    {
                        m.IsChecked = false;
                    }
                    foreach (dynamic m in this.selectedSubFlowId)
                    {
                        if (this.SubFlows.TryGetValue(m, out SubFlowModel s))
                        {
                            s.IsChecked = true;
                        }
                    }
                }));
            }
        }

        /// <summary>
        /// 重载参数处理
        /// </summary>
        /// <param name="value"></param>
        protected override void ParamDataDeal(object value)
        {
            // The rows are cleared only when the data has a StartInfo key; if StartInfo then lacks
            // SelectedSubFlowId, every row stays unticked.
            if (value is IDictionary<string, object> data && data.ContainsKey("StartInfo") && SubFlows != null && SubFlows.Count > 0)
            {
                foreach (var m in SubFlows.Values)
                {
                    m.IsChecked = false;
                }
                dynamic startData = data;
                if (startData.StartInfo is IDictionary<string, object> info && info.ContainsKey("SelectedSubFlowId"))
                {
                    startData = info;
                    // The value is read as one comma-separated string: "A,B" ticks rows A and B,
                    // and IDs that match no row are ignored.
                    string s = (string)startData.SelectedSubFlowId;
                    if (!string.IsNullOrWhiteSpace(s))
                    {
                        foreach (string id in s.Split(','))
                        {
                            if (SubFlows.TryGetValue(id, out SubFlowModel m))
                            {
                                m.IsChecked = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 添加子流程点击列
        /// </summary>
        protected override void AddAppedColumns(ObservableCollection<AppendColumn> appendColumns)
        {
            // Column 0 is the checkbox column, drawn from the named header and cell templates
            // instead of a bound field.
            var appedCol0 = new AppendColumn()
            {
                Ordinal = 0,
                Header = "是否选中",
                SortMemberPath = "",
                HeaderTempKey = "CheckedHeaderTemplate",
                CellTempKey = "CheckedTemplate"
            };
            appendColumns.Add(appedCol0);
            var appedCol1 = new AppendColumn()
            {
                Ordinal = 1,
                Header = "子流程",
                BindingField = "SubFlowName"
            };
            appendColumns.Add(appedCol1);
            var appedCol2 = new AppendColumn()
            {
                Ordinal = 2,
                Header = "历时",
                BindingField = "ExecuteTimeStr",
                SortMemberPath = "ExecuteTime"
            };
            appendColumns.Add(appedCol2);

            var appedCol3 = new AppendColumn()
            {
                Ordinal = 3,
                Header = "进度",
                SortMemberPath = "SubFlowProgress",
                CellTempKey = "ProgressTemplate"
            };
            appendColumns.Add(appedCol3);

            var appedCol4 = new AppendColumn()
            {
                Ordinal = 4,
                Header = "子流程消息",
                SortMemberPath = "SubFlowFormatData",
                CellTempKey = "SubFlowInfoTemplate"
            };
            appendColumns.Add(appedCol4);
        }

        /// <summary>
        /// 子流程状态改变
        /// </summary>
        /// <param name="subFlowModel"></param>
        protected override void OnSubFlowChecked(SubFlowModel subFlowModel)
        {
            base.OnSubFlowChecked(subFlowModel);
            if (this.isAllChanging) return; //说明是全选按钮触发改变的
            // allChecked is true only when there is at least one sub-flow and none is unticked; an
            // empty or null collection gives false.
            var allChecked = this.SubFlows?.Values.Count() > 0
                && this.SubFlows.Values.FirstOrDefault(s => !s.IsChecked) == null;   //首先判断控件子流程是否全选
            if (this.IsHeaderChecked != allChecked)
            {
                // Without this the header setter would push the new value to every row, so
                // unticking one row out of three would untick the other two.
                this.isAllowAllChange = false;
                this.IsHeaderChecked = allChecked;
            }
        }

        /// <summary>
        /// 控件单选
        /// </summary>
        private void SingleSelected()
        {
            // This expects SubFlows and selectedSubFlowId to be non-null, because neither is
            // checked before it is used.
            foreach (var m in this.SubFlows.Values)
            {
                m.IsChecked = false;
            }
            foreach (dynamic m in this.selectedSubFlowId)
            {
                if (this.SubFlows.TryGetValue(m, out SubFlowModel s))
                {
                    s.IsChecked = true;
                }
            }
        }
    }
}
