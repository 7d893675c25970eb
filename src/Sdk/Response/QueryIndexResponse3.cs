/*
 * Collects account-detail check items from a fetch-by-index reply, one per unpacker Parser call.
 * Each item is filled by its own ParseUnpack and appended to BkfundCheckedItems.
 */
using System.Collections.Generic;
using TORREBEX.Communication;
using PELVORIO.Plugins.BankSettleFlowDetail.Model;
using PELVORIO.Wpf.Core.Sdk;

namespace PELVORIO.Plugins.BankSettleFlowDetail.Sdk.Response
{
    /// <summary>
    /// 存管对账_通过索引获取数据返回
    /// </summary>
    public class QueryIndexResponse3: IResponse
    {
        public List<AssetAcctDetailCheckedItem> BkfundCheckedItems;
        public QueryIndexResponse3()
        {
            // The list begins empty and is never cleared here, so reusing one response object
            // keeps the earlier items.
            BkfundCheckedItems = new List<AssetAcctDetailCheckedItem>();
        }

        public void Parser(IT2UnPacker unpacker)

        {
            var model = new AssetAcctDetailCheckedItem();
            model.ParseUnpack(unpacker);
            BkfundCheckedItems.Add(model);
            }

        public void Parser(object info)
        {
        }
    }
}
