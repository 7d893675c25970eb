/*
 * Pages trade reconciliation records across settlement nodes and runs per-row adjust commands. The
 * constructor restores the adjust-status and result selections from a saved condition, and
 * SaveQueryCondition writes them back, using '!' for no selection. GetPaginationDatas builds a new
 * AssetAcctTradeCheckedProvider with the current filters on every call. It restarts at page 1 when
 * forced or when the provider reports a source change, then maps each record into an
 * AssetAcctTradeCheckModel. Adjust sends one record's adjust request and copies the returned
 * status and remark onto the row.
 */
using PELVORIO.Plugins.SettleDomain.Model;
using PELVORIO.Plugins.SettleDomain.Sdk.Model;
using PELVORIO.Wpf.Core.Threading;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using PELVORIO.Plugins.BankSettleFlowDetail.Sdk.Model;
using PELVORIO.Plugins.BankSettleFlowDetail.Sdk.Request;
using PELVORIO.Plugins.SettleDomain;

namespace PELVORIO.Plugins.BankSettleFlowDetail.Model
{
    public class AssetAcctTradeCheckOperationModel : CheckOperationPaginationBase<AssetAcctTradeCheckModel, AssetAcctTradeCheckCondition>
    {
        readonly IEnumerable<KeyValue<char, string>> CorrectCodes;

        public AssetAcctTradeCheckOperationModel(AssetAcctTradeCheckCondition condition, IEnumerable<KeyValue<string, string>> banks,
            IEnumerable<KeyValue<char, string>> adjustStatus, IEnumerable<KeyValue<char, string>> correctCode) : base(condition)
        {
            this.CorrectCodes = correctCode;
            // A whitespace code leaves no selection. Any other code is looked up by key, so a key
            // missing from the list, or a null list, also gives null.
            this.AdjustStatus = string.IsNullOrWhiteSpace(condition.AdjustStatus.ToString()) ? null : adjustStatus == null ? null : adjustStatus.FirstOrDefault(i => i.Key == condition.AdjustStatus);
            this.CorrectCode = string.IsNullOrWhiteSpace(condition.CorrectCode.ToString()) ? null : correctCode == null ? null : correctCode.FirstOrDefault(i => i.Key == condition.CorrectCode);
            // A null bank list gives an empty collection, so BankList is not null after
            // construction.
            if (banks != null)
            {
                this.BankList = new ObservableCollection<KeyValue<string, string>>(banks);
            }
            else
            {
                this.BankList = new ObservableCollection<KeyValue<string, string>>();
            }
            this.CheckedBankList = new ObservableCollection<KeyValue<string, string>>();
            // Encoded bank selection from the saved condition; it is passed to the provider on
            // each query and written back by SaveQueryCondition.
            this._enBankNo = condition.EnBankNo;
        }

        /// <summary>
        /// Batch number sent with each adjust request; it defaults to 0 unless set from outside.
        /// </summary>
        public int BatchNo { get; set; }

        /// <summary>
        /// Most recent provider; it is replaced on every GetPaginationDatas call and released by
        /// Dispose.
        /// </summary>
        AssetAcctTradeCheckedProvider provider;


        private KeyValue<char, string> adjustStatus;
        public KeyValue<char, string> AdjustStatus
        {
            get { return this.adjustStatus; }
            set
            {
                this.adjustStatus = value;
                this.OnPropertyChanged("AdjustStatus");
            }
        }

        private KeyValue<char, string> correctCode;
        public KeyValue<char, string> CorrectCode
        {
            get { return this.correctCode; }
            set
            {
                this.correctCode = value;
                this.OnPropertyChanged("CorrectCode");
            }
        }

