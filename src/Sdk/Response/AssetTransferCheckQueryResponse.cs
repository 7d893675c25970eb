/*
 * Collects the rows returned by the transfer reconciliation query. Each call to the unpacker
 * overload of Parser reads one set of fields into a new AssetTransferInfo: the record identifiers,
 * the bk_ and other transfer fields, the reconciliation and adjustment flags and the position
 * value. The new item is then appended to AssetTransferList.
 */
using System.Collections.Generic;
using TORREBEX.Communication;
using PELVORIO.Plugins.BankSettleFlowDetail.Sdk.Model;
using PELVORIO.Wpf.Core.Sdk;

namespace PELVORIO.Plugins.BankSettleFlowDetail.Sdk.Response
{
    /// <summary>
    /// 存管对账_转账对账查询返回
    /// </summary>
    public class AssetTransferCheckQueryResponse: IResponse
    {
        public AssetTransferCheckQueryResponse()
        {
            // The list is created once and has a private setter, so it is never null and only
            // grows; nothing here clears it between calls.
            AssetTransferList = new List<AssetTransferInfo>();
        }

        /// <summary>
        /// 转账对账查询结果
        /// </summary>
        public List<AssetTransferInfo> AssetTransferList { get; private set; }

        public void Parser(object info)
        {
            }

        public void Parser(IT2UnPacker unpacker)

        {
            // Field types mirror the wire: dates and serial numbers are read as int, balances as
            // double and flags as char. bk_serial_no is read as a string, while sc_serial_no is an
            // int.
            AssetTransferInfo result = new AssetTransferInfo()
            {
                InitDate = unpacker.GetInt("init_date"),
                SerialNo = unpacker.GetInt("serial_no"),
                OccurDate = unpacker.GetInt("occur_date"),
                BankNo = unpacker.GetStr("bank_no"),
                MoneyType = unpacker.GetStr("money_type"),
                FundAccount = unpacker.GetStr("fund_account"),
                BankAccount = unpacker.GetStr("bank_account"),
                ClientAccount = unpacker.GetStr("client_account"),
                BkTransType = unpacker.GetStr("bk_trans_type"),
                BkBkSerialNo = unpacker.GetStr("bk_bk_serial_no"),
                BkOccurBalance = unpacker.GetDouble("bk_occur_balance"),
                TransType = unpacker.GetStr("trans_type"),
                BkSerialNo = unpacker.GetStr("bk_serial_no"),
                ScSerialNo = unpacker.GetInt("sc_serial_no"),
                OccurBalance = unpacker.GetDouble("occur_balance"),
                CorrectCode = unpacker.GetChar("correct_code"),
                AdjustStatus = unpacker.GetChar("adjust_status"),
                AdjustOccurBalance = unpacker.GetDouble("adjust_occur_balance"),
                AdjustRemark = unpacker.GetStr("adjust_remark"),
                PositionInt = unpacker.GetInt("position_int"),
            };
            AssetTransferList.Add(result);
            }
    }
}
