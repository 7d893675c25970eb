// Stand-in for the client's plug-in interfaces (PELVORIO.Plugins.SettleDomain.Interface).
using PELVORIO.Plugins.SettleDomain.Model;
using PELVORIO.Plugins.SettleDomain.Sdk.Model;
using System.Collections.Generic;

namespace PELVORIO.Plugins.SettleDomain.Interface
{
    /// <summary>
    /// What a plug-in gives the client: the flow of a batch step, or null for a step it lacks.
    /// </summary>
    public interface IFlowEntry
    {
        IFlow GetFlowModel(IBatch batch, StepInfo step);
    }

    public interface IFlow
    {
    }

    public interface IFlowLog
    {
    }

    public interface IBatch
    {
        int BatchNo { get; }

        /// <summary>
        /// The settlement nodes the batch runs on.
        /// </summary>
        IReadOnlyList<SettNode> SettNodes { get; }

        /// <summary>
        /// The step engine's last start data of each step, by step id.
        /// </summary>
        IDictionary<string, string> StartData { get; }
    }

    public interface ISettleNode
    {
        IReadOnlyList<SettNode> GetAvailableNodesByGroupId(int groupId, char businFlow);
        IEnumerable<SettNode> GetFlowAvailableNodes(FlowModel flow);
    }
}
