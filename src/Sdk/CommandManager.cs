/*
 * Wraps each bank-settlement query, check and adjust call in a work command that sends its request
 * through one shared ApiHandler and returns a field of the typed response. The three check queries
 * page through results. Each resends the same request object, moves its PositionInt cursor to the
 * last row received, and appends pages until a page comes back shorter than RequestNum. The other
 * commands make a single Execute call. Their timeout is either the request's RealFuncTimeOut plus
 * TimeOutAppend or a fixed 20000 for the index commands.
 */
using System.Collections.Generic;
using System.Linq;
using PELVORIO.Plugins.BankSettleFlowDetail.Model;
using PELVORIO.Plugins.BankSettleFlowDetail.Sdk.Model;
using PELVORIO.Plugins.BankSettleFlowDetail.Sdk.Request;
using PELVORIO.Plugins.BankSettleFlowDetail.Sdk.Response;
using PELVORIO.Wpf.Core.Sdk;
using PELVORIO.Wpf.Core.Threading;

namespace PELVORIO.Plugins.BankSettleFlowDetail.Sdk
{
    /// <summary>
    /// 向外提供命令
    /// </summary>
    public class CommandManager
    {
        /// <summary>
        /// 前端与后端交互的终端
        /// </summary>
        private ApiHandler apiHandler;

        /// <summary>
        /// Added to each request's RealFuncTimeOut to form the timeout passed to Execute. For
        /// example, a RealFuncTimeOut of 5000 gives 15000. The index commands below ignore it and
        /// pass a fixed 20000.
        /// </summary>
        public const int TimeOutAppend = 10000;

        /// <summary>
        /// CommandManager初始化
        /// </summary>
        /// <param name="apiHandler"></param>
        public CommandManager(ApiHandler apiHandler)
        {
            // Every command built by this class sends through this one handler, so they all share
            // its connection and state.
            this.apiHandler = apiHandler;
        }

        /// <summary>
        /// 获取银行账户参数
        /// </summary>
        public IWorkCommand<BankArgQueryRequest, List<BankInfo>> BankArgQueryCommand
        {
            get
            {
                // Each access to the property builds a new command object around the lambda;
                // nothing is cached between gets.
                return new WorkCommand<BankArgQueryRequest, List<BankInfo>>((o) =>
                {
                    // The sum is cast to uint because Execute takes an unsigned timeout; the
                    // result is the BankModels list of the parsed response.
                    var bankArgQueryResponse = apiHandler.Execute<BankArgQueryResponse>(o, (uint)(o.RealFuncTimeOut + TimeOutAppend));
                    return bankArgQueryResponse.BankModels;
                });
            }
        }

        /// <summary>
        /// 资金转账检查查询
        /// </summary>
        public IWorkCommand<AssetTransferCheckQueryRequest, List<AssetTransferInfo>> AssetTransferCheckQueryCommand
        {
            get
            {
                return new WorkCommand<AssetTransferCheckQueryRequest, List<AssetTransferInfo>>((o) =>
                {
                    // Seeding total with RequestNum makes the loop condition true on the first
                    // pass, so at least one page is always requested.
                    var total = o.RequestNum;
                    List<AssetTransferInfo> result = new List<AssetTransferInfo>();
                    // The loop continues only while the previous page held at least RequestNum
                    // rows, which means a full page may have more after it.
                    while (o.RequestNum <= total)
                    {
                        // The same request object o is sent each pass, so the PositionInt set
                        // below is what advances the query. The caller's request is left holding
                        // the last cursor.
                        List<AssetTransferInfo> lst = apiHandler.Execute<AssetTransferCheckQueryResponse>(o, (uint)(o.RealFuncTimeOut + TimeOutAppend)).AssetTransferList;
                        AssetTransferInfo info = lst.LastOrDefault();
                        // An empty page adds nothing and leaves the cursor unchanged. The count of
                        // 0 then ends the loop whenever RequestNum is positive.
                        if (info != null)
                        {
                            o.PositionInt = info.PositionInt;
                            result.AddRange(lst);
                        }
                        // Example: with RequestNum 50, pages of 50 and then 20 rows give total 50
                        // (loop again) and then 20 (50 <= 20 fails), returning 70 rows.
                        total = lst.Count;
                    }
                    return result;
                });
            }
        }

