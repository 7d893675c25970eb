/*
 * Exposes whether a flow-detail table's header checkbox is checked, read-only.
 */
namespace PELVORIO.Plugins.BankSettleFlowDetail.Flow
{
    public interface IFlowDetailChecked
    {
        /// <summary>
        /// 表头是否选中
        /// </summary>
        bool IsHeaderChecked { get; }
    }
}
