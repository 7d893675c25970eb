/*
 * Query filter for the account status check, stored as XML attributes: a bank code, an adjustment
 * status and a check result, the last two as single characters.
 */
using System.Xml.Serialization;

namespace PELVORIO.Plugins.BankSettleFlowDetail.Model
{
    /// <summary>
    /// 银行资金流水对账查询条件
    /// </summary>
    public class AssetAcctStatusCheckCondition
    {
        /// <summary>
        /// 银行编码(除证券账户外才有)
        /// </summary>
        [XmlAttribute("EnBankNo")]
        public string EnBankNo { get; set; }
        /// <summary>
        /// The adjustment status filter, stored as a one-character attribute.
        /// </summary>
        [XmlAttribute("AdjustStatus")]
        public char AdjustStatus { get; set; }
        /// <summary>
        /// 对账结果
        /// </summary>
        [XmlAttribute("CorrectCode")]
        public char CorrectCode { get; set; }
    }
}
