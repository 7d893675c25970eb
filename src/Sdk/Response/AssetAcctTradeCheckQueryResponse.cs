/*
 * Builds the row list for the paged trade flow check query. Each Parser call with an unpacker maps
 * one row of fields, including both bank-side and local serial numbers, into an AssetAcctTradeInfo
 * and appends it. CommandManager uses the list's count to decide whether a full page means another
 * request. It uses the final row's PositionInt as the next starting position.
 */
using System.Collections.Generic;
using TORREBEX.Communication;
using PELVORIO.Plugins.BankSettleFlowDetail.Sdk.Model;
using PELVORIO.Wpf.Core.Sdk;

namespace PELVORIO.Plugins.BankSettleFlowDetail.Sdk.Response
{
    /// <summary>
    /// 待处理交易流水检查查询
    /// </summary>
    public class AssetAcctTradeCheckQueryResponse : IResponse
    {
        /// <summary>
        /// A fresh empty list per response means one page's count is measured by itself; a page
        /// with no rows leaves it empty, and that count of 0 ends paging.
        /// </summary>
        public AssetAcctTradeCheckQueryResponse()
        {
            AssetAcctTradeList = new List<AssetAcctTradeInfo>();
        }

        /// <summary>
        /// 待处理交易流水检查查询集合
        /// </summary>
        public List<AssetAcctTradeInfo> AssetAcctTradeList { get; private set; }

        public void Parser(object info)
        {

        }

        public void Parser(IT2UnPacker unpacker)
        {
            // Field types follow the unpacker getters: both bk_sc_serial_no and sc_serial_no are
            // read with GetInt. Changing a getter changes the property type it must match.
            AssetAcctTradeInfo assetAcctTradeInfo = new AssetAcctTradeInfo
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
                PositionInt = unpacker.GetInt("position_int")
            };
            // Rows keep arrival order, so the last one appended is the one whose PositionInt
            // becomes the next request's cursor.
            AssetAcctTradeList.Add(assetAcctTradeInfo);
        }
    }
}
