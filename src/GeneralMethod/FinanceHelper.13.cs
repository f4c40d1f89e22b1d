/*
 * Builds one bank-account analysis row per shop for a date range, merging royalty records, shop
 * expenses, partner merchants and cost-center tax settings. It first loads valid shops joined to
 * their service areas. It then reads royalty records twice: once for the range shifted one day
 * earlier, which builds the base rows, and once for the actual range, which sets receivable
 * amounts or adds missing rows. Next it loads business projects, cost-center records, shop
 * expenses with their history rows, and cooperating merchants for the province code taken from the
 * royalty rows. Finally it walks the shops in region, area and shop order, fills merchant, tax,
 * fee and pre-tax/tax splits on each row, drops idle rows and returns them sorted. JoinNumericIds
 * reduces the comma-separated id filters to numeric tokens before they are concatenated into SQL.
 */
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using GARNETO.Common;
using GARNETO.Common.Common;
using Newtonsoft.Json;
using SuperMap.RealEstate.Seller.Storage.Business;
using SuperMap.RealEstate.Seller.Storage.Model;
using SuperMap.RealEstate.ExchangeData.Business;
using SuperMap.RealEstate.SendRec.Storage.Interface;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using SuperMap.RealEstate.HighWay.Running.Business;
using SuperMap.RealEstate.FrameWork.Platform.Business;
using SuperSocket.WebSocket;
using SuperMap.RealEstate.MobileServicePlatform.Business;
using SuperMap.RealEstate.PlatForm.Dashboard.Business;
using SuperMap.RealEstate.HighWay.Storage.Interface;
using SuperMap.RealEstate.HighWay.Storage.References;
using SuperMap.RealEstate.HighWay.Storage.Business;
using static AlsaRen.Common.Model.BusinessModel;
using SuperMap.RealEstate.HighWay.Running.References;
using SuperMap.RealEstate.HighWay.Running.Model;
using SuperMap.RealEstate.HighWay.Running.Interface;
using System.Data.OracleClient;
using SuperMap.RealEstate.Coop.Merchant.Business;
using SuperMap.RealEstate.FrameWork.Permission.Business;
using SuperMap.RealEstate.HighWay.SellData.Business;
using SuperMap.RealEstate.Finance.Storage.Model;
using SuperMap.RealEstate.Enums;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 资金相关的帮助类
    /// </summary>
    public partial class FinanceHelper
    {
        /// <summary>
        /// 获取银行账收支明细
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="ServerpartIds"></param>
        /// <param name="ServerpartShopIds"></param>
        /// <param name="KeyWord"></param>
        /// <returns></returns>
        public static List<BankAccountAnalyseDetailModel> GetBankAccountAnalyseDetailList(Transaction transaction, DateTime startDate, DateTime endDate, string ServerpartIds = "", string ServerpartShopIds = "", string KeyWord = "")
        {
            // `list` collects every candidate row, matched later by service-area id and shop id;
            // `bankAccountAnalyseDetailList` receives only the rows that survive the final filters
            // and is what gets returned.
            List<BankAccountAnalyseDetailModel> list = new List<BankAccountAnalyseDetailModel>();
            List<BankAccountAnalyseDetailModel> bankAccountAnalyseDetailList = new List<BankAccountAnalyseDetailModel>();
            // Stays 0 when no kept royalty row carries a PROVINCE_CODE, and that 0 is then passed
            // as the merchant search province.
            int ProvinceCode = 0;
            int totalCount = 0;
            // Used as the page size so each paged helper returns all matching records in a single
            // first page.
            int maxNumber = 9999999;

            // These day-precision strings serve both as the second royalty query range and as the
            // month bounds of the expense search.
            string sdate = startDate.ToString("yyyy-MM-dd");
            string edate = endDate.ToString("yyyy-MM-dd");

            bool GetProvinceCode = false;
            // The keyword is matched with string.Contains against the business unit, so it is a
            // case-sensitive substring test; an empty keyword disables filtering.
            bool hasKeyWord = !string.IsNullOrEmpty(KeyWord);

            string sqlWhere = "";
            // Ids pass through JoinNumericIds so only numeric tokens reach the SQL text; if none
            // survive, the clause becomes IN (NULL) and no shop rows are returned.
            if (!string.IsNullOrWhiteSpace(ServerpartIds))
            {
                sqlWhere += " AND A.SERVERPART_ID IN (" + JoinNumericIds(ServerpartIds) + ")";
            }
            if (!string.IsNullOrWhiteSpace(ServerpartShopIds))
            {
                sqlWhere += " AND A.SERVERPARTSHOP_ID IN (" + JoinNumericIds(ServerpartShopIds) + ")";
            }

            // Only shops with ISVALID = 1 are read; region and area ordering columns come from the
            // service-area table and are sorted later through DataTable.Select.
            string sql = @"SELECT 
                    A.SERVERPARTSHOP_ID,A.SHOPNAME,A.SHOPTRADE,A.SHOPSHORTNAME,A.BUSINESS_UNIT,A.BUSINESS_STATE,
                    B.SERVERPART_ID,A.SERVERPART_NAME,B.SERVERPART_INDEX,B.SERVERPART_CODE,
                    B.SPREGIONTYPE_ID,B.SPREGIONTYPE_NAME,B.SPREGIONTYPE_INDEX 
                FROM 
                    HIGHWAY_STORAGE.T_SERVERPARTSHOP A,
                    HIGHWAY_STORAGE.T_SERVERPART B 
                WHERE 
                    A.SERVERPART_ID = B.SERVERPART_ID AND A.ISVALID = 1" + sqlWhere;
            DataTable dtSpShop = new SuperMap.RealEstate.HighWay.Storage.Business.SERVERPARTSHOP(transaction).ExecuteDataTable(sql);

            // First pass: the royalty range is moved back one day at both ends, and each row is
            // bound into a new model that is kept only if its bound BUSINESS_UNIT passes the
            // keyword test.
            foreach (DataRow dr in MobilePayHelper.GetRoyaltyRecord(transaction, ServerpartIds, ServerpartShopIds, startDate.AddDays(-1).ToString("yyyy-MM-dd"), endDate.AddDays(-1).ToString("yyyy-MM-dd"), false).Rows)
            {
                BankAccountAnalyseDetailModel businessAccoutModel = new BankAccountAnalyseDetailModel();
                BindDataRowToBankAccountAnalyseModel(dr, businessAccoutModel);
                if (!hasKeyWord || businessAccoutModel.BUSINESS_UNIT.Contains(KeyWord))
                {
                    list.Add(businessAccoutModel);

                    // Only the first non-empty PROVINCE_CODE is taken; later rows never overwrite
                    // it.
                    if (!GetProvinceCode && !string.IsNullOrEmpty(dr["PROVINCE_CODE"].ToString()))
                    {
                        ProvinceCode = TypeParseExtenions.TryParseToInt(dr["PROVINCE_CODE"], 0);
                        GetProvinceCode = true;
                    }
                }
            }
            // Second pass over the unshifted range: a row whose service area and shop already
            // exist only gets its Receivable_Amount from ROYALTY_PRICE, otherwise a new row is
            // created with a zero bank amount.
            foreach (DataRow dr in MobilePayHelper.GetRoyaltyRecord(transaction, ServerpartIds, ServerpartShopIds, sdate, edate, false).Rows)
            {
                if (!hasKeyWord || dr["BUSINESS_UNIT"].ToString().Contains(KeyWord))
                {
                    int serpartId = TypeParseExtenions.TryParseToInt(dr["SERVERPART_ID"], 0);
                    string serpartShopId = dr["SERVERPARTSHOP_ID"].ToString();
                    // Here the shop id is compared as a whole string, unlike the later shop loop,
                    // which splits the stored id on commas.
                    var businessEntity = list.FirstOrDefault(p => p.SERVERPART_ID == serpartId && p.SERVERPARTSHOP_ID == serpartShopId);
                    if (businessEntity != null && businessEntity.SERVERPART_ID != null)
                    {
                        businessEntity.Receivable_Amount = TypeParseExtenions.TryParseToDecimal(dr["ROYALTY_PRICE"], decimal.Zero);
                        // Skips the new-row branch so an existing shop is never added twice.
                        continue;
                    }
                    else
                    {
                        BankAccountAnalyseDetailModel businessAccoutModel = new BankAccountAnalyseDetailModel();
                        BindDataRowToBankAccountAnalyseModel(dr, businessAccoutModel);
                        businessAccoutModel.BankAccount_Amount = 0;
                        businessAccoutModel.Receivable_Amount = TypeParseExtenions.TryParseToDecimal(dr["ROYALTY_PRICE"], decimal.Zero);
                        // The keyword is checked again on the bound BUSINESS_UNIT, which comes
                        // from the binder rather than the raw column tested above.
                        if (!hasKeyWord || businessAccoutModel.BUSINESS_UNIT.Contains(KeyWord))
                        {
                            list.Add(businessAccoutModel);
                            if (!GetProvinceCode && !string.IsNullOrEmpty(dr["PROVINCE_CODE"].ToString()))
                            {
                                ProvinceCode = TypeParseExtenions.TryParseToInt(dr["PROVINCE_CODE"], 0);
                                GetProvinceCode = true;
                            }
                        }
                    }
                }
            }

            //经营项目表
            SearchModel<BUSINESSPROJECTModel> SearchEntity = new SearchModel<BUSINESSPROJECTModel>
            {
                SearchParameter = new BUSINESSPROJECTModel
                {
                    PROJECT_VALID = 1,
                    SERVERPART_IDS = ServerpartIds
                },
                PageIndex = 1,
                PageSize = maxNumber
            };
            List<CommonModel> SearchPerson = new List<CommonModel>();
            // Valid business projects for the service areas; totalCount is overwritten by each
            // helper call and is not read afterwards.
            List<BUSINESSPROJECTModel> BUSINESSPROJECTList = BUSINESSPROJECTHelper.GetBUSINESSPROJECTList(transaction, ref totalCount, SearchEntity, ref SearchPerson);
            //部门代码
            SearchModel<SERVERPARTCRTModel> SearchCRT = new SearchModel<SERVERPARTCRTModel>
            {
                PageIndex = 1,
                PageSize = maxNumber,
                SearchParameter = new SERVERPARTCRTModel
                {
                    SERVERPART_IDS = ServerpartIds
                }
            };
            // Cost-center records; only the first record per service area is used in the shop
            // loop.
            List<SERVERPARTCRTModel> SERVERPARTCRTList = SERVERPARTCRTHelper.GetSERVERPARTCRTList(transaction, out totalCount, SearchCRT);

            // 商家费用
            SearchModel<SHOPEXPENSEModel> expenseSearchEntity = new SearchModel<SHOPEXPENSEModel>
            {
                SearchParameter = new SHOPEXPENSEModel
                {
                    SHOPEXPENSE_STATE = 1,
                    SERVERPART_IDS = ServerpartIds,
                    SERVERPARTSHOP_IDS = ServerpartShopIds,
                    STATISTICS_MONTH_Start = sdate,
                    STATISTICS_MONTH_End = edate,
                    notExist = "9000,9010,9020,9030,9040,9050,9060" // 这几种不是现金收支
                },
                PageIndex = 1,
                PageSize = maxNumber
            };

            // Expenses in state 1 for the month range, excluding the type codes in notExist.
            List<SHOPEXPENSEModel> SHOPEXPENSEList = SHOPEXPENSEHelper.GetSHOPEXPENSEList(transaction, expenseSearchEntity);

            // History rows with a STAFF_ID, restricted to the expense ids just loaded; they are
            // compared against current amounts to detect expenses edited after recording.
            sql = @"SELECT * FROM HIGHWAY_HISTORY.T_SHOPEXPENSE WHERE STAFF_ID IS NOT NULL AND " + GARNETO.Common.Common.Common.GetInString("SHOPEXPENSE_ID", SHOPEXPENSEList.Select(o => o.SHOPEXPENSE_ID + "").ToList());
            var HistorySHOPEXPENSEList = new SuperMap.RealEstate.HighWay.Storage.Business.SHOPEXPENSE(transaction).ExecuteDataTable(sql);

            // 机构
            SearchModel<COOPMERCHANTSModel> searchISM = new SearchModel<COOPMERCHANTSModel>
            {
                SearchParameter = new COOPMERCHANTSModel
                {
                    COOPMERCHANTS_STATE = 1,
                    PROVINCE_CODE = ProvinceCode
                },
                PageIndex = 1,
                PageSize = maxNumber
            };
            // 机构名称
            var MERCHANTSList = COOPMERCHANTSHelper.GetCOOPMERCHANTSList(transaction, ref totalCount, searchISM);

            // An empty filter selects all shop rows, ordered by region index, region id, area
            // index, area code and short name.
            foreach (DataRow dr in dtSpShop.Select("", "SPREGIONTYPE_INDEX,SPREGIONTYPE_ID,SERVERPART_INDEX,SERVERPART_CODE,SHOPSHORTNAME"))
            {
                int ServerpartId = TypeParseExtenions.TryParseToInt(dr["SERVERPART_ID"], 0);
                int ServerShopId = TypeParseExtenions.TryParseToInt(dr["SERVERPARTSHOP_ID"], 0);

                // The stored shop id is split on commas, so a row carrying several shop ids
                // matches each of those shops.
                BankAccountAnalyseDetailModel tempModel = list.FirstOrDefault(p => p.SERVERPART_ID == ServerpartId && p.SERVERPARTSHOP_ID.Split(',').Contains(ServerShopId + ""));
                var expenseSHOPEXPENSEList = SHOPEXPENSEList.Where(p => p.SERVERPART_ID == ServerpartId && p.SERVERPARTSHOP_ID == ServerShopId);
                // A shop without a royalty row gets a new row only when it has expenses; its
                // descriptive fields are then filled from the shop query.
                if (tempModel == null && expenseSHOPEXPENSEList.Count() > 0)
                {
                    tempModel = new BankAccountAnalyseDetailModel();
                    if (dr["SPREGIONTYPE_ID"].ToString() != "")
                    {
                        tempModel.SPREGIONTYPE_INDEX = TypeParseExtenions.TryParseToInt(dr["SPREGIONTYPE_INDEX"], 0);
                        tempModel.SPREGIONTYPE_ID = TypeParseExtenions.TryParseToInt(dr["SPREGIONTYPE_ID"], 0);
                        tempModel.SPREGIONTYPE_NAME = dr["SPREGIONTYPE_NAME"].ToString();
                    }
                    tempModel.SERVERPART_INDEX = TypeParseExtenions.TryParseToInt(dr["SERVERPART_INDEX"], 0);
                    tempModel.SERVERPART_CODE = dr["SERVERPART_CODE"].ToString();
                    tempModel.SERVERPART_NAME = dr["SERVERPART_NAME"].ToString();

                    tempModel.SERVERPART_ID = ServerpartId;
                    tempModel.SERVERPARTSHOP_ID = dr["SERVERPARTSHOP_ID"].ToString();
                    tempModel.SERVERPARTSHOP_NAME = dr["SHOPSHORTNAME"].ToString();

                    tempModel.BUSINESS_UNIT = dr["BUSINESS_UNIT"].ToString();
                    tempModel.BankAccount_Amount = 0;
                    list.Add(tempModel);
                }
                if (tempModel != null)
                {
                    //如果是附属产业
                    SERVERPARTSHOPModel shop = ServerpartShopHelper.GetSERVERPARTSHOPDetail(transaction, ServerShopId);
                    // Affiliated-industry shops are skipped when their row has a zero bank amount
                    // and no expenses for the period.
                    if (shop != null && shop.SERVERPARTSHOP_ID != null && shop.BUSINESS_STATE == (short)ENUM_BUSINESS_UNIT.附属产业
                        && tempModel.BankAccount_Amount == 0 && expenseSHOPEXPENSEList.Count() == 0)
                    {
                        continue;
                    }

                    //取当前日期的合作方
                    var tempBUSINESSPROJECT = BUSINESSPROJECTList.Where(p => p.SERVERPARTSHOP_ID.Split(',').Contains(ServerShopId + "")).ToList();
                    if (tempBUSINESSPROJECT != null && tempBUSINESSPROJECT.Count > 0)
                    {
                        var tempBUSINESSPROJECTModel = tempBUSINESSPROJECT.FirstOrDefault(p => p.PROJECT_STARTDATE < startDate && p.PROJECT_ENDDATE > startDate);
                        if (tempBUSINESSPROJECTModel == null)
                        {
                            tempBUSINESSPROJECTModel = tempBUSINESSPROJECT.FirstOrDefault();
                        }
                        if (tempBUSINESSPROJECTModel != null)
                        {
                            tempModel.MERCHANTS_ID = tempBUSINESSPROJECTModel.MERCHANTS_ID;
                        }
                    }

                    // With a known merchant id, code and name are replaced from the merchant list;
                    // otherwise the merchant is looked up by an exact match on the business unit
                    // name.
                    if (tempModel.MERCHANTS_ID != null)
                    {
                        var tempMERCHANTS = MERCHANTSList.FirstOrDefault(p => p.COOPMERCHANTS_ID == tempModel.MERCHANTS_ID);
                        if (tempMERCHANTS != null && tempMERCHANTS.COOPMERCHANTS_ID != null)
                        {
                            tempModel.MERCHANTS_CODE = tempMERCHANTS.COOPMERCHANTS_CODE;
                            tempModel.BUSINESS_UNIT = tempMERCHANTS.COOPMERCHANTS_NAME;
                        }
                    }
                    else if (!string.IsNullOrEmpty(tempModel.BUSINESS_UNIT))
                    {
                        var tempMERCHANTS = MERCHANTSList.FirstOrDefault(p => p.COOPMERCHANTS_NAME == tempModel.BUSINESS_UNIT);
                        if (tempMERCHANTS != null && tempMERCHANTS.COOPMERCHANTS_ID != null)
                        {
                            tempModel.MERCHANTS_ID = tempMERCHANTS.COOPMERCHANTS_ID;
                            tempModel.MERCHANTS_CODE = tempMERCHANTS.COOPMERCHANTS_CODE;
                            tempModel.BUSINESS_UNIT = tempMERCHANTS.COOPMERCHANTS_NAME;
                        }
                    }

                    // When a cost-center record exists, SERVERPART_CODE is replaced by its
                    // COSTCENTER_CODE and the three tax rates, expressed as percentages, are
                    // copied onto the row.
                    var dic = SERVERPARTCRTList.FirstOrDefault(p => p.SERVERPART_ID == ServerpartId);
                    if (dic != null)
                    {
                        tempModel.SERVERPART_CODE = dic.COSTCENTER_CODE;
                        tempModel.RESPONSIBLEDEP_CODE = dic.RESPONSIBLEDEP_CODE;

                        tempModel.Stay_Tax = dic.STAYTAX; // 住宿发票税率
                        tempModel.Property_Tax = dic.PROPERTYTAX; // 物业费发票税率
                        tempModel.Tax_Rate = dic.ACCOUNTTAX; // 银行收入发票税率
                    }

                    if (expenseSHOPEXPENSEList != null && expenseSHOPEXPENSEList.Count() > 0)
                    {
                        // Only types 1000 (water), 2000 (electricity), 3000 (lodging) and 5000
                        // (property) are totalled; expenses of any other type are counted nowhere
                        // in the amounts.
                        var Water = expenseSHOPEXPENSEList.Where(p => p.SHOPEXPENSE_TYPE == 1000);
                        var Electric = expenseSHOPEXPENSEList.Where(p => p.SHOPEXPENSE_TYPE == 2000);
                        var Stay = expenseSHOPEXPENSEList.Where(p => p.SHOPEXPENSE_TYPE == 3000);
                        var Property = expenseSHOPEXPENSEList.Where(p => p.SHOPEXPENSE_TYPE == 5000);

                        decimal Water_Amount = (decimal)Water.Sum(p => p.SHOPEXPENSE_AMOUNT.GetValueOrDefault());
                        decimal Electric_Amount = (decimal)Electric.Sum(p => p.SHOPEXPENSE_AMOUNT.GetValueOrDefault());
                        decimal Stay_Amount = (decimal)Stay.Sum(p => p.SHOPEXPENSE_AMOUNT.GetValueOrDefault());
                        decimal Property_Amount = (decimal)Property.Sum(p => p.SHOPEXPENSE_AMOUNT.GetValueOrDefault());

                        tempModel.Water_Fee = Water_Amount; // 水费
                        tempModel.Electric_Fee = Electric_Amount; // 电费
                        tempModel.Stay_Fee = Stay_Amount; // 住宿费
                        // Amounts are treated as tax-inclusive: the pre-tax part is amount / (1 +
                        // rate/100), rounded to 2 places, and the tax is the remainder, so both
                        // parts always add back to the fee.
                        tempModel.Stay_NoTaxFee = Math.Round((Stay_Amount) / (1 + (tempModel.Stay_Tax.GetValueOrDefault()) / 100), 2);
                        tempModel.Stay_TaxAmount = tempModel.Stay_Fee - tempModel.Stay_NoTaxFee;// 住宿费税额
                        tempModel.Property_Fee = Property_Amount; // 物业费
                        tempModel.Property_NoTaxFee = Math.Round(Property_Amount / (1 + (tempModel.Property_Tax.GetValueOrDefault()) / 100), 2);
                        tempModel.Property_TaxAmount = tempModel.Property_Fee - tempModel.Property_NoTaxFee; // 物业费税额
                        // Rent income is the bank amount minus all four fee totals and can go
                        // negative; for example 5000 − 300 − 200 − 0 − 500 gives 4000.
                        decimal Income = tempModel.BankAccount_Amount.GetValueOrDefault() - Water_Amount - Electric_Amount - Stay_Amount - Property_Amount;
                        tempModel.BankAccount_Income = Income; // 租金
                        tempModel.BankAccount_NoTaxIncome = Math.Round(Income / (1 + (tempModel.Tax_Rate.GetValueOrDefault()) / 100), 2); // 无税银行收入
                        tempModel.BankAccount_IncomeTaxAmount = Income - tempModel.BankAccount_NoTaxIncome; // 银行租金收入税额

                        #region 是否存在生成的收支流水
                        // A fee type's value is 1 only when every expense of that type has
                        // PAY_STATUS 1; a type with no expenses also gets 1, because 0 equals 0.
                        tempModel.FeeStatusList = new List<LabelValueModel>()
                        {
                            new LabelValueModel { key = "1000", label = "水费", value = Water.Count(p => p.PAY_STATUS == 1) == Water.Count() ? 1 : 0, type = 0 },
                            new LabelValueModel { key = "2000", label = "电费", value = Electric.Count(p => p.PAY_STATUS == 1) == Electric.Count() ? 1 : 0, type = 0},
                            new LabelValueModel { key = "3000", label = "住宿费", value = Stay.Count(p => p.PAY_STATUS == 1) == Stay.Count() ? 1 : 0, type = 0},
                            new LabelValueModel { key = "5000", label = "物业费", value = Property.Count(p => p.PAY_STATUS == 1) == Property.Count() ? 1 : 0, type = 0}
                        };

                        // A type is flagged 1 when any of its current expenses has a history row
                        // whose amount differs from the current amount; break stops at the first
                        // such expense.
                        foreach (var expenseModel in tempModel.FeeStatusList)
                        {
                            if (HistorySHOPEXPENSEList.Select("SHOPEXPENSE_TYPE = " + expenseModel.key).Length > 0)
                            {
                                foreach (var item in expenseSHOPEXPENSEList.Where(p => p.SHOPEXPENSE_TYPE + "" == expenseModel.key))
                                {
                                    if (HistorySHOPEXPENSEList.Select("SHOPEXPENSE_ID = " + item.SHOPEXPENSE_ID).Length > 0)
                                    {
                                        // Sorting by OPERATE_DATE ascending and taking index 0
                                        // compares against the earliest history record.
                                        var tempAmount = TypeParseExtenions.TryParseToDecimal(HistorySHOPEXPENSEList.Select("SHOPEXPENSE_ID = " + item.SHOPEXPENSE_ID, "OPERATE_DATE")[0]["SHOPEXPENSE_AMOUNT"], 0);
                                        if (tempAmount != (decimal?)item.SHOPEXPENSE_AMOUNT)
                                        {
                                            expenseModel.type = 1; // 0 已收 1 修改后未收
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        #endregion
                    }
                    else
                    {
                        //无税银行收入
                        tempModel.BankAccount_NoTaxIncome = Math.Round(tempModel.BankAccount_Income.Value / (1 + (tempModel.Tax_Rate.GetValueOrDefault()) / 100), 2);
                        // 银行租金收入税额
                        tempModel.BankAccount_IncomeTaxAmount = tempModel.BankAccount_Income - tempModel.BankAccount_NoTaxIncome;
                    }

                    // Drops shops whose BUSINESS_STATE is 3000 when bank amount, receivable amount
                    // and income all parse to 0.
                    if (!(dr["BUSINESS_STATE"].ToString() == "3000" && TypeParseExtenions.TryParseToDecimal(tempModel.BankAccount_Amount, 0) == 0
                        && TypeParseExtenions.TryParseToDecimal(tempModel.Receivable_Amount, 0) == 0
                        && TypeParseExtenions.TryParseToDecimal(tempModel.BankAccount_Income, 0) == 0))
                    {
                        bankAccountAnalyseDetailList.Add(tempModel);
                    }
                }
            }

            // A re-sort is needed because the cost-center code may have replaced SERVERPART_CODE,
            // so the row order can differ from the DataTable order used in the loop.
            bankAccountAnalyseDetailList = bankAccountAnalyseDetailList.OrderBy(p => p.SPREGIONTYPE_INDEX).ThenBy(p => p.SPREGIONTYPE_ID).ThenBy(p => p.SERVERPART_INDEX).ThenBy(p => p.SERVERPART_CODE).ThenBy(p => p.SERVERPARTSHOP_NAME).ToList();
            return bankAccountAnalyseDetailList;
        }

        /// <summary>
        /// 将逗号分隔的编号整理为只含数字的列表
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        private static string JoinNumericIds(string ids)
        {
            // Trims each token and keeps only those that parse as long; for example "12, 3a ,7"
            // becomes "12,7".
            List<string> idList = ids.Split(',').Select(p => p.Trim()).Where(p => long.TryParse(p, out long _)).ToList();
            // "NULL" keeps the SQL valid when no token survives, and IN (NULL) then matches no
            // rows.
            return idList.Count > 0 ? string.Join(",", idList) : "NULL";
        }
    }
}
