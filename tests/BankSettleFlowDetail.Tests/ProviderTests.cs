/*
 * Exercises the paged check providers directly against the node service. Each provider queries
 * every node in its list, merges the rows and serves pages of PageSize from that build. Query
 * copies the rebuild rule of an operation model: a forced call or a changed source clears IsInit,
 * so Initialized rebuilds before QueryDatas reads a page. The tests show that a build outlives the
 * provider that made it, that a node error fails the whole result, and that Dispose clears the
 * index.
 */
using PELVORIO.Plugins.BankSettleFlowDetail.Model;
using PELVORIO.Plugins.BankSettleFlowDetail.Sdk.Request;
using PELVORIO.Plugins.SettleDomain.Model;
using PELVORIO.Plugins.SettleDomain.Sdk.Model;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace BankSettleFlowDetail.Tests
{
    public class ProviderTests
    {
        private const int MenuId = 101;

        private static AssetTransferCheckedProvider Transfers(string banks = "", char adjustStatus = ' ', char correctCode = ' ', string fundAccount = "", IReadOnlyList<SettNode> nodes = null)
        {
            // PageSize 2 keeps pages small enough that page index 1 is a real second page. Empty
            // strings and ' ' chars leave a filter unset, since the defaults give all five rows.
            return new AssetTransferCheckedProvider(MenuId, nodes ?? Host.Nodes) { PageSize = 2, EnBankNo = banks, AdjustStatus = adjustStatus, CorrectCode = correctCode, FundAccount = fundAccount };
        }

        /// <summary>
        /// What an operation model's GetPaginationDatas does with a new provider.
        /// </summary>
        private static ITaskResult<List<T>> Query<T>(CheckedProviderBase<T> provider, bool forced, int pageIndex) where T : CheckedItemBase, new()
        {
            // IsSourceChanged runs on every query, not only unforced ones; the adjustment test
            // shows that each change is reported true only once.
            bool changed = provider.IsSourceChanged();
            if (forced || changed)
            {
                provider.IsInit = false;
            }
            if (!provider.IsInit)
            {
                provider.Initialized();
            }
            return provider.QueryDatas(pageIndex);
        }

        [Fact]
        public void PageSpansBothNodesAndCountsAllRows()
        {
            Host.Reset();
            var provider = Transfers();
            // Five rows over both nodes at two per page: page index 1 holds serial 3 from node 1
            // and serial 7 from node 2. So pages are zero-based and run across node boundaries.
            var page = Query(provider, true, 1);
            Assert.Equal(new[] { 3, 7 }, page.Result.Select(r => r.info.SerialNo));
            Assert.Equal(new[] { 1, 2 }, page.Result.Select(r => r.NodeId));
            Assert.Equal(5, provider.MaxRecordCount);
        }

        [Fact]
        public void ForcedRebuildTakesTheNewFilters()
        {
            Host.Reset();
            // Each forced query rebuilds with its own provider's filters, so the same data gives
            // different rows.
            Assert.Equal(new[] { 2, 8 }, Query(Transfers("02,"), true, 0).Result.Select(r => r.info.SerialNo));
            Assert.Equal(new[] { 7 }, Query(Transfers("01,", '0', 'B', "2001"), true, 0).Result.Select(r => r.info.SerialNo));
            Assert.Equal(new[] { 3 }, Query(Transfers(adjustStatus: '1'), true, 0).Result.Select(r => r.info.SerialNo));
        }

        [Fact]
        public void PageChangeOnANewProviderReadsTheLastBuild()
        {
            Host.Reset();
            // The new provider has no filters, yet its unforced query pages the bank 02 build left
            // by the previous provider, because nothing forced a rebuild and the source is
            // unchanged. MaxRecordCount comes from that build too.
            Query(Transfers("02,"), true, 0);
            var next = Transfers();
            Assert.Equal(new[] { 2, 8 }, Query(next, false, 0).Result.Select(r => r.info.SerialNo));
            Assert.Equal(2, next.MaxRecordCount);
        }

        [Fact]
        public void AdjustmentIsSeenOnceAndTheRowReadsAsItStandsNow()
        {
            var commands = Host.Reset();
            Query(Transfers(), true, 0);
            // The adjustment changes the source, so the next IsSourceChanged reports true and the
            // one after it false.
            commands.AssetTransferCheckAdjustCommand.ExecuteSync(new AssetTransferCheckAdjustRequest { TargetSystemId = 1, InitDate = 20261210, SerialNo = 1 }, wr => Assert.False(wr.IsError));
            Assert.True(Transfers().IsSourceChanged());
            Assert.False(Transfers().IsSourceChanged());
            // No rebuild happens, yet the row shows AdjustStatus '1', so a page shows the row as
            // it stands after the adjustment rather than its values at build time.
            Assert.Equal('1', Query(Transfers(), false, 0).Result[0].info.AdjustStatus);
        }

        [Fact]
        public void NoMatchingRowsGiveAnEmptyPage()
        {
            Host.Reset();
            var provider = Transfers("09,");
            // A filter that matches nothing is not an error; it gives an empty page and a count of
            // zero.
            var page = Query(provider, true, 0);
            Assert.False(page.IsError);
            Assert.Empty(page.Result);
            Assert.Equal(0, provider.MaxRecordCount);
        }

        [Fact]
        public void ANodeErrorMakesTheWholeResultThatErrorAndDisposeClearsTheIndex()
        {
            Host.Reset();
            // Node 3 is not in the loaded data, so the whole result is an error even though node 1
            // answered.
            var provider = Transfers(nodes: new[] { new SettNode { NodeId = 1 }, new SettNode { NodeId = 3 } });
            var page = Query(provider, true, 0);
            Assert.True(page.IsError);
            Assert.Contains("清算节点3不存在", page.ErrorInfo);

            provider = Transfers();
            Query(provider, true, 0);
            // Dispose resets IsInit and the record count, so the next query has to rebuild.
            provider.Dispose();
            Assert.False(provider.IsInit);
            Assert.Equal(0, provider.MaxRecordCount);
        }

        [Fact]
        public void EachProviderParsesItsOwnRows()
        {
            Host.Reset();
            var statuses = Query(new AssetAcctStatusCheckedProvider(MenuId, Host.Nodes) { PageSize = 10, EnBankNo = "01", AdjustStatus = ' ', CorrectCode = 'X' }, true, 0).Result;
            // A status row is expected to carry both account-registration flags and the fund
            // account.
            Assert.Equal(('0', '1', "1001"), (statuses[0].info.BkBkaccountRegflag, statuses[0].info.BkaccountRegflag, statuses[0].info.FundAccount));

            var trades = Query(new AssetAcctTradeCheckedProvider(MenuId, Host.Nodes) { PageSize = 10, EnBankNo = "", AdjustStatus = ' ', CorrectCode = 'B' }, true, 0).Result;
            Assert.Equal(("BB2", 32, '2', 22), (trades[0].info.BkBkSerialNo, trades[0].info.BkScSerialNo, trades[0].info.SourceFlag, trades[0].info.ScSerialNo));

            var balances = Query(new AssetAcctDetailCheckedProvider(MenuId, Host.Nodes) { PageSize = 10, EnBankNo = "01," }, true, 0).Result;
            Assert.Equal(new[] { 1, 2 }, balances.Select(b => b.NodeId));
            // Balance rows carry their node id and a Detail whose InDiff is already computed, e.g.
            // 10 on node 1, matching the direct balance query.
            Assert.Equal(new[] { 10.0, 70.0 }, balances.Select(b => b.Detail.InDiff));
        }
    }
}
