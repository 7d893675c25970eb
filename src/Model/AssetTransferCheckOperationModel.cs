/*
 * Backs a paged view of asset transfer reconciliation results. It turns the user's filters into a
 * query provider, converts each returned record into a row model with a readable check result, and
 * sends single-row adjustment requests. GetPaginationDatas builds a new provider from the current
 * filters on every call and reads one page from it. Filter choices are persisted through
 * SaveQueryCondition, where an empty choice is stored as '!'. The correct-code options passed to
 * the constructor are kept to label each row's result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PELVORIO.Plugins.SettleDomain;
using PELVORIO.Plugins.SettleDomain.Model;
using System.Collections.ObjectModel;
using System.Windows;
using PELVORIO.Wpf.Core;
using PELVORIO.Plugins.SettleDomain.Sdk.Model;
using PELVORIO.Plugins.BankSettleFlowDetail.Sdk.Model;
using PELVORIO.Plugins.BankSettleFlowDetail.Sdk.Request;
using PELVORIO.Framework;

namespace PELVORIO.Plugins.BankSettleFlowDetail.Model
{
    public class AssetTransferCheckOperationModel : CheckOperationPaginationBase<AssetTransferCheckModel, AssetTransferCheckCondition>
    {
        /// <summary>
        /// Option list that turns a record's correct code into the check-result text. When it is
        /// null, every row reports an unknown type.
        /// </summary>
        private readonly IEnumerable<KeyValue<char, String>> CorrectCodes;

        /// <summary>
        /// Replaced on each GetPaginationDatas call; Dispose releases whichever one was created
        /// last.
        /// </summary>
        private AssetTransferCheckedProvider provider;

        public AssetTransferCheckOperationModel(AssetTransferCheckCondition condition,
            IEnumerable<KeyValue<String, String>> banks, IEnumerable<KeyValue<char, String>> adjustStatus,
            IEnumerable<KeyValue<char, String>> correctCode)
            : base(condition)
        {
            CorrectCodes = correctCode;
            // A whitespace key in the condition selects nothing. Otherwise the option with the
            // same key is chosen, or null when no option matches or no options are given. A saved
            // '!' therefore selects nothing unless an option uses '!' as its key.
            AdjustStatus = string.IsNullOrWhiteSpace(condition.AdjustStatus.ToString()) ? null :
                adjustStatus!=null ? adjustStatus.FirstOrDefault(i => i.Key == condition.AdjustStatus):null;
            CorrectCode = string.IsNullOrWhiteSpace(condition.CorrectCode.ToString()) ? null :
                correctCode != null ? correctCode.FirstOrDefault(i => i.Key == condition.CorrectCode) : null;
            // A null bank list becomes an empty collection, so BankList is never null.
            if (banks != null) BankList = new ObservableCollection<KeyValue<string, string>>(banks);
            else BankList = new ObservableCollection<KeyValue<string, string>>();
            CheckedBankList = new ObservableCollection<KeyValue<string, string>>();
            _enBankNo = condition.EnBankNo;
        }

        /// <summary>
        /// 批号
        /// </summary>
        public int BatchNo { get; set; }


        #region binding property

        String fundAccount = String.Empty;
        /// <summary>
        /// 资金账号
        /// </summary>
        public String FundAccount
        {
            get { return fundAccount; }
            set
            {
                fundAccount = value;
                OnPropertyChanged("FundAccount");
            }
        }

        KeyValue<char, string> adjustStatus;
        /// <summary>
        /// 调帐状态
        /// </summary>
        public KeyValue<char, string> AdjustStatus
        {
            get { return adjustStatus; }
            set
            {
                adjustStatus = value;
                OnPropertyChanged("AdjustStatus");
            }
        }

        KeyValue<char, string> correctCode;
        /// <summary>
        /// 业务类型
        /// </summary>
        public KeyValue<char, string> CorrectCode
        {
            get { return correctCode; }
            set
            {
                correctCode = value;
                OnPropertyChanged("CorrectCode");
            }
        }

        #endregion

        public override ITaskResult<List<AssetTransferCheckModel>> GetPaginationDatas(bool bForceInit, IReadOnlyList<SettNode> nodes)
        {
            ITaskResult<List<AssetTransferCheckModel>> result = new TaskResult<List<AssetTransferCheckModel>>();
            provider = new AssetTransferCheckedProvider(this.MenuId, nodes);
            provider.PageSize = this.PageSize;
            provider.EnBankNo = _enBankNo;
            // Null or the '!' key (what SaveQueryCondition stores for no choice) is sent to the
            // provider as a space.
            provider.AdjustStatus = AdjustStatus == null || AdjustStatus.Key == '!' ? ' ' : AdjustStatus.Key;
            provider.CorrectCode = CorrectCode == null || CorrectCode.Key == '!' ? ' ' : CorrectCode.Key;
            provider.FundAccount = FundAccount;
            bool bSourceChanged = provider.IsSourceChanged();
            // A forced reload or a source change sets IsInit to false so Initialized runs below.
            // Either way paging restarts at the first page.
            if (bForceInit || bSourceChanged) { provider.IsInit = false; this.CurrentPageIndex = 1; }
            if (!provider.IsInit) provider.Initialized();

            // Converts the one-based page number to the provider's zero-based index: page 3
            // queries index 2, while 0 is passed through unchanged instead of becoming -1.
            int pageIndex = CurrentPageIndex == 0 ? this.CurrentPageIndex : this.CurrentPageIndex - 1;
            ITaskResult<List<AssetTransferCheckedItem>> datas = provider.QueryDatas(pageIndex);
            // Errors are copied through as they are. Result stays null when the query fails or
            // returns no rows, so callers must handle a null list.
            result.IsError = datas.IsError;
            result.ErrorInfo = datas.ErrorInfo;

            if (!datas.IsError)
            {
                if (datas.Result?.Count > 0)
                {
                    result.Result = new List<AssetTransferCheckModel>();
                    foreach (var item in datas.Result)
                    {
                        AssetTransferInfo sourceObj = item.info;

                        // Bank-side values take priority: TransType and BkSerialNo fall back to
                        // the system values only when the bank fields are blank.
                        AssetTransferCheckModel model = new AssetTransferCheckModel
                        {
                             SettId = item.NodeId,
                             SerialNo = sourceObj.SerialNo,
                             InitDate  = sourceObj.InitDate.ToString().FormatDateTime("yyyyMMdd"),
                             OccurDate = sourceObj.OccurDate.ToString().FormatDateTime("yyyyMMdd"),
                             BankNo = sourceObj.BankNo,
                             MoneyType = sourceObj.MoneyType,
                             FundAccount = sourceObj.FundAccount,
                             BankAccount = sourceObj.BankAccount,
                             ClientAccount = sourceObj.ClientAccount,
                             TransType = string.IsNullOrWhiteSpace(sourceObj.BkTransType) ? sourceObj.TransType : sourceObj.BkTransType,
                             BkSerialNo = string.IsNullOrWhiteSpace(sourceObj.BkBkSerialNo) ? sourceObj.BkSerialNo : sourceObj.BkBkSerialNo,
                             ScSerialNo = sourceObj.ScSerialNo,
                             BkOccurBalance = sourceObj.BkOccurBalance,
                             OccurBalance = sourceObj.OccurBalance,
                             AdjustOccurBalance = sourceObj.AdjustOccurBalance,
                             AdjustStatus = sourceObj.AdjustStatus,
                             AdjustRemark = sourceObj.AdjustRemark
                        };

                        // Records with transfer type AQ and code 'S' get a message carrying the
                        // bank request status instead of the option label.
                        if (sourceObj.TransType=="AQ" && sourceObj.CorrectCode == 'S')
                        {
                            model.CheckResult = string.Format("存管结息同步银行不成功,请求状态:{0}", sourceObj.BktransStatus);
                        }
                        else
                        {
                            KeyValue<char,string> code = CorrectCodes?.FirstOrDefault(i => i.Key == sourceObj.CorrectCode);
                            // A code missing from the options produces an unknown-type message
                            // ending in the raw code, so 'X' yields text ending in X.
                            model.CheckResult = code != null ? code.Value : string.Format("未知类型:{0}", sourceObj.CorrectCode);
                        }
                        result.Result.Add(model);
                    }
                }
            }
            // Updated even after an error, taking whatever count the provider holds.
            this.MaxRecordCount = provider.MaxRecordCount;
            return result;
        }

        public override void Dispose()
        {
            provider?.Dispose();
        }

        protected override ITaskResult Adjust(AssetTransferCheckModel model)
        {
            ITaskResult result = new TaskResult();
            // The prefix names the reconciliation date, fund account and bank account, so an error
            // message identifies which row failed.
            string errorMessage = String.Format("对账日期:{0},资金账号:{1},银行账号:{2},错误信息:",
                model.InitDate.ToString("yyyy-MM-dd"), model.FundAccount, model.BankAccount);
            // The result is filled only inside the callback and returned after ExecuteSync, so it
            // relies on the callback having run by then. InitDate is sent as an eight-digit
            // yyyyMMdd integer.
            BankSettleFlowDetailContext.CommandManager.AssetTransferCheckAdjustCommand.ExecuteSync(
                new AssetTransferCheckAdjustRequest()
                {
                    BatchNo = this.BatchNo,
                    TargetSystemId = model.SettId,
                    MenuId = this.MenuId,
                    InitDate = int.Parse(model.InitDate.ToString("yyyyMMdd")),
                    SerialNo = model.SerialNo,
                    SystemName = PelvorioContext.SystemName
                }, wr =>
                {
                    if (wr.IsError)
                    {
                        result.IsError = wr.IsError;
                        result.ErrorInfo = errorMessage + wr.ErrorMessage;                               
                        return;
                    }

                    // On success the row takes the returned adjusted balance, status and remark. A
                    // null result leaves the row unchanged and still counts as success.
                    if (wr.Result != null)
                    {
                        model.AdjustOccurBalance = wr.Result.AdjustOccurBalance;
                        model.AdjustStatus = wr.Result.AdjustStatus;
                        model.AdjustRemark = wr.Result.AdjustRemark;
                    }
                });
            return result;
        }

        protected override void SetQueryCondition(AssetTransferCheckCondition model)
        {
            // Only the fund account is restored here, since the constructor restores the selected
            // status and code. A null condition keeps the current value.
            if (model != null)
            {
                this.FundAccount = model.FundAccount;
            }
        }

        protected override void SaveQueryCondition(AssetTransferCheckCondition model)
        {
            model.FundAccount = this.FundAccount;
            // No selection is saved as '!', which GetPaginationDatas later sends to the provider
            // as a space.
            model.AdjustStatus = AdjustStatus == null ? '!' : AdjustStatus.Key;
            model.CorrectCode = CorrectCode == null ? '!' : CorrectCode.Key;
            model.EnBankNo = _enBankNo;
        }
    }
}
