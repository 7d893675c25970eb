/*
 * Abstract view-model base for a paged check grid whose rows are T and whose query condition is Z.
 * The constructor builds the grid columns from T and applies the condition. Query clears the rows
 * and on a forced query rebuilds the bank filter from CheckedBankList. It then gets the settlement
 * nodes available for GroupId and BusinFlow and passes them to the subclass's GetPaginationDatas.
 * AsyncAdjust works only when T implements ICheckAdjust: on a thread-pool task it calls the
 * subclass's Adjust for each checked row not yet adjusted successfully and records the outcome on
 * that row. The selected banks live in _enBankNo as one comma-joined string that SetBanks writes
 * and GetBankCondition and subclasses read.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using PELVORIO.Plugins.SettleDomain.Model;
using PELVORIO.Plugins.SettleDomain.Interface;
using System.ComponentModel;
using PELVORIO.Plugins.SettleDomain.Sdk.Model;
using System.Linq;

namespace PELVORIO.Plugins.BankSettleFlowDetail.Model
{
    /// <summary>
    /// 支持分页表格 操作基类
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <typeparam name="Z"></typeparam>
    public abstract class CheckOperationPaginationBase<T, Z> : BaseNotifyPropertyChanged, IDisposable
    where T : INotifyPropertyChanged
    where Z : class
    {
        #region 属性

        /// <summary>
        /// Set only in the constructor; after each forced query, Query hands this same object to
        /// SaveQueryCondition.
        /// </summary>
        private Z condition;

        /// <summary>
        /// 查询条件银行下拉列表
        /// </summary>
        private ObservableCollection<KeyValue<string, string>> m_BankList;

        /// <summary>
        /// 查询中选中的银行
        /// </summary>
        private ObservableCollection<KeyValue<string, string>> m_CheckedBankList;

        /// <summary>
        /// 银行查询条件
        /// </summary>
        protected string _enBankNo;

        private int maxRecordCount;

        /// <summary>
        /// 查询条件银行下拉列表
        /// </summary>
        public ObservableCollection<KeyValue<string, string>> BankList
        {
            get { return m_BankList; }
            set
            {
                m_BankList = value;
                OnPropertyChanged("BankList");
            }
        }

        /// <summary>
        /// 查询中选中的银行
        /// </summary>
        public ObservableCollection<KeyValue<string, string>> CheckedBankList
        {
            get { return m_CheckedBankList; }
            set
            {
                m_CheckedBankList = value;
                OnPropertyChanged("CheckedBankList");
            }
        }


        /// <summary>
        /// 总记录数
        /// </summary>
        public int MaxRecordCount
        {
            get { return maxRecordCount; }
            set
            {
                maxRecordCount = value;
                OnPropertyChanged("MaxRecordCount");
            }
        }

        private int currentPageIndex;

        /// <summary>
        /// 当前页
        /// </summary>
        public int CurrentPageIndex
        {
            get { return currentPageIndex; }
            set
            {
                currentPageIndex = value;
                OnPropertyChanged("CurrentPageIndex");
            }
        }

        private int pageSize;

        /// <summary>
        /// 每页数
        /// </summary>
        public int PageSize
        {
            get { return pageSize; }
            set
            {
                pageSize = value;
                OnPropertyChanged("PageSize");
            }
        }

        /// <summary>
        /// 清算节点信息
        /// </summary>
        public ISettleNode SettleNode { get; set; }

        /// <summary>
        /// 获取表格显示列
        /// </summary>
        public ObservableCollection<AppendColumn> FieldColumns { get; }

        #endregion

        /// <summary>
        /// DataSource is created first, so Query's Clear never meets null. SetQueryCondition is
        /// virtual and is called from this constructor, so a subclass override runs before the
        /// subclass constructor body and cannot rely on fields that body sets.
        /// </summary>
        public CheckOperationPaginationBase(Z condition)
        {
            DataSource = new List<T>();
            this.condition = condition;

            FieldColumns = SettleDomain.Tools.GetFieldColumn<T>();
            SetQueryCondition(condition);

            // Assigned after SetQueryCondition, so any paging values an override sets there are
            // replaced by page 0 and size 10.
            CurrentPageIndex = 0;
            PageSize = 10;
        }

        /// <summary>
        ///  对账操作明细
        /// </summary>
        public List<T> DataSource { get; protected set; }

        /// <summary>
        /// 菜单项ID
        /// </summary>
        public int MenuId { get; set; }

        /// <summary>
        /// 权限组
        /// </summary>
        public int GroupId { get; set; }

        /// <summary>
        /// 清算流程业务ID
        /// </summary>
        public char BusinFlow { get; set; }


        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="bForceInit">强制初始化对账节点交易明细</param>
        /// <returns></returns>
        public ITaskResult Query(bool bForceInit)
        {
            ITaskResult result = new TaskResult();
            QueryBegin();

            // Rows are cleared first, so a query that fails or finds no nodes leaves an empty grid
            // rather than stale rows.
            DataSource.Clear();
            // Only a forced query rebuilds _enBankNo from the checked banks; a plain page change
            // keeps the filter of the last forced query.
            if (bForceInit)
            {
                SetBanks();
            }

            var settNodes = SettleNode.GetAvailableNodesByGroupId(GroupId, BusinFlow);
            // With no nodes the method returns before GetPaginationDatas runs and before the
            // condition is saved.
            if (settNodes == null || settNodes.Count == 0)
            {
                result.IsError = true;
                result.ErrorInfo = "未配置有效的清算节点";
                return result;
            }

            var task = GetPaginationDatas(bForceInit, settNodes);

            result.IsError = task.IsError;
            result.ErrorInfo = task.ErrorInfo;
            if (!task.IsError)
            {
                // A null or empty result keeps the cleared list, so DataSource does not become
                // null here.
                if (task.Result?.Count > 0)
                {
                    DataSource = task.Result; //赋值
                }
            }

            // The condition is saved after any forced query that reached the nodes, even when that
            // query reported an error.
            if (bForceInit)
            {
                SaveQueryCondition(condition);
            }

            return result;
        }

        /// <summary>
        /// 调账
        /// </summary>
        /// <returns></returns>
        public async Task<ITaskResult> AsyncAdjust()
        {
            // T is only constrained to INotifyPropertyChanged, so the check happens at run time;
            // because the method is async, the NotSupportedException surfaces when the returned
            // task is awaited.
            if (typeof(ICheckAdjust).IsAssignableFrom(typeof(T)))
            {
                ITaskResult result = new TaskResult();
                if (DataSource == null || DataSource.Count == 0)
                {
                    result.IsError = true;
                    result.ErrorInfo = "记录为空";
                }
                else
                {
                    // OfType skips rows that lack the interface. The query is lazy: Count
                    // evaluates it once, and the foreach inside the task evaluates it again and
                    // re-reads IsChecked. Without AsOrdered, PLINQ may yield rows out of grid
                    // order, so adjustments and error texts need not follow that order.
                    var checkedRows = DataSource.OfType<ICheckAdjust>().AsParallel().Where(i => i.IsChecked);  //勾选的记录
                    // When no row is checked, the method returns an error result and starts no
                    // task.
                    if (checkedRows?.Count() > 0)
                    {
                        //在线程池中处理
                        var resultTemp = await Task.Run(() =>
                        {
                            ITaskResult TR = new TaskResult();
                            foreach (var item in checkedRows)
                            {
                                /// 已经调账并成功
                                if (item.IsAdjust == true)
                                {
                                    continue;
                                }

                                // The cast back to T holds because every row came from DataSource,
                                // which is a List<T>.
                                var itemTask = Adjust((T)item);
                                // Each row records its own outcome, so a failure marks only that
                                // row and the loop goes on to the rest.
                                item.IsAdjust = !itemTask.IsError;
                                if (itemTask.IsError)
                                {
                                    item.AdjustInfo = itemTask.ErrorInfo;
                                    TR.IsError = true;
                                    // Each failure's text is appended followed by two newlines, so
                                    // the combined message lists every failed row, one per
                                    // paragraph.
                                    TR.ErrorInfo = TR.ErrorInfo + itemTask.ErrorInfo + "\n\n";
                                }
                                else
                                {
                                    item.AdjustInfo = "调账成功";
                                }
                            }

                            return TR;
                        });

                        result.IsError = resultTemp.IsError;
                        result.ErrorInfo = resultTemp.ErrorInfo;
                    }
                    else
                    {
                        result.IsError = true;
                        result.ErrorInfo = "未勾选记录";
                    }
                }

                return result;
            }
            else
            {
                throw new NotSupportedException($"类型{typeof(T).ToString()}不支持调账,请实现{typeof(ICheckAdjust).ToString()}接口");
            }

        }

        /// <summary>
        /// 调账
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        protected abstract ITaskResult Adjust(T model);

        /// <summary>
        /// 查询
        /// </summary>
        /// <returns></returns>
        public abstract ITaskResult<List<T>> GetPaginationDatas(bool bForceInit, IReadOnlyList<SettNode> settNodes);

        /// <summary>
        /// 查询前调界面函数
        /// </summary>
        protected virtual void QueryBegin()
        {

        }

        /// <summary>
        /// Called by Query only for forced queries, always with the condition object given to the
        /// constructor.
        /// </summary>
        protected abstract void SaveQueryCondition(Z model);

        protected virtual void SetQueryCondition(Z model)
        {
        }

        /// <summary>
        /// 获取查询条件中选中的银行
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<KeyValue<string, string>> GetBankCondition()
        {
            ObservableCollection<KeyValue<string, string>> bankConditions = new ObservableCollection<KeyValue<string, string>>();

            //查询条件 没勾选的银行 >> 则针对所有银行
            if (!string.IsNullOrEmpty(_enBankNo))
            {
                // RemoveEmptyEntries drops the empty piece left by the trailing comma that
                // SetBanks appends.
                var banks = _enBankNo.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (banks != null && banks.Length > 0)
                {
                    foreach (var bankNo in banks)
                    {
                        // Numbers missing from BankList are dropped, and all of them are dropped
                        // when BankList is null; for example, "01,02," with only 01 listed returns
                        // only the 01 entry.
                        var tempBank = BankList?.FirstOrDefault(k => k.Key.Equals(bankNo));
                        if (tempBank != null)
                        {
                            bankConditions.Add(tempBank);
                        }
                    }
                }
            }
            return bankConditions;
        }

        /// <summary>
        /// 设置银行
        /// </summary>
        /// <returns></returns>
        protected void SetBanks()
        {
            string bankNos = "";
            /// 选择过银行
            if (CheckedBankList != null && CheckedBankList.Count > 0)
            {
                foreach (var item in CheckedBankList)
                {
                    // Every key is followed by a comma, the last one included, so keys 01 and 02
                    // give "01,02,"; with nothing checked, _enBankNo becomes an empty string.
                    bankNos = bankNos + item.Key + ",";
                }
            }

            _enBankNo = bankNos;
        }

        /// <summary>
        /// 是否不支持的通道查询
        /// </summary>
        /// <param name="bankNo"></param>
        /// <returns></returns>
        protected bool IsFilter(string bankNo)
        {
            // Returns true for any bank number not in BankList, and also whenever BankList is
            // null, so every bank counts as filtered until the list is loaded.
            var cf = BankList?.FirstOrDefault(kv => kv.Key.Equals(bankNo));
            if (cf == null)
            {
                return true;
            }

            return false;
        }

        public virtual void Dispose()
        {
        }
    }
}
