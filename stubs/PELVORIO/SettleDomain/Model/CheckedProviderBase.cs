// Stand-in for the client's paging of check results over the settlement nodes' index tables
// (PELVORIO.Plugins.SettleDomain.Model.CheckedProviderBase).
using PELVORIO.Framework;
using PELVORIO.Plugins.SettleDomain.Sdk.Model;
using PELVORIO.Plugins.SettleDomain.Sdk.Request;
using PELVORIO.Wpf.Core.Sdk;
using PELVORIO.Wpf.Core.Threading;
using System;
using System.Collections.Generic;
using System.Linq;
using TORREBEX.Communication;

namespace PELVORIO.Plugins.SettleDomain.Model
{
    /// <summary>
    /// One row of an index table, from the node NodeId.
    /// </summary>
    public abstract class CheckedItemBase
    {
        public int NodeId { get; set; }

        public abstract void ParseUnpack(IT2UnPacker unpacker);
    }

    /// <summary>
    /// The rows BeginIndex to EndIndex (from 1, both included) of one node's index table.
    /// </summary>
    public class Section
    {
        public int BeginIndex { get; set; }
        public int EndIndex { get; set; }
        public int NodeId { get; set; }
    }

    /// <summary>
    /// Pages the rows of an index table that each node fills from its source table. What was built
    /// (each node's row count and its source's change mark) is kept per menu and index table, so a
    /// new provider reads the index of the last build.
    /// </summary>
    public abstract class CheckedProviderBase<T> : IDisposable where T : CheckedItemBase, new()
    {
        private class IndexState
        {
            public bool IsInit;
            public string Error;
            public Dictionary<int, int> Counts = new Dictionary<int, int>();
            public Dictionary<int, int> Marks = new Dictionary<int, int>();
        }

        private static readonly Dictionary<string, IndexState> states = new Dictionary<string, IndexState>();

        protected int _menId;
        private readonly IReadOnlyList<SettNode> settNodes;

        protected CheckedProviderBase(int menuId, IReadOnlyList<SettNode> settNodes)
        {
            _menId = menuId;
            this.settNodes = settNodes;
        }

        public int PageSize { get; set; }

        /// <summary>
        /// Whether the index is built; false makes Initialized build it.
        /// </summary>
        public bool IsInit
        {
            get { return State.IsInit; }
            set { State.IsInit = value; }
        }

        public int MaxRecordCount
        {
            get { return State.Counts.Values.Sum(); }
        }

        protected abstract string SourceTableName { get; }

        protected abstract string IndexTableName { get; }

        protected abstract ITaskResult InsertIndexTable(int settId);

        protected abstract ITaskResult ClearIndexTable(int settId);

        protected abstract ITaskResult<List<T>> GetSectionDatas(Section section);

        private IndexState State
        {
            get
            {
                lock (states)
                {
                    string key = _menId + "/" + IndexTableName;
                    if (!states.TryGetValue(key, out IndexState state))
                    {
                        states[key] = state = new IndexState();
                    }
                    return state;
                }
            }
        }

        /// <summary>
        /// True once when a node's source table changed since the build or the last call.
        /// </summary>
        public bool IsSourceChanged()
        {
            var state = State;
            bool changed = false;
            foreach (var node in settNodes)
            {
                if (state.Marks.TryGetValue(node.NodeId, out int mark))
                {
                    var stat = QueryIndexStat(node.NodeId);
                    if (!stat.IsError && stat.Result.ChangeMark != mark)
                    {
                        state.Marks[node.NodeId] = stat.Result.ChangeMark;
                        changed = true;
                    }
                }
            }
            return changed;
        }

        /// <summary>
        /// Builds the index on every node and learns each node's row count and change mark; an
        /// error is kept for QueryDatas.
        /// </summary>
        public void Initialized()
        {
            var state = State;
            state.Error = null;
            state.Counts.Clear();
            state.Marks.Clear();
            foreach (var node in settNodes)
            {
                ITaskResult result = ClearIndexTable(node.NodeId);
                if (!result.IsError)
                {
                    result = InsertIndexTable(node.NodeId);
                }
                if (!result.IsError)
                {
                    var stat = QueryIndexStat(node.NodeId);
                    result = stat;
                    if (!stat.IsError)
                    {
                        state.Counts[node.NodeId] = stat.Result.RecordCount;
                        state.Marks[node.NodeId] = stat.Result.ChangeMark;
                    }
                }
                if (result.IsError)
                {
                    state.Error = result.ErrorInfo;
                    return;
                }
            }
            state.IsInit = true;
        }

        /// <summary>
        /// The page pageIndex (from 0) of the nodes' rows taken in node order.
        /// </summary>
        public ITaskResult<List<T>> QueryDatas(int pageIndex)
        {
            var state = State;
            var result = new TaskResult<List<T>> { Result = new List<T>(), IsError = state.Error != null, ErrorInfo = state.Error };
            int begin = pageIndex * PageSize;
            int end = begin + PageSize;
            int offset = 0;
            foreach (var node in settNodes)
            {
                state.Counts.TryGetValue(node.NodeId, out int count);
                int from = Math.Max(begin, offset);
                int to = Math.Min(end, offset + count);
                if (!result.IsError && from < to)
                {
                    var section = GetSectionDatas(new Section { NodeId = node.NodeId, BeginIndex = from - offset + 1, EndIndex = to - offset });
                    result.IsError = section.IsError;
                    result.ErrorInfo = section.ErrorInfo;
                    result.Result.AddRange(section.Result ?? new List<T>());
                }
                offset += count;
            }
            return result;
        }

        /// <summary>
        /// Clears the index tables this menu filled.
        /// </summary>
        public void Dispose()
        {
            var state = State;
            foreach (int nodeId in state.Counts.Keys)
            {
                ClearIndexTable(nodeId);
            }
            state.IsInit = false;
            state.Counts.Clear();
            state.Marks.Clear();
        }

        private ITaskResult<IndexStatResponse> QueryIndexStat(int nodeId)
        {
            var result = new TaskResult<IndexStatResponse>();
            var request = new IndexStatRequest { MenuId = _menId, TargetSystemId = nodeId, TableName = IndexTableName, SourceTableName = SourceTableName };
            new WorkCommand<IndexStatRequest, IndexStatResponse>(r => PelvorioContext.ApiHandler.Execute<IndexStatResponse>(r, (uint)r.RealFuncTimeOut)).ExecuteSync(request, wr =>
            {
                result.IsError = wr.IsError;
                result.ErrorInfo = wr.ErrorPath + wr.ErrorMessage;
                result.Result = wr.Result;
            });
            return result;
        }
    }

    /// <summary>
    /// Asks a node for the row count of an index table and the change mark of its source table.
    /// </summary>
    public class IndexStatRequest : SettNodeFuncTransferRequest<IndexStatResponse>
    {
        public string TableName { get; set; }
        public string SourceTableName { get; set; }
        public override int RealFuncId { get { return 314575; } }
        public override string RealFuncName { get { return "索引表统计"; } }

        protected override void AddFuncParams(IT2Packer packer)
        {
            packer.AddField("table_name", MetaDataType.String, TableName);
            packer.AddField("source_table_name", MetaDataType.String, SourceTableName);
        }
    }

    public class IndexStatResponse : IResponse
    {
        public int RecordCount { get; private set; }
        public int ChangeMark { get; private set; }

        public void Parser(IT2UnPacker unpacker)
        {
            RecordCount = unpacker.GetInt("record_count");
            ChangeMark = unpacker.GetInt("change_mark");
        }

        public void Parser(object info)
        {
        }
    }
}
