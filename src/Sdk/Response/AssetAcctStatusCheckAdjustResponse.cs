/*
 * Holds the outcome of an account status adjust call: Parser copies adjust_status and
 * adjust_remark into one AssetAdjustResultInfo that the adjust command returns.
 */
using TORREBEX.Communication;
using PELVORIO.Plugins.BankSettleFlowDetail.Sdk.Model;
using PELVORIO.Wpf.Core.Sdk;

namespace PELVORIO.Plugins.BankSettleFlowDetail.Sdk.Response
{
    /// <summary>
    /// 待处理资金账户检查调整
    /// </summary>
    public class AssetAcctStatusCheckAdjustResponse : IResponse
    {
        public AssetAcctStatusCheckAdjustResponse()
        {
            // Created up front so AdjustResult is non-null even if Parser never runs.
            AdjustResult = new AssetAdjustResultInfo();
        }

        /// <summary>
        /// 调整结果
        /// </summary>
        public AssetAdjustResultInfo AdjustResult { get; private set; }

        public void Parser(object info)
        {

        }

        public void Parser(IT2UnPacker unpacker)
        {
            // Each call overwrites both fields, so after several calls the last one's values
            // remain.
            AdjustResult.AdjustStatus = unpacker.GetChar("adjust_status");
            AdjustResult.AdjustRemark = unpacker.GetStr("adjust_remark");
        }
    }
}
