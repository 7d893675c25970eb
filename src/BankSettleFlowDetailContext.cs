/*
 * Holds static lookup data shared by the bank settlement flow screens. This covers code
 * dictionaries loaded by number, fixed char-coded option lists with display captions, and one
 * command manager built on the framework's API handler. The static constructor fills all of it
 * except BankDict on first use of the class.
 */
using PELVORIO.Framework;
using PELVORIO.Framework.Models.LocalStorage;
using PELVORIO.Plugins.SettleDomain;
using PELVORIO.Plugins.SettleDomain.Model;
using System.Collections.Generic;
using System.Collections;
using PELVORIO.Plugins.BankSettleFlowDetail.Sdk;

namespace PELVORIO.Plugins.BankSettleFlowDetail
{
    public class BankSettleFlowDetailContext
    {
        static BankSettleFlowDetailContext()
        {
            // Each dictionary is fetched once. An exception thrown here surfaces as a
            // TypeInitializationException on every later access to the class.
            TransTypeDict = Tools.GetDictEntry("", "1620");            
            BkTransStatusDict = Tools.GetDictEntry("", "1608");
            SourceFlagDict = Tools.GetDictEntry("", "1609");
            BkAccountRegflag = Tools.GetDictEntry("", "1657");
            // '!' stands for all; the other codes are bank one-sided, securities one-sided, and
            // both sides differing.
            CorrectCode = new List<KeyValue<char, string>>()
            {
                new KeyValue<char, string>('!', "全部"),
                new KeyValue<char, string>('B', "银行单边"),
                new KeyValue<char, string>('S', "证券单边"),
                new KeyValue<char, string>('X',"两边不一致"),
            };
            // '!' stands for all; the other codes are not adjusted, adjusted, depository interest
            // adjustment, and voided.
            AdjustStatus = new List<KeyValue<char, string>>
            {
                new KeyValue<char, string>('!', "全部"),
                new KeyValue<char, string>('0', "未调账"),
                new KeyValue<char, string>('1', "调账成功"),
                new KeyValue<char, string>('2', "存管账户结息调账"),
                new KeyValue<char, string>('3', "作废"),
            };
            CommandManager = new CommandManager(PelvorioContext.ApiHandler);
        }

        public static CommandManager CommandManager { get; private set; }

        /// <summary>
        /// The static constructor does not set this, so it stays null until assigned from outside.
        /// </summary>
        public static IList<KeyValue<string, string>> BankDict { get; set; }

        public static IList<UfcDictionaryItem> TransTypeDict { get; }

        public static IList<UfcDictionaryItem> BkTransStatusDict { get; }

        public static IList<UfcDictionaryItem> SourceFlagDict { get; }

        public static IList<UfcDictionaryItem> BkAccountRegflag { get; }

        public static IList<KeyValue<char, string>> CorrectCode { get; }

        public static IList<KeyValue<char, string>> AdjustStatus { get; }
    }
}
