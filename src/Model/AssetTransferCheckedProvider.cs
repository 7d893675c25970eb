/*
 * Supplies asset-transfer check items through CheckedProviderBase and points it at the
 * settbktranscorrect source table and the settbktranscorrectindex index table. The four filter
 * properties are read when InsertIndexTable builds its request for a settlement node, so they have
 * to be set before that call. ClearIndexTable sends only the index table and node. GetSectionDatas
 * also sends an index range. Each call goes through a command in BankSettleFlowDetailContext's
 * command manager, and its callback copies the reply's error state and result into a TaskResult.
 */
using PELVORIO.Plugins.BankSettleFlowDetail.Sdk.Model;
using PELVORIO.Plugins.SettleDomain.Model;
using PELVORIO.Plugins.SettleDomain.Sdk.Model;
using PELVORIO.Wpf.Core.Threading;
using System.Collections.Generic;

namespace PELVORIO.Plugins.BankSettleFlowDetail.Model
{
    public class AssetTransferCheckedProvider : CheckedProviderBase<AssetTransferCheckedItem>
    {
        public AssetTransferCheckedProvider(int menuId, IReadOnlyList<SettNode> settNodes) : base(menuId, settNodes)
        {

        }

        public string EnBankNo { get; set; }

        public string FundAccount { get; set; }

        public char AdjustStatus { get; set; }

        public char CorrectCode { get; set; }

        protected override string SourceTableName => "settbktranscorrect";

        protected override string IndexTableName => "settbktranscorrectindex";

        protected override ITaskResult InsertIndexTable(int settId)
        {
            ITaskResult<string> result = new TaskResult<string>();
            var request = new Sdk.Request.InsertIndexRequest(_menId)
            {
                /// 表名 传sett表名
                TableName = IndexTableName,
                FundAccount = FundAccount,
                AdjustStatus = AdjustStatus,
                CorrectCode = CorrectCode,
                EnBankNo = EnBankNo,
                /// 清算节点id
                TargetSystemId = settId
            };

            // Result is copied only when the reply has no error, so a failed insert returns a null
            // Result together with the error text.
            BankSettleFlowDetailContext.CommandManager.InsertIndexRequestCommand.ExecuteSync(request, wr =>
            {
                result.IsError = wr.IsError;
                result.ErrorInfo = wr.ErrorMessage;
                if (!wr.IsError)
                {
                    result.Result = wr.Result;
                }
            });
            return result;
        }

        protected override ITaskResult ClearIndexTable(int settId)
        {
            ITaskResult<string> result = new TaskResult<string>();
            var request = new Sdk.Request.ClearIndexRequest(_menId)
            {
                TableName = IndexTableName,
                TargetSystemId = settId
            };

            BankSettleFlowDetailContext.CommandManager.ClearIndexRequestCommand.ExecuteSync(request, wr =>
            {
                result.IsError = wr.IsError;
                // Unlike the other two calls, the error text here puts the error path before the
                // message, and Result is copied even when the reply is an error.
                result.ErrorInfo = wr.ErrorPath + wr.ErrorMessage;
                result.Result = wr.Result;
            });
            return result;
        }

        protected override ITaskResult<List<AssetTransferCheckedItem>> GetSectionDatas(Section section)
        {
            ITaskResult<List<AssetTransferCheckedItem>> result = new TaskResult<List<AssetTransferCheckedItem>>();
            var request = new Sdk.Request.QueryIndexRequest0(_menId)
            {
                BeginIndex = section.BeginIndex,
                EndIndex = section.EndIndex,

                TargetSystemId = section.NodeId,
                TableName = IndexTableName
            };

            BankSettleFlowDetailContext.CommandManager.QueryIndexRequestCommand0.ExecuteSync(request, wr =>
            {
                result.IsError = wr.IsError;
                result.ErrorInfo = wr.ErrorMessage;
                // The list exists before any check, so a failed or empty reply still yields an
                // empty list rather than null, and IsError tells the two cases apart.
                result.Result = new List<AssetTransferCheckedItem>();

                if (!wr.IsError && wr.Result != null && wr.Result.Count > 0)
                {
                    wr.Result.ForEach(r =>
                    {
                        // Each item is tagged with the section's node id, so it records which
                        // settlement node returned it.
                        r.NodeId = section.NodeId;
                        result.Result.Add(r);
                    }
                    );
                }

            });

            return result;
        }
    }
}
