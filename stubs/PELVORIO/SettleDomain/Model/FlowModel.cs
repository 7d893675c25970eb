// Stand-in for the client's batch, step and flow types (PELVORIO.Plugins.SettleDomain.Model).
using PELVORIO.Plugins.SettleDomain.Interface;
using PELVORIO.Plugins.SettleDomain.Model;
using PELVORIO.Plugins.SettleDomain.Sdk.Model;
using PELVORIO.Plugins.SettleDomain.ViewModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;

namespace PELVORIO.Plugins.SettleDomain.Model
{
    public enum FlowStatus
    {
        None,
        Running,
        Failed,
        Success,
        SuccessExists
    }

    public delegate void FlowStatusChangedHandler(object sender, FlowStatus oldStatus, FlowStatus newStatus);

    public class Batch : IBatch
    {
        public Batch(int batchNo, IReadOnlyList<SettNode> settNodes)
        {
            BatchNo = batchNo;
            SettNodes = settNodes;
        }

        public int BatchNo { get; }
        public IReadOnlyList<SettNode> SettNodes { get; }
        public IDictionary<string, string> StartData { get; } = new Dictionary<string, string>();
    }

    /// <summary>
    /// A batch step as the client describes it.
    /// </summary>
    public class StepInfo
    {
        public string BusinFlowId { get; set; }
        public string FlowName { get; set; }
        public int MenuId { get; set; }
        public int GroupId { get; set; }
        public char BusinFlow { get; set; }
        public bool SkipLastFinishedSubflow { get; set; }
        public List<SubFlowInfo> SubFlows { get; set; } = new List<SubFlowInfo>();
    }

    public class SubFlowInfo
    {
        public string SubFlowId { get; set; }
        public string SubFlowName { get; set; }
        public SubFlowParam SubFlowParam { get; set; }
    }

    public class SubFlowParam
    {
        public string BankNo { get; set; }
        public string BankName { get; set; }
        public int InterfaceNo { get; set; }
        public string BankCaption { get; set; }
        public string InterfaceCaption { get; set; }
        public string FilePath { get; set; }
    }

    /// <summary>
    /// A sub-flow of an opened step, with its choice and its progress.
    /// </summary>
    public class SubFlowModel : CheckedModel
    {
        private double executeTime;
        private double subFlowProgress;
        private string subFlowFormatData;

        public string SubFlowId { get; set; }
        public string SubFlowName { get; set; }
        public SubFlowParam SubFlowParam { get; set; }

        /// <summary>
        /// Seconds the last run took.
        /// </summary>
        public double ExecuteTime
        {
            get { return executeTime; }
            set
            {
                executeTime = value;
                OnPropertyChanged("ExecuteTime");
                OnPropertyChanged("ExecuteTimeStr");
            }
        }

        public string ExecuteTimeStr
        {
            get { return $"{executeTime:0.000}s"; }
        }

        public double SubFlowProgress
        {
            get { return subFlowProgress; }
            set
            {
                subFlowProgress = value;
                OnPropertyChanged("SubFlowProgress");
            }
        }

        public string SubFlowFormatData
        {
            get { return subFlowFormatData; }
            set
            {
                subFlowFormatData = value;
                OnPropertyChanged("SubFlowFormatData");
            }
        }
    }

    public class FlowLog : IFlowLog
    {
    }

    public class FlowStartInfo
    {
        public bool SkipLastFinishedSubflow { get; set; }
        public string[] SelectedSubFlowId { get; set; }
    }

    /// <summary>
    /// A step's flow as the client drives it: opened, started and closed.
    /// </summary>
    public abstract class FlowModel : BaseNotifyPropertyChanged, IFlow
    {
        private FlowStatus flowStatus;
        private bool isActive;
        private int selectedIndex;

        protected FlowModel(IBatch batch, StepInfo step)
        {
            OwnBatch = batch;
            Step = step;
            FlowName = step.FlowName;
            MenuId = step.MenuId;
            GroupId = step.GroupId;
            BusinFlow = step.BusinFlow;
            SkipLastFinishedSubflow = step.SkipLastFinishedSubflow;
            SettNodeService = new BatchSettleNode(batch);
            SubFlows = new Dictionary<string, SubFlowModel>();
            foreach (var info in step.SubFlows)
            {
                SubFlows[info.SubFlowId] = new SubFlowModel { SubFlowId = info.SubFlowId, SubFlowName = info.SubFlowName, SubFlowParam = info.SubFlowParam };
            }
        }

