/*
 * Builds the request for the transfer-detail entry query. It carries a bank type code, a position
 * value and a row count, and packs those three fields for the call. Unlike the other requests
 * here, its function number is a settable property, so a caller can point the same request at
 * another function.
 */
using TORREBEX.Communication;
using PELVORIO.Plugins.BankSettleFlowDetail.Sdk.Response;
using PELVORIO.Plugins.SettleDomain.Sdk.Request;
using PELVORIO.Wpf.Core.Sdk;

namespace PELVORIO.Plugins.BankSettleFlowDetail.Sdk.Request
{
    public class AssetAcctDetailQryRequest : SettNodeFuncTransferRequest<AssetAcctDetailQryResponse>
    {
        /// <summary>
        /// Returns FunctionId rather than a constant, so the number sent is 314569 unless a caller
        /// assigns another value first.
        /// </summary>
        public override int RealFuncId
        {
            get { return FunctionId; }
        }

        public override string RealFuncName
        {
            get { return "LS_存管对账_转账明细入账查询"; }
        }

        /// <summary>
        /// 主板类型
        /// </summary>
        public string EnBankNo { get; set; }
        /// <summary>
        /// 位置标识
        /// </summary>
        public int PositionInt { get; set; }
        /// <summary>
        /// 请求笔数
        /// </summary>
        public int RequestNum { get; set; } = 1000;
        /// <summary>
        /// 功能号
        /// </summary>
        public int FunctionId { get; set; } = 314569;


        public AssetAcctDetailQryRequest(int menuId)
        {
            this.MenuId = menuId;
        }

        protected override void AddFuncParams(
            IT2Packer packer)

        {
            packer.AddField("en_bank_no", MetaDataType.String, EnBankNo);
            packer.AddField("request_num", MetaDataType.Int, RequestNum);
            packer.AddField("position_int", MetaDataType.Int, PositionInt);
            }
    }
}
