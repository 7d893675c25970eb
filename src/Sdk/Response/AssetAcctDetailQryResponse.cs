/*
 * Collects balance detail rows for the balance query command: each Parser call with an unpacker
 * appends one AssetAcctDetailInfo built from it. InfoList starts empty so the command can return
 * it even when no rows arrive.
 */
using System.Collections.Generic;
using TORREBEX.Communication;
using PELVORIO.Plugins.BankSettleFlowDetail.Sdk.Model;
using PELVORIO.Wpf.Core.Sdk;

namespace PELVORIO.Plugins.BankSettleFlowDetail.Sdk.Response
{
    /// <summary>
    /// 待处理账户余额查询
    /// </summary>
    public class AssetAcctDetailQryResponse : IResponse
    {
        /// <summary>
        /// 待处理账户余额信息列表
        /// </summary>
        public List<AssetAcctDetailInfo> InfoList { get; set; }

        /// <summary>
        /// 类初始化
        /// </summary>
        public AssetAcctDetailQryResponse()
        {
            // Created here so a response with no rows yields an empty list, not null.
            InfoList = new List<AssetAcctDetailInfo>();
        }

        /// <summary>
        /// 解析响应
        /// </summary>
        /// <param name="unpacker"></param>
        public void Parser(IT2UnPacker unpacker)
        {
            // A null unpacker is skipped, so that call adds no row.
            if (unpacker != null)
            {
                InfoList.Add(new AssetAcctDetailInfo(unpacker));
            }
        }

        public void Parser(object info)
        {

        }
    }
}
