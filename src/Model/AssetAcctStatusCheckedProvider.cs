/*
 * Fetches account status check rows for each node through an index table. InsertIndexTable builds
 * the index with the current filters, ClearIndexTable removes it, and GetSectionDatas reads one
 * index range and tags each item with its node. All three run their command synchronously and copy
 * its error state into a TaskResult. The filter properties must hold their intended values before
 * the index is built, because the build request is the only one of the three that sends them.
 */
using TORREBEX.Communication;
using PELVORIO.Plugins.SettleDomain.Model;
using System.Collections.Generic;
using PELVORIO.Plugins.SettleDomain.Sdk.Model;
using PELVORIO.Plugins.BankSettleFlowDetail.Sdk.Request;

namespace PELVORIO.Plugins.BankSettleFlowDetail.Model
{
    public class AssetAcctStatusCheckedProvider : CheckedProviderBase<AssetAcctStatusCheckedItem>
    {


        public AssetAcctStatusCheckedProvider(int menuId, IReadOnlyList<SettNode> settNodes)
            : base(menuId, settNodes)
        {
        }
        /// <summary>
        /// 银行号
        /// </summary>
        public string EnBankNo
        {
            get;
            set;
        }

        /// <summary>
        /// 证券营业部
        /// </summary>
        public string FundAccount
        {
            get;
            set;
        }

        /// <summary>
        /// 调账状态
        /// </summary>
        public char AdjustStatus
        {
            get;
            set;
        }

        /// <summary>
        /// 银证对账结果
        /// </summary>
        public char CorrectCode
        {
            get;
            set;
        }

        /// <summary>
        /// The base class uses these two table names; IndexTableName is also sent with every
        /// request below.
        /// </summary>
        protected override string SourceTableName
        {
            get { return "settbkaccostatuscorrect"; }
        }

        protected override string IndexTableName
        {
            get { return "settbkaccostatuscorrectindex"; }
        }

        protected override ITaskResult InsertIndexTable(int settId)
        {
            var result = new TaskResult<string>();
            // All four filters go with the build request together with the index table name. A
            // char filter that was never set is sent as '\0', and a string filter as null.
            var request = new InsertIndexRequest(this._menId)
            {
                TableName = this.IndexTableName,
                FundAccount = this.FundAccount,
                AdjustStatus = this.AdjustStatus,
                CorrectCode = this.CorrectCode,
                EnBankNo = this.EnBankNo,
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
            var request = new ClearIndexRequest(this._menId)
            {
                TableName = this.IndexTableName,
                TargetSystemId = settId,
            };
            BankSettleFlowDetailContext.CommandManager.ClearIndexRequestCommand.ExecuteSync(request, wr =>
            {
                result.IsError = wr.IsError;
                // The error text joins ErrorPath and ErrorMessage, and Result is copied whether or
                // not the call failed.
                result.ErrorInfo = wr.ErrorPath + wr.ErrorMessage;
                result.Result = wr.Result;
            });
            return result;
        }

        protected override ITaskResult<List<AssetAcctStatusCheckedItem>> GetSectionDatas(Section section)
        {
            var result = new TaskResult<List<AssetAcctStatusCheckedItem>>();
            // Uses QueryIndexRequest1 and QueryIndexRequestCommand1, whose results are
            // AssetAcctStatusCheckedItem entries.
            var request = new QueryIndexRequest1(base._menId)
            {
                BeginIndex = section.BeginIndex,
                EndIndex = section.EndIndex,
                TargetSystemId = section.NodeId,
                TableName = this.IndexTableName,
            };
            BankSettleFlowDetailContext.CommandManager.QueryIndexRequestCommand1.ExecuteSync(request, wr =>
            {
                result.IsError = wr.IsError;
                result.ErrorInfo = wr.ErrorMessage;
                // Result is always a list, empty on error or when nothing comes back.
                result.Result = new List<AssetAcctStatusCheckedItem>();
                if (!wr.IsError && wr.Result != null && wr.Result.Count > 0)
                {
                    wr.Result.ForEach(r =>
                    {
                        // Each item is tagged with the section's node so that a caller can tell
                        // which node it came from.
                        r.NodeId = section.NodeId;
                        result.Result.Add(r);
                    });
                }
            });
            return result;
        }
    }
}
