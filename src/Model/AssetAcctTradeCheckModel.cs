/*
 * Describes one trade reconciliation row for display. The FieldColumn attributes give each shown
 * property its field name, header and column order from 1 to 14, and coded values also get a
 * converter for display text. AdjustStatus, AdjustRemark, AdjustInfo and IsAdjust raise
 * PropertyChanged, so an adjust result appears without reloading; the other properties do not
 * notify.
 */
using PELVORIO.Plugins.BankSettleFlowDetail.Converter;
using PELVORIO.Plugins.SettleDomain.Converter.BusinessConverter;
using PELVORIO.Plugins.SettleDomain.Model;
using System;

namespace PELVORIO.Plugins.BankSettleFlowDetail.Model
{
    public class AssetAcctTradeCheckModel : CheckedModel, ICheckAdjust
    {
        /// <summary>
        /// Rows start with a space status and an empty remark until record data or an adjust result
        /// replaces them.
        /// </summary>
        private char _adjustStatus = ' ';
        private string _adjustRemark = string.Empty;

        /// <summary>
        /// Settlement node the row came from; Adjust sends it as the request's TargetSystemId.
        /// </summary>
        public int SettId { get; set; }

        /// <summary>
        /// Record serial number, sent together with SettId and InitDate to identify the row in an
        /// adjust request.
        /// </summary>
        public int SerialNo { get; set; }

        [FieldColumn(Ordinal = 1, Filed = "init_date", Header = "对账日期", StringFormat = "{0:yyyy-MM-dd}")]
        public DateTime InitDate { get; set; }

        [FieldColumn(Ordinal = 2, Filed = "bank_no", Header = "银行编号", Converter = typeof(BankArgConverter))]
        public string BankNo { get; set; }

        [FieldColumn(Ordinal = 3, Filed = "fund_account", Header = "资金账号")]
        public string FundAccount { get; set; }

        [FieldColumn(Ordinal = 4, Filed = "money_type", Header = "币种", Converter = typeof(MoneyTypeConverter))]
        public string MoneyType { get; set; }

        [FieldColumn(Ordinal = 5, Filed = "bank_account", Header = "银行账号")]
        public string BankAccount { get; set; }

        [FieldColumn(Ordinal = 6, Filed = "client_account", Header = "资金台账")]
        public string ClientAccount { get; set; }

        [FieldColumn(Ordinal = 7, Filed = "trans_type", Header = "交易类型", Converter = typeof(TransTypeConverter))]
        public string TransType { get; set; }

        [FieldColumn(Ordinal = 8, Filed = "bk_serial_no", Header = "银行流水号")]
        public string BkSerialNo { get; set; }

        [FieldColumn(Ordinal = 9, Filed = "sc_serial_no", Header = "证券流水号")]
        public Int32 ScSerialNo { get; set; }

        [FieldColumn(Ordinal = 10, Filed = "bktrans_status", Header = "证券委托类型", Converter = typeof(BkTransStatusConverter))]
        public char BktransStatus { get; set; }

        [FieldColumn(Ordinal = 11, Filed = "source_flag", Header = "发起方",Converter=typeof(SourceFlagConverter))]
        public char SourceFlag { get; set; }

        [FieldColumn(Ordinal = 12, Filed = "correct_code", Header = "对账结果", Converter = typeof(CorrectCodeConverter))]
        public char CorrectCode { get; set; }

        [FieldColumn(Ordinal = 13, Filed = "adjust_status", Header = "调账状态", Converter = typeof(AdjustStatusConverter))]
        public char AdjustStatus
        {
            get
            {
                return this._adjustStatus;
            }
            set
            {
                this._adjustStatus = value;
                this.OnPropertyChanged("AdjustStatus");
            }
        }

        [FieldColumn(Ordinal = 14, Filed = "adjust_remark", Header = "调账结果")]
        public string AdjustRemark
        {
            get
            {
                return this._adjustRemark;
            }
            set
            {
                this._adjustRemark = value;
                this.OnPropertyChanged("AdjustRemark");
            }
        }

        private string adjustInfo = "";
        public string AdjustInfo
        {
            get
            {
                return this.adjustInfo;
            }
            set
            {
                this.adjustInfo = value;
                this.OnPropertyChanged("AdjustInfo");
            }
        }


        /// <summary>
        /// Three-state flag: null when unset, otherwise true or false.
        /// </summary>
        private bool? isAdjust;

        public bool? IsAdjust
        {
            get { return this.isAdjust; }
            set
            {
                this.isAdjust = value;
                this.OnPropertyChanged("IsAdjust");
            }
        }



        /// <summary>
        /// Explicit interface implementation that forwards to the base IsChecked. Code that sees
        /// the row as an ICheckAdjust therefore reads and writes the same checked state as code
        /// using CheckedModel.
        /// </summary>
        bool ICheckAdjust.IsChecked
        {
            get
            {
                return base.IsChecked;
            }

            set
            {
                IsChecked = value;
            }
        }
    }
}
