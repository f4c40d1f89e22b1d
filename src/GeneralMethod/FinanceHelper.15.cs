/*
 * Builds and saves a monthly breakdown of bank receipts per service area and shop, and flags fees
 * that disagree with recorded shop expenses. GetBankAccountAnalysis first reads the active split
 * rows for the month and joins service area data. It then loads current and history shop expense
 * rows and compares them per fee type, setting each fee item's type to 1 on a mismatch.
 * SolidBankAccountSplit writes such a list back. It first sets the month's existing rows for the
 * listed service areas to state 0, then stores every item as a new state 1 row. The RECORD_DATE
 * written there comes back as SolidDate on the next read.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using HZQR.Common.Common;
using Newtonsoft.Json;
using SuperMap.RealEstate.FrameWork.Platform.Business;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 财务帮助类
    /// </summary>
    public partial class FinanceHelper
    {
        /// <summary>
        /// 获取银行账户拆解数据
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="StatisticsMonth">统计月份</param>
        /// <param name="ServerpartIds">服务区ID字符串</param>
        /// <param name="ServerpartShopIds">店铺ID字符串</param>
        /// <param name="KeyWord">搜索关键词</param>
        /// <param name="SolidDate">数据固化时间</param>
        /// <returns></returns>
        public static List<BankAccountAnalyseDetailModel> GetBankAccountAnalysis(Transaction transaction, string StatisticsMonth, string ServerpartIds,string ServerpartShopIds, string KeyWord, ref string SolidDate)
        {
            // All three id and month inputs are reduced to digits and commas before being
            // concatenated into SQL. For example, "2024-03" becomes "202403" and "12, 34" becomes
            // "12,34".
            StatisticsMonth = KeepDigitsAndCommas(StatisticsMonth);
            ServerpartIds = KeepDigitsAndCommas(ServerpartIds);
            ServerpartShopIds = KeepDigitsAndCommas(ServerpartShopIds);
            #region 查询银行账户拆解数据
            // Only the month filter is unconditional, and it uses the cleaned month as a bare
            // number.
            string filter = " AND A.STATISTICS_MONTH = " + StatisticsMonth;
            if (!string.IsNullOrWhiteSpace(ServerpartIds))
            {
                filter += " AND A.SERVERPART_ID IN (" + ServerpartIds + ")";
            }
            if (!string.IsNullOrWhiteSpace(ServerpartShopIds))
            {
                // A.SERVERPARTSHOP_ID may hold a comma-separated list, so both sides are wrapped
                // in commas before matching. For example, ",12,34," matches "%,34,%" but not
                // "%,3,%", so id 3 does not hit 34.
                filter += " AND EXISTS (SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP S WHERE S.SERVERPARTSHOP_ID IN (" + ServerpartShopIds + ") AND ',' || A.SERVERPARTSHOP_ID || ',' LIKE '%,' || S.SERVERPARTSHOP_ID || ',%')";
            }
            // The query reads only rows with BANKACCOUNTSPLIT_STATE = 1. Rows set to 0 by
            // SolidBankAccountSplit are therefore never read back. The left join keeps service
            // areas that have no T_SERVERPARTCRT row; their code and tax columns come back empty.
            string strSqlSerpart = @"SELECT 
                    B.SPREGIONTYPE_ID,B.SPREGIONTYPE_NAME,B.SPREGIONTYPE_INDEX,
                    B.SERVERPART_ID,B.SERVERPART_NAME,B.SERVERPART_INDEX,
                    C.COSTCENTER_CODE AS SERVERPART_CODE,C.RESPONSIBLEDEP_CODE,
                    C.STAYTAX,C.PROPERTYTAX,C.ACCOUNTTAX,A.BANKACCOUNTSPLIT_ID,
                    A.STATISTICS_MONTH,A.SERVERPARTSHOP_ID,A.SERVERPARTSHOP_NAME,
                    A.MERCHANTS_ID,A.MERCHANTS_CODE,A.BUSINESS_UNIT,
                    A.RECEIVABLE_AMOUNT,A.BANKACCOUNT_AMOUNT,A.TAX_RATE,
                    A.WATER_FEE,A.ELECTRIC_FEE,A.STAY_FEE,A.STAY_TAXRATE,A.STAY_NOTAXFEE,A.STAY_TAXAMOUNT,
                    A.PROPERTY_FEE,A.PROPERTY_TAXRATE,A.PROPERTY_NOTAXFEE,A.PROPERTY_TAXAMOUNT,
                    A.BANKACCOUNT_REMAIN,A.BANKACCOUNT_NOTAXREMAIN,A.BANKACCOUNT_REMAINTAX,
                    A.EXPENSE_DETAIL,A.RECORD_DATE 
                FROM 
                    PLATFORM_DASHBOARD.T_BANKACCOUNTSPLIT A,
                    HIGHWAY_STORAGE.T_SERVERPART B 
                LEFT JOIN 
                    HIGHWAY_STORAGE.T_SERVERPARTCRT C 
                ON 
                    B.SERVERPART_ID = C.SERVERPART_ID 
                WHERE 
                    A.SERVERPART_ID = B.SERVERPART_ID AND BANKACCOUNTSPLIT_STATE = 1" + filter;//查询现行数据
            DataTable dtSolid = new SuperMap.RealEstate.HighWay.Storage.Business.SERVERPART(transaction).ExecuteDataTable(strSqlSerpart, null);
            if (!string.IsNullOrWhiteSpace(KeyWord))
            {
                // The keyword filter runs in memory on the fetched rows, not in SQL. Single quotes
                // are doubled so that a keyword with an apostrophe stays inside the LIKE literal.
                dtSolid.DefaultView.RowFilter = "BUSINESS_UNIT like '%" + KeyWord.Replace("'", "''") + "%'";
                dtSolid = dtSolid.DefaultView.ToTable();
            }
            // If nothing matches after the keyword filter, the method returns null, not an empty
            // list, and SolidDate keeps the caller's value.
            if (dtSolid.Rows.Count > 0)
            {
                // SolidDate reports the latest RECORD_DATE among the returned rows, which is the
                // last time this data was saved.
                SolidDate = dtSolid.Compute("max(RECORD_DATE)", "").ToString();
                // Split rows can carry several shop ids in one cell. The joined values are split
                // on commas and deduplicated, so the history query gets single ids.
                List<string> shopIdList = CommonHelper.JoinStrFromDataTable(dtSolid, "SERVERPARTSHOP_ID").Split(',').Distinct().ToList();
                #endregion
                #region 查询联合缴费店铺费用拆分表
                // History expense rows are limited to those with a STAFF_ID. Only the first six
                // characters of their STATISTICS_MONTH are compared with the month.
                strSqlSerpart = "SELECT * FROM HIGHWAY_HISTORY.T_SHOPEXPENSE WHERE STAFF_ID IS NOT NULL AND " + HZQR.Common.Common.Common.GetInString("SERVERPARTSHOP_ID", shopIdList) + " AND SUBSTR(STATISTICS_MONTH,1,6) = " + StatisticsMonth;
                DataTable dtUnionPayInfo = new SuperMap.RealEstate.HighWay.Storage.Business.SHOPEXPENSE(transaction).ExecuteDataTable(strSqlSerpart, null);
                // The filter is rebuilt without the A. alias for the single-table expense query.
                // Here shops are matched with a plain IN rather than the comma-list EXISTS used
                // above.
                filter = " AND STATISTICS_MONTH = " + StatisticsMonth;
                if (!string.IsNullOrWhiteSpace(ServerpartIds))
                {
                    filter += " AND SERVERPART_ID IN (" + ServerpartIds + ")";
                }
                if (!string.IsNullOrWhiteSpace(ServerpartShopIds))
                {
                    filter += " AND SERVERPARTSHOP_ID IN (" + ServerpartShopIds + ")";
                }
                strSqlSerpart = "SELECT * FROM HIGHWAY_STORAGE.T_SHOPEXPENSE WHERE SHOPEXPENSE_STATE = 1" + filter;
                DataTable dtAccount = new SuperMap.RealEstate.HighWay.Storage.Business.SHOPEXPENSE(transaction).ExecuteDataTable(strSqlSerpart, null);
                #endregion
                #region 构造银行账户拆解数据集
                List<BankAccountAnalyseDetailModel> result = new List<BankAccountAnalyseDetailModel>();
                // Rows are processed in BANKACCOUNTSPLIT_ID order, so the result list follows that
                // order.
                foreach (DataRow var in dtSolid.Select("", "BANKACCOUNTSPLIT_ID"))
                {
                    BankAccountAnalyseDetailModel cost = new BankAccountAnalyseDetailModel()
                    {
                        STATISTICS_MONTH = HZQR.Common.Common.Common.TranslateDateTime(var["STATISTICS_MONTH"]?.ToString() ?? ""),
                        SERVERPART_CODE = var["SERVERPART_CODE"].ToString(),
                        SERVERPART_ID = var["SERVERPART_ID"].TryParseToInt(),
                        SERVERPART_NAME = var["SERVERPART_NAME"].ToString(),
                        SERVERPARTSHOP_ID = var["SERVERPARTSHOP_ID"].ToString(),
                        SERVERPARTSHOP_NAME = var["SERVERPARTSHOP_NAME"].ToString(),
                        RESPONSIBLEDEP_CODE = var["RESPONSIBLEDEP_CODE"].ToString(),
                        Receivable_Amount = var["RECEIVABLE_AMOUNT"].TryParseToDecimal(),
                        BankAccount_Amount = var["BANKACCOUNT_AMOUNT"].TryParseToDecimal(),
                        Water_Fee = var["WATER_FEE"].TryParseToDecimal(),
                        Electric_Fee = var["ELECTRIC_FEE"].TryParseToDecimal(),
                        Stay_Fee = var["STAY_FEE"].TryParseToDecimal(),
                        Property_Fee = var["PROPERTY_FEE"].TryParseToDecimal(),
                        BankAccount_Income = var["BANKACCOUNT_REMAIN"].TryParseToDecimal(),
                        FeeStatusList = JsonConvert.DeserializeObject<List<LabelValueModel>>(var["EXPENSE_DETAIL"]?.ToString() ?? "")
                    };
                    // Optional groups are copied only when their lead column is non-empty. A
                    // DBNull cell converts to an empty string, so the model keeps its default
                    // values in that case.
                    if (var["SPREGIONTYPE_ID"].ToString() != "")
                    {
                        cost.SPREGIONTYPE_ID = var["SPREGIONTYPE_ID"].TryParseToInt();
                        cost.SPREGIONTYPE_INDEX = var["SPREGIONTYPE_INDEX"].TryParseToInt();
                        cost.SPREGIONTYPE_NAME = var["SPREGIONTYPE_NAME"].ToString();
                    }
                    if (var["SERVERPART_INDEX"].ToString() != "")
                    {
                        cost.SERVERPART_INDEX = var["SERVERPART_INDEX"].TryParseToInt();
                    }
                    if (var["MERCHANTS_ID"].ToString() != "")
                    {
                        cost.MERCHANTS_ID = var["MERCHANTS_ID"].TryParseToInt();
                        cost.MERCHANTS_CODE = var["MERCHANTS_CODE"].ToString();
                        cost.BUSINESS_UNIT = var["BUSINESS_UNIT"].ToString();
                    }
                    // The untaxed income and income tax amount are read only when a tax rate is
                    // present.
                    if (var["TAX_RATE"].ToString() != "")
                    {
                        cost.Tax_Rate = var["TAX_RATE"].TryParseToDecimal();
                        cost.BankAccount_NoTaxIncome = var["BANKACCOUNT_NOTAXREMAIN"].TryParseToDecimal();
                        cost.BankAccount_IncomeTaxAmount = var["BANKACCOUNT_REMAINTAX"].TryParseToDecimal();
                    }
                    if (var["STAY_TAXRATE"].ToString() != "")
                    {
                        cost.Stay_Tax = var["STAY_TAXRATE"].TryParseToDecimal();
                        cost.Stay_NoTaxFee = var["STAY_NOTAXFEE"].TryParseToDecimal();
                        cost.Stay_TaxAmount = var["STAY_TAXAMOUNT"].TryParseToDecimal();
                    }
                    if (var["PROPERTY_TAXRATE"].ToString() != "")
                    {
                        cost.Property_Tax = var["PROPERTY_TAXRATE"].TryParseToDecimal();
                        cost.Property_NoTaxFee = var["PROPERTY_NOTAXFEE"].TryParseToDecimal();
                        cost.Property_TaxAmount = var["PROPERTY_TAXAMOUNT"].TryParseToDecimal();
                    }
                    if (var["SERVERPARTSHOP_ID"].ToString() != "")
                    {
                        // The same shop id text, possibly a list such as "12,34", becomes an
                        // in-memory IN expression. The expression is reused for every fee type
                        // below.
                        filter = "SERVERPARTSHOP_ID in (" + var["SERVERPARTSHOP_ID"]?.ToString() + ")";
                        // Fee checks run only when current expense rows exist for the shop.
                        // Otherwise FeeStatusList stays as deserialized, possibly null.
                        if (dtAccount.Select(filter).Length > 0)
                        {
                            if (cost.FeeStatusList == null)
                            {
                                // Without saved detail, all four fee types start with value 0 and
                                // type 0. Their keys are used as SHOPEXPENSE_TYPE in the sums
                                // below.
                                cost.FeeStatusList = new List<LabelValueModel>
                                {
                                    new LabelValueModel(){ key = "1000",label = "水费",value = 0,type= 0},
                                    new LabelValueModel(){ key = "2000",label = "电费",value = 0,type= 0},
                                    new LabelValueModel(){ key = "3000",label = "住宿费",value = 0,type= 0},
                                    new LabelValueModel(){ key = "5000",label = "物业费",value = 0,type= 0}
                                };
                            }
                            foreach (LabelValueModel model in cost.FeeStatusList)
                            {
                                // Sums the current expense amounts of this shop and fee type for
                                // comparison with the fee stored on the split row.
                                decimal num = dtAccount.Compute("sum(SHOPEXPENSE_AMOUNT)", filter + " and SHOPEXPENSE_TYPE = " + model.key).TryParseToDecimal();
                                // A key outside the four cases leaves dc at 0. Such an item is
                                // flagged whenever its expense sum is non-zero.
                                decimal? dc = 0;
                                switch (model.key)
                                {
                                    case "1000":
                                        dc = cost.Water_Fee;
                                        break;
                                    case "2000":
                                        dc = cost.Electric_Fee;
                                        break;
                                    case "3000":
                                        dc = cost.Stay_Fee;
                                        break;
                                    case "5000":
                                        dc = cost.Property_Fee;
                                        break;
                                }
                                // dc is nullable, so a null fee compares as unequal to any sum and
                                // sets type 1. For example, water fee 1200 against expenses
                                // summing to 1000 also sets type 1.
                                if (num != dc)
                                {
                                    model.type = 1;
                                }
                                else 
                                {
                                    // When the totals agree, the item is reset to 0 and only
                                    // history changes can still flag it.
                                    model.type = 0;
                                    if (dtUnionPayInfo.Select(filter + " and SHOPEXPENSE_TYPE = " + model.key).Length > 0)
                                    {
                                        // Each current expense row is matched by SHOPEXPENSE_ID to
                                        // its history records.
                                        foreach (DataRow dr in dtAccount.Select(filter + " and SHOPEXPENSE_TYPE = " + model.key))
                                        {
                                            if (dtUnionPayInfo.Select("SHOPEXPENSE_ID = " + dr["SHOPEXPENSE_ID"]?.ToString()).Length > 0)
                                            {
                                                // History records are sorted by OPERATE_DATE
                                                // ascending, so index 0 is the earliest one. If its
                                                // amount differs from the current amount, the item
                                                // is flagged and the row loop stops.
                                                if (dtUnionPayInfo.Select("SHOPEXPENSE_ID = " + dr["SHOPEXPENSE_ID"]?.ToString(), "OPERATE_DATE")[0]["SHOPEXPENSE_AMOUNT"].TryParseToDecimal() != dr["SHOPEXPENSE_AMOUNT"].TryParseToDecimal())
                                                {
                                                    model.type = 1;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Each split row yields exactly one model, whether or not its fees were
                    // checked.
                    result.Add(cost);
                }
                #endregion
                return result;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// 仅保留数字和逗号
        /// </summary>
        /// <param name="value">原始字符串</param>
        /// <returns></returns>
        private static string KeepDigitsAndCommas(string value)
        {
            // Null or empty input is returned unchanged rather than turned into an empty string.
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            // Removes every character other than ASCII digits and commas, including spaces and
            // minus signs.
            return new string(value.Where(c => (c >= '0' && c <= '9') || c == ',').ToArray());
        }
        /// <summary>
        /// 固化银行账户拆解明细
        /// </summary>
        /// <param name="UserId">用户ID</param>
        /// <param name="accountList">银行账户拆解数据集</param>
        public static void SolidBankAccountSplit(Transaction transaction, int? UserId, List<BankAccountAnalyseDetailModel> accountList)
        {
            #region 记录日志
            // The user is looked up only when an id is given. Without one, the log line has no
            // name prefix.
            USERModel user = null;
            if(UserId != null)
            {
                user = USERHelper.GetUSERDetail(transaction, (int)UserId, false);
            }
            string LogContent = "";
            if (user != null)
            {
                LogContent = user.USER_NAME + "：";
            }
            // The month in the log line is taken from the first item. The service area names are
            // listed once each.
            LogContent += "【"+DateTime.Now.ToString()+"】执行以下服务区【" + accountList[0].STATISTICS_MONTH + "】银行到账拆解明细固化"+ "：" + string.Join(",", accountList.Select(o => o.SERVERPART_NAME).Distinct()); 
            // Log entries go to a file named after the current day, for example
            // 20240315_SolidBankAccountSplit.
            LogUtil.WriteLog(null, LogContent, DateTime.Now.ToString("yyyyMMdd") + "_SolidBankAccountSplit");
            #endregion
            #region 先删除相同明细
            SuperMap.RealEstate.ServiceModel.Transaction transaction1 = transaction;
            // The service area is read once, from the first item, and its PROVINCE_CODE is stamped
            // on every saved row.
            SERVERPARTModel serpart = ServerpartHelper.GetSERVERPARTDetail(transaction1, (int)accountList[0].SERVERPART_ID);
            // Existing rows are set to state 0 rather than deleted. The scope is the first item's
            // month, formatted as yyyyMM, and every distinct SERVERPART_ID in the list. The
            // STATISTICS_MONTH text must therefore parse with DateTime.Parse.
            string strSql = "UPDATE PLATFORM_DASHBOARD.T_BANKACCOUNTSPLIT SET BANKACCOUNTSPLIT_STATE = 0 WHERE STATISTICS_MONTH = " + DateTime.Parse(accountList[0].STATISTICS_MONTH).ToString("yyyyMM") + " AND " + HZQR.Common.Common.Common.GetInString("SERVERPART_ID", accountList.Select(o=>o.SERVERPART_ID.ToString()).Distinct().ToList()); ;
            // This statement must run before the inserts below, so that only the newly saved rows
            // remain in state 1 for GetBankAccountAnalysis.
            new SuperMap.RealEstate.FrameWork.Platform.Business.BUSINESSAPPROVAL(transaction).ExecuteNonQuery(strSql, null);
            #endregion
            #region 固化银行账户拆解明细
            foreach (BankAccountAnalyseDetailModel item in accountList)
            {
                // Decimal amounts are cast to double? for storage. A null FeeStatusList is saved
                // as an empty string, which reads back as null and gets the default four items.
                BANKACCOUNTSPLITModel model = new BANKACCOUNTSPLITModel()
                {
                    STATISTICS_MONTH = item.STATISTICS_MONTH,
                    PROVINCE_ID = serpart.PROVINCE_CODE,
                    SERVERPART_ID = item.SERVERPART_ID,
                    SERVERPART_NAME = item.SERVERPART_NAME,
                    SERVERPARTSHOP_ID = item.SERVERPARTSHOP_ID,
                    SERVERPARTSHOP_NAME = item.SERVERPARTSHOP_NAME,
                    MERCHANTS_ID = item.MERCHANTS_ID,
                    MERCHANTS_CODE = item.MERCHANTS_CODE,
                    BUSINESS_UNIT = item.BUSINESS_UNIT,
                    RESPONSIBLEDEP_CODE = item.RESPONSIBLEDEP_CODE,
                    STAYTAX_CODE = item.STAYTAX_CODE,
                    PROPERTYTAX_CODE = item.PROPERTYTAX_CODE,
                    RECEIVABLE_AMOUNT = (double?)item.Receivable_Amount,
                    BANKACCOUNT_AMOUNT = (double?)item.BankAccount_Amount,
                    TAX_RATE = (double?)item.Tax_Rate,
                    WATER_FEE = (double?)item.Water_Fee,
                    ELECTRIC_FEE = (double?)item.Electric_Fee,
                    STAY_FEE = (double?)item.Stay_Fee,
                    STAY_TAXRATE = (double?)item.Stay_Tax,
                    STAY_NOTAXFEE = (double?)item.Stay_NoTaxFee,
                    STAY_TAXAMOUNT = (double?)item.Stay_TaxAmount,
                    PROPERTY_FEE = (double?)item.Property_Fee,
                    PROPERTY_TAXRATE = (double?)item.Property_Tax,
                    PROPERTY_NOTAXFEE = (double?)item.Property_NoTaxFee,
                    PROPERTY_TAXAMOUNT = (double?)item.Property_TaxAmount,
                    BANKACCOUNT_REMAIN = (double?)item.BankAccount_Income,
                    BANKACCOUNT_NOTAXREMAIN = (double?)item.BankAccount_NoTaxIncome,
                    BANKACCOUNT_REMAINTAX = (double?)item.BankAccount_IncomeTaxAmount,
                    EXPENSE_DETAIL = item.FeeStatusList == null ? "" : JsonConvert.SerializeObject(item.FeeStatusList),
                    BANKACCOUNTSPLIT_STATE = 1,
                    RECORD_DATE = DateTime.Now
                };
                // Each row is passed on with the caller's transaction, state 1 and the current
                // time. That time becomes the SolidDate on the next analysis.
                BANKACCOUNTSPLITHelper.SynchroBANKACCOUNTSPLIT(transaction, model);
            }
            #endregion
        }
    }
}
