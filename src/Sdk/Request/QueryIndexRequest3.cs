/*
 * Describes the fetch-by-index call whose rows are parsed into account-detail check items by
 * QueryIndexResponse3. The table name and the begin and end index are the only packed fields.
 */
using TORREBEX.Communication;
using PELVORIO.Plugins.BankSettleFlowDetail.Sdk.Response;
using PELVORIO.Plugins.SettleDomain.Sdk.Request;
using PELVORIO.Wpf.Core.Sdk;

namespace PELVORIO.Plugins.BankSettleFlowDetail.Sdk.Request
{
    /// <summary>
    /// 存管对账_通过索引获取数据请求
    /// </summary>
    public class QueryIndexRequest3 : SettNodeFuncTransferRequest<
    QueryIndexResponse3>
    {
        public string TableName { get; set; }
        public int BeginIndex { get; set; }
        public int EndIndex { get; set; }

        /// <summary>
        /// Shares function 314574 with QueryIndexRequest0 to 2; the response type is what makes
        /// this request read detail rows.
        /// </summary>
        public override int RealFuncId { get { return 314574; } }
        public override string RealFuncName { get { return "LS_存管对账_通过索引获取数据"; } }
        public QueryIndexRequest3(int menuId)
        {
            this.MenuId = menuId;
        }
        protected override void AddFuncParams(
            IT2Packer packer)

        {
            packer.AddField("table_name", MetaDataType.String, TableName);
            packer.AddField("begin_index", MetaDataType.Int, BeginIndex);
            packer.AddField("end_index", MetaDataType.Int, EndIndex);
            }
    }
}