        /// <summary>
        /// 资金转账检查调整
        /// </summary>
        public IWorkCommand<AssetTransferCheckAdjustRequest, AssetAdjustResultInfo> AssetTransferCheckAdjustCommand
        {
            get
            {
                return new WorkCommand<AssetTransferCheckAdjustRequest, AssetAdjustResultInfo>((o) =>
                {
                    var response = apiHandler.Execute<AssetTransferCheckAdjustResponse>(o, (uint)(o.RealFuncTimeOut + TimeOutAppend));
                    return response.AdjustResult;
                });
            }
        }

        /// <summary>
        /// 待处理资金账户检查查询
        /// </summary>
        public IWorkCommand<AssetAcctStatusCheckQueryRequest, List<AssetAcctStatusInfo>> AssetAcctStatusCheckQueryCommand
        {
            get
            {
                return new WorkCommand<AssetAcctStatusCheckQueryRequest, List<AssetAcctStatusInfo>>((o) =>
                {
                    // Same paging scheme as the transfer check query: the first page always runs,
                    // and full pages trigger another call from the last row's PositionInt.
                    var total = o.RequestNum;
                    List<AssetAcctStatusInfo> result = new List<AssetAcctStatusInfo>();
                    while (o.RequestNum <= total)
                    {
                        List<AssetAcctStatusInfo> lst = apiHandler.Execute<AssetAcctStatusCheckQueryResponse>(o, (uint)(o.RealFuncTimeOut + TimeOutAppend)).AssetAcctStatusList;
                        AssetAcctStatusInfo info = lst.LastOrDefault();
                        if (info != null)
                        {
                            // Rows are appended only when the page is non-empty, and the cursor is
                            // copied from the last row before the next request is sent.
                            o.PositionInt = info.PositionInt;
                            result.AddRange(lst);
                        }
                        total = lst.Count;
                    }
                    return result;
                });
            }
        }

        /// <summary>
        /// 待处理资金账户检查调整
        /// </summary>
        public IWorkCommand<AssetAcctStatusCheckAdjustRequest, AssetAdjustResultInfo> AssetAcctStatusCheckAdjustCommand
        {
            get
            {
                return new WorkCommand<AssetAcctStatusCheckAdjustRequest, AssetAdjustResultInfo>((o) =>
                {
                    var response = apiHandler.Execute<AssetAcctStatusCheckAdjustResponse>(o, (uint)(o.RealFuncTimeOut + TimeOutAppend));
                    return response.AdjustResult;
                });
            }
        }

        /// <summary>
        /// 待处理交易流水检查查询
        /// </summary>
        public IWorkCommand<AssetAcctTradeCheckQueryRequest, List<AssetAcctTradeInfo>> AssetAcctTradeCheckQueryCommand
        {
            get
            {
                return new WorkCommand<AssetAcctTradeCheckQueryRequest, List<AssetAcctTradeInfo>>((o) =>
                {
                    // Same paging scheme again, collecting AssetAcctTradeList pages until one
                    // returns fewer rows than RequestNum.
                    var total = o.RequestNum;
                    List<AssetAcctTradeInfo> result = new List<AssetAcctTradeInfo>();
                    while (o.RequestNum <= total)
                    {
                        List<AssetAcctTradeInfo> lst = apiHandler.Execute<AssetAcctTradeCheckQueryResponse>(o, (uint)(o.RealFuncTimeOut + TimeOutAppend)).AssetAcctTradeList;
                        AssetAcctTradeInfo info = lst.LastOrDefault();
                        if (info != null)
                        {
                            // Each later request starts after this row's PositionInt; without this
                            // update every pass would fetch the same first page.
                            o.PositionInt = info.PositionInt;
                            result.AddRange(lst);
                        }
                        total = lst.Count;
                    }
                    return result;
                });
            }
        }

