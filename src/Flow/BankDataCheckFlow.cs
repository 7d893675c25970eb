/*
 * Drives a settlement-flow step that reconciles bank data across four tabs, each backed by its own
 * operation model that queries, pages and, for the first three tabs, adjusts records. Opening
 * loads the bank list synchronously, then the adjust-status and correct-code lists, then builds
 * the four models from conditions read from an XML file; setting CheckSelectedIndex to 0 then
 * starts the first query. Tab switches, page changes and the query button all lead into Refresh,
 * and the _queryEnum field acts as a busy flag so that only one of them starts a query at a time.
 * A query started by the button writes the conditions back to the same XML file.
 */
using TORREBEX.WPF.Core;
using PELVORIO.Framework;
using PELVORIO.Plugins.BankSettleFlowDetail.Model;
using PELVORIO.Plugins.BankSettleFlowDetail.Sdk.Request;
using PELVORIO.Plugins.BankSettleFlowDetail.View;
using PELVORIO.Plugins.BankSettleFlowDetail.ViewModel;
using PELVORIO.Plugins.SettleDomain;
using PELVORIO.Plugins.SettleDomain.Interface;
using PELVORIO.Plugins.SettleDomain.Model;
using PELVORIO.Plugins.SettleDomain.Sdk.Model;
using PELVORIO.Plugins.SettleDomain.ViewModel;
using PELVORIO.Wpf.Core.Threading;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Xml.Serialization;

