/*
 * Decodes one account status check row from the backend unpacker into an AssetAcctStatusInfo,
 * reading each value by field name. The status provider's section query returns these items.
 */
using TORREBEX.Communication;
using PELVORIO.Plugins.BankSettleFlowDetail.Sdk.Model;
using PELVORIO.Plugins.SettleDomain.Model;

namespace PELVORIO.Plugins.BankSettleFlowDetail.Model
{
    public class AssetAcctStatusCheckedItem : CheckedItemBase
    {
        /// <summary>
        /// 当前数据节点状态
        /// </summary>
        public AssetAcctStatusInfo info { get; set; }

        /// <summary>
        /// 解码
        /// </summary>
        /// <param name="unpacker"></param>
        public override void ParseUnpack(TORREBEX.Communication.IT2UnPacker unpacker)
        {
            // Each call replaces info with a new object. Dates are read as integers. BktransStatus
            // and PositionInt are not read and keep their defaults, '\0' and 0.
            this.info = new AssetAcctStatusInfo()
            {
                InitDate = unpacker.GetInt("init_date"),
                SerialNo = unpacker.GetInt("serial_no"),
                OccurDate = unpacker.GetInt("occur_date"),
                BankNo = unpacker.GetStr("bank_no"),
                MoneyType = unpacker.GetStr("money_type"),
                FundAccount = unpacker.GetStr("fund_account"),
                BankAccount = unpacker.GetStr("bank_account"),
                ClientAccount = unpacker.GetStr("client_account"),
                BkBkaccountRegflag = unpacker.GetChar("bk_bkaccount_regflag"),
                BkaccountRegflag = unpacker.GetChar("bkaccount_regflag"),
                CorrectCode = unpacker.GetChar("correct_code"),
                AdjustStatus = unpacker.GetChar("adjust_status"),
                AdjustRemark = unpacker.GetStr("adjust_remark")                
            };
        }
    }
}