        public override ITaskResult<List<AssetAcctTradeCheckModel>> GetPaginationDatas(bool bForceInit, IReadOnlyList<SettNode> nodes)
        {
            ITaskResult<List<AssetAcctTradeCheckModel>> tresult = new TaskResult<List<AssetAcctTradeCheckModel>>();

            // A fresh provider gets the page size and filters before IsSourceChanged is called, so
            // the check sees the current filters.
            provider = new AssetAcctTradeCheckedProvider(this.MenuId, nodes);
            provider.PageSize = this.PageSize;
            provider.EnBankNo = this._enBankNo;
            // An empty selection and the saved '!' marker both reach the provider as a space. For
            // example, CorrectCode '!' sends ' ', while any other key is sent unchanged.
            provider.AdjustStatus = this.AdjustStatus == null || this.AdjustStatus.Key == '!' ? ' ' : this.AdjustStatus.Key;
            provider.CorrectCode = this.CorrectCode == null || this.CorrectCode.Key == '!' ? ' ': this.CorrectCode.Key;
            bool bModifySource = provider.IsSourceChanged();

            if (bForceInit || bModifySource)
            {
                // A forced refresh or a source change clears IsInit so the index is rebuilt. Both
                // restart at page 1.
                provider.IsInit = false;
                this.CurrentPageIndex = 1;
            }

            if (!provider.IsInit)
            {
                provider.Initialized();
            }

            // Zero-based index for QueryDatas: page 2 gives 1, while pages 0 and 1 both give 0.
            int index = this.CurrentPageIndex == 0 ? this.CurrentPageIndex : this.CurrentPageIndex - 1;



            var pdatas = provider.QueryDatas(index);

            // Errors pass straight through. Result stays unassigned on error or when the page has
            // no records.
            tresult.IsError = pdatas.IsError;
            tresult.ErrorInfo = pdatas.ErrorInfo;

            if (!pdatas.IsError)
            {
                if (pdatas.Result?.Count > 0)
                {
                    tresult.Result = new List<AssetAcctTradeCheckModel>();

                    foreach (var item in pdatas.Result)
                    {
                        // Each record's info is expected to be an AssetAcctTradeInfo; for any
                        // other type the as-cast gives null.
                        AssetAcctTradeInfo aainfo = item.info as AssetAcctTradeInfo;
                        // TransType prefers the bank-side trade type and falls back to TransType
                        // only when BkTransType is null or whitespace. BkSerialNo is filled from
                        // BkBkSerialNo, and the yyyyMMdd InitDate int is parsed into a DateTime
                        // through its text.
                        AssetAcctTradeCheckModel cmodel = new AssetAcctTradeCheckModel()
                        {
                            SettId = item.NodeId,
                            SerialNo = aainfo.SerialNo,
                            InitDate = Tools.FormatDateTime(aainfo.InitDate.ToString(), "yyyyMMdd"),
                            BankNo = aainfo.BankNo,

                            MoneyType = aainfo.MoneyType,
                            FundAccount = aainfo.FundAccount,
                            BankAccount = aainfo.BankAccount,
                            ClientAccount = aainfo.ClientAccount,
                            TransType = string.IsNullOrWhiteSpace( aainfo.BkTransType)? aainfo.TransType : aainfo.BkTransType,
                            BkSerialNo = aainfo.BkBkSerialNo,
                            ScSerialNo = aainfo.ScSerialNo,
                            BktransStatus = aainfo.BktransStatus,
                            SourceFlag = aainfo.SourceFlag,
                            CorrectCode = aainfo.CorrectCode,
                            AdjustStatus = aainfo.AdjustStatus,
                            AdjustRemark = aainfo.AdjustRemark,
                        };

                        tresult.Result.Add(cmodel);
                    }
                }
            }

            // The total record count comes from the provider, even when the query failed.
            MaxRecordCount = provider.MaxRecordCount;
            return tresult;
        }

        public override void Dispose()
        {
            provider?.Dispose();
        }

        protected override ITaskResult Adjust(AssetAcctTradeCheckModel model)
        {
            ITaskResult tresult = new TaskResult();
            // Failure text starts with the row's reconciliation date, fund account and bank
            // account, which identify the row that failed.
            string errorMessage = string.Format("对账日期:{0},资金账号:{1},银行账号:{2},错误信息:", model.InitDate.ToString("yyyy-MM-dd"), model.FundAccount, model.BankAccount);

            // Node, yyyyMMdd date and serial number identify the record. The date int is rebuilt
            // from the row's DateTime.
            BankSettleFlowDetailContext.CommandManager.AssetAcctTradeCheckAdjustCommand.ExecuteSync(new AssetAcctTradeCheckAdjustRequest()
            {
                BatchNo = this.BatchNo,
                TargetSystemId = model.SettId,
                MenuId = this.MenuId,
                InitDate = int.Parse(model.InitDate.ToString("yyyyMMdd")),
                SerialNo = model.SerialNo
            }, wr =>
            {
                // A failed adjust leaves the row as it was and returns the prefixed message.
                if (wr.IsError)
                {
                    tresult.IsError = wr.IsError;
                    tresult.ErrorInfo = errorMessage + wr.ErrorMessage;
                    return;
                }

                // A successful reply updates the status and remark through their notifying
                // setters. A reply without a result changes nothing and still counts as success.
                if (wr.Result != null)
                {
                    model.AdjustStatus = wr.Result.AdjustStatus;
                    model.AdjustRemark = wr.Result.AdjustRemark;
                }
            });
            // The outcome in tresult depends on the callback having run before ExecuteSync
            // returns.
            return tresult;
        }

        protected override void SaveQueryCondition(AssetAcctTradeCheckCondition model)
        {
            // No selection is stored as '!', which GetPaginationDatas later treats the same as a
            // space.
            model.AdjustStatus = this.AdjustStatus == null ? '!' : this.AdjustStatus.Key;
            model.CorrectCode = this.CorrectCode == null ? '!' : this.CorrectCode.Key;
            model.EnBankNo = _enBankNo;
        }
    }
}
