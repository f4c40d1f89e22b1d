/*
 * Builds a month-by-month expense summary for one or more shops over a month range. It loads
 * expense records with state 1, groups them by month and sums amounts by expense-type code into
 * charge totals and paid totals. For each type it also builds a payment and change flag. Months
 * that have no records are then added as rows that carry only the location fields, taken from the
 * first grouped row or looked up from shop and service-area data. The rows are returned sorted by
 * month.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using SuperMap.RealEstate.ServiceModel;
using ServiceModel = SuperMap.RealEstate.ServiceModel;
using System.Security.Cryptography;
using System.Linq;
using AlsaRen.Common.Model;
using AlsaRen.Common.Model.MainProject;
using Newtonsoft.Json;
using HZQR.Common;
using SuperMap.RealEstate.FrameWork;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class SHOPEXPENSEHelper
    {
        /// <summary>
        /// 报销明细
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="serverpartshop_id"></param>
        /// <param name="statistics_month_start"></param>
        /// <param name="statistics_month_end"></param>
        /// <returns></returns>
        public static List<SHOPEXPENSEListModel> GetShopExpenseDetail(ServiceModel.Transaction transaction, string serverpartshop_id, string statistics_month_start, string statistics_month_end)
        {
            // Passed by reference to the list query together with the search model; the grouping
            // below works only on the list the query returns.
            List<SHOPEXPENSEModel> shopexpenseEnumList = new List<SHOPEXPENSEModel>();
            // State 1 limits the query to approved records, as the inline comment notes. The page
            // size of 999999 is meant to make one page hold every record in the range, so the
            // grouping sees all of them. The records are sorted by STATISTICS_MONTH.
            SearchModel<SHOPEXPENSEModel> search = new SearchModel<SHOPEXPENSEModel>()
            {   //审批通过
                SearchParameter = new SHOPEXPENSEModel() {
                    SHOPEXPENSE_STATE = (short)1,
                    SERVERPARTSHOP_IDS = serverpartshop_id,
                    STATISTICS_MONTH_Start = statistics_month_start,
                    STATISTICS_MONTH_End = statistics_month_end
                },
                PageIndex = 1,
                PageSize = 999999,
                SortStr = "STATISTICS_MONTH"
            };
            // Receives the query's total count by reference; the summary below is built from the
            // returned rows, not from this count.
            int totalCount = 0;
            // Groups by the first seven characters of STATISTICS_MONTH, so a month string shorter
            // than seven characters makes Substring throw. Types below 9000, plus 9999, are
            // charges and sum into SHOPEXPENSE_AMOUNT. Types 9000 to 9998 are payments and sum
            // into PAID_AMOUNT. Types 9000 and 9099 both feed PAID_AMOUNT_9099. For example, a
            // month with type 1000 at 50, 9999 at 20 and 9010 at 30 gives SHOPEXPENSE_AMOUNT 70,
            // SHOPEXPENSE_AMOUNT_1000 50, PAID_AMOUNT 30 and PAID_AMOUNT_9010 30. Location fields
            // come from the first record in each group.
            List<SHOPEXPENSEListModel> data = GetSHOPEXPENSEList(transaction, ref totalCount, search, ref shopexpenseEnumList, false).AsEnumerable().GroupBy<SHOPEXPENSEModel, string>(t => t.STATISTICS_MONTH.Substring(0, 7)).Select<IGrouping<string, SHOPEXPENSEModel>, SHOPEXPENSEListModel>(
            m => new SHOPEXPENSEListModel()
            {
                STATISTICS_MONTH = m.Key.ToString(),
                PROVINCE_CODE = m.Select(o => o.PROVINCE_CODE).FirstOrDefault(),
                SERVERPART_ID = m.Select(o => o.SERVERPART_ID).FirstOrDefault(),
                SERVERPART_NAME = m.Select(o => o.SERVERPART_NAME).FirstOrDefault(),
                SERVERPARTSHOP_NAME = m.Select(o => o.SERVERPARTSHOP_NAME).FirstOrDefault(),
                BUSINESS_UNIT = m.Select(o => o.BUSINESS_UNIT).FirstOrDefault(),
                SHOPEXPENSE_AMOUNT = HZQR.Common.TypeParseExtenions.TryParseToDecimal(m.Where(o => (int?)o.SHOPEXPENSE_TYPE < 9000 || (int?)o.SHOPEXPENSE_TYPE == 9999).Sum(o => o.SHOPEXPENSE_AMOUNT)),
                SHOPEXPENSE_AMOUNT_1000 = HZQR.Common.TypeParseExtenions.TryParseToDecimal(m.Where(o => (int?)o.SHOPEXPENSE_TYPE == 1000).Sum(o => o.SHOPEXPENSE_AMOUNT)),
                SHOPEXPENSE_AMOUNT_2000 = HZQR.Common.TypeParseExtenions.TryParseToDecimal(m.Where(o => (int?)o.SHOPEXPENSE_TYPE == 2000).Sum(o => o.SHOPEXPENSE_AMOUNT)),
                SHOPEXPENSE_AMOUNT_3000 = HZQR.Common.TypeParseExtenions.TryParseToDecimal(m.Where(o => (int?)o.SHOPEXPENSE_TYPE == 3000).Sum(o => o.SHOPEXPENSE_AMOUNT)),
                SHOPEXPENSE_AMOUNT_4000 = HZQR.Common.TypeParseExtenions.TryParseToDecimal(m.Where(o => (int?)o.SHOPEXPENSE_TYPE == 4000).Sum(o => o.SHOPEXPENSE_AMOUNT)),
                SHOPEXPENSE_AMOUNT_5000 = HZQR.Common.TypeParseExtenions.TryParseToDecimal(m.Where(o => (int?)o.SHOPEXPENSE_TYPE == 5000).Sum(o => o.SHOPEXPENSE_AMOUNT)),
                SHOPEXPENSE_AMOUNT_6000 = HZQR.Common.TypeParseExtenions.TryParseToDecimal(m.Where(o => (int?)o.SHOPEXPENSE_TYPE == 6000).Sum(o => o.SHOPEXPENSE_AMOUNT)),
                SHOPEXPENSE_AMOUNT_9999 = HZQR.Common.TypeParseExtenions.TryParseToDecimal(m.Where(o => (int?)o.SHOPEXPENSE_TYPE == 9999).Sum(o => o.SHOPEXPENSE_AMOUNT)),
                PAID_AMOUNT = HZQR.Common.TypeParseExtenions.TryParseToDecimal(m.Where(o => (int?)o.SHOPEXPENSE_TYPE >= 9000 && (int?)o.SHOPEXPENSE_TYPE < 9999).Sum(o => o.SHOPEXPENSE_AMOUNT)),
                PAID_AMOUNT_9010 = HZQR.Common.TypeParseExtenions.TryParseToDecimal(m.Where(o => (int?)o.SHOPEXPENSE_TYPE == 9010).Sum(o => o.SHOPEXPENSE_AMOUNT)),
                PAID_AMOUNT_9020 = HZQR.Common.TypeParseExtenions.TryParseToDecimal(m.Where(o => (int?)o.SHOPEXPENSE_TYPE == 9020).Sum(o => o.SHOPEXPENSE_AMOUNT)),
                PAID_AMOUNT_9030 = HZQR.Common.TypeParseExtenions.TryParseToDecimal(m.Where(o => (int?)o.SHOPEXPENSE_TYPE == 9030).Sum(o => o.SHOPEXPENSE_AMOUNT)),
                PAID_AMOUNT_9050 = HZQR.Common.TypeParseExtenions.TryParseToDecimal(m.Where(o => (int?)o.SHOPEXPENSE_TYPE == 9050).Sum(o => o.SHOPEXPENSE_AMOUNT)),
                PAID_AMOUNT_9090 = HZQR.Common.TypeParseExtenions.TryParseToDecimal(m.Where(o => (int?)o.SHOPEXPENSE_TYPE == 9090).Sum(o => o.SHOPEXPENSE_AMOUNT)),
                PAID_AMOUNT_9099 = HZQR.Common.TypeParseExtenions.TryParseToDecimal(m.Where(o => ((int?)o.SHOPEXPENSE_TYPE == 9000 || (int?)o.SHOPEXPENSE_TYPE == 9099)).Sum(o => o.SHOPEXPENSE_AMOUNT)),
                ChangeFlag = m.ToList().Exists(o => o.ChangeFlag == true),
                ImageFlag = m.ToList().Exists(o => o.ImageFlag == true),
                ExpenseChangeList = new List<LabelValueModel>()
                {
                    new LabelValueModel() {
                        // For each type, value is 0 when any record of that type has PAY_STATUS
                        // other than 1, and 1 otherwise. A type with no records in the month
                        // therefore also gets 1. type is 1 when any record of that type has
                        // ChangeFlag set. The last entry treats 9000 and 9099 as one type,
                        // matching PAID_AMOUNT_9099.
                        key="1000",label="水费",value=(decimal?)(m.ToList().Exists(o=>o.SHOPEXPENSE_TYPE == 1000 && o.PAY_STATUS != 1)==true?0:1),type=(m.ToList().Exists(o=>o.SHOPEXPENSE_TYPE == 1000 && o.ChangeFlag == true)==true?1:0)
                    },new LabelValueModel() {
                        key="2000",label="电费",value=(decimal?)(m.ToList().Exists(o=>o.SHOPEXPENSE_TYPE == 2000 && o.PAY_STATUS != 1)==true?0:1),type=(m.ToList().Exists(o=>o.SHOPEXPENSE_TYPE == 2000 && o.ChangeFlag == true)==true?1:0)
                    },new LabelValueModel() {
                        key="3000",label="住宿费",value=(decimal?)(m.ToList().Exists(o=>o.SHOPEXPENSE_TYPE == 3000 && o.PAY_STATUS != 1)==true?0:1),type=(m.ToList().Exists(o=>o.SHOPEXPENSE_TYPE == 3000 && o.ChangeFlag == true)==true?1:0)
                    },new LabelValueModel() {
                        key="4000",label="就餐费",value=(decimal?)(m.ToList().Exists(o=>o.SHOPEXPENSE_TYPE == 4000 && o.PAY_STATUS != 1)==true?0:1),type=(m.ToList().Exists(o=>o.SHOPEXPENSE_TYPE == 4000 && o.ChangeFlag == true)==true?1:0)
                    },new LabelValueModel() {
                        key="5000",label="物业费",value=(decimal?)(m.ToList().Exists(o=>o.SHOPEXPENSE_TYPE == 5000 && o.PAY_STATUS != 1)==true?0:1),type=(m.ToList().Exists(o=>o.SHOPEXPENSE_TYPE == 5000 && o.ChangeFlag == true)==true?1:0)
                    },new LabelValueModel() {
                        key="6000",label="罚款",value=(decimal?)(m.ToList().Exists(o=>o.SHOPEXPENSE_TYPE == 6000 && o.PAY_STATUS != 1)==true?0:1),type=(m.ToList().Exists(o=>o.SHOPEXPENSE_TYPE == 6000 && o.ChangeFlag == true)==true?1:0)
                    },new LabelValueModel() {
                        key="9999",label="其他费用",value=(decimal?)(m.ToList().Exists(o=>o.SHOPEXPENSE_TYPE == 9999 && o.PAY_STATUS != 1)==true?0:1),type=(m.ToList().Exists(o=>o.SHOPEXPENSE_TYPE == 9999 && o.ChangeFlag == true)==true?1:0)
                    },new LabelValueModel() {
                        key="9010",label="已缴水费",value=(decimal?)(m.ToList().Exists(o=>o.SHOPEXPENSE_TYPE == 9010 && o.PAY_STATUS != 1)==true?0:1),type=(m.ToList().Exists(o=>o.SHOPEXPENSE_TYPE == 9010 && o.ChangeFlag == true)==true?1:0)
                    },new LabelValueModel() {
                        key="9020",label="已缴电费",value=(decimal?)(m.ToList().Exists(o=>o.SHOPEXPENSE_TYPE == 9020 && o.PAY_STATUS != 1)==true?0:1),type=(m.ToList().Exists(o=>o.SHOPEXPENSE_TYPE == 9020 && o.ChangeFlag == true)==true?1:0)
                    },new LabelValueModel() {
                        key="9030",label="已缴住宿费",value=(decimal?)(m.ToList().Exists(o=>o.SHOPEXPENSE_TYPE == 9030 && o.PAY_STATUS != 1)==true?0:1),type=(m.ToList().Exists(o=>o.SHOPEXPENSE_TYPE == 9030 && o.ChangeFlag == true)==true?1:0)
                    },new LabelValueModel() {
                        key="9050",label="已缴物业费",value=(decimal?)(m.ToList().Exists(o=>o.SHOPEXPENSE_TYPE == 9050 && o.PAY_STATUS != 1)==true?0:1),type=(m.ToList().Exists(o=>o.SHOPEXPENSE_TYPE == 9050 && o.ChangeFlag == true)==true?1:0)
                    },new LabelValueModel() {
                        key="9090",label="已缴租金",value=(decimal?)(m.ToList().Exists(o=>o.SHOPEXPENSE_TYPE == 9090 && o.PAY_STATUS != 1)==true?0:1),type=(m.ToList().Exists(o=>o.SHOPEXPENSE_TYPE == 9090 && o.ChangeFlag == true)==true?1:0)
                    },new LabelValueModel() {
                        key="9099",label="已缴其他",value=(decimal?)(m.ToList().Exists(o=>((int?)o.SHOPEXPENSE_TYPE == 9000 || (int?)o.SHOPEXPENSE_TYPE == 9099) && o.PAY_STATUS != 1)==true?0:1),type=(m.ToList().Exists(o=>((int?)o.SHOPEXPENSE_TYPE == 9000 || (int?)o.SHOPEXPENSE_TYPE == 9099) && o.ChangeFlag == true)==true?1:0)
                    }
                }
            }).ToList();

            #region 空响应 位置信息补全
            // The first grouped row supplies the location fields that are copied onto padded
            // months. The lookup below runs only when the query returned no records at all.
            SHOPEXPENSEListModel initModel = data.FirstOrDefault();
            // With no records, the location has to be rebuilt from the shop IDs so that the padded
            // months still carry province, service area, shop name and business unit.
            if (initModel == null)
            {
                // Looks up the requested shops with a page size of 99. Only the first shop
                // supplies the service area and the shop name. The business unit is the first
                // non-blank one found across all returned shops.
                List<SERVERPARTSHOPModel> servershopList = ServerpartShopHelper.GetSERVERPARTSHOPList(transaction, new SearchModel<SERVERPARTSHOPModel>()
                {
                    SearchParameter = new SERVERPARTSHOPModel()
                    {
                      SERVERPARTSHOP_IDS = serverpartshop_id,
                    },
                    PageIndex = 1,
                    PageSize = 99
                });
                // When no shop matches, the empty list is returned at once, so no padded months
                // are produced.
                if (servershopList.Count == 0) return data;
                // Uses the first shop's SERVERPART_ID; .Value throws if that ID is null.
                SERVERPARTModel serverpart = ServerpartHelper.GetSERVERPARTDetail(transaction, servershopList[0].SERVERPART_ID.Value, null);
                // The service area's PROVINCE_CODE is resolved through the field-enum dictionary.
                // When nothing is found, the row's PROVINCE_CODE stays null. Otherwise
                // FieldEnum_Value is parsed as an int, with 0 if it cannot be parsed.
                FieldEnumModel province = CoreDictionaryHelper.GetFieldEnum(transaction, serverpart.PROVINCE_CODE);
                // Holds only location fields. No month or amounts are set here, because the
                // padding loop supplies the month.
                initModel = new SHOPEXPENSEListModel()
                {
                    PROVINCE_CODE = province == null ? (int?)null : HZQR.Common.TypeParseExtenions.TryParseToInt(province.FieldEnum_Value, 0),
                    SERVERPART_ID = serverpart.SERVERPART_ID,
                    SERVERPART_NAME = serverpart.SERVERPART_NAME,
                    SERVERPARTSHOP_NAME = servershopList[0].SHOPSHORTNAME,
                    BUSINESS_UNIT = servershopList.Where(o => !string.IsNullOrWhiteSpace(o.BUSINESS_UNIT)).Select(o => o.BUSINESS_UNIT).FirstOrDefault()
                };
            }
            #endregion
            // Both ends are parsed with DateTime.Parse, and unparseable input throws. Months are
            // compared as yyyyMM integers, so the day part of either bound does not matter. For
            // example, a start in month 202301 and an end in 202303 visit 202301, 202302 and
            // 202303. A start date late in a month can drift to an earlier day after AddMonths
            // clamps it, but the month still advances by one each pass.
            for (DateTime curDate = DateTime.Parse(statistics_month_start); int.Parse(curDate.ToString("yyyyMM")) <= int.Parse(DateTime.Parse(statistics_month_end).ToString("yyyyMM")); curDate = curDate.AddMonths(1))
            {
                // The match needs the group keys to be in the same yyyy/MM form that curDate
                // produces. A month already present from the query is left untouched, so each
                // month appears once.
                if (!data.Exists(o => o.STATISTICS_MONTH == curDate.ToString("yyyy/MM")))
                {
                    // Padded rows copy only the month and the location fields; their amounts,
                    // flags and ExpenseChangeList are not set here.
                    data.Add(new SHOPEXPENSEListModel()
                    {
                        STATISTICS_MONTH = curDate.ToString("yyyy/MM"),
                        PROVINCE_CODE = initModel.PROVINCE_CODE,
                        SERVERPART_ID = initModel.SERVERPART_ID,
                        SERVERPART_NAME = initModel.SERVERPART_NAME,
                        SERVERPARTSHOP_NAME = initModel.SERVERPARTSHOP_NAME,
                        BUSINESS_UNIT = initModel.BUSINESS_UNIT,
                    });
                }
            }
            // Sorting the fixed-width yyyy/MM strings orders them chronologically, which places
            // the padded months among the months that had data.
            return data.OrderBy(o => o.STATISTICS_MONTH).ToList();
        }

    }
}
