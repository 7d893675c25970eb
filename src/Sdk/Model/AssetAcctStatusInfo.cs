namespace PELVORIO.Plugins.BankSettleFlowDetail.Sdk.Model
{
    /// <summary>
    /// One account-status check row as read back from the status index table; filled by
    /// AssetAcctStatusCheckedItem.ParseUnpack, not by its own constructor.
    /// </summary>
    public class AssetAcctStatusInfo
    {
        /// <summary>
        /// 划拨日期
        /// </summary
        public int InitDate
        {
            // Dates are kept as int as delivered by the unpacker, not as DateTime.
            get;
            set;
        }

        /// <summary>
        /// 流水号
        /// </summary
        public int SerialNo
        {
            get;
            set;
        }

        /// <summary>
        /// 发生日期
        /// </summary
        public int OccurDate
        {
            get;
            set;
        }

        /// <summary>
        /// 银行编号
        /// </summary
        public string BankNo
        {
            get;
            set;
        }

        /// <summary>
        /// 币种
        /// </summary
        public string MoneyType
        {
            get;
            set;
        }

        /// <summary>
        /// 资金账户
        /// </summary
        public string FundAccount
        {
            get;
            set;
        }

        /// <summary>
        /// 银行账号
        /// </summary
        public string BankAccount
        {
            get;
            set;
        }

        /// <summary>
        /// 资金台账
        /// </summary
        public string ClientAccount
        {
            get;
            set;
        }

        /// <summary>
        /// 银行账户状态
        /// </summary
        public char BkBkaccountRegflag
        {
            // The two registration flags below are single characters from the packet; their
            // meaning is resolved for display by BkAccountRegflagConverter.
            get;
            set;
        }


        /// <summary>
        /// 证券账户状态
        /// </summary
        public char BkaccountRegflag
        {
            // Broker-side counterpart of the bank-side flag above; the two are shown side by side
            // for comparison.
            get;
            set;
        }

        /// <summary>
        /// 银行转账状态
        /// </summary
        public char BktransStatus
        {
            // Not set by AssetAcctStatusCheckedItem.ParseUnpack, so it keeps the default char
            // value for rows built there.
            get;
            set;
        }

        /// <summary>
        /// 对账结果
        /// </summary
        public char CorrectCode
        {
            get;
            set;
        }

        /// <summary>
        /// 调账状态
        /// </summary
        public char AdjustStatus
        {
            get;
            set;
        }

        /// <summary>
        /// 调账结果
        /// </summary
        public string AdjustRemark
        {
            get;
            set;
        }

        /// <summary>
        /// 探戈 资金流水状态对账 字段偏移地址
        /// </summary
        public int PositionInt { get; set; }
    }
}
