using System.Xml.Serialization;

namespace PELVORIO.Plugins.BankSettleFlowDetail.Model
{
    /// <summary>
    /// 银行资金流水对账查询条件
    /// </summary>
    public class AssetAcctDetailCheckCondition
    {
        /// <summary>
        /// 银行编码(除证券账户外才有)
        /// </summary>
        [XmlAttribute("EnBankNo")]
        public string EnBankNo { get; set; }
    }
}
