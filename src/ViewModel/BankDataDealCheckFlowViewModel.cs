/*
 * Turns the raw check results of the bank data step into grouped lists for the check window and
 * decides whether the flow may go on. DealCheckInfo parses each result's JSON parameter data and
 * splits the results into files found without error and the rest. It groups each half by bank,
 * interface and result code, and pulls blocking items into an error list, which turns IsContinue
 * off and selects the error tab. RefreshCommand reruns the query on a worker thread and feeds the
 * result back through DealCheckInfo.
 */
using PELVORIO.Framework;
using PELVORIO.Plugins.SettleDomain;
using PELVORIO.Plugins.SettleDomain.BusinControls;
using PELVORIO.Plugins.SettleDomain.Model;
using PELVORIO.Plugins.SettleDomain.ViewModel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace PELVORIO.Plugins.BankSettleFlowDetail.ViewModel
{
    public class BankDataDealCheckFlowViewModel : CheckFlowViewModel
    {
        public BankDataDealCheckFlowViewModel(FlowModel flowModel) : base(flowModel)
        {
        }

        /// <summary>
        /// Resets all outputs first, so a new result never mixes with the last one. With no input,
        /// no group is built: every list stays null, IsContinue stays true and SelectIndex becomes
        /// 1.
        /// </summary>
        public override void DealCheckInfo(IEnumerable<PELVORIO.Plugins.SettleDomain.Sdk.Model.CheckFlowModel> checkFlowModels)
        {
            RightCheckFlowModels = null;
            CheckFlowModels = null;
            ErrorCheckFlowModels = null;
            IsShowErrorTab = false;
            IsContinue = true;
            List<CheckDataDealModel> checkDataDealModels = new List<CheckDataDealModel>();
            foreach (var item in checkFlowModels)
            {
                // ParamData is parsed only when it mentions FileExist. Otherwise ParamDataObject
                // is null, and the item falls into the non-file half with a null bank number.
                CheckDataDealModel m = new CheckDataDealModel()
                {
                    FlowId = item.FlowId,
                    SubFlowId = item.SubFlowId,
                    SubFlowName = item.SubFlowName,
                    CheckResultCode = item.CheckResultCode,
                    CheckResult = item.CheckResult,
                    ParamData = item.ParamData,
                    ParamDataObject = string.IsNullOrWhiteSpace(item.ParamData) || !item.ParamData.Contains("FileExist") ? null : item.ParamData.JsonToObject<BankDataDealCheckParamData>(),
                    CheckConfig = item.CheckConfig,
                };
                checkDataDealModels.Add(m);
            }
            // Makes at most two groups. Key true holds items whose file exists without error and
            // feeds RightCheckFlowModels; key false holds all others and feeds CheckFlowModels and
            // the error list.
            foreach (var fileExistGroup in checkDataDealModels?.GroupBy(c => c.ParamDataObject != null && c.ParamDataObject.FileExist && !c.ParamDataObject.IsError))
            {
                List<GroupItem<string, CheckDataDealModel>> groupItems = new List<GroupItem<string, CheckDataDealModel>>();
                ObservableCollection<CheckDataDealModel> eachFileExistData;
                List<GroupItem<string, CheckDataDealModel>> errorGroupItems = new List<GroupItem<string, CheckDataDealModel>>();
                ObservableCollection<CheckDataDealModel> errorItems = null;
                // Items sharing bank number, bank name, interface number and result code form one
                // display group. A null bank number is sorted under "!".
                foreach (var item in fileExistGroup.GroupBy(i => new { i.ParamDataObject?.BankNo, i.ParamDataObject?.BankName, i.ParamDataObject?.InterfaceNo, i.CheckResultCode }).OrderBy(i =>
                {
                    return i.Key.BankNo ?? "!";
                }))
                {
                    string groupCaption;
                    if (fileExistGroup.Key)
                        eachFileExistData = new ObservableCollection<CheckDataDealModel>(item);
                    else
                    {
                        eachFileExistData = new ObservableCollection<CheckDataDealModel>();
                        // Created fresh for each display group, so one group's blocking items
                        // never carry into the next.
                        errorItems = new ObservableCollection<CheckDataDealModel>();
                        foreach (var checkModel in item)
                        {
                            if (checkModel.ParamDataObject != null && checkModel.ParamDataObject.FileExist)
                            {
                                eachFileExistData.Add(checkModel);
                            }
                            else
                            {
                                // Items without a found file go to the front, above the found
                                // files. Inserting at 0 also reverses their order: A then B shows
                                // as B, A.
                                eachFileExistData.Insert(0, checkModel);
                                if (checkModel.IsNotIgnore)
                                {
                                    errorItems.Insert(0, checkModel);
                                }
                            }
                        }
                    }
                    if (string.IsNullOrWhiteSpace(item.Key.BankNo))
                    {
                        // Without a bank number, code -212 gets the configuration caption and any
                        // other code gets the general caption.
                        if (item.Key.CheckResultCode == -212)
                        {
                            groupCaption = "清算检查配置信息";
                        }
                        else
                        {
                            groupCaption = "其它检查信息";
                        }
                    }
                    else
                    {
                        if (string.IsNullOrWhiteSpace(item.Key.BankName))
                        {
                            groupCaption = "其他银行转入文件";
                        }
                        else
                        {
                            // For example, bank name X, bank number 01 and interface 3 give
                            // X【银行编号：01】【文件接口编号：3】.
                            groupCaption = $"{item.Key.BankName}【银行编号：{item.Key.BankNo}】【文件接口编号：{item.Key.InterfaceNo}】";
                        }
                    }
                    var groupItem = new GroupItem<string, CheckDataDealModel>(groupCaption, eachFileExistData);
                    groupItem.IsExpanded = true;
                    // Groups without a bank number go to the top, each one ahead of those inserted
                    // before it.
                    if (string.IsNullOrWhiteSpace(item.Key.BankNo))
                    {
                        groupItems.Insert(0, groupItem);
                    }
                    else
                    {
                        groupItems.Add(groupItem);
                    }

                    // errorItems stays null for the file-found half, so only the other half adds
                    // error groups. The error group reuses the same caption.
                    if (errorItems?.Count > 0)
                    {
                        groupItem = new GroupItem<string, CheckDataDealModel>(groupCaption, errorItems);
                        groupItem.IsExpanded = true;

                        if (string.IsNullOrWhiteSpace(item.Key.BankNo))
                        {
                            errorGroupItems.Insert(0, groupItem);
                        }
                        else
                        {
                            errorGroupItems.Add(groupItem);
                        }
                    }
                }

                if (fileExistGroup.Key)
                {
                    RightCheckFlowModels = groupItems;
                }
                else
                {
                    CheckFlowModels = groupItems;
                    // Any blocking item stops the flow: the error tab is shown and IsContinue
                    // turns off.
                    if (errorGroupItems.Count > 0)
                    {
                        ErrorCheckFlowModels = errorGroupItems;
                        IsShowErrorTab = true;
                        IsContinue = false;
                    }
                }
            }
            SelectIndex = IsShowErrorTab ? 0 : 1;
        }
        /// <summary>
        /// Shape that ParamData is read into when it mentions FileExist.
        /// </summary>
        public class BankDataDealCheckParamData
        {
            public bool FileExist { get; set; }
            public string BankNo { get; set; }
            public string BankName { get; set; }
            public int InterfaceNo { get; set; }
            public string Caption { get; set; }
            public string FilePath { get; set; }
            public bool IsError { get; set; }
            public string ErrorInfo { get; set; }
        }

        public class CheckDataDealModel : SettleDomain.Sdk.Model.CheckFlowModel
        {
            public BankDataDealCheckParamData ParamDataObject { get; set; }
            /// <summary>
            /// Decides whether an item blocks the flow. -213 and -214 always block, -212 blocks
            /// only when its check config has WarnType '2', and any other code never blocks. A -212
            /// with no config falls through to false.
            /// </summary>
            public bool IsNotIgnore
            {
                get
                {
                    if (CheckResultCode == -212 && CheckConfig != null)
                    {
                        return CheckConfig.WarnType == '2';
                    }
                    if (CheckResultCode == -214 || CheckResultCode == -213)
                    {
                        return true;
                    }
                    return false;
                }
            }
        }

        /// <summary>
        /// Set only by DealCheckInfo and RefreshCommand; null means nothing to show.
        /// </summary>
        public IEnumerable RightCheckFlowModels
        {
            get { return GetValue(() => RightCheckFlowModels); }
            private set { SetValue(() => RightCheckFlowModels, value); }
        }

        public IEnumerable ErrorCheckFlowModels
        {
            get { return GetValue(() => ErrorCheckFlowModels); }
            private set { SetValue(() => ErrorCheckFlowModels, value); }
        }

        public bool IsShowErrorTab
        {
            get { return GetValue(() => IsShowErrorTab); }
            set { SetValue(() => IsShowErrorTab, value); }
        }

        /// <summary>
        /// True while a refresh query runs.
        /// </summary>
        public bool IsActive
        {
            get { return GetValue(() => IsActive); }
            set { SetValue(() => IsActive, value); }
        }

        public int SelectIndex
        {
            get { return GetValue(() => SelectIndex); }
            set { SetValue(() => SelectIndex, value); }
        }

        /// <summary>
        /// A new command is built on each get. The query runs on a worker thread so the window
        /// stays responsive. On error, a message box shows the message and the cleared lists stay
        /// empty. IsActive is reset in both cases.
        /// </summary>
        public ICommand RefreshCommand
        {
            get
            {
                return new TORREBEX.WPF.Core.RelayCommand(async () =>
                {
                    RightCheckFlowModels = null;
                    CheckFlowModels = null;
                    IsActive = true;
                    var checkResult = await Task.Run(() =>
                    {
                        return flowModel.QueryCheckFlowResult(StartInfo);
                    });
                    if (checkResult.IsError)
                    {
                        Tools.MessageBox(checkResult.ErrorInfo, MessageBoxEm.Error, MessageBoxButton.OK);
                    }
                    else
                    {
                        // An empty result still goes through DealCheckInfo, so the blocking tab of an
                        // earlier result is cleared too.
                        if (checkResult.Result != null)
                        {
                            DealCheckInfo(checkResult.Result);
                        }
                    }
                    IsActive = false;
                });
            }
        }
    }
}
