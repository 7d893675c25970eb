/*
 * Grid row for one asset-transfer check record. FieldColumn attributes give each shown property
 * its column order, source field name, header, format, alignment and converter, while SettId and
 * SerialNo carry no such attribute. The adjust-related properties raise property-changed events,
 * so bound views refresh when an adjustment run updates them. The class implements ICheckAdjust,
 * so the pagination base's AsyncAdjust can read the row's check mark and write IsAdjust and
 * AdjustInfo back to it.
 */
using PELVORIO.Plugins.BankSettleFlowDetail.Converter;
using PELVORIO.Plugins.SettleDomain.Converter;
using PELVORIO.Plugins.SettleDomain.Model;
using System;

namespace PELVORIO.Plugins.BankSettleFlowDetail.Model
{
    /// <summary>
    /// 资产对账明细
    /// </summary>
    public class AssetTransferCheckModel : CheckedModel, ICheckAdjust
    {
        /// <summary>
        /// Starts as a space rather than the char default '\0', so a new row shows a blank status
        /// until a value is assigned.
        /// </summary>
        private char _adjustStatus = ' ';
        /// <summary>
        /// Starts empty rather than null, so the remark column shows blank on new rows.
        /// </summary>
        private string _adjustRemark = string.Empty;
        private double _adjustOccurBalance;

        /// <summary>
        /// 远程清算节点
        /// </summary>
        public int SettId { get; set; }

        /// <summary>
        /// 流水号
        /// </summary>
        public int SerialNo { get; set; }

        /// <summary>
        /// 交易日期
        /// </summary>
        [FieldColumn(Ordinal = 1, Filed = "init_date", Header = "交易日期", StringFormat = "{0:yyyy-MM-dd}")]
        public DateTime InitDate { get; set; }

        /// <summary>
        /// 数据日期
        /// </summary>
        [FieldColumn(Ordinal = 2, Filed = "occur_date", Header = "数据日期", StringFormat = "{0:yyyy-MM-dd}")]
        public DateTime OccurDate { get; set; }

        /// <summary>
        /// 银行编号
        /// </summary>
        [FieldColumn(Ordinal = 3, Filed = "bank_no", Header = "银行编号", Converter = typeof(BankArgConverter))]
        public string BankNo { get; set; }

        /// <summary>
        /// 币种
        /// </summary>
        [FieldColumn(Ordinal = 4, Filed = "money_type", Header = "币种", Converter = typeof(SettleDomain.Converter.BusinessConverter.MoneyTypeConverter))]
        public string MoneyType { get; set; }

        /// <summary>
        /// 资金账号
        /// </summary>
        [FieldColumn(Ordinal = 5, Filed = "fund_account", Header = "资金账号")]
        public string FundAccount { get; set; }

        /// <summary>
        /// 银行账号
        /// </summary>
        [FieldColumn(Ordinal = 6, Filed = "bank_account", Header = "银行账号")]
        public string BankAccount { get; set; }

        /// <summary>
        /// 资金台账
        /// </summary>
        [FieldColumn(Ordinal = 7, Filed = "client_account", Header = "资金台账")]
        public string ClientAccount { get; set; }

        /// <summary>
        /// 交易类型
        /// </summary>
        [FieldColumn(Ordinal = 8, Filed = "trans_type", Header = "交易类型", Converter = typeof(TransTypeConverter))]
        public string TransType { get; set; }

        /// <summary>
        /// 银行流水号
        /// </summary>
        [FieldColumn(Ordinal = 9, Filed = "bk_serial_no", Header = "银行流水号")]
        public string BkSerialNo { get; set; }

        /// <summary>
        /// 证券流水号
        /// </summary>
        [FieldColumn(Ordinal = 10, Filed = "sc_serial_no", Header = "证券流水号")]
        public int ScSerialNo { get; set; }

        /// <summary>
        /// 银行发生金额
        /// </summary>
        [FieldColumn(Ordinal = 11, Filed = "bk_occur_balance", Header = "银行发生金额", StringFormat = "{0:N}", ColumnAlign = SettleDomain.Model.ColumnAlign.right)]
        public double BkOccurBalance { get; set; }

        /// <summary>
        /// 证券发生金额
        /// </summary>
        [FieldColumn(Ordinal = 12, Filed = "occur_balance", Header = "证券发生金额", StringFormat = "{0:N}", ColumnAlign = SettleDomain.Model.ColumnAlign.right)]
        public double OccurBalance { get; set; }

        /// <summary>
        /// 对账结果
        /// </summary>
        [FieldColumn(Ordinal = 13, Filed = "check_result", Header = "对账结果")]
        public string CheckResult { get; set; }

        /// <summary>
        /// 调账发生金额
        /// </summary>
        [FieldColumn(Ordinal = 14, Filed = "adjust_occur_balance", Header = "调账发生金额", StringFormat = "{0:N}", ColumnAlign = SettleDomain.Model.ColumnAlign.right)]
        public double AdjustOccurBalance
        {
            get { return _adjustOccurBalance; }
            set
            {
                _adjustOccurBalance = value;
                // Bindings match the property by this string, so renaming the property means
                // changing the literal too; the same holds for every setter below.
                OnPropertyChanged("AdjustOccurBalance");
            }
        }

        /// <summary>
        /// 调账状态
        /// </summary>
        [FieldColumn(Ordinal = 15, Filed = "adjust_status", Header = "调账状态", Converter = typeof(AdjustStatusConverter))]
        public char AdjustStatus
        {
            get { return _adjustStatus; }
            set
            {
                _adjustStatus = value;
                OnPropertyChanged("AdjustStatus");
            }
        }

        /// <summary>
        /// 调账结果
        /// </summary>
        [FieldColumn(Ordinal = 16, Filed = "adjust_remark", Header = "调账结果")]
        public string AdjustRemark
        {
            get { return _adjustRemark; }
            set
            {
                _adjustRemark = value;
                OnPropertyChanged("AdjustRemark");
            }
        }

        /// <summary>
        /// 调账结果信息
        /// </summary>
        private string adjustInfo = "";
        /// <summary>
        /// Has no FieldColumn attribute; AsyncAdjust fills it with a success text or the failed
        /// call's error information.
        /// </summary>
        public string AdjustInfo
        {
            get { return adjustInfo; }
            set
            {
                adjustInfo = value;
                OnPropertyChanged("AdjustInfo");
            }
        }

        /// <summary>
        /// 是否调账成功
        /// </summary>
        private bool? isAdjust;
        /// <summary>
        /// Null means no adjustment has been tried yet, true means it succeeded, and AsyncAdjust
        /// skips the row on later runs, while false means the last try failed and the row is tried
        /// again.
        /// </summary>
        public bool? IsAdjust
        {
            get { return isAdjust; }
            set
            {
                isAdjust = value;
                OnPropertyChanged("IsAdjust");
            }
        }

        /// <summary>
        /// Explicit implementation forwarding to CheckedModel's IsChecked, so the interface and the
        /// base property read and write one shared flag.
        /// </summary>
        bool ICheckAdjust.IsChecked
        {
            get { return base.IsChecked; }
            set { base.IsChecked = value; }
        }
    }
}
