/*
 * Holds the outcome of a transfer reconciliation adjustment. The unpacker overload of Parser reads
 * the adjustment status, remark and adjusted amount into one AssetAdjustResultInfo.
 */
using TORREBEX.Communication;
using PELVORIO.Plugins.BankSettleFlowDetail.Sdk.Model;
using PELVORIO.Wpf.Core.Sdk;

namespace PELVORIO.Plugins.BankSettleFlowDetail.Sdk.Response
{
    /// <summary>
    /// 存管对账_转账对账调账返回
    /// </summary>
    public class AssetTransferCheckAdjustResponse: IResponse
    {
        public AssetTransferCheckAdjustResponse()
        {
            // Created here so AdjustResult is never null after construction. Its setter is
            // private, so Parser fills this same object in place and a later call overwrites
            // earlier values.
            AdjustResult = new AssetAdjustResultInfo();
        }

        /// <summary>
        /// 调账结果
        /// </summary>
        public AssetAdjustResultInfo AdjustResult { get; private set; }

        public void Parser(object info)
        {
            }

        public void Parser(IT2UnPacker unpacker)

        {
            AdjustResult.AdjustStatus = unpacker.GetChar("adjust_status");
            AdjustResult.AdjustRemark = unpacker.GetStr("adjust_remark");
            AdjustResult.AdjustOccurBalance = unpacker.GetDouble("adjust_occur_balance");
        }
    }
}
