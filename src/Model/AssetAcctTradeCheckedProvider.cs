/*
 * Supplies the trade reconciliation query over two tables: settbkaccotradecorrect as the source
 * and settbkaccotradecorrectindex as the index. Each override works on one settlement node.
 * InsertIndexTable asks that node to fill the index using the current filters, ClearIndexTable
 * asks it to empty the index, and GetSectionDatas reads a range of index positions. The filter
 * properties are copied into the request only when InsertIndexTable runs, so they must be set
 * before it. Every command goes through ExecuteSync with a callback that fills the returned
 * result.
 */
using TORREBEX.Communication;
using PELVORIO.Plugins.BankSettleFlowDetail.Sdk.Model;
using PELVORIO.Plugins.BankSettleFlowDetail.Sdk.Request;
using PELVORIO.Plugins.SettleDomain.Model;
using PELVORIO.Plugins.SettleDomain.Sdk.Model;
using PELVORIO.Wpf.Core.Threading;
using System.Collections.Generic;

namespace PELVORIO.Plugins.BankSettleFlowDetail.Model
{
    public class AssetAcctTradeCheckedProvider : CheckedProviderBase<AssetAcctTradeCheckedItem>
    {
        public AssetAcctTradeCheckedProvider(int menuId,IReadOnlyList<SettNode> settNodes) :
            base(menuId, settNodes) { }

        public string EnBankNo { get; set; }

        public string FundAccount { get; set; }

        public char AdjustStatus { get; set; }

        public char CorrectCode { get; set; }

        protected override string SourceTableName
        {
            get
            {
                return "settbkaccotradecorrect";
            }
        }
        protected override string IndexTableName
        {
            get
            {
                return "settbkaccotradecorrectindex";
            }
        }

        /// <summary>
        /// On success, Result holds the string returned with the reply. On failure Result stays
        /// unset and only the error message is kept.
        /// </summary>
        protected override ITaskResult InsertIndexTable(int settId)
        {
            ITaskResult<string> tresult = new TaskResult<string>();
            InsertIndexRequest requ = new InsertIndexRequest(this._menId);
            requ.TableName = this.IndexTableName;
            requ.FundAccount = FundAccount;
            requ.AdjustStatus = AdjustStatus;
            requ.CorrectCode = CorrectCode;
            requ.EnBankNo = EnBankNo;
            requ.TargetSystemId = settId;
            BankSettleFlowDetailContext.CommandManager.InsertIndexRequestCommand.ExecuteSync(requ,
                wr =>
                {
                    tresult.IsError = wr.IsError;
                    tresult.ErrorInfo = wr.ErrorMessage;
                    if (!wr.IsError)
                    {
                        tresult.Result = wr.Result;
                    }
                });
            return tresult;
        }
        /// <summary>
        /// Clearing reports ErrorPath joined with ErrorMessage as its error text, and it copies
        /// Result even when the call failed.
        /// </summary>
        protected override ITaskResult ClearIndexTable(int settId)
        {
            ITaskResult<string> tresult = new TaskResult<string>();
            ClearIndexRequest requ = new ClearIndexRequest(this._menId);
            requ.TableName = this.IndexTableName;
            requ.TargetSystemId = settId;
            BankSettleFlowDetailContext.CommandManager.ClearIndexRequestCommand.ExecuteSync(requ,
                wr =>
                {
                tresult.IsError = wr.IsError;
                tresult.ErrorInfo = wr.ErrorPath + wr.ErrorMessage;
                tresult.Result = wr.Result;
            });
            return tresult;
        }

        /// <summary>
        /// Once the callback runs, Result is a list: it is empty on error or when nothing comes
        /// back, so callers can enumerate it without a null check.
        /// </summary>
        protected override ITaskResult<List<AssetAcctTradeCheckedItem>> GetSectionDatas(Section section)
        {
            ITaskResult<List<AssetAcctTradeCheckedItem>> tresult = new TaskResult<List<AssetAcctTradeCheckedItem>>();
            QueryIndexRequest2 requ = new QueryIndexRequest2(this._menId);
            requ.BeginIndex = section.BeginIndex;
            requ.EndIndex = section.EndIndex;
            requ.TargetSystemId = section.NodeId;
            requ.TableName = this.IndexTableName;
            BankSettleFlowDetailContext.CommandManager.QueryIndexRequestCommand2.ExecuteSync(requ,
                wr =>
                {
                tresult.IsError = wr.IsError;
                tresult.ErrorInfo = wr.ErrorMessage;
                tresult.Result = new List<AssetAcctTradeCheckedItem>();
                if (!wr.IsError && wr.Result != null && wr.Result.Count > 0)
                {
                    wr.Result.ForEach(r =>
                    {
                        // Each item is stamped with the section's node, so its row can later be
                        // traced, and adjusted, on the right node.
                        r.NodeId = section.NodeId;
                        tresult.Result.Add(r);
                    });
                }
            });
            return tresult;
        }

    }
}
