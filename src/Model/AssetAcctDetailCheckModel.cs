/*
 * One display row of the bank fund flow check. For each bank and currency it holds the bank-side
 * and securities-side transfer-in and transfer-out totals and their two differences, with column
 * attributes that place each value in the grid. Adjustment state is exposed through ICheckAdjust.
 * AssetAcctDetailCheckOperationModel fills each instance from an AssetAcctDetailInfo and sets
 * SettId from the item's NodeId. InDiff and OutDiff have no field name in their attributes because
 * their values come from the subtraction in AssetAcctDetailInfo.
 */
using PELVORIO.Plugins.BankSettleFlowDetail.Converter;
using PELVORIO.Plugins.SettleDomain.Converter.BusinessConverter;
using PELVORIO.Plugins.SettleDomain.Model;
using System;

namespace PELVORIO.Plugins.BankSettleFlowDetail.Model
{
    ///<summary>
    ///调账包权模型
    /// </summary>
    public class AssetAcctDetailCheckModel : CheckedModel, ICheckAdjust
    {
        /// <summary>
        /// 节点编号
        /// </summary>
        public int SettId { get; set; }
        /// <summary>
        /// Backing field for AdjustInfo; it starts as an empty string, not null.
        /// </summary>
        private string adjustInfo = "";
        /// <summary>
        /// Starts null, a third state beside true and false, until a value is assigned through
        /// IsAdjust.
        /// </summary>
        private bool? isAdjust = null;

        /// <summary>
        /// Explicit interface member that forwards to the inherited IsChecked, so a tick made
        /// through ICheckAdjust and one made on the model are the same flag.
        /// </summary>
        bool ICheckAdjust.IsChecked
        {
            get { return this.IsChecked; }
            set { this.IsChecked = value; }
        }

        /// <summary>
        /// 银行编号
        /// 除证券账户外才有)
        /// </summary>
        [FieldColumn(Filed = "bank_no", Header = "银行编号", Ordinal = 1, Converter = typeof(BankArgConverter))]
        public string BankNo { get; set; }

        /// <summary>
        /// 币种
        /// </summary>
        [FieldColumn(Filed = "money_type", Header = "币种", Ordinal = 2, Converter = typeof(MoneyTypeConverter))]
        public string MoneyType { get; set; }

        /// <summary>
        /// 银行银证转入金额
        /// </summary>
        [FieldColumn(Filed = "bk_in_balance", Header = "银行银转证金额", Ordinal = 3)]
        public double BkInBalance { get; set; }

        /// <summary>
        /// 证券银证转入金额
        /// </summary>
        [FieldColumn(Filed = "sc_in_balance", Header = "证券银转证金额", Ordinal = 4)]
        public double ScInBalance { get; set; }

        /// <summary>
        /// 银证转入差额
        /// </summary>
        [FieldColumn(Header = "银转证差额", Ordinal = 5)]
        public double InDiff { get; set; }

        /// <summary>
        /// 银期银证转出金额
        /// </summary>
        [FieldColumn(Filed = "bk_out_balance", Header = "银行证转银金额", Ordinal = 6)]
        public double BkOutBalance { get; set; }

        /// <summary>
        /// 证券银证转出金额
        /// </summary>
        [FieldColumn(Filed = "sc_out_balance", Header = "证券证转银金额", Ordinal = 7)]
        public double ScOutBalance { get; set; }

        /// <summary>
        /// 证转银差额
        /// </summary>
        [FieldColumn(Header = "证转银差额", Ordinal = 8)]
        public double OutDiff { get; set; }

       
        /// <summary>
        /// 调账信息
        /// </summary>
        public string AdjustInfo
        {
            get { return adjustInfo; }
            set
            {
                adjustInfo = value;
                // Raises a change notification so that bound views refresh when new adjustment
                // text is written.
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
                // Notifies under the name "IsAdjust"; the string must match the property name for
                // bindings to update.
                this.OnPropertyChanged("IsAdjust");
            }
        }
    }
}
