/*
 * Maps a settlement step to the flow object that runs it, choosing by the step's business flow id
 * and passing the batch and step to that flow's constructor.
 */
using PELVORIO.Plugins.BankSettleFlowDetail.Flow;
using PELVORIO.Plugins.SettleDomain.Interface;
using PELVORIO.Plugins.SettleDomain.Model;

namespace PELVORIO.Plugins.BankSettleFlowDetail
{
    internal class BankFlowEntry : IFlowEntry
    {
        public IFlow GetFlowModel(IBatch batch, StepInfo step)
        {
            IFlow flow = null;
            switch (step.BusinFlowId)
            {
                case "BankDataDeal":
                    flow = new BankDataDealFlow(batch, step);
                    break;
                case "BankDataCheck":
                    flow = new BankDataCheckFlow(batch, step);
                    break;
                case "BankDataExport":
                    flow = new BankDataExportFlow(batch, step);
                    break;
                // Any other business flow id leaves flow null, so callers get null for steps this
                // entry does not handle.
                default:
                    break;
            }
            return flow;
        }
    }
}
