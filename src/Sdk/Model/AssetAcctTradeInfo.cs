namespace PELVORIO.Plugins.BankSettleFlowDetail.Sdk.Model
{
    /// <summary>
    /// One bank-securities transfer record with bank-side and broker-side serial numbers, check
    /// result and adjustment state.
    /// </summary>
    public class AssetAcctTradeInfo
    {
        /// <summary>
        /// 划拨日期
        /// </summary
        public int InitDate
        {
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
        /// 银行转账类型 
        /// </summary
        public string BkTransType
        {
            get;
            set;
        }

        /// <summary>
        /// 银行返回流水
        /// </summary
        public string BkBkSerialNo
        {
            get;
            set;
        }

        /// <summary>
        /// Broker serial number as held on the bank side, an int unlike the string bank serial
        /// numbers.
        /// </summary>
        public int BkScSerialNo
        {
            get;
            set;
        }

        /// <summary>
        /// Single-character source marker taken as delivered; no values are interpreted in this
        /// class.
        /// </summary>
        public char SourceFlag
        {
            get;
            set;
        }

        /// <summary>
        /// 证转银转账类型 
        /// </summary
        public string TransType
        {
            get;
            set;
        }

        /// <summary>
        /// 笔数
        /// </summary
        public string BkSerialNo
        {
            get;
            set;
        }

        /// <summary>
        /// Broker-side serial number, paired with BkScSerialNo above when records are matched.
        /// </summary>
        public int ScSerialNo
        {
            get;
            set;
        }

        /// <summary>
        /// 银行转账状态
        /// </summary
        public char BktransStatus
        {
            // Status, check result and adjustment fields are single characters whose meaning is
            // resolved by converters when shown.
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
        /// 探戈 银证转账流水状态对账 字段偏移地址
        /// </summary
        public int PositionInt
        {
            // Position offset of this record within the index table it was read from.
            get;
            set;
        }
    }

}
