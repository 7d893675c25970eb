/*
 * Groups four check-condition sections for XML serialization under an AssetCheckCondition root,
 * each written as a child element of the same name. The constructor creates every section, so a
 * new instance serializes with all four elements present and callers can set fields on them
 * without null checks.
 */
using System.Xml;
using System.Xml.Serialization;

namespace PELVORIO.Plugins.BankSettleFlowDetail.Model
{
    [XmlRoot("AssetCheckCondition")]
    public  class AssetCheckCondition
    {
        /// <summary>
        /// XmlSerializer calls this constructor before reading the XML, so any section element
        /// absent from the input keeps the empty object created here rather than becoming null.
        /// </summary>
        public AssetCheckCondition()
        {
            AssetTransferCheckCondition = new AssetTransferCheckCondition();
            AssetAcctTradeCheckCondition = new AssetAcctTradeCheckCondition();
            AssetAcctStatusCheckCondition = new AssetAcctStatusCheckCondition();
            AssetAcctDetailCheckCondition = new AssetAcctDetailCheckCondition();
        }

        [XmlElement("AssetTransferCheckCondition")]
        public AssetTransferCheckCondition AssetTransferCheckCondition { get; set; }

        [XmlElement("AssetAcctTradeCheckCondition")]
        public AssetAcctTradeCheckCondition AssetAcctTradeCheckCondition { get; set; }

        [XmlElement("AssetAcctStatusCheckCondition")]
        public AssetAcctStatusCheckCondition AssetAcctStatusCheckCondition { get; set; }

        [XmlElement("AssetAcctDetailCheckCondition")]
        public AssetAcctDetailCheckCondition AssetAcctDetailCheckCondition { get; set; }


    }
}
