/*
 * Checks two behaviours of the flow model the plug-in gives for the BankDataCheck step. Gather
 * folds balance rows into one row per bank and currency. SelAllCommand sets IsChecked on every row
 * of DataSource. Both tests get the flow through Host.Flow.
 */
using PELVORIO.Plugins.BankSettleFlowDetail.Flow;
using PELVORIO.Plugins.BankSettleFlowDetail.Model;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace BankSettleFlowDetail.Tests
{
    public class CheckStepTests
    {
        /// <summary>
        /// Builds a balance row whose InDiff and OutDiff are already bank minus system side; e.g.
        /// Balance("01","0",100,90,20,25) gives InDiff 10 and OutDiff -5.
        /// </summary>
        private static AssetAcctDetailCheckModel Balance(string bankNo, string moneyType, double bkIn, double scIn, double bkOut, double scOut)
        {
            return new AssetAcctDetailCheckModel { BankNo = bankNo, MoneyType = moneyType, BkInBalance = bkIn, ScInBalance = scIn, BkOutBalance = bkOut, ScOutBalance = scOut, InDiff = bkIn - scIn, OutDiff = bkOut - scOut };
        }

        [Fact]
        public void GatherSumsRowsOfOneBankAndCurrency()
        {
            var flow = Host.Flow<BankDataCheckFlow>("BankDataCheck");
            // Rows one and three share bank 01 and currency 0, so the expected result has three
            // groups in first-seen order: 01/0, 02/0, 01/1.
            var result = flow.Gather(new List<AssetAcctDetailCheckModel>
            {
                Balance("01", "0", 100, 90, 20, 25),
                Balance("02", "0", 50, 50, 0, 0),
                Balance("01", "0", 70, 0, 0, 40),
                Balance("01", "1", 5, 5, 5, 5)
            });
            Assert.Equal(new[] { ("01", "0"), ("02", "0"), ("01", "1") }, result.Select(r => (r.BankNo, r.MoneyType)));
            // Sums for 01/0: bank in 100+70=170 and system in 90+0=90, so InDiff is 80; bank out
            // 20+0=20 and system out 25+40=65, so OutDiff is -45.
            Assert.Equal((170.0, 90.0, 80.0), (result[0].BkInBalance, result[0].ScInBalance, result[0].InDiff));
            Assert.Equal((20.0, 65.0, -45.0), (result[0].BkOutBalance, result[0].ScOutBalance, result[0].OutDiff));
            Assert.Equal(0.0, result[1].InDiff);
        }

        [Fact]
        public void SelAllChecksAndClearsEveryRow()
        {
            var flow = Host.Flow<BankDataCheckFlow>("BankDataCheck");
            var rows = new[] { new AssetTransferCheckModel(), new AssetTransferCheckModel() };
            flow.DataSource = rows;
            // The command's parameter is the new checked state, and both true and then false must
            // reach every row.
            flow.SelAllCommand.Execute(true);
            Assert.All(rows, r => Assert.True(r.IsChecked));
            flow.SelAllCommand.Execute(false);
            Assert.All(rows, r => Assert.False(r.IsChecked));
        }
    }
}
