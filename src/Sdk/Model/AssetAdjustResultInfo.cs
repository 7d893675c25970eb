/*
 * Carries one adjustment outcome: the adjusted amount, a status character and a remark text, with
 * no behavior.
 */
namespace PELVORIO.Plugins.BankSettleFlowDetail.Sdk.Model
{
    public class AssetAdjustResultInfo
    {
        public double AdjustOccurBalance { get; set; }
        /// <summary>
        /// 调账结果
        /// </summary
        public char AdjustStatus { get; set; }
        /// <summary>
        /// 调账结果
        /// </summary
        public string AdjustRemark { get; set; }
    }
}
