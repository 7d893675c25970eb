// Replacement of the settlement nodes' service, which can't be had: run in process behind ApiHandler, each
// node with its own tables (filled from JSON), doing the bank-data functions the plug-in calls on them.
using Newtonsoft.Json;
using PELVORIO.Framework.Models.LocalStorage;
using PELVORIO.Wpf.Core.Sdk;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace PELVORIO.NodeService
{
    public class SettlementNodeService
    {
        private class NodeData
        {
            public Dictionary<string, List<UfcDictionaryItem>> Dicts { get; set; } = new Dictionary<string, List<UfcDictionaryItem>>();
            public Dictionary<int, Dictionary<string, List<Dictionary<string, object>>>> Nodes { get; set; } = new Dictionary<int, Dictionary<string, List<Dictionary<string, object>>>>();
        }

        private static readonly string[] CheckFilters = { "en_bank_no", "money_type", "branch_no", "fund_account", "bank_account", "correct_code", "adjust_status" };
        private static readonly string[] IndexFilters = { "en_bank_no", "fund_account", "adjust_status", "correct_code" };

        private readonly object sync = new object();
        private NodeData data = new NodeData();
        /// <summary>
        /// Index tables by node, menu and table name: the source rows they hold, in order.
        /// </summary>
        private readonly Dictionary<string, List<Dictionary<string, object>>> indexes = new Dictionary<string, List<Dictionary<string, object>>>();
        /// <summary>
        /// Change marks by node and table: how often the table was changed.
        /// </summary>
        private readonly Dictionary<string, int> marks = new Dictionary<string, int>();

        /// <summary>
        /// Replaces all data with that of the JSON: { "Dicts": { id: [ { SubEntry, DictPrompt } ] },
        /// "Nodes": { nodeId: { table: [ { column: value } ] } } }.
        /// </summary>
        public void Load(string json)
        {
            lock (sync)
            {
                data = JsonConvert.DeserializeObject<NodeData>(json);
                indexes.Clear();
                marks.Clear();
            }
        }

        public IList<UfcDictionaryItem> GetDictEntry(string dictId)
        {
            return data.Dicts.TryGetValue(dictId, out List<UfcDictionaryItem> items) ? items : new List<UfcDictionaryItem>();
        }

        /// <summary>
        /// Runs a function on a node and gives its reply rows; an error is thrown as ApiException.
        /// </summary>
        public IEnumerable<IDictionary<string, object>> Call(int nodeId, int menuId, int funcId, string funcName, IDictionary<string, object> args)
        {
            lock (sync)
            {
                string path = $"[{funcName}({funcId})@{nodeId}]";
                if (!data.Nodes.TryGetValue(nodeId, out var tables))
                {
                    throw new ApiException($"清算节点{nodeId}不存在", path);
                }
                string tableName = Text(args, "table_name");
                string indexKey = $"{nodeId}/{menuId}/{tableName}";
                switch (funcId)
                {
                    case 314568:
                        return Table(tables, "bankarg").Where(row => Matches(row, args, "bank_no")).ToList();
                    case 314555:
                        return Page(Table(tables, "settbktranscorrect"), args, CheckFilters);
                    case 314556:
                        return Page(Table(tables, "settbkaccostatuscorrect"), args, CheckFilters);
                    case 314557:
                        return Page(Table(tables, "settbkaccotradecorrect"), args, CheckFilters);
                    case 314569:
                        return Page(Table(tables, "settbkfundcheck"), args, "en_bank_no");
                    case 314562:
                        return Adjust(nodeId, tables, "settbktranscorrect", args, path);
                    case 314563:
                        return Adjust(nodeId, tables, "settbkaccostatuscorrect", args, path);
                    case 314564:
                        return Adjust(nodeId, tables, "settbkaccotradecorrect", args, path);
                    case 314572:
                        indexes.Remove(indexKey);
                        return new IDictionary<string, object>[0];
                    case 314573:
                        if (!tableName.EndsWith("index"))
                        {
                            throw new ApiException($"{tableName}不是索引表", path);
                        }
                        var source = Table(tables, tableName.Substring(0, tableName.Length - "index".Length));
                        indexes[indexKey] = source.Where(row => IndexFilters.All(name => Matches(row, args, name))).ToList();
                        return new IDictionary<string, object>[0];
                    case 314574:
                        indexes.TryGetValue(indexKey, out var index);
                        int begin = (int)args["begin_index"];
                        return (index ?? new List<Dictionary<string, object>>()).Skip(begin - 1).Take((int)args["end_index"] - begin + 1).ToList();
                    case 314575:
                        marks.TryGetValue($"{nodeId}/{Text(args, "source_table_name")}", out int mark);
                        return new[] { new Dictionary<string, object> { ["record_count"] = indexes.TryGetValue(indexKey, out var filled) ? filled.Count : 0, ["change_mark"] = mark } };
                    default:
                        throw new ApiException($"功能号{funcId}不存在", path);
                }
            }
        }

        private static List<Dictionary<string, object>> Table(Dictionary<string, List<Dictionary<string, object>>> tables, string name)
        {
            return tables.TryGetValue(name, out var rows) ? rows : new List<Dictionary<string, object>>();
        }

        private static string Text(IDictionary<string, object> values, string name)
        {
            return values.TryGetValue(name, out object value) ? Convert.ToString(value, CultureInfo.InvariantCulture) ?? "" : "";
        }

        /// <summary>
        /// Whether the row passes the filter named: a blank, zero or zero char value filters
        /// nothing; en_bank_no is a comma list of bank_no.
        /// </summary>
        private static bool Matches(IDictionary<string, object> row, IDictionary<string, object> args, string name)
        {
            args.TryGetValue(name, out object value);
            if (value == null || value is int number && number == 0 || value is char c && (c == '\0' || char.IsWhiteSpace(c)) || string.IsNullOrWhiteSpace(value.ToString()))
            {
                return true;
            }
            if (name == "en_bank_no")
            {
                var banks = value.ToString().Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                return banks.Length == 0 || banks.Contains(Text(row, "bank_no"));
            }
            return Text(row, name) == Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The matching rows after position_int, at most request_num, each with its position_int.
        /// </summary>
        private static List<IDictionary<string, object>> Page(List<Dictionary<string, object>> rows, IDictionary<string, object> args, params string[] filters)
        {
            int after = (int)args["position_int"];
            return rows.Select((row, i) => new Dictionary<string, object>(row) { ["position_int"] = i + 1 })
                .Where(row => (int)row["position_int"] > after && filters.All(name => Matches(row, args, name)))
                .Take((int)args["request_num"]).ToList<IDictionary<string, object>>();
        }

        /// <summary>
        /// Marks the row of init_date and serial_no adjusted and gives back its adjust fields.
        /// </summary>
        private List<IDictionary<string, object>> Adjust(int nodeId, Dictionary<string, List<Dictionary<string, object>>> tables, string tableName, IDictionary<string, object> args, string path)
        {
            var row = Table(tables, tableName).FirstOrDefault(r => Text(r, "init_date") == Text(args, "init_date") && Text(r, "serial_no") == Text(args, "serial_no"));
            if (row == null)
            {
                throw new ApiException($"对账记录不存在：日期{Text(args, "init_date")}，流水号{Text(args, "serial_no")}", path);
            }
            if (Text(row, "adjust_status") == "1")
            {
                throw new ApiException($"对账记录已调账：日期{Text(args, "init_date")}，流水号{Text(args, "serial_no")}", path);
            }
            row["adjust_status"] = "1";
            row["adjust_remark"] = $"批次{Text(args, "sett_batch_no")}调账";
            if (tableName == "settbktranscorrect")
            {
                row["adjust_occur_balance"] = Convert.ToDouble(row["bk_occur_balance"]) - Convert.ToDouble(row["occur_balance"]);
            }
            string markKey = $"{nodeId}/{tableName}";
            marks[markKey] = marks.TryGetValue(markKey, out int mark) ? mark + 1 : 1;
            return new List<IDictionary<string, object>> { row };
        }
    }
}
