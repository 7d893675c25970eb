/*
 * Describes the call that adjusts one account-status reconciliation record, picked out by its
 * initial date, serial number and settlement batch. The three integers are packed under their wire
 * names, and the request overrides the timeout. ToString gives a readable dump of the same values
 * plus MenuId.
 */
using System.Text;
using TORREBEX.Communication;
using PELVORIO.Plugins.BankSettleFlowDetail.Sdk.Response;
using PELVORIO.Plugins.SettleDomain.Sdk.Request;
using PELVORIO.Wpf.Core.Sdk;

namespace PELVORIO.Plugins.BankSettleFlowDetail.Sdk.Request
{
    /// <summary>
    /// 存管对账_账户状态对账调账请求
    /// </summary>
    public class AssetAcctStatusCheckAdjustRequest: SettNodeFuncTransferRequest<
    AssetAcctStatusCheckAdjustResponse>
    {
        /// <summary>
        /// 结算批次号
        /// </summary>
        public int BatchNo { get; set; }
        /// <summary>
        /// 初始日期
        /// </summary>
        public int InitDate { get; set; }
        /// <summary>
        /// 流水号
        /// </summary>
        public int SerialNo { get; set; }
        public override int RealFuncId { get { return 314563; } }
        public override string RealFuncName { get { return "LS_存管对账_账户状态对账调账"; } }
        /// <summary>
        /// Returns 10000 in place of the base timeout, as the other adjust requests here do; the
        /// query requests keep the base value.
        /// </summary>
        public override int RealFuncTimeOut
        {
            get { return 10000; }
        }
        protected override void AddFuncParams(
            IT2Packer packer)

        {
            packer.AddField("init_date", MetaDataType.Int, InitDate);
            packer.AddField("serial_no", MetaDataType.Int, SerialNo);
            // BatchNo travels under the wire name sett_batch_no, not batch_no.
            packer.AddField("sett_batch_no", MetaDataType.Int, BatchNo);
            }
        public override string ToString()

        {
            StringBuilder sb = new StringBuilder();
            sb.Append("{");
            sb.Append("\"InitDate\":\"" + InitDate + "\"");
            sb.Append("\"SerialNo\":\"" + SerialNo + "\"");
            sb.Append("\"MenuId\":\"" + MenuId + "\"");
            sb.Append("\"BatchNo\":\"" + BatchNo + "\"");
            sb.Append("}");
            return sb.ToString();
        }
    }
}