        public event FlowStatusChangedHandler FlowStatusChanged;

        public IBatch OwnBatch { get; }
        public StepInfo Step { get; }
        public string FlowName { get; }
        public int MenuId { get; }
        public int GroupId { get; }
        public char BusinFlow { get; }
        public bool SkipLastFinishedSubflow { get; set; }
        public ISettleNode SettNodeService { get; }
        public Dictionary<string, SubFlowModel> SubFlows { get; }

        /// <summary>
        /// The sub-flow grid's columns.
        /// </summary>
        public ObservableCollection<AppendColumn> AppendColumns { get; } = new ObservableCollection<AppendColumn>();

        public bool IsOpened { get; protected set; }

        public FlowStatus FlowStatus
        {
            get { return flowStatus; }
            set
            {
                FlowStatus oldStatus = flowStatus;
                flowStatus = value;
                OnPropertyChanged("FlowStatus");
                if (oldStatus != value)
                {
                    FlowStatusChanged?.Invoke(this, oldStatus, value);
                }
            }
        }

        /// <summary>
        /// True while the flow is busy.
        /// </summary>
        public bool IsActive
        {
            get { return isActive; }
            set
            {
                isActive = value;
                OnPropertyChanged("IsActive");
            }
        }

        /// <summary>
        /// The tab the client shows for the step.
        /// </summary>
        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                selectedIndex = value;
                OnPropertyChanged("SelectedIndex");
            }
        }

        public abstract void Open();

        public abstract void Close();

        /// <summary>
        /// Starts the step; false when the flow or the user stopped it.
        /// </summary>
        public abstract bool Start();

        /// <summary>
        /// Runs the pre-start check into the flow's check view model; null when the flow has none.
        /// </summary>
        public abstract CheckFlowViewModel CheckBeforeStart(string startInfo);

        /// <summary>
        /// The step's screen, with the flow as its DataContext.
        /// </summary>
        public abstract FrameworkElement CreateView();

        /// <summary>
        /// Checks each sub-flow's parameters: a file missing at FilePath is a blocking result (-213).
        /// </summary>
        public ITaskResult<List<CheckFlowModel>> QueryCheckFlowResult(string startInfo)
        {
            var result = new TaskResult<List<CheckFlowModel>> { Result = new List<CheckFlowModel>() };
            foreach (var subFlow in SubFlows.Values)
            {
                var param = subFlow.SubFlowParam ?? new SubFlowParam();
                bool fileExist = string.IsNullOrEmpty(param.FilePath) || File.Exists(param.FilePath);
                result.Result.Add(new CheckFlowModel
                {
                    FlowId = Step.BusinFlowId,
                    SubFlowId = subFlow.SubFlowId,
                    SubFlowName = subFlow.SubFlowName,
                    CheckResultCode = fileExist ? 0 : -213,
                    CheckResult = fileExist ? "检查通过" : $"文件不存在：{param.FilePath}",
                    ParamData = Tools.ObjectToJson(new { FileExist = fileExist, param.BankNo, param.BankName, param.InterfaceNo, Caption = subFlow.SubFlowName, param.FilePath, IsError = false, ErrorInfo = "" }),
                    CheckConfig = new CheckConfig { WarnType = '1' }
                });
            }
            return result;
        }
    }
}

namespace PELVORIO.Plugins.SettleDomain
{
    /// <summary>
    /// The settlement nodes of a batch: all of them are available to every flow.
    /// </summary>
    public class BatchSettleNode : ISettleNode
    {
        private readonly IBatch batch;

        public BatchSettleNode(IBatch batch)
        {
            this.batch = batch;
        }

        public IReadOnlyList<SettNode> GetAvailableNodesByGroupId(int groupId, char businFlow)
        {
            return batch.SettNodes;
        }

        public IEnumerable<SettNode> GetFlowAvailableNodes(FlowModel flow)
        {
            return GetAvailableNodesByGroupId(flow.GroupId, flow.BusinFlow);
        }
    }
}