        /// <summary>
        /// 待处理交易流水检查调整
        /// </summary>
        public IWorkCommand<AssetAcctTradeCheckAdjustRequest, AssetAdjustResultInfo> AssetAcctTradeCheckAdjustCommand
        {
            get
            {
                return new WorkCommand<AssetAcctTradeCheckAdjustRequest, AssetAdjustResultInfo>((o) =>
                {
                    var response = apiHandler.Execute<AssetAcctTradeCheckAdjustResponse>(o, (uint)(o.RealFuncTimeOut + TimeOutAppend));
                    return response.AdjustResult;
                });
            }
        }

        /// <summary>
        /// 待处理账户余额查询
        /// </summary>
        public IWorkCommand<AssetAcctDetailQryRequest, List<AssetAcctDetailInfo>> AssetAcctDetailQryCommand
        {
            get
            {
                // No paging: one Execute call, and the returned list holds whatever rows that
                // single response parsed.
                return new WorkCommand<AssetAcctDetailQryRequest, List<AssetAcctDetailInfo>>((o) => { return apiHandler.Execute<AssetAcctDetailQryResponse>(o, (uint)(o.RealFuncTimeOut + TimeOutAppend)).InfoList; });
            }
        }

        /// <summary>
        /// 清除索引
        /// </summary>
        public IWorkCommand<ClearIndexRequest, string> ClearIndexRequestCommand
        {
            get
            {
                return new WorkCommand<ClearIndexRequest, string>((o) =>
                {
                    // The command's string result is the response object's ToString text rather
                    // than a field of the response.
                    return apiHandler.Execute<ClearIndexResponse>(o, 20000).ToString();
                });
            }
        }

        /// <summary>
        /// 建立索引
        /// </summary>
        public IWorkCommand<InsertIndexRequest, string> InsertIndexRequestCommand
        {
            get
            {
                return new WorkCommand<InsertIndexRequest, string>((o) =>
                {
                    // Uses the same fixed 20000 timeout as the other index commands;
                    // RealFuncTimeOut is not consulted.
                    return apiHandler.Execute<InsertIndexResponse>(o, 20000).ToString();
                });
            }
        }

        /// <summary>
        /// 资金转账检查-索引查询
        /// </summary>
        public IWorkCommand<QueryIndexRequest0, List<AssetTransferCheckedItem>> QueryIndexRequestCommand0
        {
            get
            {
                return new WorkCommand<QueryIndexRequest0, List<AssetTransferCheckedItem>>((o) =>
                {
                    // Returns the BkTransCorrectorItems list from a single call with the fixed
                    // 20000 timeout.
                    return apiHandler.Execute<QueryIndexResponse0>(o, 20000).BkTransCorrectorItems;
                });
            }
        }

        /// <summary>
        /// 资金账户检查-索引查询
        /// </summary>
        public IWorkCommand<QueryIndexRequest1, List<AssetAcctStatusCheckedItem>> QueryIndexRequestCommand1
        {
            get
            {
                return new WorkCommand<QueryIndexRequest1, List<AssetAcctStatusCheckedItem>>((o) =>
                {
                    return apiHandler.Execute<QueryIndexResponse1>(o, 20000).BkStatusCorrectorItems;
                });
            }
        }

        /// <summary>
        /// 交易流水检查-索引查询
        /// </summary>
        public IWorkCommand<QueryIndexRequest2, List<AssetAcctTradeCheckedItem>> QueryIndexRequestCommand2
        {
            get
            {
                return new WorkCommand<QueryIndexRequest2, List<AssetAcctTradeCheckedItem>>((o) =>
                {
                    return apiHandler.Execute<QueryIndexResponse2>(o, 20000).BkTradeCorrectorItems;
                });
            }
        }

        /// <summary>
        /// 余额检查-索引查询
        /// </summary>
        public IWorkCommand<QueryIndexRequest3, List<AssetAcctDetailCheckedItem>> QueryIndexRequestCommand
        {
            get
            {
                // This unsuffixed property is the command that carries QueryIndexRequest3 and
                // returns BkfundCheckedItems.
                return new WorkCommand<QueryIndexRequest3, List<AssetAcctDetailCheckedItem>>((o) =>
                {
                    return apiHandler.Execute<QueryIndexResponse3>(o, 20000).BkfundCheckedItems;
                });
            }
        }
    }
}
