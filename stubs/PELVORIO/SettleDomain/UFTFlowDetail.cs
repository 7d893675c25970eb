// Stand-in for the client's step flow base (PELVORIO.Plugins.SettleDomain.UFTFlowDetail): how the client
// opens, starts and closes a step through the flow's overrides. The step engine itself is a plain
// stand-in that marks the chosen sub-flows done.
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using PELVORIO.Plugins.SettleDomain.BusinControls;
using PELVORIO.Plugins.SettleDomain.Controls;
using PELVORIO.Plugins.SettleDomain.Interface;
using PELVORIO.Plugins.SettleDomain.Model;
using PELVORIO.Plugins.SettleDomain.ViewModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Dynamic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace PELVORIO.Plugins.SettleDomain
{
    /// <summary>
    /// A step flow base whose virtual hooks a step overrides. Open starts any of OpenPlugin's tasks
    /// not yet started, waits on all of them and hands them to the callback, then passes the step's
    /// stored start data to ParamDataDeal. Start runs BeginBefore, builds the start info, and when
    /// CheckFlowViewModel gives a model, fills it with the check results and lets the user confirm
    /// in CurrentCheckFlowView. It then stores the start info under the step's BusinFlowId with the
    /// selected ids comma-joined, marks those sub-flows at 100, sets Success and calls BeginAfter.
    /// The constructor forwards each sub-flow's IsChecked change to OnSubFlowChecked.
    /// </summary>
    public class UFTFlowDetail<T> : FlowModel where T : IFlowLog, new()
    {
        protected UFTFlowDetail(IBatch batch, StepInfo step) : base(batch, step)
        {
            foreach (var subFlow in SubFlows.Values)
            {
                subFlow.PropertyChanged += (s, e) =>
                {
                    if (e.PropertyName == "IsChecked")
                    {
                        OnSubFlowChecked((SubFlowModel)s);
                    }
                };
            }
            AddAppedColumns(AppendColumns);
        }

        /// <summary>
        /// The window of the pre-start check, shown with CheckFlowViewModel as its DataContext.
        /// </summary>
        protected virtual TORREBEX.WPF.Controls.HsWindow CurrentCheckFlowView
        {
            get { return null; }
        }

        protected virtual CheckFlowViewModel CheckFlowViewModel
        {
            get { return null; }
        }

        /// <summary>
        /// The flow's own screen; without one the client shows the sub-flow grid.
        /// </summary>
        protected virtual FlowPlugin CurrentFlowView
        {
            get { return null; }
        }

        protected virtual bool OpenPlugin(out IList<Task<ITaskResult>> tasks, out Action<IList<Task<ITaskResult>>> taskCallBack)
        {
            tasks = new List<Task<ITaskResult>>();
            taskCallBack = null;
            return true;
        }

        protected virtual void ClosedPlugin()
        {
        }

        protected virtual void AddAppedColumns(ObservableCollection<AppendColumn> appendColumns)
        {
        }

        /// <summary>
        /// The start data: every sub-flow runs.
        /// </summary>
        protected virtual string PrepareFlowStartInfo()
        {
            return Tools.ObjectToJson(new FlowStartInfo { SkipLastFinishedSubflow = SkipLastFinishedSubflow, SelectedSubFlowId = SubFlows.Keys.ToArray() });
        }

        protected virtual bool BeginBefore()
        {
            return true;
        }

        protected virtual void BeginAfter()
        {
        }

        protected virtual void ParamDataDeal(object value)
        {
        }

        protected virtual void OnSubFlowChecked(SubFlowModel subFlowModel)
        {
        }

        /// <summary>
        /// Opens the step; the step's last start data reaches ParamDataDeal as an ExpandoObject.
        /// </summary>
        public override void Open()
        {
            IsOpened = true;
            if (OpenPlugin(out IList<Task<ITaskResult>> tasks, out Action<IList<Task<ITaskResult>>> taskCallBack))
            {
                if (tasks != null)
                {
                    foreach (var task in tasks.Where(t => t.Status == TaskStatus.Created))
                    {
                        task.Start();
                    }
                    Task.WaitAll(tasks.ToArray());
                }
                taskCallBack?.Invoke(tasks);
            }
            if (OwnBatch.StartData.TryGetValue(Step.BusinFlowId, out string startData))
            {
                ParamDataDeal(JsonConvert.DeserializeObject<ExpandoObject>(startData, new ExpandoObjectConverter()));
            }
        }

        public override void Close()
        {
            ClosedPlugin();
            IsOpened = false;
        }

        public override bool Start()
        {
            if (!BeginBefore())
            {
                return false;
            }
            string startInfo = PrepareFlowStartInfo();
            var checkViewModel = CheckBeforeStart(startInfo);
            if (checkViewModel != null && !ConfirmCheck(checkViewModel))
            {
                return false;
            }
            var info = string.IsNullOrEmpty(startInfo) ? new FlowStartInfo() : startInfo.JsonToObject<FlowStartInfo>();
            var selected = info.SelectedSubFlowId ?? new string[0];
            OwnBatch.StartData[Step.BusinFlowId] = Tools.ObjectToJson(new { StartInfo = new { info.SkipLastFinishedSubflow, SelectedSubFlowId = string.Join(",", selected) } });
            FlowStatus = FlowStatus.Running;
            foreach (var subFlow in SubFlows.Values.Where(s => selected.Contains(s.SubFlowId)))
            {
                subFlow.SubFlowProgress = 100;
                subFlow.SubFlowFormatData = "执行完成";
            }
            FlowStatus = FlowStatus.Success;
            BeginAfter();
            return true;
        }

        public override CheckFlowViewModel CheckBeforeStart(string startInfo)
        {
            var checkViewModel = CheckFlowViewModel;
            if (checkViewModel != null)
            {
                checkViewModel.StartInfo = startInfo;
                checkViewModel.DealCheckInfo(QueryCheckFlowResult(startInfo).Result);
            }
            return checkViewModel;
        }

        /// <summary>
        /// Shows the check window; true when the step may go on and the user continues.
        /// </summary>
        private bool ConfirmCheck(CheckFlowViewModel checkViewModel)
        {
            var window = CurrentCheckFlowView;
            window.DataContext = checkViewModel;
            return window.ShowDialog() == true && checkViewModel.IsContinue;
        }

        public override FrameworkElement CreateView()
        {
            FrameworkElement view = (FrameworkElement)CurrentFlowView ?? new FlowDG { AppendColumns = AppendColumns, ItemsSource = SubFlows.Values };
            view.DataContext = this;
            return view;
        }
    }
}
