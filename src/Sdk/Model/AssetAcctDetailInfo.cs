/*
 * Holds one bank's fund flow totals for one currency, as decoded from the backend unpacker,
 * together with the two differences derived from them. The constructor decodes at once through
 * CopyFromT2UnPacker. That method can also be called again to refill an existing instance, and it
 * recomputes both differences each time.
 */
namespace PELVORIO.Plugins.BankSettleFlowDetail.Sdk.Model
{
    public class AssetAcctDetailInfo
    {
        /// <summary>
        /// 探戈 银行资金流水明细 构造函数
        /// </summary>
        /// <param name="unpacker">探戈 unpacker</param>
        public AssetAcctDetailInfo(TORREBEX.Communication.IT2UnPacker unpacker)
        {
            CopyFromT2UnPacker(unpacker);
        }
        /// <summary>
        /// 银行号
        /// </summary>
        public string BankNo
        {
            get;
            set;
        }

        /// <summary>
        /// 币种
        /// </summary>
        public string MoneyType
        {
            get;
            set;
        }

        /// <summary>
        /// 银行银证转入金额
        /// </summary>
        public double BkInBalance
        {
            get;
            set;
        }

        /// <summary>
        /// 证券银证转入金额
        /// </summary>
        public double ScInBalance
        {
            get;
            set;
        }

        /// <summary>
        /// 银证转入差额
        /// </summary>       
        public double InDiff
        {
            get;
            set;
        }

        /// <summary>
        /// 银期银证转出金额
        /// </summary>       
        public double BkOutBalance
        {
            get;
            set;
        }

        /// <summary>
        /// 证券银证转出金额
        /// </summary>       
        public double ScOutBalance
        {
            get;
            set;
        }

        /// <summary>
        /// 证转银差额
        /// </summary>       
        public double OutDiff
        {
            get;
            set;
        }

        /// <summary>
        /// 探戈数据拷贝函数
        /// </summary>
        /// <param name="unpacker">探戈 unpacker</param>
        public void CopyFromT2UnPacker(TORREBEX.Communication.IT2UnPacker unpacker)
        {
            BankNo = unpacker.GetStr("bank_no");
            MoneyType = unpacker.GetStr("money_type");
            BkInBalance = unpacker.GetDouble("bk_in_balance");
            ScInBalance = unpacker.GetDouble("sc_in_balance");
            // Computed after both transfer-in amounts are read, so this line must stay below them.
            // For example, bank 1000.00 and securities 950.00 give InDiff 50.00; a negative value
            // means the securities side is higher.
            InDiff = BkInBalance - ScInBalance;
            BkOutBalance = unpacker.GetDouble("bk_out_balance");
            ScOutBalance = unpacker.GetDouble("sc_out_balance");
            // Same rule for transfers out: bank 300 and securities 320 give OutDiff -20. Neither
            // difference is read from the unpacker.
            OutDiff = BkOutBalance - ScOutBalance;
        }
    }
}
