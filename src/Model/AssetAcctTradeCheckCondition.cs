/*
 * Holds the bank, adjust-status and reconciliation-result filters for the trade reconciliation
 * view, saved as XML attributes.
 */
using System.Xml.Serialization;

namespace PELVORIO.Plugins.BankSettleFlowDetail.Model
{
    public class AssetAcctTradeCheckCondition
    {
        [XmlAttribute("EnBankNo")]
        public string EnBankNo { get; set; }

        [XmlAttribute("AdjustStatus")]
        public char AdjustStatus { get; set; }

        [XmlAttribute("CorrectCode")]
        public char CorrectCode { get; set; }
    }
}
