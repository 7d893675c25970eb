/*
 * Reply type for the index-filling call. Both Parser overloads have empty bodies, so nothing from
 * the reply is kept.
 */
using TORREBEX.Communication;
using PELVORIO.Wpf.Core.Sdk;

namespace PELVORIO.Plugins.BankSettleFlowDetail.Sdk.Response
{
    /// <summary>
    /// 存管对账_插入索引表返回
    /// </summary>
    public class InsertIndexResponse: IResponse
    {
        public void Parser(IT2UnPacker unpacker)

        {
            }

        public void Parser(object info)
        {
        }
    }
}
