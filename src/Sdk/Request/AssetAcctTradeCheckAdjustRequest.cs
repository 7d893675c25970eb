/*
 * Describes the call that adjusts one account-trade reconciliation record, identified by initial
 * date, serial number and settlement batch. AddFuncParams packs those three integers and the
 * timeout is overridden. ToString renders them, with MenuId, as quoted name/value pairs.
 */
using System.Text;
using TORREBEX.Communication;
using PELVORIO.Plugins.BankSettleFlowDetail.Sdk.Response;
using PELVORIO.Plugins.SettleDomain.Sdk.Request;
using PELVORIO.Wpf.Core.Sdk;

namespace PELVORIO.Plugins.BankSettleFlowDetail.Sdk.Request
{
    /// <summary>
    /// 存管对账_账户交易对账调账请求
    /// </summary>
    public class AssetAcctTradeCheckAdjustRequest: SettNodeFuncTransferRequest<
    AssetAcctTradeCheckAdjustResponse>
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
        public override int RealFuncId { get { return 314564; } }
        public override string RealFuncName { get { return "LS_存管对账_账户交易对账调账"; } }
        /// <summary>
        /// 10000 replaces the base timeout here and in the other adjust requests, while the query
        /// requests do not override it.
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
            // The wire name for BatchNo is sett_batch_no, so the property name and the field name
            // differ.
            packer.AddField("sett_batch_no", MetaDataType.Int, BatchNo);
            }
        public override string ToString()

        {
            // ToString writes InitDate first and MenuId third, an order unrelated to the packing
            // order.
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
