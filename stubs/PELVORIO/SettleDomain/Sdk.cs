// Stand-in for the client's settlement request and node types (PELVORIO.Plugins.SettleDomain.Sdk).
using TORREBEX.Communication;

namespace PELVORIO.Plugins.SettleDomain.Sdk.Model
{
    public class SettNode
    {
        public int NodeId { get; set; }
    }

    /// <summary>
    /// How a pre-start check result is weighed: WarnType '2' makes a warning blocking.
    /// </summary>
    public class CheckConfig
    {
        public char WarnType { get; set; }
    }

    /// <summary>
    /// One sub-flow's pre-start check result; ParamData is the JSON of what was checked.
    /// </summary>
    public class CheckFlowModel
    {
        public string FlowId { get; set; }
        public string SubFlowId { get; set; }
        public string SubFlowName { get; set; }
        public int CheckResultCode { get; set; }
        public string CheckResult { get; set; }
        public string ParamData { get; set; }
        public CheckConfig CheckConfig { get; set; }
    }
}

namespace PELVORIO.Plugins.SettleDomain.Sdk.Request
{
    /// <summary>
    /// A request for one function of the settlement node named by TargetSystemId.
    /// </summary>
    public abstract class SettNodeFuncTransferRequest
    {
        public int MenuId { get; set; }
        public int TargetSystemId { get; set; }
        public abstract int RealFuncId { get; }
        public abstract string RealFuncName { get; }

        /// <summary>
        /// Milliseconds the function may run.
        /// </summary>
        public virtual int RealFuncTimeOut
        {
            get { return 5000; }
        }

        protected abstract void AddFuncParams(IT2Packer packer);

        public void Pack(IT2Packer packer)
        {
            AddFuncParams(packer);
        }
    }

    public abstract class SettNodeFuncTransferRequest<TResponse> : SettNodeFuncTransferRequest
    {
    }
}
