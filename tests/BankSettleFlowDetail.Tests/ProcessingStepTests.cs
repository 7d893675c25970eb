/*
 * Checks the pre-start check of the BankDataDeal step. CheckBeforeStart returns a view model that
 * sorts check results into passing, listed and blocking groups, each keyed by a caption. It sets
 * IsContinue and SelectIndex from whether any blocking group remains. DealCheckInfo can be called
 * again on the same view model with fresh results, as when the user fixes a problem and refreshes.
 */
using PELVORIO.Plugins.BankSettleFlowDetail.Flow;
using PELVORIO.Plugins.BankSettleFlowDetail.ViewModel;
using PELVORIO.Plugins.SettleDomain.Model;
using PELVORIO.Plugins.SettleDomain.Sdk.Model;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;
using CheckModel = PELVORIO.Plugins.BankSettleFlowDetail.ViewModel.BankDataDealCheckFlowViewModel.CheckDataDealModel;

namespace BankSettleFlowDetail.Tests
{
    public class ProcessingStepTests
    {
        /// <summary>
        /// Reads the group captions in the grouping's own order.
        /// </summary>
        private static List<string> Captions(object groups)
        {
            return ((IEnumerable<GroupItem<string, CheckModel>>)groups).Select(g => g.Key).ToList();
        }

        /// <summary>
        /// Builds one check result; warnType defaults to '1', and paramData is the JSON the view
        /// model reads for bank details.
        /// </summary>
        private static CheckFlowModel Result(string id, int code, char warnType = '1', string paramData = null)
        {
            return new CheckFlowModel { SubFlowId = id, CheckResultCode = code, ParamData = paramData, CheckConfig = new CheckConfig { WarnType = warnType } };
        }

        [Fact]
        public void PreStartCheckBlocksOnAMissingFile()
        {
            // A real temporary file lets sub-flow A's check pass, while B points at a path that
            // does not exist yet.
            string file = Path.GetTempFileName();
            var flow = Host.Flow<BankDataDealFlow>("BankDataDeal", null,
                new SubFlowInfo { SubFlowId = "A", SubFlowName = "A", SubFlowParam = new SubFlowParam { BankNo = "01", BankName = "工商银行", InterfaceNo = 3, FilePath = file } },
                new SubFlowInfo { SubFlowId = "B", SubFlowName = "B", SubFlowParam = new SubFlowParam { BankNo = "02", BankName = "建设银行", InterfaceNo = 1, FilePath = file + ".missing" } });

            var check = (BankDataDealCheckFlowViewModel)flow.CheckBeforeStart("");

            // SelectIndex 0 goes with a blocked state and 1 with a clear one, as both tests here
            // expect.
            Assert.False(check.IsContinue);
            Assert.Equal(0, check.SelectIndex);
            // A passing bank row is captioned with bank name, bank number and file interface
            // number.
            Assert.Equal(new[] { "工商银行【银行编号：01】【文件接口编号：3】" }, Captions(check.RightCheckFlowModels));
            var blocking = Assert.Single((IEnumerable<GroupItem<string, CheckModel>>)check.ErrorCheckFlowModels);
            Assert.Equal("建设银行【银行编号：02】【文件接口编号：1】", blocking.Key);
            Assert.Equal("B", Assert.Single(blocking.Items).SubFlowId);

            // The user puts the file in place and refreshes: the same view model lets the step go on.
            File.Copy(file, file + ".missing");
            // QueryCheckFlowResult reruns the checks; with the file now present, no blocking group
            // is left and ErrorCheckFlowModels becomes null.
            check.DealCheckInfo(flow.QueryCheckFlowResult("").Result);
            Assert.Null(check.ErrorCheckFlowModels);
            Assert.Equal(1, check.SelectIndex);
            Assert.True(check.IsContinue);
            File.Delete(file);
            File.Delete(file + ".missing");
        }

        [Fact]
        public void ResultsAreGroupedWithCaptionsAndOnlyBlockingCodesBlock()
        {
            var check = (BankDataDealCheckFlowViewModel)Host.Flow<BankDataDealFlow>("BankDataDeal").CheckBeforeStart("");
            // Only the -214, the -212 with WarnType '2' and the -213 results block; the -212 with
            // WarnType '1' and the -1 result do not. The -213 result has an empty bank name, so it
            // gets the generic bank-file caption. Two groups share the other-checks caption, so
            // groups are not merged by caption.
            check.DealCheckInfo(new[]
            {
                Result("ok", 0, paramData: "{\"FileExist\":true,\"BankNo\":\"01\",\"BankName\":\"工商银行\",\"InterfaceNo\":3}"),
                Result("config", -212, '2'),
                Result("warn", -212, '1'),
                Result("noName", -213, paramData: "{\"FileExist\":false,\"BankNo\":\"02\",\"BankName\":\"\",\"InterfaceNo\":1}"),
                Result("other", -214),
                Result("info", -1)
            });

            Assert.Equal(new[] { "工商银行【银行编号：01】【文件接口编号：3】" }, Captions(check.RightCheckFlowModels));
            Assert.Equal(new[] { "其它检查信息", "其它检查信息", "清算检查配置信息", "其他银行转入文件" }, Captions(check.CheckFlowModels));
            var blocking = ((IEnumerable<GroupItem<string, CheckModel>>)check.ErrorCheckFlowModels).ToList();
            Assert.Equal(new[] { "其它检查信息", "清算检查配置信息", "其他银行转入文件" }, blocking.Select(g => g.Key));
            Assert.Equal(new[] { "other", "config", "noName" }, blocking.Select(g => Assert.Single(g.Items).SubFlowId));
            Assert.True(check.IsShowErrorTab);
            Assert.False(check.IsContinue);
            Assert.Equal(0, check.SelectIndex);

            // A fresh view model given only a warning-level -212 and a -1 result has nothing
            // blocking, so the step may continue.
            check = (BankDataDealCheckFlowViewModel)Host.Flow<BankDataDealFlow>("BankDataDeal").CheckBeforeStart("");
            check.DealCheckInfo(new[] { Result("warn", -212, '1'), Result("info", -1) });
            Assert.Null(check.ErrorCheckFlowModels);
            Assert.True(check.IsContinue);
            Assert.Equal(1, check.SelectIndex);
        }
    }
}
