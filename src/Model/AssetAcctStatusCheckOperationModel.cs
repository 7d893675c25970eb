/*
 * Turns paged account-status reconciliation records into grid rows and sends per-row adjust
 * commands. GetPaginationDatas copies the current filters into a freshly built provider, restarts
 * paging when forced or when the provider reports a changed source, and maps each returned record
 * into an AssetAcctStatusCheckModel. Adjust sends one record's adjust request and writes the
 * returned status and remark back onto that row. The '!' key marks "no selection":
 * SaveQueryCondition writes it for an empty choice, and GetPaginationDatas sends it to the
 * provider as a space.
 */
using TORREBEX.Communication;
using PELVORIO.Plugins.SettleDomain.Model;
using PELVORIO.Plugins.SettleDomain.Sdk.Model;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Serialization;
using PELVORIO.Plugins.SettleDomain;
using PELVORIO.Wpf.Core.Threading;
using PELVORIO.Plugins.BankSettleFlowDetail.Sdk.Request;
using PELVORIO.Plugins.BankSettleFlowDetail.Sdk.Model;

namespace PELVORIO.Plugins.BankSettleFlowDetail.Model
{
    /// <summary>
    /// Pages account-status reconciliation records across settlement nodes, filters by bank, fund
    /// account, adjustment status and reconciliation result, and restores the bank, status and
    /// result filter from a saved condition.
    /// </summary>
    public class AssetAcctStatusCheckOperationModel : CheckOperationPaginationBase<AssetAcctStatusCheckModel, AssetAcctStatusCheckCondition>
    {
        readonly IEnumerable<KeyValue<char, string>> CorrectCodes;

        public AssetAcctStatusCheckOperationModel(AssetAcctStatusCheckCondition condition, IEnumerable<KeyValue<string, string>> banks,
            IEnumerable<KeyValue<char, string>> adjustStatus, IEnumerable<KeyValue<char, string>> correctCode) : base(condition)
        {
            this.CorrectCodes = correctCode;
            // A whitespace code such as a space gives no selection. Any other code is matched by
            // key against the supplied list, so a null list or a key missing from it also leaves
            // the selection null. A saved '!' is selected only if the list has a '!' entry.
            this.AdjustStatus = string.IsNullOrWhiteSpace(condition.AdjustStatus.ToString()) ? null : adjustStatus == null ? null: adjustStatus.FirstOrDefault(i => i.Key == condition.AdjustStatus);
            // The reconciliation result is restored by the same rule as the adjust status above.
            this.CorrectCode = string.IsNullOrWhiteSpace(condition.CorrectCode.ToString()) ? null : correctCode == null ? null : correctCode.FirstOrDefault(i => i.Key == condition.CorrectCode);
            // A null bank list still gives an empty collection, so BankList is not null after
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
            // The saved encoded bank selection is restored here and later copied both into each
            // provider and into the saved condition.
            this._enBankNo = condition.EnBankNo;
        }

        /// <summary>
        /// Batch number sent with every adjust request; it defaults to 0 unless set from outside.
        /// </summary>
        public int BatchNo { get; set; }

        private KeyValue<string, string> bankNo;
        public KeyValue<string, string> BankNo
        {
            get { return this.bankNo; }
            set
            {
                bankNo = value;
                OnPropertyChanged("BankNo");
            }
        }


        /// <summary>
        /// Provider from the latest GetPaginationDatas call. It stays null until the first query,
        /// and Dispose releases it.
        /// </summary>
        AssetAcctStatusCheckedProvider provider;

        private string fundAccount = string.Empty;
        public string FundAccount
        {
            get { return this.fundAccount; }
            set
            {
                fundAccount = value;
                this.OnPropertyChanged("FundAccount");
            }
        }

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

