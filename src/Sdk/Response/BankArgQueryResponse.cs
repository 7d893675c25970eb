/*
 * Gathers the bank records returned by the depository parameter query. Each Parser call with an
 * unpacker reads bank number, name, type, initial date, status and branch into one BankInfo and
 * appends it to BankModels.
 */
using System.Collections.Generic;
using TORREBEX.Communication;
using PELVORIO.Plugins.BankSettleFlowDetail.Sdk.Model;
using PELVORIO.Wpf.Core.Sdk;

namespace PELVORIO.Plugins.BankSettleFlowDetail.Sdk.Response
{
    /// <summary>
    /// 存管日终_存管参数查询返回
    /// </summary>
    public class BankArgQueryResponse: IResponse
    {
        public BankArgQueryResponse()
        {
            // Created in the constructor and only appended to, so BankModels is empty, not null,
            // before any row has been parsed.
            BankModels = new List<BankInfo>();
        }

        /// <summary>
        /// 银行信息
        /// </summary>
        public List<BankInfo> BankModels { get; private set; }

        public void Parser(object info)
        {
            }

        public void Parser(IT2UnPacker unpacker)

        {
            BankInfo itemInfo = new BankInfo()
            {
                BankNo = unpacker.GetStr("bank_no"),
                BankName = unpacker.GetStr("bank_name"),
                BankType = unpacker.GetChar("bank_type"),
                InitDate = unpacker.GetInt("init_date"),
                BankStatus = unpacker.GetChar("bank_status"),
                BranchNo = unpacker.GetInt("branch_no")
            };
            BankModels.Add(itemInfo);
            }
    }
}
