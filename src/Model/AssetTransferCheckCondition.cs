/*
 * Query filter for asset-transfer checks, carried as XML attributes: bank number, fund account and
 * two single-character codes; XmlSerializer writes a char attribute as its numeric code.
 */
using System.Xml;
using System.Xml.Serialization;

namespace PELVORIO.Plugins.BankSettleFlowDetail.Model
{
    public class AssetTransferCheckCondition
    {
        [XmlAttribute("EnBankNo")]
        public string EnBankNo { get; set; }

        [XmlAttribute("FundAccount")]
        public string FundAccount { get; set; }

        [XmlAttribute("AdjustStatus")]
        public char AdjustStatus { get; set; }

        [XmlAttribute("CorrectCode")]
        public char CorrectCode { get; set; }
    }
}