        public override ITaskResult<List<AssetAcctStatusCheckModel>> GetPaginationDatas(bool bForceInit, IReadOnlyList<SettNode> nodes)
        {
            ITaskResult<List<AssetAcctStatusCheckModel>> tresult = new TaskResult<List<AssetAcctStatusCheckModel>>();

            // A new provider is built on every query. It gets the page size and filters before
            // IsSourceChanged is called, so that check sees the current filters.
            provider = new AssetAcctStatusCheckedProvider(this.MenuId, nodes);
            provider.PageSize = this.PageSize;
            provider.EnBankNo = this._enBankNo;
            provider.FundAccount = this.FundAccount;
            // Both an empty selection and the '!' marker reach the provider as a space, so they
            // look the same to it. Any other key is sent as is.
            provider.AdjustStatus = this.AdjustStatus == null || this.AdjustStatus.Key == '!' ? ' ': this.AdjustStatus.Key;
            provider.CorrectCode = this.CorrectCode == null || this.CorrectCode.Key == '!' ? ' ': this.CorrectCode.Key;
            bool bModifySource = provider.IsSourceChanged();

            if (bForceInit || bModifySource)
            {
                // On a forced refresh or a source change IsInit is false, so Initialized runs.
                // Either way paging restarts at page 1.
                provider.IsInit = false;
                this.CurrentPageIndex = 1;
            }

            if (!provider.IsInit)
            {
                provider.Initialized();
            }

            // Converts the one-based page number to a zero-based index: page 3 gives 2, page 1
            // gives 0, and a page of 0 stays 0.
            int index = this.CurrentPageIndex == 0 ? this.CurrentPageIndex : this.CurrentPageIndex - 1;



            var pdatas = provider.QueryDatas(index);

            // Errors are copied through before mapping. On error, or when the page is empty,
            // Result is left unassigned rather than set to an empty list.
            tresult.IsError = pdatas.IsError;
            tresult.ErrorInfo = pdatas.ErrorInfo;

            if (!pdatas.IsError)
            {
                if (pdatas.Result?.Count > 0)
                {
                    tresult.Result = new List<AssetAcctStatusCheckModel>();

                    foreach (var item in pdatas.Result)
                    {
                        // Each record's info is expected to be an AssetAcctStatusInfo; the as-cast
                        // yields null for any other type.
                        AssetAcctStatusInfo aainfo = item.info as AssetAcctStatusInfo;
                        // SettId keeps the record's node so Adjust can target it. InitDate arrives
                        // as an int in yyyyMMdd form and is parsed into a DateTime through its
                        // text.
                        AssetAcctStatusCheckModel cmodel = new AssetAcctStatusCheckModel()
                        {
                            SettId = item.NodeId,
                            SerialNo = aainfo.SerialNo,
                            InitDate = Tools.FormatDateTime(aainfo.InitDate.ToString(), "yyyyMMdd"),
                            BankNo = aainfo.BankNo,
                            MoneyType = aainfo.MoneyType,
                            FundAccount = aainfo.FundAccount,
                            BankAccount = aainfo.BankAccount,
                            ClientAccount = aainfo.ClientAccount,
                            BkaccountRegflag = aainfo.BkaccountRegflag,
                            BkBkaccountRegflag = aainfo.BkBkaccountRegflag,
                            CorrectCode = aainfo.CorrectCode,
                            AdjustStatus = aainfo.AdjustStatus,
                            AdjustRemark = aainfo.AdjustRemark,
                        };

                        tresult.Result.Add(cmodel);
                    }
                }
            }

            // The record total is taken from the provider after the query, even when the query
            // failed.
            MaxRecordCount = provider.MaxRecordCount;
            return tresult;
        }

        public override void Dispose()
        {
            provider?.Dispose();
        }

        protected override ITaskResult Adjust(AssetAcctStatusCheckModel model)
        {
            ITaskResult tresult = new TaskResult();

            // Prefix for failure text, naming the reconciliation date, fund account and bank
            // account of the row being adjusted.
            string errorMessage = string.Format("对账日期:{0},资金账号:{1},银行账号:{2},错误信息:", model.InitDate.ToString("yyyy-MM-dd"), model.FundAccount, model.BankAccount);

            // The request identifies the record by node, date and serial number. The DateTime goes
            // back to a yyyyMMdd int, the reverse of the mapping in GetPaginationDatas.
            BankSettleFlowDetailContext.CommandManager.AssetAcctStatusCheckAdjustCommand.ExecuteSync(new AssetAcctStatusCheckAdjustRequest()
            {
                BatchNo = this.BatchNo,
                TargetSystemId = model.SettId,
                InitDate = int.Parse(model.InitDate.ToString("yyyyMMdd")),
                SerialNo = model.SerialNo,
                MenuId = this.MenuId
            }, wr =>
             {
                 // On failure the row is left unchanged and only the prefixed error is reported.
                 if (wr.IsError)
                 {
                     tresult.IsError = wr.IsError;
                     tresult.ErrorInfo = errorMessage + wr.ErrorMessage;
                     return;
                 }

                 // On success the new status and remark are written to the row; their setters
                 // raise PropertyChanged, so the displayed row updates.
                 if (wr.Result != null)
                 {
                     model.AdjustStatus = wr.Result.AdjustStatus;
                     model.AdjustRemark = wr.Result.AdjustRemark;
                 }
             });
            // tresult is read right after ExecuteSync, so it holds the outcome only if the
            // callback has run by then.
            return tresult;
        }

        protected override void SaveQueryCondition(AssetAcctStatusCheckCondition model)
        {
            // An empty selection is saved as the '!' marker. On reload the constructor looks it up
            // in the list, and GetPaginationDatas treats it as no filter.
            model.AdjustStatus = this.AdjustStatus == null ? '!' : this.AdjustStatus.Key;
            model.CorrectCode = this.CorrectCode == null ? '!' : this.CorrectCode.Key;
            model.EnBankNo = _enBankNo;
        }
    }
}
