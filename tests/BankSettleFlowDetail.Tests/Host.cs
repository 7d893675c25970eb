using PELVORIO.Framework;
using PELVORIO.NodeService;
using PELVORIO.Plugins.BankSettleFlowDetail;
using PELVORIO.Plugins.BankSettleFlowDetail.Flow;
using PELVORIO.Plugins.BankSettleFlowDetail.Sdk;
using PELVORIO.Plugins.SettleDomain;
using PELVORIO.Plugins.SettleDomain.Model;
using PELVORIO.Plugins.SettleDomain.Sdk.Model;
using PELVORIO.Wpf.Core.Sdk;
using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BankSettleFlowDetail.Tests
{
    /// <summary>
    /// The client's setup as the plug-in meets it: ApiHandler over the node service, filled from nodes.json.
    /// </summary>
    internal static class Host
    {
        public static readonly SettlementNodeService Service = new SettlementNodeService();
        public static readonly SettNode[] Nodes = { new SettNode { NodeId = 1 }, new SettNode { NodeId = 2 } };

        static Host()
        {
            PelvorioContext.ApiHandler = new ApiHandler(Service);
        }

        public static CommandManager Reset()
        {
            Service.Load(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "nodes.json")));
            return BankSettleFlowDetailContext.CommandManager;
        }

        /// <summary>
        /// The flow the plug-in gives for a step of a new batch on both nodes.
        /// </summary>
        public static T Flow<T>(string stepId, Batch batch = null, params SubFlowInfo[] subFlows) where T : FlowModel
        {
            var step = new StepInfo { BusinFlowId = stepId, FlowName = stepId, MenuId = 7, SubFlows = new System.Collections.Generic.List<SubFlowInfo>(subFlows) };
            return (T)Tools.CreateFlowEntry(typeof(BankDataDealFlow).Assembly).GetFlowModel(batch ?? new Batch(1, Nodes), step);
        }
    }
}
