/*
 * Holds one asset-transfer record decoded from an IT2UnPacker reply, stored in the info property
 * as an AssetTransferInfo. The provider's section query returns these items and stamps each with
 * the settlement node that produced it.
 */
using PELVORIO.Plugins.BankSettleFlowDetail.Sdk.Model;
using PELVORIO.Plugins.SettleDomain.Model;
using System;

namespace PELVORIO.Plugins.BankSettleFlowDetail.Model
{
    /// <summary>
    /// 资产对账明细
    /// </summary>
    public class AssetTransferCheckedItem : CheckedItemBase
    {
        /// <summary>
        /// 资产流水信息
        /// </summary>
        public AssetTransferInfo info { get; set; }

        /// <summary>
        /// Reads nineteen fields from the unpacker by field name and builds a new AssetTransferInfo
        /// on every call, so a second call replaces info entirely and does not merge with the
        /// earlier values. The date fields are kept as the integers the unpacker returns. Each
        /// field is read with the getter that matches its declared kind: GetInt, GetStr, GetDouble
        /// or GetChar.
        /// </summary>
        public override void ParseUnpack(TORREBEX.Communication.IT2UnPacker unpacker)
        {
            //赋值
            info = new AssetTransferInfo
            {
                /// 01	init_date	Int
                InitDate = unpacker.GetInt("init_date"),
                /// 02	serial_no	Int
                SerialNo = unpacker.GetInt("serial_no"),
                /// 03	occur_date	Int
                OccurDate = unpacker.GetInt("occur_date"),
                /// 04	bank_no	char
                BankNo = unpacker.GetStr("bank_no"),
                /// 05	money_type	char
                MoneyType = unpacker.GetStr("money_type"),
                /// 06	fund_account	char
                FundAccount = unpacker.GetStr("fund_account"),
                /// 07	bank_account	char
                BankAccount = unpacker.GetStr("bank_account"),
                /// 08	client_account	char
                ClientAccount = unpacker.GetStr("client_account"),
                /// 09	bk_trans_type	char
                BkTransType = unpacker.GetStr("bk_trans_type"),
                /// 10	bk_bk_serial_no	char(32)
                BkBkSerialNo = unpacker.GetStr("bk_bk_serial_no"),
                /// 11	bk_occur_balance	double
                BkOccurBalance = unpacker.GetDouble("bk_occur_balance"),
                /// 12	trans_type	char
                TransType = unpacker.GetStr("trans_type"),
                /// 13	bk_serial_no	char（32）
                BkSerialNo = unpacker.GetStr("bk_serial_no"),
                /// 14	sc_serial_no	Int
                ScSerialNo = unpacker.GetInt("sc_serial_no"),
                /// 15	occur_balance	Double
                OccurBalance = unpacker.GetDouble("occur_balance"),
                /// 16	correct_code	Char
                CorrectCode = unpacker.GetChar("correct_code"),
                /// 17	adjust_status	CHAR
                AdjustStatus = unpacker.GetChar("adjust_status"),
                /// 18	adjust_occur_balance	double
                AdjustOccurBalance = unpacker.GetDouble("adjust_occur_balance"),
                /// 19	adjust_remark	char(64)
                AdjustRemark = unpacker.GetStr("adjust_remark")
            };
        }
    }
}
