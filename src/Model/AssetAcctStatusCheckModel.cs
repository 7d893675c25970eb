/*
 * Display row for the bank-securities account status check. It holds one account's date, bank and
 * currency, three account numbers, the registration flags of both sides, the check result, and the
 * adjustment status and remark. Each of these is mapped to a grid column with an order, and coded
 * values also get a converter. The adjustment fields raise change notifications so a row can be
 * updated in place, and ICheckAdjust shares the inherited IsChecked flag. SettId and SerialNo
 * carry no column attribute.
 */
using PELVORIO.Plugins.BankSettleFlowDetail.Converter;
using PELVORIO.Plugins.SettleDomain.Converter.BusinessConverter;
using PELVORIO.Plugins.SettleDomain.Model;
using System;

namespace PELVORIO.Plugins.BankSettleFlowDetail.Model
{
    ///<summary>
    ///模块------银证转账流水对账(显示模型)
    /// </summary>
    public class AssetAcctStatusCheckModel : CheckedModel, ICheckAdjust
    {
        /// <summary>
        /// 节点编号
        /// </summary>
        public int SettId { get; set; }
        /// <summary>
        /// 序号
        /// </summary>
        public int SerialNo { get; set; }


        /// <summary>
        /// 划拨日期
        /// </summary
        [FieldColumn(Filed = "init_date", Header = "对账日期", Ordinal = 1, StringFormat = "{0:yyyy-MM-dd}")]
        public DateTime InitDate
        {
            get;
            set;
        }

        /// <summary>
        /// 银行编号
        /// </summary
        [FieldColumn(Filed = "bank_no", Header = "银行编号", Ordinal = 2, Converter = typeof(BankArgConverter))]
        public string BankNo
        {
            get;
            set;
        }

        /// <summary>
        /// 币种
        /// </summary
        [FieldColumn(Filed = "money_type", Header = "币种", Ordinal = 3, Converter = typeof(MoneyTypeConverter))]
        public string MoneyType
        {
            get;
            set;
        }

        /// <summary>
        /// 资金账户
        /// </summary
        [FieldColumn(Filed = "fund_account", Header = "资金账号", Ordinal = 4)]
        public string FundAccount
        {
            get;
            set;
        }

        /// <summary>
        /// 银行账号
        /// </summary
        [FieldColumn(Filed = "bank_account", Header = "银行账号", Ordinal = 5)]
        public string BankAccount
        {
            get;
            set;
        }

        /// <summary>
        /// 资金台账
        /// </summary
        [FieldColumn(Filed = "client_account", Header = "资金台账", Ordinal = 6)]
        public string ClientAccount
        {
            get;
            set;
        }

        /// <summary>
        /// 银行账户状态
        /// </summary
        [FieldColumn(Filed = "bk_bkaccount_regflag", Header = "银行账户状态", Ordinal = 7, Converter = typeof(BkAccountRegflagConverter))]
        public char BkBkaccountRegflag
        {
            get;
            set;
        }

        /// <summary>
        /// 证券账户状态
        /// </summary
        [FieldColumn(Filed = "bkaccount_regflag", Header = "证券账户状态", Ordinal = 8, Converter = typeof(BkAccountRegflagConverter))]
        public char BkaccountRegflag
        {
            get;
            set;
        }

        /// <summary>
        /// 对账结果
        /// </summary
        [FieldColumn(Filed = "correct_code", Header = "对账结果", Ordinal = 9, Converter = typeof(CorrectCodeConverter))]
        public char CorrectCode
        {
            get;
            set;
        }

        /// <summary>
        /// 调账状态
        /// </summary
        [FieldColumn(Filed = "adjust_status", Header = "调账状态", Ordinal = 10, Converter = typeof(AdjustStatusConverter))]
        public char AdjustStatus
        {
            // The getter reads the backing field declared further down.
            get { return _adjustStatus; }
            set
            {
                // The setter raises the change notification so that a cell shown through
                // AdjustStatusConverter is redrawn when the status changes.
                _adjustStatus = value;
                this.OnPropertyChanged("AdjustStatus");
            }
        }

        /// <summary>
        /// 调账结果
        /// </summary
        [FieldColumn(Filed = "adjust_remark", Header = "调账结果", Ordinal = 11)]
        public string AdjustRemark
        {
            get { return _adjustRemark; }
            set
            {
                // Notifies under "AdjustRemark" so that the remark column follows each new
                // adjustment result.
                _adjustRemark = value;
                this.OnPropertyChanged("AdjustRemark");
            }
        }



        /// <summary>
        /// The default is a space character, not '\0', until a status is assigned.
        /// </summary>
        private char _adjustStatus = ' ';
        /// <summary>
        /// Starts empty rather than null.
        /// </summary>
        private string _adjustRemark = string.Empty;

        /// <summary>
        /// Explicit ICheckAdjust member that shares the inherited IsChecked flag, so a selection
        /// made through the interface and one made on the model always agree.
        /// </summary>
        bool ICheckAdjust.IsChecked
        {
            get { return this.IsChecked; }
            set { this.IsChecked = value; }
        }

        /// <summary>
        /// 调账信息
        /// </summary>
        public string AdjustInfo
        {
            get { return adjustInfo; }
            set
            {
                adjustInfo = value;
                // Notification name must stay equal to the property name for bindings to refresh.
                this.OnPropertyChanged("AdjustInfo");
            }
        }

        /// <summary>
        /// 是否可调账
        /// </summary>
        public bool? IsAdjust
        {
            get { return isAdjust; }
            set
            {
                isAdjust = value;
                this.OnPropertyChanged("IsAdjust");
            }
        }

        /// <summary>
        /// Backing fields for AdjustInfo and IsAdjust; IsAdjust starts null, a third state beside
        /// true and false.
        /// </summary>
        private string adjustInfo = "";
        private bool? isAdjust = null;
    }
}
