/*
 * Paged controller for the bank fund flow check. Each page request builds an
 * AssetAcctDetailCheckedProvider for the given nodes. It rebuilds the provider's index when the
 * call is forced or the provider reports changed source data, then queries one page and turns each
 * AssetAcctDetailCheckedItem into an AssetAcctDetailCheckModel row. The bank code filter is taken
 * from the condition at construction, sent to the provider on every page request and written back
 * by SaveQueryCondition. Dispose releases the last provider created.
 */
using PELVORIO.Plugins.BankSettleFlowDetail.Sdk.Model;
using PELVORIO.Plugins.SettleDomain.Model;
using PELVORIO.Plugins.SettleDomain.Sdk.Model;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace PELVORIO.Plugins.BankSettleFlowDetail.Model
{
    /// <summary>
    /// 桌面流水对账业务模型
    /// </summary>
    public class AssetAcctDetailCheckOperationModel : CheckOperationPaginationBase<AssetAcctDetailCheckModel, AssetAcctDetailCheckCondition>
    {
        /// <summary>
        /// Replaced on every GetPaginationDatas call; the reference is kept so that Dispose can
        /// release the latest provider.
        /// </summary>
        private AssetAcctDetailCheckedProvider provider = null;
        public AssetAcctDetailCheckOperationModel(AssetAcctDetailCheckCondition condition, IList<KeyValue<string, string>> bankList)
            : base(condition)
        {
            // A null bank list becomes an empty collection, so bindings never see null;
            // CheckedBankList always starts empty.
            if (bankList != null)
            {
                this.BankList = new ObservableCollection<KeyValue<string, string>>(bankList);
            }
            else
            {
                this.BankList = new ObservableCollection<KeyValue<string, string>>();
            }
            this.CheckedBankList = new ObservableCollection<KeyValue<string, string>>();
            // The bank code filter is copied once from the condition; later page requests use this
            // copy, not the condition object.
            this._enBankNo = condition.EnBankNo;
        }
        public int BatchNo { get; set; }

        public override PELVORIO.Plugins.SettleDomain.Model.ITaskResult<List<AssetAcctDetailCheckModel>> GetPaginationDatas(bool bForceInit, IReadOnlyList<PELVORIO.Plugins.SettleDomain.Sdk.Model.SettNode> nodes)
        {
            var result = new TaskResult<List<AssetAcctDetailCheckModel>>();

            // EnBankNo is set on the new provider here so that InsertIndexTable, which sends it
            // with the index build request, sees the current filter.
            provider = new AssetAcctDetailCheckedProvider(this.MenuId, nodes)
            {
                PageSize = this.PageSize,
                EnBankNo = this._enBankNo,
            };
            bool bSourceChanged = provider.IsSourceChanged();

            // A forced reload or changed source data clears IsInit, so the index is rebuilt below,
            // and resets to the first page.
            if (bForceInit || bSourceChanged)
            {
                provider.IsInit = false;
                this.CurrentPageIndex = 1;
            }
            if (!provider.IsInit)
            {
                provider.Initialized();
            }

            // CurrentPageIndex is 1-based, while QueryDatas takes a 0-based index. Page 3 becomes
            // 2, and 0 or a negative value becomes 0.
            int pageIndex = CurrentPageIndex > 0 ? CurrentPageIndex - 1 : 0;
            var pr = provider.QueryDatas(pageIndex);
            result.IsError = pr.IsError;
            result.ErrorInfo = pr.ErrorInfo;
            // On error, or when the query returns no rows, result.Result stays null rather than
            // becoming an empty list.
            if (!pr.IsError)
            {
                if (pr.Result?.Count > 0)
                {
                    result.Result = new List<AssetAcctDetailCheckModel>();
                    foreach (var item in pr.Result)
                    {
                        AssetAcctDetailInfo iteminfo = item.Detail;
                        // SettId comes from item.NodeId, which GetSectionDatas sets to the
                        // section's node, so each row keeps the node it was read from.
                        AssetAcctDetailCheckModel model = new AssetAcctDetailCheckModel()
                        {
                            SettId = item.NodeId,
                            BankNo = iteminfo.BankNo,
                            MoneyType = iteminfo.MoneyType,
                            BkInBalance = iteminfo.BkInBalance,
                            ScInBalance = iteminfo.ScInBalance,
                            InDiff = iteminfo.InDiff,
                            BkOutBalance = iteminfo.BkOutBalance,
                            ScOutBalance = iteminfo.ScOutBalance,
                            OutDiff = iteminfo.OutDiff
                        };
                        result.Result.Add(model);
                    }
                }
            }
            // The total record count is copied even when the query failed, so paging shows
            // whatever the provider last reported.
            this.MaxRecordCount = provider.MaxRecordCount;
            return result;
        }

        public override void Dispose()
        {
            if (this.provider != null)
            {
                this.provider.Dispose();
            }
        }

        protected override ITaskResult Adjust(AssetAcctDetailCheckModel model)
        {
            return new TaskResult();
        }

        protected override void SaveQueryCondition(AssetAcctDetailCheckCondition model)
        {
            // Writes the stored bank code back into the given condition, so the saved condition
            // carries the filter in use.
            model.EnBankNo = this._enBankNo;
        }
    }
}
