/*
 * Describes the call that fills an index table. It sends the table name together with a bank type,
 * a fund account and the adjustment and reconciliation flags, and the paired response reads
 * nothing back. The QueryIndexRequest types in this folder take a table name and an index range.
 */
using TORREBEX.Communication;
using PELVORIO.Plugins.BankSettleFlowDetail.Sdk.Response;
using PELVORIO.Plugins.SettleDomain.Sdk.Request;
using PELVORIO.Wpf.Core.Sdk;

namespace PELVORIO.Plugins.BankSettleFlowDetail.Sdk.Request
{
    /// <summary>
    /// 存管对账_插入索引表请求
    /// </summary>
    public class InsertIndexRequest : SettNodeFuncTransferRequest<
    InsertIndexResponse>
    {
        /// <summary>
        /// TableName and FundAccount start empty and the two flags start as a space, whereas
        /// EnBankNo has no initializer and stays null until set.
        /// </summary>
        public string TableName { get; set; } = "";

        /// <summary>
        /// 银行主板类型
        /// </summary>
        public string EnBankNo { get; set; }
        /// <summary>
        /// 基金账户
        /// </summary>
        public string FundAccount { get; set; } = "";

        /// <summary>
        /// 调账标识
        /// </summary>
        public char AdjustStatus { get; set; } = ' ';

        /// <summary>
        /// 对账标识
        /// </summary>
        public char CorrectCode { get; set; } = ' ';

        public override int RealFuncId { get { return 314573; } }
        public override string RealFuncName { get { return "LS_存管对账_插入索引表"; } }
        /// <summary>
        /// Requires a menu id at construction, as the other index requests do.
        /// </summary>
        public InsertIndexRequest(int menuId)
        {
            this.MenuId = menuId;
        }
        protected override void AddFuncParams(
            IT2Packer packer)

        {
            packer.AddField("table_name", MetaDataType.String, TableName);
            packer.AddField("en_bank_no", MetaDataType.String, EnBankNo);
            packer.AddField("fund_account", MetaDataType.String, FundAccount);
            packer.AddField("adjust_status", MetaDataType.Char, AdjustStatus);
            packer.AddField("correct_code", MetaDataType.Char, CorrectCode);
            }
    }
}
