/*
 * Describes the call that clears an index table named by TableName. The only packed field is
 * table_name, and the paired response reads nothing back.
 */
using TORREBEX.Communication;
using PELVORIO.Plugins.BankSettleFlowDetail.Sdk.Response;
using PELVORIO.Plugins.SettleDomain.Sdk.Request;
using PELVORIO.Wpf.Core.Sdk;

namespace PELVORIO.Plugins.BankSettleFlowDetail.Sdk.Request
{
    /// <summary>
    /// 存管对账_清楚索引表请求
    /// </summary>
    public class ClearIndexRequest : 
                  SettNodeFuncTransferRequest<ClearIndexResponse>
    {
        public string TableName { get; set; } = "";
        public override int RealFuncId
        {
            get { return 314572; }
        }

        public override string RealFuncName
        {
            get { return "LS_存管对账_清楚索引表"; }
        }
        /// <summary>
        /// The menu id is taken at construction, and this is the only constructor, so the request
        /// cannot be created without one.
        /// </summary>
        public ClearIndexRequest(int menuId)
        {
            this.MenuId = menuId;
        }

        protected override void AddFuncParams(
            IT2Packer packer)

        {
            packer.AddField("table_name", MetaDataType.String, TableName);
            }
    }
}
