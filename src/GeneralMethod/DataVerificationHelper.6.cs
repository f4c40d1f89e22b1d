/*
 * Summarises EndaccountModel rows by shop, or by shop and Statistics_Date, and lists shops from
 * check records for an upload-state search. The three summary methods share one pattern. They take
 * the distinct ServerpartShop_Code values in first-seen order, select each code's rows and build
 * new models from them, leaving the input models unchanged. UploadOrNotShop fills the same
 * template slot of two SELECTs, one over common check records (cr) and one over final check
 * records (fr). It joins them with UNION ALL and pages the result in memory. If that returns no
 * rows, it pages a shop list fetched through SERVERPARTSHOP instead. EntiyComparer lets LINQ set
 * operations treat TransactionsModel items with the same TradeNo as one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.FrameWork.Permission.Interface;
using SuperMap.RealEstate.Web;
using HZQR.Common;
using SuperMap.RealEstate.FrameWork.Permission.Business;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.HighWay.Storage.Interface;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.HighWay.Running.Business;
using SERVERPARTSHOP = SuperMap.RealEstate.HighWay.Storage.Business.SERVERPARTSHOP;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 描述：数据校验辅助类
    /// </summary>
    public partial class DataVerificationHelper
    {
        /// <summary>
        /// 对于准销数据和营收数据进行比对，准销未上传或者最终营收数据未上传默认为0
        /// </summary>
        /// <param name="ListData"></param>
        /// <param name="Zero_PromissoryData"></param>
        /// <param name="Zero_Revenue"></param>
        /// <returns></returns>
        public List<EndaccountModel> QuasiSales_RevenueData(List<EndaccountModel> ListData,ref int Zero_PromissoryData,ref int Zero_Revenue)
        {
            // An empty input returns a new empty list and leaves both ref counters as the caller
            // passed them.
            if (ListData.Count>0)
            {
                List<EndaccountModel> NewList = new List<EndaccountModel>();
                // Distinct keeps first-seen order, so the output has one model per shop code, in
                // the order the codes first appear in ListData.
                var GroupList = (from o in ListData select o.ServerpartShop_Code).Distinct().ToList();
                // Both counters cover the whole input, not each shop; e.g. five rows of which two
                // have Revenue_Count 0 give Zero_Revenue = 2.
                Zero_Revenue = ListData.Where(o => o.Revenue_Count <= 0).ToList().Count;
                Zero_PromissoryData = ListData.Where(o => o.Upload_State <= 0).ToList().Count;
                foreach (var code in GroupList)
                {
                    // Each code comes from ListData, so DataList has at least one row and
                    // DataList[0] can be read.
                    var DataList = ListData.Where(o => o.ServerpartShop_Code == code).ToList();
                    EndaccountModel model = new EndaccountModel();
                    model.ServerpartShop_Code = DataList[0].ServerpartShop_Code;
                    model.ServerpartShop_Name = DataList[0].ServerpartShop_Name;

                    // Only the first row's PromissoryData_Count picks the branch. When it is
                    // positive, the promissory figures total Ticket_Count and Revenue_Amount over
                    // all the shop's rows; e.g. Ticket_Count 3 and 4 give 7. Otherwise they are
                    // taken from the first row alone. Revenue figures come from the first row in
                    // both branches.
                    if (DataList[0].PromissoryData_Count > 0)
                    {
                        model.PromissoryData_Count = DataList.Sum(o => o.Ticket_Count);
                        model.PromissoryData_Amount = DataList.Sum(o => o.Revenue_Amount);
                        model.Revenue_Count = DataList[0].Revenue_Count;
                        model.Revenue_Amount = DataList[0].Revenue_Amount;
                    }
                    else
                    {
                        model.PromissoryData_Count = DataList[0].Ticket_Count;
                        model.PromissoryData_Amount = DataList[0].Revenue_Amount;
                        model.Revenue_Count = DataList[0].Revenue_Count;
                        model.Revenue_Amount = DataList[0].Revenue_Amount;
                    }

                    // Total tickets minus total revenue count over the shop's rows; e.g.
                    // Ticket_Count 3 + 4 and Revenue_Count 5 + 0 give 7 - 5 = 2.
                    model.Difference_Count = DataList.Sum(o => o.Ticket_Count) - DataList.Sum(o => o.Revenue_Count);
                    model.Difference_Amount = DataList.Sum(o => o.Revenue_Amount) - DataList.Sum(o => o.Revenue_Amount);
                    NewList.Add(model);
                }
                return NewList;
            }
            return new List<EndaccountModel>();
        }

        /// <summary>
        /// 小票票数的差异
        /// </summary>
        /// <param name="ListData"></param>
        /// <returns></returns>
        public List<EndaccountModel> Difference_TicketsNumber(List<EndaccountModel> ListData)
        {
            if (ListData.Count > 0)
            {
                List<EndaccountModel> NewList = new List<EndaccountModel>();
                var GroupList = (from o in ListData select o.ServerpartShop_Code).Distinct().ToList();
                foreach (var code in GroupList)
                {
                    // Rows of one code are grouped by code and Statistics_Date, giving one output
                    // model per shop per date.
                    var DataList = ListData.Where(o => o.ServerpartShop_Code == code).ToList().GroupBy(o => new { o.ServerpartShop_Code, o.Statistics_Date }).ToList();
                    foreach (var item in DataList)
                    {
                        EndaccountModel model = new EndaccountModel();
                        model.Statistics_Date = item.Key.Statistics_Date;
                        model.ServerpartShop_Code = item.Key.ServerpartShop_Code;
                        // The name comes from the first input row with this code; FirstOrDefault
                        // always finds one because the code was taken from ListData.
                        model.ServerpartShop_Name = ListData.FirstOrDefault(o => o.ServerpartShop_Code == item.Key.ServerpartShop_Code).ServerpartShop_Name;

                        // Re-totals the differences already stored on the input rows; e.g. two
                        // rows for the same shop and date with Difference_Count 2 and -1 give 1.
                        model.Difference_Count = item.Sum(o => o.Difference_Count);
                        model.Difference_Amount = item.Sum(o => o.Difference_Amount);
                        NewList.Add(model);
                    }
                }
                return NewList;
            }
            return new List<EndaccountModel>();
        }

        /// <summary>
        /// 根据查询类型确定数据分组
        /// </summary>
        /// <param name="ListData"></param>
        /// <param name="QueryType"></param>
        /// <returns></returns>
        public List<EndaccountModel> GroupQueryType(List<EndaccountModel> ListData, int QueryType)
        {
            if (ListData.Count > 0)
            {
                List<EndaccountModel> NewList = new List<EndaccountModel>();
                var GroupList = (from o in ListData select o.ServerpartShop_Code).Distinct().ToList();
                foreach (var code in GroupList)
                {
                    // Same shop-and-date grouping as Difference_TicketsNumber, so every group
                    // yields one model, or two when QueryType is 1.
                    var DataList = ListData.Where(o => o.ServerpartShop_Code == code).ToList().GroupBy(o => new {o.ServerpartShop_Code,o.Statistics_Date }).ToList();
                    foreach (var item in DataList)
                    {
                        EndaccountModel model = new EndaccountModel();
                        model.Statistics_Date = item.Key.Statistics_Date;
                        model.ServerpartShop_Code = item.Key.ServerpartShop_Code;
                        model.ServerpartShop_Name = ListData.FirstOrDefault(o => o.ServerpartShop_Code == item.Key.ServerpartShop_Code).ServerpartShop_Name;

                        //如果已经有数据上传，返回营收数据总和
                        if (ListData.Where(o => o.Upload_State > 0).ToList().Count > 0)
                        {
                            // The Upload_State test above looks at all of ListData, not just this
                            // group, so one uploaded row anywhere sends every group here. In this
                            // branch the promissory and revenue fields are both totals of
                            // Revenue_Count and Revenue_Amount.
                            model.PromissoryData_Count = item.Sum(o => o.Revenue_Count);
                            model.PromissoryData_Amount = item.Sum(o => o.Revenue_Amount);
                            model.Revenue_Count = item.Sum(o => o.Revenue_Count);
                            model.Revenue_Amount = item.Sum(o => o.Revenue_Amount);
                        }
                        else//没有营收数据返回准销数据
                        {
                            // The promissory count here is the group's Ticket_Count total, while
                            // the revenue fields keep their own totals.
                            model.PromissoryData_Count = item.Sum(o => o.Ticket_Count);
                            model.PromissoryData_Amount = item.Sum(o => o.Revenue_Amount);
                            model.Revenue_Count = item.Sum(o => o.Revenue_Count);
                            model.Revenue_Amount = item.Sum(o => o.Revenue_Amount);
                        }

                        // Per-group difference, e.g. Ticket_Count totals 10 and Revenue_Count
                        // totals 8 give 2.
                        model.Difference_Count = item.Sum(o => o.Ticket_Count) - item.Sum(o => o.Revenue_Count);
                        model.Difference_Amount = item.Sum(o => o.Revenue_Amount) - item.Sum(o => o.Revenue_Amount);
                        NewList.Add(model);
                        //第一天普通定时任务无明日数据，为了补齐某个月份的情况，明日的数量金额统计量等于同日差异  两个差异值相等
                        if (QueryType==1)
                        {
                            // With QueryType 1, an extra model with the same shop and date follows
                            // each group's model. It carries the group's differences as its
                            // promissory figures and zero revenue; e.g. difference 2 gives
                            // PromissoryData_Count 2, Revenue_Count 0, Difference_Count 2.
                            EndaccountModel models = new EndaccountModel();
                            models.Statistics_Date = item.Key.Statistics_Date;
                            models.ServerpartShop_Code = item.Key.ServerpartShop_Code;
                            models.ServerpartShop_Name = ListData.FirstOrDefault(o => o.ServerpartShop_Code == item.Key.ServerpartShop_Code).ServerpartShop_Name;
                            models.PromissoryData_Count = model.Difference_Count;
                            models.PromissoryData_Amount = model.Difference_Amount;
                            models.Revenue_Count = 0;
                            models.Revenue_Amount = 0;
                            models.Difference_Count = model.Difference_Count;
                            models.Difference_Amount = model.Difference_Amount;
                            NewList.Add(models);
                        }
                    }
                }
                return NewList;
            }
            return new List<EndaccountModel>();
        }
        /// <summary>
        /// 查询已上传或未上传的商户
        /// </summary>
        /// <param name="UploadState">1 已上传 0 未上传</param>
        /// <returns></returns>
        public List<UnUpLoadShopModel> UploadOrNotShop(Transaction transaction, ref int TotalCount, SearchModel<EndaccountModel> searchModel, int UploadState)
        {
            #region 条件拼接

            // strWhere fills the common-check query (alias cr) and strWheres the final-check query
            // (alias fr). The second GetWhereSQL call passes BEGIN_DATE in its exclusion array.
            string strWhere = "";
            string strWheres = "";

            if (searchModel.SearchParameter != null)
                strWhere = OperationDataHelper<EndaccountModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
                strWheres = OperationDataHelper<EndaccountModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType,string.Empty, new [] { "BEGIN_DATE" }  );

            // Both SQL templates end with "... BUSINESS_STATE=1010 {0}", so a blank clause becomes
            // " AND 1=1 " to give text that continues the WHERE.
            if (strWhere == "")
            {
                strWhere = " AND 1=1 ";
            }
            if (strWheres == "")
            {
                strWheres = " AND 1=1 ";
            }

            string beginDate = TypeParseExtenions.TryParseToString(searchModel.SearchParameter.BEGIN_DATE);
            if (beginDate != "")
            {
                // Single quotes are doubled so the date text stays inside the to_date literal.
                beginDate = beginDate.Replace("'", "''");
                //查询状态为已上传的 （上传的）
                if (UploadState == 1)
                {
                    // UploadState 1 keeps records dated on or after the begin date with
                    // CheckStatus 1. Any value other than 1 or 0 adds no date or status condition.
                    strWhere += (strWhere == "" ? "" : " and ") + " cr.CheckDate >=to_date('" + beginDate + "','yyyy/MM/dd')  and cr.CheckStatus=1 ";
                    strWheres += (strWheres == "" ? "" : " and ") + " fr.CheckDate >=to_date('" + beginDate + "','yyyy/MM/dd')  and fr.CheckStatus=1 ";
                }
                //查询状态为未上传的
                if (UploadState == 0)
                {
                    // UploadState 0 keeps records dated on or before the begin date whose
                    // CheckStatus is not 1.
                    strWhere += (strWhere == "" ? "" : " and ") + " cr.CheckDate <=to_date('" + beginDate + "','yyyy/MM/dd')  and cr.CheckStatus<>1 ";
                    strWheres += (strWheres == "" ? "" : " and ") + " fr.CheckDate <=to_date('" + beginDate + "','yyyy/MM/dd')  and fr.CheckStatus<>1 ";
                }
      
            }
            #endregion

            #region 提准 修改SameDayData and ADayDifference

            // The WHERE tests columns of ss, so rows with no matching shop are dropped despite the
            // LEFT JOIN. Only valid shops in business state 1010 with a short name are kept.
            string sql = @"SELECT 
                               ss.SERVERPARTSHOP_ID, ss.SHOPCODE, ss .SHOPSHORTNAME ,cr.CheckDate
                           FROM
                               HIGHWAY_RUNNING.T_COMMONCHECK_RECORD cr              
                           LEFT JOIN                        
                               HIGHWAY_STORAGE.T_SERVERPARTSHOP ss ON cr.ServerPartShop_Id=ss.SERVERPARTSHOP_ID                        
                           WHERE
                               1=1 and ss.ISVALID=1 and ss.BUSINESS_STATE=1010
                               AND ss.SHOPSHORTNAME IS NOT NULL
                               {0} ";

            #endregion
            #region 最终 修改SameDayData and ADayDifference

            // The columns match the first query in number and order, as UNION ALL requires. This
            // half has no SHOPSHORTNAME null test.
            string sqls = @" 
                        SELECT 
                            ss.SERVERPARTSHOP_ID, ss.SHOPCODE, ss .SHOPSHORTNAME ,fr.CheckDate
                        FROM
                           HIGHWAY_RUNNING.T_FINALCHECK_RECORD fr                                   
                        LEFT JOIN  
                            HIGHWAY_STORAGE.T_SERVERPARTSHOP ss ON fr.ServerPartShop_Id=ss.SERVERPARTSHOP_ID
                        WHERE
                           1=1 and ss.ISVALID=1 and ss.BUSINESS_STATE=1010
                           {0} ";

            #endregion

            // Business_Type 2 appends "1>2" to the final-check clause and 3 appends it to the
            // common-check clause, so that half returns no rows. Type 1 and any other value run
            // both halves.
            if (searchModel.SearchParameter.Business_Type == 1)
            {
                sql = string.Format(sql, strWhere);
                sqls = string.Format(sqls, strWheres);
            }

            else if (searchModel.SearchParameter.Business_Type == 2)
            {
                sql = string.Format(sql, strWhere);
                sqls = string.Format(sqls, strWheres + " and 1>2 ");
            }
            else if (searchModel.SearchParameter.Business_Type == 3)
            {
                sqls = string.Format(sqls, strWheres);
                sql = string.Format(sql, strWhere + " and 1>2 ");
            }
            else  //全部
            {
                sql = string.Format(sql, strWhere);
                sqls = string.Format(sqls, strWheres);
            }

            // UNION ALL keeps duplicates, so a shop with several check records appears once per
            // record.
            var DataTable = new SERVERPARTSHOP(transaction).ExecuteDataTable(sql + " UNION ALL " + sqls, null);
             
            
            // Overwritten on both return paths below; it stays 0 only when the fallback fetch
            // fails.
            TotalCount = DataTable.Rows.Count;
            List<UnUpLoadShopModel> NewList = new List<UnUpLoadShopModel>();

            #region 没有搜索参数

            // When no check record matches, the result becomes every valid shop in state 1010 with
            // a non-empty short name, dated "--". Business_Type 1 keeps BUSINESS_TYPE 1, type 2
            // keeps TRANSFER_TYPE 1 with a brand, and other types keep all.
            if (DataTable.Rows.Count == 0)
            {
                var IsValid = new[] { 1.TryParseToShortOrNull() };
                var BusinessState = new[] { 1010.TryParseToShortOrNull() };
                var AlsaRenResult = new APIResult<SERVERPARTSHOP>();
                var whereSql = OperationDataHelper<SERVERPARTSHOP>.GetWhereSQL(new { ISVALID = IsValid, BUSINESS_STATE = BusinessState });
                // Page 1 with int.MaxValue rows fetches all matching shops at once, ordered by id
                // descending; paging happens in memory afterwards.
                AlsaRenResult = SERVERPARTSHOP.GetSERVERPARTSHOPPageList(transaction, "SHOPCODE,SERVERPARTSHOP_ID,BUSINESS_TYPE,TRANSFER_TYPE,SHOPTRADE,BUSINESS_BRAND,SHOPSHORTNAME", 1, int.MaxValue, "SERVERPARTSHOP_ID desc", whereSql);

                if (AlsaRenResult.AjaxStatus == false)
                {
                    return new List<UnUpLoadShopModel>();
                }

                var ShopList = AlsaRenResult.Data.ToList();
                ShopList = ShopList.Where(o => !string.IsNullOrEmpty(o.SHOPSHORTNAME)).ToList();
                if (searchModel.SearchParameter.Business_Type == 1)
                {
                    ShopList = ShopList.Where(o => o.BUSINESS_TYPE == 1).ToList();
                }
                else if (searchModel.SearchParameter.Business_Type == 2)
                {
                    ShopList = ShopList.Where(o => o.TRANSFER_TYPE == 1 && o.BUSINESS_BRAND != null).ToList();
                }

                foreach (var item in ShopList)
                {
                    UnUpLoadShopModel model = new UnUpLoadShopModel();
                    model.ServerpartShop_Name = item.SHOPSHORTNAME;
                    model.Statistics_Date = "--";
                    NewList.Add(model);
                }

                TotalCount = NewList.Count;
                // TotalCount holds the count before paging, so the caller can work out the number
                // of pages.
                NewList = NewList.GetPage(searchModel.PageSize, searchModel.PageIndex).ToList();
                return NewList;
            }

            #endregion
            // Each record becomes one model. TryParseToString and TryParseToDateString receive ""
            // and "--" as fallback values.
            foreach (DataRow dr in DataTable.Rows)
            {
                UnUpLoadShopModel model = new UnUpLoadShopModel();
                model.ServerpartShop_Name = dr["SHOPSHORTNAME"].TryParseToString("");
                model.Statistics_Date = dr["CheckDate"].TryParseToDateString("--");
                NewList.Add(model);
            }

            TotalCount = NewList.Count;
            NewList = NewList.GetPage(searchModel.PageSize, searchModel.PageIndex).ToList();
            return NewList;
        }
    }

    /// <summary>
    /// Two TransactionsModel items are equal when their TradeNo values are equal, and the hash
    /// comes from TradeNo too, so Distinct, GroupBy or dictionaries keyed this way merge items by
    /// trade number.
    /// </summary>
    public class EntiyComparer : IEqualityComparer<TransactionsModel>
    {
        public bool Equals(TransactionsModel x, TransactionsModel y)
        {
            return x.TradeNo == y.TradeNo;
        }

        public int GetHashCode(TransactionsModel obj)
        {
            return obj.TradeNo.GetHashCode();
        }
    }
}
