/*
 * Builds the row list for the paged account status check query. Each Parser call with an unpacker
 * reads one row's fields into an AssetAcctStatusInfo and appends it. CommandManager reads this
 * list after every page, takes its count to decide whether to fetch again, and takes the last
 * row's PositionInt as the next cursor.
 */
using System.Collections.Generic;
using TORREBEX.Communication;
using PELVORIO.Plugins.BankSettleFlowDetail.Sdk.Model;
using PELVORIO.Wpf.Core.Sdk;

namespace PELVORIO.Plugins.BankSettleFlowDetail.Sdk.Response
{
    /// <summary>
    /// 待处理资金账户检查查询
    /// </summary>
    public class AssetAcctStatusCheckQueryResponse : IResponse
    {
        public AssetAcctStatusCheckQueryResponse()
        {
            // A new list per response object means each page is counted alone; CommandManager
            // merges pages into its own result list.
            AssetAcctStatusList = new List<AssetAcctStatusInfo>();
        }

        /// <summary>
        /// 资金账户检查查询集合
        /// </summary>
        public List<AssetAcctStatusInfo> AssetAcctStatusList { get; private set; }

        public void Parser(object info)
        {

        }

        public void Parser(IT2UnPacker unpacker)
        {
            // PositionInt is read too: the paging loop copies it from the last row as its cursor.
            AssetAcctStatusInfo assetAcctStatusInfo = new AssetAcctStatusInfo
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
                AdjustRemark = unpacker.GetStr("adjust_remark"),
                PositionInt = unpacker.GetInt("position_int")
            };
            // Append order is the order the paging loop relies on: LastOrDefault picks this list's
            // final row as the cursor.
            AssetAcctStatusList.Add(assetAcctStatusInfo);
        }
    }
}
