/*
 * Checks that the flow entry from the plug-in's assembly maps each of the three step ids to its
 * own flow model and answers null for any other id.
 */
using PELVORIO.Plugins.BankSettleFlowDetail.Flow;
using PELVORIO.Plugins.SettleDomain;
using PELVORIO.Plugins.SettleDomain.Model;
using PELVORIO.Plugins.SettleDomain.Sdk.Model;
using Xunit;

namespace BankSettleFlowDetail.Tests
{
    public class StepMappingTests
    {
        [Fact]
        public void FlowEntryGivesTheFlowOfTheThreeStepsOnly()
        {
            var entry = Tools.CreateFlowEntry(typeof(BankDataDealFlow).Assembly);
            var batch = new Batch(1, new[] { new SettNode { NodeId = 1 } });

            Assert.IsType<BankDataDealFlow>(entry.GetFlowModel(batch, new StepInfo { BusinFlowId = "BankDataDeal" }));
            Assert.IsType<BankDataCheckFlow>(entry.GetFlowModel(batch, new StepInfo { BusinFlowId = "BankDataCheck" }));
            Assert.IsType<BankDataExportFlow>(entry.GetFlowModel(batch, new StepInfo { BusinFlowId = "BankDataExport" }));
            // Matching is case-sensitive: a lower-case id, like an empty one, maps to no flow.
            Assert.Null(entry.GetFlowModel(batch, new StepInfo { BusinFlowId = "bankdatacheck" }));
            Assert.Null(entry.GetFlowModel(batch, new StepInfo { BusinFlowId = "" }));
        }
    }
}
