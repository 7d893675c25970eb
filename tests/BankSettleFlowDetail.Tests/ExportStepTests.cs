/*
 * Checks how the BankDataExport flow chooses sub-flows when opened, and how its header check box
 * and the per-sub-flow boxes stay in step. Open builds the flow with sub-flows A, B and C and then
 * calls Open. Chosen lists the checked ids in SubFlows order as a comma string.
 */
using PELVORIO.Plugins.BankSettleFlowDetail.Flow;
using PELVORIO.Plugins.SettleDomain.Model;
using System.Linq;
using Xunit;

namespace BankSettleFlowDetail.Tests
{
    public class ExportStepTests
    {
        private static BankDataExportFlow Open(Batch batch = null)
        {
            var flow = Host.Flow<BankDataExportFlow>("BankDataExport", batch,
                new SubFlowInfo { SubFlowId = "A" }, new SubFlowInfo { SubFlowId = "B" }, new SubFlowInfo { SubFlowId = "C" });
            flow.Open();
            return flow;
        }

        private static string Chosen(BankDataExportFlow flow)
        {
            return string.Join(",", flow.SubFlows.Values.Where(s => s.IsChecked).Select(s => s.SubFlowId));
        }

        [Fact]
        public void FirstOpenChoosesAllAndTheHeaderFollowsClicks()
        {
            var flow = Open();
            Assert.Equal("A,B,C", Chosen(flow));
            Assert.True(flow.IsHeaderChecked);

            // Unchecking one sub-flow clears the header, and setting the header checks all three
            // again.
            flow.SubFlows["B"].IsChecked = false;
            Assert.False(flow.IsHeaderChecked);
            Assert.Equal("A,C", Chosen(flow));

            flow.IsHeaderChecked = true;
            Assert.Equal("A,B,C", Chosen(flow));
        }

        [Fact]
        public void OpenRestoresTheChoiceOfTheLastStartData()
        {
            var batch = new Batch(1, Host.Nodes);
            // Saved start data names the chosen sub-flows under StartInfo.SelectedSubFlowId; only
            // A and C are restored, so the header is off.
            batch.StartData["BankDataExport"] = "{\"StartInfo\":{\"SkipLastFinishedSubflow\":false,\"SelectedSubFlowId\":\"A,C\"}}";
            var flow = Open(batch);
            Assert.Equal("A,C", Chosen(flow));
            Assert.False(flow.IsHeaderChecked);

            // Start data without StartInfo falls back to choosing every sub-flow.
            batch.StartData["BankDataExport"] = "{\"Other\":1}";
            Assert.Equal("A,B,C", Chosen(Open(batch)));
        }
    }
}
