// The start: plays the settlement client's part. It sets up the host stand-in, makes a batch with the
// plug-in's three steps, gets each step's flow from the plug-in's IFlowEntry, opens and shows it with a
// Start button, and closes the flows on exit.
using PELVORIO.Framework;
using PELVORIO.NodeService;
using PELVORIO.Plugins.SettleDomain;
using PELVORIO.Plugins.SettleDomain.Model;
using PELVORIO.Plugins.SettleDomain.Sdk.Model;
using PELVORIO.Wpf.Core.Sdk;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace BankSettleFlowDetail.Example
{
    internal static class Program
    {
        /// <summary>
        /// WPF needs the UI thread to run in a single-threaded apartment; without this attribute,
        /// creating the Window throws InvalidOperationException.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            // The host setup below runs before app.Run, so everything built in the Startup handler
            // already sees the loaded node data, the context and the config folder.
            string baseDir = AppDomain.CurrentDomain.BaseDirectory;
            var service = new SettlementNodeService();
            // Path.Combine puts a relative NodeDataFile setting under the base directory and uses
            // an absolute one as it is; a missing key gives null, and Path.Combine then throws
            // ArgumentNullException.
            service.Load(File.ReadAllText(Path.Combine(baseDir, ConfigurationManager.AppSettings["NodeDataFile"])));
            PelvorioContext.ApiHandler = new ApiHandler(service);
            PelvorioContext.SystemName = ConfigurationManager.AppSettings["SystemName"];
            // The separator is appended so the folder path ends with one: a setting of "cfg" gives
            // the base directory, then "cfg", then a trailing separator.
            Consts.OPERATOR_CONFIG_PATH = Path.Combine(baseDir, ConfigurationManager.AppSettings["OperatorConfigPath"]) + Path.DirectorySeparatorChar;

            var app = new Application();
            // Both the Startup and Exit handlers use this list, so every flow opened here can be
            // closed on exit.
            var flows = new List<FlowModel>();
            app.Startup += (s, e) =>
            {
                var tabs = new TabControl();
                // With the default shutdown mode, closing this main window ends the application
                // and raises Exit.
                app.MainWindow = new Window { Title = PelvorioContext.SystemName, Width = 1100, Height = 700, Content = tabs };
                var batch = new Batch(1, new[] { new SettNode { NodeId = 1 }, new SettNode { NodeId = 2 } });
                var entry = Tools.CreateFlowEntry(Assembly.Load("PELVORIO.Plugins.BankSettleFlowDetail"));
                // Steps yields lazily, so each step is built just before its flow is asked for.
                foreach (var step in Steps(Path.Combine(baseDir, "data")))
                {
                    // The cast is needed because Open, Start, CreateView and Close are FlowModel
                    // members, not IFlow members; a flow of any other type throws
                    // InvalidCastException here.
                    var flow = (FlowModel)entry.GetFlowModel(batch, step);
                    flows.Add(flow);
                    flow.Open();
                    var start = new Button { Content = "开始", HorizontalAlignment = HorizontalAlignment.Left };
                    // Each iteration declares its own flow variable, so each button starts the
                    // flow of its own tab; the bool that Start returns is not used.
                    start.Click += (sender, args) => flow.Start();
                    var page = new DockPanel();
                    DockPanel.SetDock(start, Dock.Top);
                    page.Children.Add(start);
                    // The view is added last, so it fills the space left under the button, since a
                    // DockPanel's last child fills by default.
                    page.Children.Add(flow.CreateView());
                    tabs.Items.Add(new TabItem { Header = step.FlowName, Content = page });
                }
                app.MainWindow.Show();
            };
            // List.ForEach closes the flows in the order they were opened and added.
            app.Exit += (s, e) => flows.ForEach(flow => flow.Close());
            app.Run();
        }

        /// <summary>
        /// All three steps share group 1 and business flow '1', with menu ids 3101 to 3103; the
        /// middle step sets no SubFlows and so keeps StepInfo's empty list.
        /// </summary>
        private static IEnumerable<StepInfo> Steps(string dataDir)
        {
            yield return new StepInfo
            {
                BusinFlowId = "BankDataDeal", FlowName = "银行数据处理", MenuId = 3101, GroupId = 1, BusinFlow = '1',
                SubFlows = new List<SubFlowInfo>
                {
                    SubFlow("D1", "工商银行转账文件", "01", "工商银行", 3, Path.Combine(dataDir, "bank01_trans.txt")),
                    SubFlow("D2", "建设银行转账文件", "02", "建设银行", 1, Path.Combine(dataDir, "bank02_trans.txt"))
                }
            };
            yield return new StepInfo { BusinFlowId = "BankDataCheck", FlowName = "银证对账", MenuId = 3102, GroupId = 1, BusinFlow = '1' };
            yield return new StepInfo
            {
                BusinFlowId = "BankDataExport", FlowName = "银行数据导出", MenuId = 3103, GroupId = 1, BusinFlow = '1',
                SubFlows = new List<SubFlowInfo>
                {
                    SubFlow("E1", "工商银行对账文件", "01", "工商银行", 3, Path.Combine(dataDir, "export", "bank01_check.txt")),
                    SubFlow("E2", "建设银行对账文件", "02", "建设银行", 1, Path.Combine(dataDir, "export", "bank02_check.txt"))
                }
            };
        }

        /// <summary>
        /// Two captions are derived here: bank "01" with interface 3 gives a BankCaption of "01", a
        /// space and the bank name, and an InterfaceCaption of "3".
        /// </summary>
        private static SubFlowInfo SubFlow(string id, string name, string bankNo, string bankName, int interfaceNo, string filePath)
        {
            return new SubFlowInfo
            {
                SubFlowId = id,
                SubFlowName = name,
                SubFlowParam = new SubFlowParam { BankNo = bankNo, BankName = bankName, InterfaceNo = interfaceNo, BankCaption = $"{bankNo} {bankName}", InterfaceCaption = interfaceNo.ToString(), FilePath = filePath }
            };
        }
    }
}
