/*
 * Describes the depository parameter query, which sends a single bank_no string and expects a list
 * of bank records back in BankArgQueryResponse. ToString shows MenuId and BankNo.
 */
using System.Text;
using TORREBEX.Communication;
using PELVORIO.Plugins.BankSettleFlowDetail.Sdk.Response;
using PELVORIO.Plugins.SettleDomain.Sdk.Request;
using PELVORIO.Wpf.Core.Sdk;

namespace PELVORIO.Plugins.BankSettleFlowDetail.Sdk.Request
{
    /// <summary>
    /// 存管日终_存管参数查询请求
    /// </summary>
    public class BankArgQueryRequest : SettNodeFuncTransferRequest<
    BankArgQueryResponse>
    {
        /// <summary>
        /// 存管参数值
        /// </summary>
        public string BankNo { get; set; } = " ";

        public override int RealFuncId { get { return 314568; } }
        public override string RealFuncName { get { return "LF_存管日终_存管参数查询"; } }
        protected override void AddFuncParams(
            IT2Packer packer)

        {
            // BankNo starts as a single space rather than null, so a request sent without setting
            // it passes " " as bank_no.
            packer.AddField("bank_no", MetaDataType.String, BankNo);
            }

        public override string ToString()

        {
            StringBuilder sb = new StringBuilder();
            sb.Append("{");
            sb.Append("\"MenuId\":\"" + MenuId + "\"");
            sb.Append("\"BankNo\":\"" + BankNo + "\"");
            sb.Append("}");
            return sb.ToString();
        }
    }
}
