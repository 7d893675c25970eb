/*
 * Drives the plug-in's query and adjust commands synchronously against the node service, and
 * checks the rows, errors and lookup dictionaries they give back. Host.Reset reloads nodes.json
 * first. Each test starts with Reset so adjustments made by an earlier test do not carry into the
 * next. The assembly-wide setting that turns off parallel runs keeps the shared service to one
 * test at a time. The expected values rest on the data loaded from nodes.json.
 */
using PELVORIO.Plugins.BankSettleFlowDetail;
using PELVORIO.Plugins.BankSettleFlowDetail.Sdk.Model;
using PELVORIO.Plugins.BankSettleFlowDetail.Sdk.Request;
using PELVORIO.Wpf.Core.Threading;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace BankSettleFlowDetail.Tests
{
    public class CommandManagerTests
    {
        /// <summary>
        /// Turns ExecuteSync, which reports through a callback, into a return value; result stays
        /// null if the callback is never invoked.
        /// </summary>
        private static WorkResult<T> Run<TRequest, T>(IWorkCommand<TRequest, T> command, TRequest request)
        {
            WorkResult<T> result = null;
            command.ExecuteSync(request, wr => result = wr);
            return result;
        }

        [Fact]
        public void BankParametersOfAllBanksOrOfOne()
        {
            var commands = Host.Reset();
            // With no BankNo the test expects every bank, 01, 02 and 03 in that order.
            var all = Run(commands.BankArgQueryCommand, new BankArgQueryRequest { TargetSystemId = 1, MenuId = 9 });
            Assert.Equal(new[] { "01", "02", "03" }, all.Result.Select(b => b.BankNo));
            Assert.Equal('4', all.Result[1].BankType);
            // Giving BankNo narrows the answer to a single row.
            var one = Run(commands.BankArgQueryCommand, new BankArgQueryRequest { TargetSystemId = 1, MenuId = 9, BankNo = "02" });
            Assert.Equal("建设银行", Assert.Single(one.Result).BankName);
        }

        [Fact]
        public void CheckQueriesPageByCursorAndGiveEveryMatchingRowOnce()
        {
            var commands = Host.Reset();
            // EnBankNo is a comma-ended list of bank numbers. RequestNum 1 asks for one row per
            // request, yet the result holds serials 1 and 3. So the command keeps following the
            // cursor until every match is read, and each match appears once.
            var transfers = Run(commands.AssetTransferCheckQueryCommand, new AssetTransferCheckQueryRequest { TargetSystemId = 1, EnBankNo = "01,", RequestNum = 1 });
            Assert.Equal(new[] { 1, 3 }, transfers.Result.Select(r => r.SerialNo));
            Assert.Equal(new[] { 1, 3 }, transfers.Result.Select(r => r.PositionInt));

            var statuses = Run(commands.AssetAcctStatusCheckQueryCommand, new AssetAcctStatusCheckQueryRequest { TargetSystemId = 1, FundAccount = "1001", RequestNum = 1 });
            Assert.Equal(new[] { 1 }, statuses.Result.Select(r => r.SerialNo));

            var trades = Run(commands.AssetAcctTradeCheckQueryCommand, new AssetAcctTradeCheckQueryRequest { TargetSystemId = 1, CorrectCode = 'S', AdjustStatus = '0', RequestNum = 1 });
            Assert.Equal(new[] { 1, 3 }, trades.Result.Select(r => r.SerialNo));
            // The trade row carries SourceFlag as a char and BkScSerialNo as an int, read from the
            // answer.
            Assert.Equal(('1', 31), (trades.Result[0].SourceFlag, trades.Result[0].BkScSerialNo));
        }

        [Fact]
        public void BalanceQueryGivesTheBankRowsWithTheirDifferences()
        {
            var commands = Host.Reset();
            // Bank 01 is expected to give one row, with InDiff 10 and OutDiff -5 filled in from
            // the bank and system balances.
            var balances = Run(commands.AssetAcctDetailQryCommand, new AssetAcctDetailQryRequest(9) { TargetSystemId = 1, EnBankNo = "01" });
            var row = Assert.Single(balances.Result);
            Assert.Equal(10.0, row.InDiff);
            Assert.Equal(-5.0, row.OutDiff);
        }

        [Fact]
        public void AdjustmentsMarkTheRowAdjustedAndRefuseUnknownOrAdjustedRows()
        {
            var commands = Host.Reset();
            // Adjusting serial 1 returns the updated row, with AdjustStatus '1' and the adjusted
            // amount.
            var transfer = Run(commands.AssetTransferCheckAdjustCommand, new AssetTransferCheckAdjustRequest { TargetSystemId = 1, InitDate = 20261210, SerialNo = 1, BatchNo = 5 });
            Assert.False(transfer.IsError);
            Assert.Equal('1', transfer.Result.AdjustStatus);
            Assert.Equal(10.0, transfer.Result.AdjustOccurBalance);
            // After the adjustment, filtering on AdjustStatus '1' finds serial 1 beside serial 3,
            // which is already adjusted in the loaded data.
            var row = Run(commands.AssetTransferCheckQueryCommand, new AssetTransferCheckQueryRequest { TargetSystemId = 1, FundAccount = "1001", AdjustStatus = '1' });
            Assert.Equal(new[] { 1, 3 }, row.Result.Select(r => r.SerialNo));

            Assert.Equal('1', Run(commands.AssetAcctStatusCheckAdjustCommand, new AssetAcctStatusCheckAdjustRequest { TargetSystemId = 1, InitDate = 20261210, SerialNo = 2 }).Result.AdjustStatus);
            Assert.Equal('1', Run(commands.AssetAcctTradeCheckAdjustCommand, new AssetAcctTradeCheckAdjustRequest { TargetSystemId = 1, InitDate = 20261210, SerialNo = 3 }).Result.AdjustStatus);

            // An unknown serial gives an error whose message says the row does not exist and whose
            // ErrorPath carries 314562.
            var unknown = Run(commands.AssetTransferCheckAdjustCommand, new AssetTransferCheckAdjustRequest { TargetSystemId = 1, InitDate = 20261210, SerialNo = 99 });
            Assert.True(unknown.IsError);
            Assert.Contains("不存在", unknown.ErrorMessage);
            Assert.Contains("314562", unknown.ErrorPath);
            // Serial 3 is already adjusted, so a second adjustment is refused with an
            // already-adjusted message.
            var again = Run(commands.AssetTransferCheckAdjustCommand, new AssetTransferCheckAdjustRequest { TargetSystemId = 1, InitDate = 20261210, SerialNo = 3 });
            Assert.Contains("已调账", again.ErrorMessage);
        }

        [Fact]
        public void ContextLookupsComeFromTheNodeServiceAndFilterListsOpenWithAll()
        {
            // The return value is not needed here, but the data must be loaded because the static
            // context dictionaries come from the node service.
            Host.Reset();
            Assert.Equal("银行转证券", BankSettleFlowDetailContext.TransTypeDict.Single(d => d.SubEntry == "01").DictPrompt);
            Assert.Equal(2, BankSettleFlowDetailContext.BkTransStatusDict.Count);
            Assert.Equal(2, BankSettleFlowDetailContext.SourceFlagDict.Count);
            Assert.Equal("销户", BankSettleFlowDetailContext.BkAccountRegflag[1].DictPrompt);
            // The correct-code and adjust-status lists open with a '!' entry, which serves as the
            // "all" choice of a filter list.
            Assert.Equal('!', BankSettleFlowDetailContext.CorrectCode.First().Key);
            Assert.Equal('!', BankSettleFlowDetailContext.AdjustStatus.First().Key);
        }
    }
}