namespace PELVORIO.Plugins.BankSettleFlowDetail.Flow
{
    public class BankDataCheckFlow : UFTFlowDetail<FlowLog>
    {
        /// <summary>
        /// GetCheckAccount reads from this path and SetCheckAccount writes to it, so query
        /// conditions carry over from one opening to the next.
        /// </summary>
        private readonly string filePath = Consts.OPERATOR_CONFIG_PATH + @"AssetCheckCondition.xml";
        /// <summary>
        /// Loaded once in GetCheckAccount. Its four condition parts are handed to the operation
        /// models, and this same object is what SetCheckAccount serializes.
        /// </summary>
        private AssetCheckCondition AssetCheckCondition;
        public bool isAdjuest = true;
        /// <summary>
        /// Set by Refresh on every query. It is false on the detail tab, and false on the other
        /// tabs when the system name contains the marker string tested there; otherwise it is true.
        /// </summary>
        public bool IsAdjuest
        {
            get
            {
                return isAdjuest;
            }
            set
            {
                isAdjuest = value;
                OnPropertyChanged("IsAdjuest");
            }
        }
        private bool isSelAll;
        public bool IsSelAll
        {
            get
            {
                return isSelAll;
            }
            set
            {
                isSelAll = value;
                OnPropertyChanged("IsSelAll");
            }
        }
        /// <summary>
        /// True when the flow status is Success or SuccessExists. It is set on open and again on
        /// each status change.
        /// </summary>
        private bool isCheckAccount;
        public bool IsCheckAccount
        {
            get
            {
                return isCheckAccount;
            }
            set
            {
                isCheckAccount = value;
                OnPropertyChanged("IsCheckAccount");
            }
        }
        /// <summary>
        /// Filled by GetBank with the banks that pass FilterBank. It must be set before
        /// GetCheckAccount runs, because GetCheckAccount hands it to every operation model.
        /// </summary>
        private IList<KeyValue<string, string>> bankList;
        public IList<KeyValue<string, string>> BankList
        {
            get { return bankList; }
            set
            {
                bankList = value;
                OnPropertyChanged("BankList");
            }
        }
        private IList<KeyValue<char, string>> correctCode;
        public IList<KeyValue<char, string>> CorrectCode
        {
            get { return correctCode; }
            set
            {
                correctCode = value;
                OnPropertyChanged("CorrectCode");
            }
        }
        private IList<KeyValue<char, string>> adjustStatus;
        public IList<KeyValue<char, string>> AdjustStatus
        {
            get { return adjustStatus; }
            set
            {
                adjustStatus = value;
                OnPropertyChanged("AdjustStatus");
            }
        }
        /// <summary>
        /// Replaced with the active tab's FieldColumns on each Refresh, so the grid's columns
        /// follow the tab.
        /// </summary>
        private ObservableCollection<AppendColumn> checkAppendColumns;
        public ObservableCollection<AppendColumn> CheckAppendColumns
        {
            get { return checkAppendColumns; }
            set
            {
                checkAppendColumns = value;
                OnPropertyChanged("CheckAppendColumns");
            }
        }
        /// <summary>
        /// Holds the rows of the current tab and page, copied from that tab's model after each
        /// query. It is set to null whenever a query starts or the flow status changes.
        /// </summary>
        private IEnumerable dataSource;
        public IEnumerable DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
                OnPropertyChanged("DataSource");
            }
        }
        public int checkSelectedIndex = 0;
        /// <summary>
        /// Setting the tab also asks SelectedIndexChange to load it. That request is dropped while
        /// another query runs, and Refresh loads the tab once that query ends.
        /// </summary>
        public int CheckSelectedIndex
        {
            get { return checkSelectedIndex; }
            set
            {
                checkSelectedIndex = value;
                OnPropertyChanged("CheckSelectedIndex");
                SelectedIndexChange(value);
            }
        }
        private AssetTransferCheckOperationModel assetTransferCheckOperation;
        public AssetTransferCheckOperationModel AssetTransferCheckOperation
        {
            get { return assetTransferCheckOperation; }
            set
            {
                assetTransferCheckOperation = value;
                OnPropertyChanged("AssetTransferCheckOperation");
            }
        }
        private AssetAcctTradeCheckOperationModel assetAcctTradeCheckOperation;
        public AssetAcctTradeCheckOperationModel AssetAcctTradeCheckOperation
        {
            get { return assetAcctTradeCheckOperation; }
            set
            {
                assetAcctTradeCheckOperation = value;
                OnPropertyChanged("AssetAcctTradeCheckOperation");
            }
        }
        private AssetAcctStatusCheckOperationModel assetAcctStatusCheckOperation;
        public AssetAcctStatusCheckOperationModel AssetAcctStatusCheckOperation
        {
            get { return assetAcctStatusCheckOperation; }
            set
            {
                assetAcctStatusCheckOperation = value;
                OnPropertyChanged("AssetAcctStatusCheckOperation");
            }
        }
        private AssetAcctDetailCheckOperationModel assetAcctDetailCheckOperation;
        public AssetAcctDetailCheckOperationModel AssetAcctDetailCheckOperation
        {
            get { return assetAcctDetailCheckOperation; }
            set
            {
                assetAcctDetailCheckOperation = value;
                OnPropertyChanged("AssetAcctDetailCheckOperation");
            }
        }
        /// <summary>
        /// OpenPlugin sets this to 100, and Refresh also falls back to 100 whenever it is 0.
        /// </summary>
        private int pageSize = 0;
        public int PageSize
        {
            get { return pageSize; }
            set
            {
                pageSize = value;
                OnPropertyChanged("PageSize");
            }
        }
        private int maxRecordCount = 0;
        public int MaxRecordCount
        {
            get { return maxRecordCount; }
            set
            {
                maxRecordCount = value;
                OnPropertyChanged("MaxRecordCount");
            }
        }
        private int currentPageIndex = 0;
        public int CurrentPageIndex
        {
            get { return currentPageIndex; }
            set
            {
                // Only a real change triggers a load, and only when idle. Refresh writes this
                // property at its end while _queryEnum is still set, so that write updates the
                // binding without starting another query.
                if (currentPageIndex != value)
                {
                    currentPageIndex = value;
                    OnPropertyChanged("CurrentPageIndex");
                    if (_queryEnum == QueryEnum.None)
                    {
                        _queryEnum = QueryEnum.PageIndexChanged;
                        Refresh(CheckSelectedIndex, value);
                    }
                }
            }
        }
        /// <summary>
        /// None means idle; any other value records what started the running query. Only Refresh
        /// sets it back to None, and as the enum's zero value it starts out None.
        /// </summary>
        private QueryEnum _queryEnum;
        public BankDataCheckFlow(IBatch batch, StepInfo step)
            : base(batch, step)
        {
        }
        protected override SettleDomain.BusinControls.FlowPlugin CurrentFlowView
        {
            get { return new BankDataCheckFlowView(); }
        }
        public ICommand AdjustCommand
        {
            get
            {
                return new RelayCommand(() => Adjuest());
            }
        }
        public ICommand QueryCommand
        {
            get
            {
                return new RelayCommand(() => Query());
            }
        }
        public ICommand SelAllCommand
        {
            // Sets IsChecked on every row that is a CheckedModel. Other row types are left alone,
            // and a null DataSource does nothing.
            get { return new RelayCommand<bool>(isChecked => { if (DataSource != null) { foreach (var item in DataSource)  if (item is CheckedModel model) model.IsChecked = isChecked; }}); }
        }

        protected override bool OpenPlugin(out IList<Task<ITaskResult>> tasks, out Action<IList<Task<ITaskResult>>> taskCallBack)
        {
            tasks = null;
            taskCallBack = null;
            tasks = new List<Task<ITaskResult>>();

            // GetBank runs on a worker thread but is waited on, so BankList is ready before
            // GetCheckAccount passes it to the models. An error only shows a message, and opening
            // carries on.
            var task = Task.Factory.StartNew<ITaskResult>(() => GetBank());
            task.Wait();
            if (task != null && task.Result.IsError)
            {
                Tools.MessageBox(task.Result.ErrorInfo, MessageBoxEm.Error, MessageBoxButton.OK);
            }
            PageSize = 100;
            // AdjustStatus and CorrectCode must also be set before GetCheckAccount, which passes
            // them to three of the four models.
            GetAdjustStatus();
            GetCorrectCode();
            GetCheckAccount();
            // With _queryEnum still None, this calls SelectedIndexChange(0) and so runs the first
            // query for tab 0; it must come after the models are built.
            CheckSelectedIndex = 0;
            IsCheckAccount = this.FlowStatus == FlowStatus.Success || this.FlowStatus == FlowStatus.SuccessExists;
            // Detached again in ClosedPlugin.
            FlowStatusChanged += BankDataCheckFlow_FlowStatusChanged;
            return true;
        }

        protected override void ClosedPlugin()
        {
            // Disposes each operation model and clears its reference. The null-conditional calls
            // let this run even if a model was never built.
            this.AssetCheckCondition = null;

            AssetAcctStatusCheckOperation?.Dispose();
            AssetAcctStatusCheckOperation = null;
            AssetAcctTradeCheckOperation?.Dispose();
            AssetAcctTradeCheckOperation = null;
            AssetTransferCheckOperation?.Dispose();
            AssetTransferCheckOperation = null;
            AssetAcctDetailCheckOperation?.Dispose();
            AssetAcctDetailCheckOperation = null;
            DataSource = null;
            FlowStatusChanged -= BankDataCheckFlow_FlowStatusChanged;
        }
        /// <summary>
        /// Runs the query for the current tab off the UI thread. The tab and page are passed in and
        /// not read from properties, because the user may switch tabs while the query runs; that
        /// tab is loaded once the query ends.
        /// </summary>
        public async void Refresh(int tabIndex, int pageIndex)
        {
            // Only a button click makes the models reinitialise; page and tab changes query with
            // bForceInit false.
            bool bForceInit = false;
            if (_queryEnum == QueryEnum.ButtonClick)
                bForceInit = true;
            this.IsActive = true;
            // Clearing the grid first keeps the previous tab's or page's rows out of view while
            // the query runs.
            DataSource = null;
            ITaskResult taskResult = null;
            int resultpageIndex = 0;
            // Every branch follows the same steps: pick that tab's columns, pass in the page index
            // and page size, query, then copy the rows, total count and the model's page index
            // back. If the model is null, taskResult stays null and the page falls back to 0.
            await Task.Run(() => {
                if (tabIndex == 0)
                {
                    if (PelvorioContext.SystemName.Contains("平行清算版"))
                    {
                        IsAdjuest = false;
                    }
                    else
                    {
                        IsAdjuest = true;
                    }
                    if (AssetTransferCheckOperation != null)
                    {
                        CheckAppendColumns = AssetTransferCheckOperation?.FieldColumns;
                        AssetTransferCheckOperation.CurrentPageIndex = pageIndex;
                        AssetTransferCheckOperation.PageSize = PageSize == 0 ? 100 : PageSize;
                        taskResult = AssetTransferCheckOperation.Query(bForceInit);
                        DataSource = AssetTransferCheckOperation.DataSource;
                        MaxRecordCount = AssetTransferCheckOperation.MaxRecordCount;
                        // Whatever page index the model holds after Query is what the pager shows
                        // at the end of Refresh.
                        resultpageIndex = AssetTransferCheckOperation.CurrentPageIndex;
                    }
                }
                else if (tabIndex == 1)
                {
                    if (PelvorioContext.SystemName.Contains("平行清算版"))
                    {
                        IsAdjuest = false;
                    }
                    else
                    {
                        IsAdjuest = true;
                    }
                    if (AssetAcctTradeCheckOperation != null)
                    {
                        CheckAppendColumns = AssetAcctTradeCheckOperation?.FieldColumns;
                        AssetAcctTradeCheckOperation.CurrentPageIndex = pageIndex;
                        AssetAcctTradeCheckOperation.PageSize = PageSize == 0 ? 100 : PageSize;
                        taskResult = AssetAcctTradeCheckOperation.Query(bForceInit);
                        DataSource = AssetAcctTradeCheckOperation.DataSource;
                        MaxRecordCount = AssetAcctTradeCheckOperation.MaxRecordCount;
                        resultpageIndex = AssetAcctTradeCheckOperation.CurrentPageIndex;
                    }
                }
                else if (tabIndex == 2)
                {
                    if (PelvorioContext.SystemName.Contains("平行清算版"))
                    {
                        IsAdjuest = false;
                    }
                    else
                    {
                        IsAdjuest = true;
                    }
                    if (AssetAcctStatusCheckOperation != null)
                    {
                        CheckAppendColumns = AssetAcctStatusCheckOperation?.FieldColumns;
                        AssetAcctStatusCheckOperation.CurrentPageIndex = pageIndex;
                        AssetAcctStatusCheckOperation.PageSize = PageSize == 0 ? 100 : PageSize;
                        taskResult = AssetAcctStatusCheckOperation.Query(bForceInit);
                        DataSource = AssetAcctStatusCheckOperation.DataSource;
                        MaxRecordCount = AssetAcctStatusCheckOperation.MaxRecordCount;
                        resultpageIndex = AssetAcctStatusCheckOperation.CurrentPageIndex;
                    }
                }
                else
                {
                    // Tab 3, and any index above 2, never offers adjustment. Its model is built
                    // with the bank list only.
                    IsAdjuest = false;
                    if (AssetAcctDetailCheckOperation != null)
                    {
                        CheckAppendColumns = AssetAcctDetailCheckOperation?.FieldColumns;
                        AssetAcctDetailCheckOperation.CurrentPageIndex = pageIndex;
                        AssetAcctDetailCheckOperation.PageSize = PageSize == 0 ? 100 : PageSize;
                        taskResult = AssetAcctDetailCheckOperation.Query(bForceInit);
                        DataSource = AssetAcctDetailCheckOperation.DataSource;
                        MaxRecordCount = AssetAcctDetailCheckOperation.MaxRecordCount;
                        resultpageIndex = AssetAcctDetailCheckOperation.CurrentPageIndex;
                    }
                }
            });
            // Conditions are saved after the query, so the file holds those of the last
            // button-started query.
            if (bForceInit)
                SetCheckAccount();//保存查询条件
            if (taskResult !=null && taskResult.IsError)
            {
                Tools.MessageBox(taskResult.ErrorInfo, MessageBoxEm.Error, MessageBoxButton.OK);
            }
            CurrentPageIndex = resultpageIndex;
            this.IsActive = false;
            // This reset must stay after the page index write. Moving it above would cause a reload
            // loop.
            _queryEnum = QueryEnum.None;
            // A tab chosen while this query ran was not loaded then: load it now.
            if (tabIndex != CheckSelectedIndex)
                SelectedIndexChange(CheckSelectedIndex);
        }
        /// <summary>
        /// Refresh saves the query conditions once the button-started query has run. A click while
        /// another query is running starts nothing and saves nothing.
        /// </summary>
        private void Query()
        {
            // The select-all flag is cleared even when a running query makes the click do nothing
            // else.
            IsSelAll = false;
            if (_queryEnum == QueryEnum.None)
            {
                _queryEnum = QueryEnum.ButtonClick;
                Refresh(CheckSelectedIndex,CurrentPageIndex);
            }
        }

        /// <summary>
        /// Adjusts the records of the current tab through its model. Tab 3 and any other index
        /// return at once without a message, matching IsAdjuest being false there. IsActive is set
        /// at the start and cleared before each return.
        /// </summary>
        private async void Adjuest()
        {
            this.IsActive = true;
            ITaskResult adjustTaskResult = null;
            switch (CheckSelectedIndex)
            {
                case 0:
                    adjustTaskResult = await AssetTransferCheckOperation.AsyncAdjust();
                    break;
                case 1:
                    adjustTaskResult = await AssetAcctTradeCheckOperation.AsyncAdjust();
                    break;
                case 2:
                    adjustTaskResult = await AssetAcctStatusCheckOperation.AsyncAdjust();
                    break;
                default:
                    this.IsActive = false;
                    return;
            }
            // A failure shows the error detail in an exception dialog over the main window; a
            // success shows a short info box.
            if (adjustTaskResult.IsError)
            {
                TORREBEX.WPF.Controls.HsMessageBox.ShowException(System.Windows.Application.Current.MainWindow, "调账失败！", adjustTaskResult.ErrorInfo, "错误", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
            }
            else
            {
                Tools.MessageBox("调账成功！", MessageBoxEm.Info, MessageBoxButton.OK);
            }
            this.IsActive = false;
        }
        private void GetCheckAccount()
        {
            AssetCheckCondition checkCondition;
            // Falls back to a new AssetCheckCondition when the file can't be read into one, so the
            // models still get a condition object on first use.
            if (Utility.TryXml2Model<AssetCheckCondition>(filePath, out checkCondition))
            {
                AssetCheckCondition = checkCondition;
            }
            else
            {
                AssetCheckCondition = new AssetCheckCondition();
            }
            //账务转账
            AssetTransferCheckOperation = new AssetTransferCheckOperationModel(AssetCheckCondition.AssetTransferCheckCondition, BankList, AdjustStatus, CorrectCode)
            {
                BatchNo = this.OwnBatch.BatchNo,
                SettleNode = this.SettNodeService,
                GroupId = this.GroupId,
                BusinFlow = this.BusinFlow,
                MenuId = this.MenuId
            };
            //账户交易
            AssetAcctTradeCheckOperation = new AssetAcctTradeCheckOperationModel(AssetCheckCondition.AssetAcctTradeCheckCondition,
                BankList, AdjustStatus, CorrectCode)
            {
                BatchNo = this.OwnBatch.BatchNo,
                SettleNode = this.SettNodeService,
                GroupId = this.GroupId,
                BusinFlow = this.BusinFlow,
                MenuId = this.MenuId
            };
            //账户状态
            AssetAcctStatusCheckOperation = new AssetAcctStatusCheckOperationModel(AssetCheckCondition.AssetAcctStatusCheckCondition,
                BankList, AdjustStatus, CorrectCode)
            {
                BatchNo = this.OwnBatch.BatchNo,
                SettleNode = this.SettNodeService,
                GroupId = this.GroupId,
                BusinFlow = this.BusinFlow,
                MenuId = this.MenuId
            };
            //账户余额检查
            AssetAcctDetailCheckOperation = new AssetAcctDetailCheckOperationModel(AssetCheckCondition.AssetAcctDetailCheckCondition
                , BankList) 
                {
                    BatchNo = this.OwnBatch.BatchNo,
                    SettleNode = this.SettNodeService,
                    GroupId = this.GroupId,
                    BusinFlow = this.BusinFlow,
                    MenuId = this.MenuId
                };
            //绑定所选择的银行账号
            AssetTransferCheckOperation.CheckedBankList = new ObservableCollection<KeyValue<string, string>>(AssetTransferCheckOperation.GetBankCondition());
            // Each model's CheckedBankList starts from the banks its own condition selects,
            // wrapped in a new observable collection.
            AssetAcctStatusCheckOperation.CheckedBankList = new ObservableCollection<KeyValue<string, string>>(AssetAcctStatusCheckOperation.GetBankCondition());
            AssetAcctTradeCheckOperation.CheckedBankList = new ObservableCollection<KeyValue<string, string>>(AssetAcctTradeCheckOperation.GetBankCondition());
            AssetAcctDetailCheckOperation.CheckedBankList = new ObservableCollection<KeyValue<string, string>>(AssetAcctDetailCheckOperation.GetBankCondition());
        }
        private void SetCheckAccount()
        {
            // Writes the whole condition object to filePath. A write failure is shown as a message
            // with the full exception text and does not stop the flow.
            if (AssetCheckCondition != null)
            {
                try
                {
                    Utility.Model2Xml(filePath, AssetCheckCondition);
                }
                catch (Exception ex)
                {
                    Tools.MessageBox(ex.ToString(), MessageBoxEm.Error, MessageBoxButton.OK);
                }
            }
        }
        protected bool FilterBank(char bankType)
        {
            // Keeps only bank records whose type character is '2', '4' or '5'; every other type is
            // left out of BankList.
            switch (bankType)
            {
                case '2':
                case '4':
                case '5':
                    return true;
            }
            return false;
        }
        /// <summary>
        /// 汇总
        /// </summary>
        /// <param name="dataSource"></param>
        /// <returns></returns>
        public List<AssetAcctDetailCheckModel> Gather(List<AssetAcctDetailCheckModel> dataSource)
        {
            // Merges rows that share BankNo and MoneyType, keeping the order in which each pair
            // first appears. The first row of a pair is copied as is, diffs included; each later
            // row adds its four balances, and both diffs are recomputed from the sums. For
            // example, rows with BkInBalance 100 and 50 and ScInBalance 90 and 50 give 150, 140
            // and InDiff 10. A null list gives an empty result.
            var result = new List<AssetAcctDetailCheckModel>();
            if (dataSource != null)
            {
                foreach (var item in dataSource)
                {
                    // This is a linear search for each row, so the cost grows with the number of
                    // rows times the number of distinct pairs.
                    var findItem = result.Find(m => { return (m.BankNo.Equals(item.BankNo) && m.MoneyType.Equals(item.MoneyType)); });
                    if (findItem != null)
                    {
                        findItem.BkInBalance += item.BkInBalance;
                        findItem.BkOutBalance += item.BkOutBalance;
                        findItem.ScInBalance += item.ScInBalance;
                        findItem.ScOutBalance += item.ScOutBalance;
                        findItem.InDiff = findItem.BkInBalance - findItem.ScInBalance;
                        findItem.OutDiff = findItem.BkOutBalance - findItem.ScOutBalance;
                    }
                    else
                        result.Add(new AssetAcctDetailCheckModel()
                        {
                            SettId = item.SettId,
                            BankNo = item.BankNo,
                            MoneyType = item.MoneyType,
                            BkInBalance = item.BkInBalance,
                            ScInBalance = item.ScInBalance,
                            InDiff = item.InDiff,
                            BkOutBalance = item.BkOutBalance,
                            ScOutBalance = item.ScOutBalance,
                            OutDiff = item.OutDiff
                        });
                }
            }
            return result;
        }
        /// <summary>
        /// 获取银行账户
        /// </summary>
        /// <returns></returns>
        private ITaskResult GetBank()
        {
            // Queries only the first available node. With no node, nothing is requested, BankList
            // keeps its old value and no ErrorInfo is set.
            ITaskResult taskResult = new TaskResult() { };
            var availableNodes = this.SettNodeService.GetFlowAvailableNodes(this);
            var node = availableNodes?.FirstOrDefault();
            if (node != null)
            {
                BankSettleFlowDetailContext.CommandManager.BankArgQueryCommand.ExecuteSync(new BankArgQueryRequest() { TargetSystemId = node.NodeId , MenuId = MenuId }, wr =>
                  {
                      // The callback copies the error flag. On success it rebuilds BankList from
                      // the filtered rows and also publishes it as the shared BankDict.
                      taskResult.IsError = wr.IsError;
                      if (!wr.IsError)
                      {
                          BankList = new List<KeyValue<string, string>>();
                          foreach (var item in wr.Result)
                          {
                              if (FilterBank(item.BankType))
                              {
                                  BankList.Add(new KeyValue<string, string>(item.BankNo, item.BankName));
                              }
                          }
                          BankSettleFlowDetailContext.BankDict = BankList;
                      }
                      else
                      {
                          // The error text joins the response's message and path with a space.
                          taskResult.ErrorInfo = $"{wr.ErrorMessage} {wr.ErrorPath}";
                      }
                  });
            }

            return taskResult;
        }

        private void GetAdjustStatus()
        {
            AdjustStatus = BankSettleFlowDetailContext.AdjustStatus;
        }

        private void GetCorrectCode()
        {
            CorrectCode = BankSettleFlowDetailContext.CorrectCode;
        }
        private void SelectedIndexChange(int index)
        {
            // Index -1, meaning no tab is selected, is ignored. The busy check stops a tab switch
            // from starting a second query, and Refresh reloads the skipped tab when it ends.
            if (index != -1 && _queryEnum == QueryEnum.None)
            {
                _queryEnum = QueryEnum.TabIndexChanged;
                // Each tab resumes at its own model's page and record count, so switching back
                // returns to the page that was left.
                int pageIndex = 0;
                if (index == 0)
                {
                    pageIndex = AssetTransferCheckOperation.CurrentPageIndex;
                    MaxRecordCount = AssetTransferCheckOperation.MaxRecordCount;
                }
                else if (index == 1)
                {
                    pageIndex = AssetAcctTradeCheckOperation.CurrentPageIndex;
                    MaxRecordCount = AssetAcctTradeCheckOperation.MaxRecordCount;
                }
                else if (index == 2)
                {
                    pageIndex = AssetAcctStatusCheckOperation.CurrentPageIndex;
                    MaxRecordCount = AssetAcctStatusCheckOperation.MaxRecordCount;
                }
                else
                {
                    pageIndex = AssetAcctDetailCheckOperation.CurrentPageIndex;
                    MaxRecordCount = AssetAcctDetailCheckOperation.MaxRecordCount;
                }
                Refresh(CheckSelectedIndex , pageIndex);
            }
        }
        private void BankDataCheckFlow_FlowStatusChanged(object sender, FlowStatus oldstatus, FlowStatus newstatus)
        {
            // Any status change clears the grid. Success or SuccessExists sets IsCheckAccount and
            // sets SelectedIndex to 1; any other status clears IsCheckAccount and sets
            // SelectedIndex to 0. SelectedIndex is not CheckSelectedIndex, so this handler does
            // not go through SelectedIndexChange.
            DataSource = null;
            if (newstatus == FlowStatus.Success || 
                newstatus == FlowStatus.SuccessExists)
            {
                IsCheckAccount = true;
                SelectedIndex = 1;
            }
            else
            {
                IsCheckAccount = false;
                SelectedIndex = 0;
            }
        }
        /// <summary>
        /// Records what started the running query. Only ButtonClick makes Refresh force
        /// reinitialisation and save the conditions.
        /// </summary>
        public enum QueryEnum
        {
            None = 0,
            PageIndexChanged = 1,
            TabIndexChanged = 2,
            ButtonClick = 3
        }
    }
}
