/*
 * Carries the filters for the transfer reconciliation query: bank type, currency, branch, fund and
 * bank accounts, reconciliation and adjustment flags and a settlement batch, plus a position value
 * and a row count. AddFuncParams hands each of the ten properties to the packer under its wire
 * name, and ToString prints them with MenuId. The reply is parsed by
 * AssetTransferCheckQueryResponse, which adds one AssetTransferInfo per Parser call.
 */
using System.Text;
using TORREBEX.Communication;
using PELVORIO.Plugins.BankSettleFlowDetail.Sdk.Response;
using PELVORIO.Plugins.SettleDomain.Sdk.Request;
using PELVORIO.Wpf.Core.Sdk;

namespace PELVORIO.Plugins.BankSettleFlowDetail.Sdk.Request
{
    /// <summary>
    /// 存管对账_转账对账查询请求
    /// </summary>
    public class AssetTransferCheckQueryRequest : SettNodeFuncTransferRequest<
    AssetTransferCheckQueryResponse>
    {
        /// <summary>
        /// 结算批次号
        /// </summary>
        public int BatchNo { get; set; }
        /// <summary>
        /// 主板类型
        /// </summary>
        public string EnBankNo { get; set; }
        /// <summary>
        /// 币种
        /// </summary>
        public string MoneyType { get; set; }
        /// <summary>
        /// 分支机构
        /// </summary>
        public int BranchNo { get; set; }
        /// <summary>
        /// 基金账户
        /// </summary>
        public string FundAccount { get; set; }
        /// <summary>
        /// 银行账户
        /// </summary>
        public string BankAccount { get; set; }
        /// <summary>
        /// 对账标识
        /// </summary>
        public char CorrectCode { get; set; }
        /// <summary>
        /// 调账标识
        /// </summary>
        public char AdjustStatus { get; set; }
        /// <summary>
        /// 位置标识
        /// </summary>
        public int PositionInt { get; set; }
        /// <summary>
        /// 请求笔数
        /// </summary>
        public int RequestNum { get; set; } = 1000;
        /// <summary>
        /// The function number and name never vary between instances. Only these and the response
        /// type set this query apart from the status and trade queries.
        /// </summary>
        public override int RealFuncId { get { return 314555; } }
        public override string RealFuncName { get { return "LS_存管对账_转账对账查询"; } }
        /// <summary>
        /// Types follow the properties: strings are sent as String; BranchNo, RequestNum,
        /// PositionInt and BatchNo as Int; and the two flags as Char. Unset strings are passed as
        /// null and unset flags as '\0'.
        /// </summary>
        protected override void AddFuncParams(
            IT2Packer packer)

        {
            packer.AddField("en_bank_no", MetaDataType.String, EnBankNo);
            packer.AddField("money_type", MetaDataType.String, MoneyType);
            packer.AddField("branch_no", MetaDataType.Int, BranchNo);
            packer.AddField("fund_account", MetaDataType.String, FundAccount);
            packer.AddField("bank_account", MetaDataType.String, BankAccount);
            packer.AddField("correct_code", MetaDataType.Char, CorrectCode);
            packer.AddField("adjust_status", MetaDataType.Char, AdjustStatus);
            // Left at their defaults, these send request_num 1000 and position_int 0.
            packer.AddField("request_num", MetaDataType.Int, RequestNum);
            packer.AddField("position_int", MetaDataType.Int, PositionInt);
            packer.AddField("sett_batch_no", MetaDataType.Int, BatchNo);
            }

        /// <summary>
        /// Produces brace-wrapped "Name":"value" pairs with MenuId first. Chars are converted with
        /// ToString, and a null string property adds empty text.
        /// </summary>
        public override string ToString()

        {
            StringBuilder sb = new StringBuilder();
            sb.Append("{");
            sb.Append("\"MenuId\":\"" + MenuId + "\"");
            sb.Append("\"EnBankNo\":\"" + EnBankNo + "\"");
            sb.Append("\"MoneyType\":\"" + MoneyType + "\"");
            sb.Append("\"BranchNo\":\"" + BranchNo + "\"");
            sb.Append("\"FundAccount\":\"" + FundAccount + "\"");
            sb.Append("\"BankAccount\":\"" + BankAccount + "\"");
            sb.Append("\"CorrectCode\":\"" + CorrectCode.ToString() + "\"");
            sb.Append("\"AdjustStatus\":\"" + AdjustStatus.ToString() + "\"");
            sb.Append("\"RequestNum\":\"" + RequestNum + "\"");
            sb.Append("\"PositionInt\":\"" + PositionInt + "\"");
            sb.Append("\"BatchNo\":\"" + BatchNo + "\"");
            sb.Append("}");
            return sb.ToString();
        }
    }
}
