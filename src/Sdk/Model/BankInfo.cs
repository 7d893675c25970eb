namespace PELVORIO.Plugins.BankSettleFlowDetail.Sdk.Model
{
    /// <summary>
    /// 探戈   银行对账配置表 
    /// </summary>
    public class BankInfo
    {
        /// <summary>
        /// 银行编号 
        /// </summary>
        public string BankNo
        {
            // Bank code that other records refer to as bank_no.
            get;
            set;
        }

        /// <summary>
        /// 银行名称 
        /// </summary>
        public string BankName
        {
            get;
            set;
        }

        /// <summary>
        /// 银行类型 
        /// </summary>
        public char BankType
        {
            // Type, status and the two dates are raw codes and yyyymmdd-style ints as delivered;
            // nothing here converts them.
            get;
            set;
        }

        /// <summary>
        /// 账户启用日期 
        /// </summary>
        public int InitDate
        {
            get;
            set;
        }

        /// <summary>
        /// 账户状态 
        /// </summary>
        public char BankStatus
        {
            get;
            set;
        }

        /// <summary>
        /// 账户最新清理日期 
        /// </summary>
        public int BusinessDate
        {
            get;
            set;
        }

        /// <summary>
        /// 营业部编号
        /// </summary>
        public int BranchNo
        {
            // Branch number as an int, unlike the string bank code.
            get;
            set;
        }
    }
}
