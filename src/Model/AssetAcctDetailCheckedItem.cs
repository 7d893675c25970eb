/*
 * Defines the bank fund flow check item as delivered by the backend, and the provider that fetches
 * these items through an index table. For one node, the provider builds or clears an index with
 * synchronous commands that name the index table; the build request also carries the bank code
 * filter. The provider then reads index ranges section by section. ParseUnpack decodes each
 * returned item into an AssetAcctDetailInfo, and the item is tagged with its node. The error state
 * of each command is copied into the TaskResult that is returned.
 */
using PELVORIO.Plugins.BankSettleFlowDetail.Sdk.Model;
using PELVORIO.Plugins.SettleDomain.Model;
using TORREBEX.Communication;
using System.Collections.Generic;

namespace PELVORIO.Plugins.BankSettleFlowDetail.Model
{
    /// <summary>
    ///银行资金流水对账实体
    /// </summary>
    public class AssetAcctDetailCheckedItem : CheckedItemBase
    {
        /// <summary>
        /// 当前数据节点状态
        /// </summary>      

        public AssetAcctDetailInfo Detail
        {
            get;
            set;
        }

        /// <summary>
        /// Decoding is delegated to AssetAcctDetailInfo, which also derives the two difference
        /// values.
        /// </summary>
        public override void ParseUnpack(TORREBEX.Communication.IT2UnPacker unpacker)
        {
            Detail = new AssetAcctDetailInfo(unpacker);
        }
    }

    /// <summary>
    /// 银行资金流水对账提供者
    /// </summary>
    public class AssetAcctDetailCheckedProvider : CheckedProviderBase<AssetAcctDetailCheckedItem>
    {
        /// <summary>
        /// 银行编码(除证券账户外才有)
        /// </summary>
        public string EnBankNo { get; set; } = "";
        public AssetAcctDetailCheckedProvider(int menuId, IReadOnlyList<PELVORIO.Plugins.SettleDomain.Sdk.Model.SettNode> settNodes)
            : base(menuId, settNodes)
        {
        }

        /// <summary>
        /// Source and index table names are used by the base class; the index name is also sent
        /// with every index request below.
        /// </summary>
        protected override string SourceTableName
        {
            get { return "settbkfundcheck"; }
        }

        protected override string IndexTableName
        {
            get { return "settbkfundcheckindex"; }
        }

        protected override ITaskResult InsertIndexTable(int settId)
        {
            var result = new TaskResult<string>();
            // The bank code filter travels with the build request, so it must be set on the
            // provider before the index is built.
            var request = new Sdk.Request.InsertIndexRequest(this._menId)
            {
                TableName = this.IndexTableName,
                EnBankNo=EnBankNo,
                TargetSystemId = settId,
            };
            BankSettleFlowDetailContext.CommandManager.InsertIndexRequestCommand.ExecuteSync(request, wr =>
            {
                result.IsError = wr.IsError;
                result.ErrorInfo = wr.ErrorMessage;
                // Result is copied only on success; on failure it keeps its default.
                if (!wr.IsError)
                {
                    result.Result = wr.Result;
                }
            });
            return result;
        }

        protected override ITaskResult ClearIndexTable(int settId)
        {
            var result = new TaskResult<string>();
            var request = new Sdk.Request.ClearIndexRequest(this._menId)
            {
                TableName = this.IndexTableName,
                TargetSystemId = settId,
            };
            BankSettleFlowDetailContext.CommandManager.ClearIndexRequestCommand.ExecuteSync(request, wr =>
            {
                result.IsError = wr.IsError;
                // Unlike InsertIndexTable, the error text joins ErrorPath and ErrorMessage, and
                // Result is copied whether or not the call failed.
                result.ErrorInfo = wr.ErrorPath + wr.ErrorMessage;
                result.Result = wr.Result;
            });
            return result;
        }

        protected override ITaskResult<List<AssetAcctDetailCheckedItem>> GetSectionDatas(Section section)
        {
            var result = new TaskResult<List<AssetAcctDetailCheckedItem>>();
            // The section supplies both the index range to read and the node to read it from.
            var request = new Sdk.Request.QueryIndexRequest3(base._menId)
            {
                BeginIndex = section.BeginIndex,
                EndIndex = section.EndIndex,
                TargetSystemId = section.NodeId,
                TableName = this.IndexTableName,
            };
            BankSettleFlowDetailContext.CommandManager.QueryIndexRequestCommand.ExecuteSync(request, wr =>
            {
                result.IsError = wr.IsError;
                result.ErrorInfo = wr.ErrorMessage;
                // Result is always a list, empty on error or when nothing comes back, so a caller
                // can iterate it without a null check.
                result.Result = new List<AssetAcctDetailCheckedItem>();
                if (!wr.IsError && wr.Result != null && wr.Result.Count > 0)
                {
                    wr.Result.ForEach(r =>
                    {
                        // Each item is tagged with the section's node, which later becomes the
                        // row's SettId.
                        r.NodeId = section.NodeId;
                        result.Result.Add(r);
                    });
                }
            });
            return result;
        }
    }
}
