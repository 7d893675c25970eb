/*
 * Reads one trade reconciliation record from an unpacker into an AssetAcctTradeInfo. Each field is
 * fetched by its column name with the reader that matches its type: GetInt for dates and numeric
 * serial numbers, GetChar for one-character codes, and GetStr for the rest. Every call replaces
 * info, so an item holds only the last record parsed.
 */
using TORREBEX.Communication;
using PELVORIO.Plugins.BankSettleFlowDetail.Sdk.Model;
using PELVORIO.Plugins.SettleDomain.Model;

namespace PELVORIO.Plugins.BankSettleFlowDetail.Model
{
    public class AssetAcctTradeCheckedItem : CheckedItemBase
    {
        public AssetAcctTradeInfo info { get; set; }

        /// <summary>
        /// bk_bk_serial_no and bk_serial_no are separate columns read into separate properties, as
        /// are bk_sc_serial_no and sc_serial_no.
        /// </summary>
        public override void ParseUnpack(IT2UnPacker unpacker)
        {
            info = new AssetAcctTradeInfo()
            {
                InitDate = unpacker.GetInt("init_date"),
                SerialNo = unpacker.GetInt("serial_no"),
                OccurDate = unpacker.GetInt("occur_date"),
                BankNo = unpacker.GetStr("bank_no"),
                MoneyType = unpacker.GetStr("money_type"),
                FundAccount = unpacker.GetStr("fund_account"),
                BankAccount = unpacker.GetStr("bank_account"),
                ClientAccount = unpacker.GetStr("client_account"),
                TransType = unpacker.GetStr("trans_type"),
                BkTransType = unpacker.GetStr("bk_trans_type"),
                BkBkSerialNo = unpacker.GetStr("bk_bk_serial_no"),
                BkScSerialNo = unpacker.GetInt("bk_sc_serial_no"),
                SourceFlag = unpacker.GetChar("source_flag"),
                BkSerialNo = unpacker.GetStr("bk_serial_no"),
                ScSerialNo = unpacker.GetInt("sc_serial_no"),
                CorrectCode = unpacker.GetChar("correct_code"),
                AdjustStatus = unpacker.GetChar("adjust_status"),
                AdjustRemark = unpacker.GetStr("adjust_remark"),
                BktransStatus = unpacker.GetChar("bktrans_status")
            };
        }
    }
}
