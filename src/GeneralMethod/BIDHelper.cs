/*
 * Lists, loads, saves and summarizes bid records in SELLER_STORAGE.T_BID and its goods and
 * supplier tables, and moves bid approval records through their workflow states. GetBIDList builds
 * a WHERE string from the search model, runs it through SELLERPROINST, then filters, sorts and
 * pages the rows in memory and maps each row with BindDataRowToModel; GetBIDDetail and
 * GetBidSearchModel reuse that mapping and that list. SynchroBID inserts or updates the main row,
 * and CreateBID calls it before saving goods rows and supplier links under the new BID_ID. The
 * approval methods read a BUSINESSAPPROVAL record, change its state and approvers, and append
 * APPLYAPPROVE history entries. Each method works only inside the Transaction it is given, and the
 * private helpers at the end reshape values before they are pasted into SQL or filter text.
 */
using AlsaRen.Common.Config;
using AlsaRen.Common.GeneralMethod.Seller;
using AlsaRen.Common.Model;
using HZQR.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SuperMap.RealEstate.Seller.Storage.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// Static helpers only; the class keeps no fields, so calls share nothing except the
    /// Transaction and model objects passed between them.
    /// </summary>
    public class BIDHelper
    {
        /// <summary>
        /// TotalCount is set to the number of rows left after SQL filtering and in-memory keyword
        /// filtering, before paging. The SQL filters, the sort and the paging are all applied to
        /// one query result, so the page and the count always come from the same row set.
        /// </summary>
        public static List<BIDModel> GetBIDList(Transaction transaction, ref int TotalCount, SearchModel<BIDModel> searchModel)
        {
            List<BIDModel> bIDModels = new List<BIDModel>();
            // Text of the SQL WHERE clause, either empty or starting with " WHERE ", so each later
            // condition can choose between " WHERE " and " AND " by checking it for emptiness.
            string wheresql = "";
            // OR-joined keyword conditions; when non-empty after the keyword branches they are
            // applied as a DataView RowFilter rather than in SQL.
            string wherekeys = "";
            if (searchModel.SearchParameter != null)
            {
                // Each extra name passed here (the date range bounds, BID_STATES, SUPPLIER_IDS,
                // and the display fields Remian, BidSupplier, TotalSupplier, WinSupplier) either
                // gets its own clause below or is also kept out of the table by SynchroBID.
                wheresql = OperationDataHelper<BIDModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", "EFFECT_STARTDATE_Start", "EFFECT_STARTDATE_End", "EFFECT_ENDDATE_Start", "EFFECT_ENDDATE_End", "START_DATE_Start", "START_DATE_End", "END_DATE_Start", "END_DATE_End", "BID_STATES", "SUPPLIER_IDS", "OPERATE_DATE_Start", "OPERATE_DATE_End", "Remian", "BidSupplier", "TotalSupplier", "WinSupplier");
                if(wheresql != "")
                {
                    // The prefix is added only when conditions exist, which keeps the empty-string
                    // checks below correct for choosing WHERE or AND.
                    wheresql = " WHERE "+wheresql;
                }
                // Each range bound adds a clause only when it is non-blank. SynchroBID stores
                // these columns as 14-digit yyyyMMddHHmmss values, so SUBSTR(...,1,8) keeps the
                // day part and compares it with the bound as an unquoted eight-digit yyyyMMdd
                // number; a bound that DateTime.Parse cannot read throws FormatException.
                if (searchModel.SearchParameter.EFFECT_STARTDATE_Start.TryParseToString() != "")
                {
                    wheresql += (wheresql == "" ? " WHERE " : " AND ") + "SUBSTR(EFFECT_STARTDATE,1,8) >= " + DateTime.Parse(searchModel.SearchParameter.EFFECT_STARTDATE_Start).ToString("yyyyMMdd");
                }
                if (searchModel.SearchParameter.EFFECT_STARTDATE_End.TryParseToString() != "")
                {
                    wheresql += (wheresql == "" ? " WHERE " : " AND ") + "SUBSTR(EFFECT_STARTDATE,1,8) <= " + DateTime.Parse(searchModel.SearchParameter.EFFECT_STARTDATE_End).ToString("yyyyMMdd");
                }
                if (searchModel.SearchParameter.EFFECT_ENDDATE_Start.TryParseToString() != "")
                {
                    wheresql += (wheresql == "" ? " WHERE " : " AND ") + "SUBSTR(EFFECT_ENDDATE,1,8) >= " + DateTime.Parse(searchModel.SearchParameter.EFFECT_ENDDATE_Start).ToString("yyyyMMdd");
                }
                if (searchModel.SearchParameter.EFFECT_ENDDATE_End.TryParseToString() != "")
                {
                    wheresql += (wheresql == "" ? " WHERE " : " AND ") + "SUBSTR(EFFECT_ENDDATE,1,8) <= " + DateTime.Parse(searchModel.SearchParameter.EFFECT_ENDDATE_End).ToString("yyyyMMdd");
                }
                if (searchModel.SearchParameter.START_DATE_Start.TryParseToString() != "")
                {
                    wheresql += (wheresql == "" ? " WHERE " : " AND ") + "SUBSTR(START_DATE,1,8) >= " + DateTime.Parse(searchModel.SearchParameter.START_DATE_Start).ToString("yyyyMMdd");
                }
                if (searchModel.SearchParameter.START_DATE_End.TryParseToString() != "")
                {
                    wheresql += (wheresql == "" ? " WHERE " : " AND ") + "SUBSTR(START_DATE,1,8) <= " + DateTime.Parse(searchModel.SearchParameter.START_DATE_End).ToString("yyyyMMdd");
                }
                if (searchModel.SearchParameter.END_DATE_Start.TryParseToString() != "")
                {
                    wheresql += (wheresql == "" ? " WHERE " : " AND ") + "SUBSTR(END_DATE,1,8) >= " + DateTime.Parse(searchModel.SearchParameter.END_DATE_Start).ToString("yyyyMMdd");
                }
                if (searchModel.SearchParameter.END_DATE_End.TryParseToString() != "")
                {
                    wheresql += (wheresql == "" ? " WHERE " : " AND ") + "SUBSTR(END_DATE,1,8) <= " + DateTime.Parse(searchModel.SearchParameter.END_DATE_End).ToString("yyyyMMdd");
                }
                if (searchModel.SearchParameter.OPERATE_DATE_Start.TryParseToString() != "")
                {
                    // OPERATE_DATE is compared as a date, so only the part before the first space
                    // is kept and read with the 'YYYY/MM/DD' mask; the value has its quotes
                    // doubled because it sits inside a literal.
                    wheresql += (wheresql == "" ? " WHERE " : " AND ") + "OPERATE_DATE >= TO_DATE('" + EscapeSqlValue(searchModel.SearchParameter.OPERATE_DATE_Start.Split(' ')[0]) + "','YYYY/MM/DD')";
                }
                if (searchModel.SearchParameter.OPERATE_DATE_End.TryParseToString() != "")
                {
                    // Adding 1 to the TO_DATE result moves the bound to the next midnight, so "<
                    // end + 1" keeps every time on the end day itself, including times in the
                    // evening.
                    wheresql += (wheresql == "" ? " WHERE " : " AND ") + "OPERATE_DATE < TO_DATE('" + EscapeSqlValue(searchModel.SearchParameter.OPERATE_DATE_End.Split(' ')[0]) + "','YYYY/MM/DD') + 1";
                }

                // BID_STATES is a comma list; SafeIdList strips all but digits, commas and minus
                // signs before it becomes the IN list.
                if (searchModel.SearchParameter.BID_STATES.TryParseToString() != "")
                {
                    wheresql += (wheresql == "" ? " WHERE " : " AND ") + "BID_STATE IN (" + SafeIdList(searchModel.SearchParameter.BID_STATES) + ")";
                }

                if (searchModel.SearchParameter.SUPPLIER_IDS.TryParseToString() != "")
                {
                    // A refers to the T_BID alias of the final SELECT, so a bid matches when any
                    // listed supplier has a link row in T_RTBID_SUPPLIER for it.
                    wheresql += (wheresql == "" ? " WHERE " : " AND ") + "EXISTS (SELECT 1 FROM SELLER_STORAGE.T_RTBID_SUPPLIER B WHERE A.BID_ID = B.BID_ID AND B.SUPPLIER_ID IN (" + SafeIdList(searchModel.SearchParameter.SUPPLIER_IDS) + "))";

                    // A supplier filter also limits the result to bids whose START_DATE..END_DATE
                    // day range contains today, compared as yyyyMMdd numbers.
                    wheresql += (wheresql == "" ? " WHERE " : " AND ") + "SUBSTR(START_DATE,1,8) <= " + DateTime.Now.ToString("yyyyMMdd");
                    wheresql += (wheresql == "" ? " WHERE " : " AND ") + "SUBSTR(END_DATE,1,8) >= " + DateTime.Now.ToString("yyyyMMdd");
                }
            }
            // When the key list names COMMODITY_NAME, every keyword condition goes into the SQL,
            // because that key needs an EXISTS subquery over T_BID_GOODS, which a DataView
            // RowFilter cannot express. Otherwise the conditions are kept for the in-memory
            // RowFilter below.
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key) && searchModel.keyWord.Key.Contains("COMMODITY_NAME"))
            {
                string[] strArray = searchModel.keyWord.Key.Split(',');
                foreach (string str in strArray)
                {
                    // Only an exact "COMMODITY_NAME" piece takes the subquery path; other pieces
                    // must pass IsColumnName or are dropped without notice.
                    if (str.Equals("COMMODITY_NAME"))
                    {
                        wherekeys += (wherekeys == "" ? "" : " or ") + "EXISTS (SELECT 1 FROM SELLER_STORAGE.T_BID_GOODS B WHERE A.BID_ID = B.BID_ID AND B.COMMODITY_NAME LIKE '%" + EscapeSqlValue(searchModel.keyWord.Value) + "%')";
                    }
                    else if (IsColumnName(str))
                    {
                        wherekeys += (wherekeys == "" ? "" : " or ") + str.Trim() + " like '%" + EscapeSqlValue(searchModel.keyWord.Value) + "%'";
                    }
                }
                // The keyword group is wrapped in parentheses so its ORs do not mix with the ANDed
                // range conditions.
                if (wherekeys != "")
                {
                    wheresql += (wheresql == "" ? " WHERE " : " AND ") + "(" + wherekeys + ")";
                }
                // Cleared because these conditions are already in the SQL, so the RowFilter step
                // after the query is skipped.
                wherekeys = "";
            }
            else if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // Keys are split on commas and each trimmed name that passes IsColumnName becomes
                // "name like '%value%'", joined with " or ". The doubled quotes from
                // EscapeSqlValue are also how DataColumn expressions escape a quote.
                string[] strArray = searchModel.keyWord.Key.Split(',');
                foreach (string str in strArray)
                {
                    if (!IsColumnName(str))
                    {
                        continue;
                    }
                    wherekeys += (wherekeys == "" ? "" : " or ") + str.Trim() + " like '%" + EscapeSqlValue(searchModel.keyWord.Value) + "%'";
                }
            }

            // Every column of T_BID is selected under alias A; the EXISTS subqueries above depend
            // on that alias, and BindDataRowToModel needs the columns it reads to be present.
            DataTable dt_BID = new SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST(transaction).ExecuteDataTable($"SELECT * FROM SELLER_STORAGE.T_BID A {wheresql}");
            if (wherekeys != "")
            {
                // The RowFilter uses DataColumn expression syntax against the fetched columns, so
                // a key naming a column absent from T_BID raises an error here rather than in the
                // database.
                dt_BID.DefaultView.RowFilter = wherekeys;
            }
            dt_BID.DefaultView.Sort = searchModel.SortStr;
            // ToTable materializes the filtered and sorted view so the count and the paging below
            // see only matching rows in sorted order.
            dt_BID = dt_BID.DefaultView.ToTable();

            // Counted before paging so callers get the full match count for their pager.
            TotalCount = dt_BID.Rows.Count;
            // Paging happens in memory on the already filtered table using the PageSize and
            // PageIndex from the search model.
            dt_BID = CommonHelper.GetDataTableWithPageSize(dt_BID, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow drBID in dt_BID.Rows)
            {
                BIDModel bIDModel = new BIDModel();
                BindDataRowToModel(drBID, bIDModel);
                bIDModels.Add(bIDModel);
            }
            return bIDModels;
        }
        /// <summary>
        /// 绑定datarow的数据到model对象
        /// </summary>
        public static void BindDataRowToModel(DataRow drBID, BIDModel bidModel)
        {
            // A DBNull value prints as "", so each guarded field keeps its model default when the
            // column is null. Every column read here must exist in the row, or the DataRow indexer
            // throws.
            if (drBID["BID_ID"].ToString() != "")
            {
                bidModel.BID_ID = drBID["BID_ID"].TryParseToInt();
            }
            bidModel.BID_NAME = drBID["BID_NAME"].ToString();
            bidModel.SUPPLIER_IDS = drBID["SUPPLIER_IDS"].ToString();
            bidModel.SUPPLIER_NAME = drBID["SUPPLIER_NAME"].ToString();
            bidModel.SERVERPART_IDS = drBID["SERVERPART_IDS"].ToString();
            bidModel.SERVERPART_NAME = drBID["SERVERPART_NAME"].ToString();
            if (!string.IsNullOrWhiteSpace(drBID["EFFECT_STARTDATE"].ToString()))
            {
                // The four period columns are only converted when non-blank, so a null date leaves
                // the model's field unset rather than holding converted empty text.
                bidModel.EFFECT_STARTDATE = HZQR.Common.Common.Common.TranslateDateTime(drBID["EFFECT_STARTDATE"].ToString());
            }
            if (!string.IsNullOrWhiteSpace(drBID["EFFECT_ENDDATE"].ToString()))
            {
                bidModel.EFFECT_ENDDATE = HZQR.Common.Common.Common.TranslateDateTime(drBID["EFFECT_ENDDATE"].ToString());
            }
            if (!string.IsNullOrWhiteSpace(drBID["START_DATE"].ToString()))
            {
                bidModel.START_DATE = HZQR.Common.Common.Common.TranslateDateTime(drBID["START_DATE"].ToString());
            }
            if (!string.IsNullOrWhiteSpace(drBID["END_DATE"].ToString()))
            {
                bidModel.END_DATE = HZQR.Common.Common.Common.TranslateDateTime(drBID["END_DATE"].ToString());
            }
            bidModel.BID_DESC = drBID["BID_DESC"].ToString();
            if (drBID["BID_STATE"].ToString() != "")
            {
                bidModel.BID_STATE = drBID["BID_STATE"].TryParseToShort();
            }
            if (drBID["STAFF_ID"].ToString() != "")
            {
                bidModel.STAFF_ID = drBID["STAFF_ID"].TryParseToInt();
            }
            if (!string.IsNullOrWhiteSpace(drBID["OPERATE_DATE"].ToString()))
            {
                // OPERATE_DATE is kept as the DataRow value's ToString text, so its format follows
                // the current culture rather than a fixed pattern.
                bidModel.OPERATE_DATE = drBID["OPERATE_DATE"].ToString();
            }
            if (drBID["SELLER_ID"].ToString() != "")
            {
                bidModel.SELLER_ID = drBID["SELLER_ID"].TryParseToInt();
            }
        }

        /// <summary>
        /// 获取详情信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="BIDId"></param>
        /// <param name="SupplierID">非空：供应商查看竞价</param>
        /// <param name="IsShow">true:不显示未投标供应商</param>
        /// <returns></returns>
        public static BIDModel GetBIDDetail(Transaction transaction, int BIDId, int? SupplierID,bool IsShow = true)
        {
            // When no T_BID row matches, this model is returned with only its defaults and no
            // goods list.
            BIDModel bidModel = new BIDModel();
            // One condition on alias t1 is reused by all three queries below; BIDId is an int, so
            // the interpolated text is only a number.
            string wheresql = $"WHERE t1.BID_ID = {BIDId}";
            DataTable dt_BID = new SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST(transaction).ExecuteDataTable($"SELECT * FROM SELLER_STORAGE.T_BID t1 {wheresql}");
            if (dt_BID.Rows.Count > 0)
            {
                BindDataRowToModel(dt_BID.Rows[0], bidModel);
                int TotalCount = 0;
                //查询招标信息
                var bidSuppliers = RTBIDSUPPLIERHelper.GetRTBID_SUPPLIERList(transaction, ref TotalCount, new SearchModel<RTBIDSUPPLIERModel>
                {
                    SearchParameter=new RTBIDSUPPLIERModel
                    {
                        BID_ID=bidModel.BID_ID
                    },
                    PageIndex=1,PageSize=9999,
                });
                // Marks suppliers that did not take part. SUPPLIER_IDS and SUPPLIER_NAME are read
                // as parallel comma lists matched by position, so a name list shorter than the id
                // list makes strNames[i] throw.
                if (IsShow && !string.IsNullOrEmpty(bidModel.SUPPLIER_IDS))
                {
                    List<string> supplierIds = bidModel.SUPPLIER_IDS.Split(',').ToList();
                    List<string> strNames = bidModel.SUPPLIER_NAME.Split(',').ToList();
                    int i = 0;
                    supplierIds.ForEach(t =>
                    {
                        // A supplier counts as taking part only with exactly one link row in state
                        // 2000; zero such rows or duplicates both add the marker.
                        if (bidSuppliers.Where(w => w.SUPPLIER_ID.TryParseToString() == t && w.RTBID_SUPPLIER_STATE == 2000).Count() != 1)
                        {
                            strNames[i] = strNames[i] + "（未参加）";
                        }
                        i++;
                    });
                    bidModel.SUPPLIER_NAME = string.Join(",", strNames);
                }

                // Goods are inner-joined with T_SELLERCOMMODITY to pick up each commodity's
                // category id, so a goods row whose commodity is missing there does not appear in
                // the detail.
                DataTable dt_BIDGoods = new SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST(transaction).ExecuteDataTable($@"SELECT t1.*,t2.SELLERCOMMODITYTYPE_ID SELLERCOMMODITYTYPE_ID FROM SELLER_STORAGE.T_BID_Goods t1,
		                    SELLER_STORAGE.T_SELLERCOMMODITY t2 
                    {wheresql} AND t1.SELLERCOMMODITY_ID = t2.SELLERCOMMODITY_ID ");
                //获取竞价供应商列表
                DataTable dt_Supplier = new SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST(transaction).ExecuteDataTable($"SELECT t1.* FROM SELLER_STORAGE.T_BID_SUPPLIER t1 {wheresql} ");
                // Holds every offer row from T_BID_SUPPLIER for this bid; these are the
                // per-commodity offers, unlike the T_RTBID_SUPPLIER invitation links read above.
                List<BIDSUPPLIERModel> tempList = new List<BIDSUPPLIERModel>();
                if (dt_Supplier.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt_Supplier.Rows)
                    {
                        BIDSUPPLIERModel bidSUPPLIERModel = new BIDSUPPLIERModel();
                        BIDSUPPLIERHelper.BindDataRowToModel(dr, bidSUPPLIERModel);
                        tempList.Add(bidSUPPLIERModel);
                    }
                }
                //商品信息
                List<BIDGOODSModel> goods = new List<BIDGOODSModel>();
                if (dt_BIDGoods.Rows.Count > 0)
                {
                    //商品类目信息
                    var temp_type = CommonHelper.JoinStrFromDataTable(dt_BIDGoods, "SELLERCOMMODITYTYPE_ID", ",", "");
                    // With no category ids the search receives "0" instead of an empty list, so it
                    // is never called without an id filter.
                    SearchModel<SELLERCOMMODITYTYPEModel> searchModel_Type = new SearchModel<SELLERCOMMODITYTYPEModel> { SearchParameter = new SELLERCOMMODITYTYPEModel { SELLERCOMMODITYTYPE_IDS = temp_type == "" ? "0" : temp_type }, PageIndex = 1, PageSize = 9999 };
                    var sellerTypes = SELLERCOMMODITYTYPEHelper.GetSELLERCOMMODITYTYPEList(transaction, searchModel_Type);
                    foreach (DataRow drGoods in dt_BIDGoods.Rows)
                    {
                        BIDGOODSModel bidGoodsModel = new BIDGOODSModel();
                        BIDGOODSHelper.BindDataRowToModel(drGoods, bidGoodsModel);
                        //绑定商品类目
                        if (bidGoodsModel.SELLERCOMMODITYTYPE_ID.HasValue && sellerTypes.Exists(o => o.SELLERCOMMODITYTYPE_ID == bidGoodsModel.SELLERCOMMODITYTYPE_ID))
                        {
                            bidGoodsModel.SELLERCOMMODITYTYPE_NAME = sellerTypes.Find(o => o.SELLERCOMMODITYTYPE_ID == bidGoodsModel.SELLERCOMMODITYTYPE_ID).TYPE_NAME;
                        }

                        goods.Add(bidGoodsModel);
                    }
                }
                // Each good's BID_RESULT, offer fields and children are settled here, by one of
                // two paths depending on whether a supplier is asking.
                goods.ForEach(t =>
                {
                    //出价截止的时候，为“等待开标”；开标时间到了以后，为“应标中”（只针对于供应商）
                    if(DateTime.Now<DateTime.Parse(bidModel.START_DATE)|| DateTime.Now > DateTime.Parse(bidModel.END_DATE))
                    {
                        t.BID_RESULT = 0;
                    }
                    // The supplier view shows only that supplier's own offer for each commodity
                    // and never fills children.
                    if (SupplierID.HasValue)
                    {
                        var bidSupplier = tempList.Where(s => s.SUPPLIER_ID == SupplierID && s.SELLERCOMMODITY_ID == t.SELLERCOMMODITY_ID).FirstOrDefault();
                        //供应商
                        if (bidSupplier==null)
                        {
                            // With no offer from this supplier the result becomes 1, unless the
                            // time window already set it to 0.
                            t.BID_RESULT = t.BID_RESULT == 0 ? 0 : 1;
                        }
                        else
                        {
                            t.BID_SUPPLIER_ID = bidSupplier.BID_SUPPLIER_ID;
                            t.COMMODITY_OFFER = bidSupplier.COMMODITY_OFFER;
                            t.DUTY_PARAGRAPH = bidSupplier.DUTY_PARAGRAPH;
                            t.IMAGE_URL_1 = bidSupplier.IMAGE_URL;
                            // The stored result of the supplier's own offer is used, again unless
                            // the time window already forced 0.
                            t.BID_RESULT =  t.BID_RESULT == 0 ? 0 : bidSupplier.BID_RESULT;
                            t.COMMODITY_OFFER_WIN = bidSupplier.COMMODITY_OFFER_WIN;
                            //中标供应商
                            if (string.IsNullOrEmpty(bidModel.WinSupplier) && bidSupplier.BID_RESULT == 1)
                                bidModel.WinSupplier = bidSupplier.SUPPLIER_NAME;
                        }
                        // Returning from the lambda acts like continue in ForEach, so the
                        // back-office block below never runs for a supplier request.
                        return;
                    }
                    #region 后台
                    {
                        // The back-office view takes the first offer row marked BID_RESULT 1 for
                        // this commodity as the winner.
                        var bidSupplier = tempList.Where(s => s.SELLERCOMMODITY_ID == t.SELLERCOMMODITY_ID && s.BID_RESULT == 1).FirstOrDefault();
                        //中标的供应商
                        if (bidSupplier != null)
                        {
                            t.BID_SUPPLIER_ID = bidSupplier.BID_SUPPLIER_ID;
                            t.COMMODITY_OFFER = bidSupplier.COMMODITY_OFFER;
                            t.DUTY_PARAGRAPH = bidSupplier.DUTY_PARAGRAPH;
                            t.IMAGE_URL_1 = bidSupplier.IMAGE_URL;
                            t.BID_RESULT = t.BID_RESULT == 0 ? 0 : bidSupplier.BID_RESULT;
                            t.COMMODITY_OFFER_WIN = bidSupplier.COMMODITY_OFFER_WIN;
                            //总报价
                            t.children = tempList.Where(s => s.SELLERCOMMODITY_ID == t.SELLERCOMMODITY_ID).ToList();

                            // The lowest offer with a value gets MinimumPrice 1; offers without a
                            // value are left out, and for equal lowest offers OrderBy keeps table
                            // order so the first one is flagged. Offers 12.5, none and 10 flag the
                            // 10 offer.
                            var child = t.children.Where(w => w.COMMODITY_OFFER.HasValue).OrderBy(o => o.COMMODITY_OFFER).ToList();
                            if (child.Count() > 0)
                            {
                                child[0].MinimumPrice = 1;
                            }
                            //总中标供应商
                            if (string.IsNullOrEmpty(bidModel.WinSupplier))
                                bidModel.WinSupplier = bidSupplier.SUPPLIER_NAME;
                            return;
                        }
                        else
                        {
                            // With no winner the good keeps its stored BID_RESULT, apart from the
                            // time-window zeroing, but still lists all offers and flags the
                            // lowest.
                            t.children = tempList.Where(s => s.SELLERCOMMODITY_ID == t.SELLERCOMMODITY_ID).ToList();
                            var child = t.children.Where(w => w.COMMODITY_OFFER.HasValue).OrderBy(o => o.COMMODITY_OFFER).ToList();
                            if (child.Count() > 0)
                            {
                                child[0].MinimumPrice = 1;
                            }
                        }
                    } 
                    #endregion
                });
                // Goods are attached only on this path, so a missing bid row yields no list at all
                // rather than an empty one.
                bidModel.BIDGOODSList = goods;
            }
            return bidModel;
        }
        /// <summary>
        /// 更新且更新主表
        /// </summary>
        public static bool SynchroBID(Transaction transaction, BIDModel bidModel)
        {
            // Stays true; the method returns false only when a BID_ID is given but no row has it,
            // and database errors from ExecuteNonQuery propagate as exceptions.
            bool bResult = true;
            string tableExcuteSQL;
            List<string> notInsertOrUpdateProperties = new List<string>();
            //替代不想插入数据库原有的列明
            Dictionary<string, string> replaceProperties = new Dictionary<string, string>();
            string tableName = "SELLER_STORAGE.T_BID";
            string primaryKey = "BID_ID";
            string seqName = "SEQ_BID";
            SELLERPROINST sELLERPROINST = new SELLERPROINST(transaction);

            // A blank OPERATE_DATE becomes the current time in the culture's default text format
            // before it is turned into the TO_DATE expression below.
            if (string.IsNullOrWhiteSpace(bidModel.OPERATE_DATE))
            {
                bidModel.OPERATE_DATE = DateTime.Now.ToString();
            }

            // Model properties excluded from the generated statement: the search range bounds, the
            // child goods lists and the display-only counters and names that have no column in
            // T_BID.
            notInsertOrUpdateProperties.Add("EFFECT_STARTDATE_Start");
            notInsertOrUpdateProperties.Add("EFFECT_STARTDATE_End");
            notInsertOrUpdateProperties.Add("EFFECT_ENDDATE_Start");
            notInsertOrUpdateProperties.Add("EFFECT_ENDDATE_End");
            notInsertOrUpdateProperties.Add("START_DATE_Start");
            notInsertOrUpdateProperties.Add("START_DATE_End");
            notInsertOrUpdateProperties.Add("END_DATE_Start");
            notInsertOrUpdateProperties.Add("END_DATE_End");
            notInsertOrUpdateProperties.Add("BID_STATES");
            notInsertOrUpdateProperties.Add("BIDGOODSList");
            notInsertOrUpdateProperties.Add("OPERATE_DATE_Start");
            notInsertOrUpdateProperties.Add("OPERATE_DATE_End");
            notInsertOrUpdateProperties.Add("BIDGOODSVMList");
            notInsertOrUpdateProperties.Add("TotalSupplier");
            notInsertOrUpdateProperties.Add("BidSupplier");
            notInsertOrUpdateProperties.Add("Remian");
            notInsertOrUpdateProperties.Add("WinSupplier");

            // These entries give the SQL text to use for the period columns. A date becomes an
            // unquoted 14-digit yyyyMMddHHmmss number, so a time of 14:05:09 ends in 140509, and a
            // blank value becomes the literal NULL.
            if (!string.IsNullOrWhiteSpace(bidModel.EFFECT_STARTDATE))
            {
                replaceProperties.Add("EFFECT_STARTDATE", DateTime.Parse(bidModel.EFFECT_STARTDATE).ToString("yyyyMMddHHmmss"));
            }
            else
            {
                replaceProperties.Add("EFFECT_STARTDATE", "NULL");
            }
            if (!string.IsNullOrWhiteSpace(bidModel.EFFECT_ENDDATE))
            {
                replaceProperties.Add("EFFECT_ENDDATE", DateTime.Parse(bidModel.EFFECT_ENDDATE).ToString("yyyyMMddHHmmss"));
            }
            else
            {
                replaceProperties.Add("EFFECT_ENDDATE", "NULL");
            }
            if (!string.IsNullOrWhiteSpace(bidModel.START_DATE))
            {
                replaceProperties.Add("START_DATE", DateTime.Parse(bidModel.START_DATE).ToString("yyyyMMddHHmmss"));
            }
            else
            {
                replaceProperties.Add("START_DATE", "NULL");
            }
            if (!string.IsNullOrWhiteSpace(bidModel.END_DATE))
            {
                replaceProperties.Add("END_DATE", DateTime.Parse(bidModel.END_DATE).ToString("yyyyMMddHHmmss"));
            }
            else
            {
                replaceProperties.Add("END_DATE", "NULL");
            }
            if (!string.IsNullOrWhiteSpace(bidModel.OPERATE_DATE))
            {
                // OPERATE_DATE is written as a TO_DATE call with quotes doubled, read with the
                // 'YYYY/MM/DD HH24:MI:SS' mask.
                replaceProperties.Add("OPERATE_DATE", "TO_DATE('" + EscapeSqlValue(bidModel.OPERATE_DATE) + "','YYYY/MM/DD HH24:MI:SS')");
            }
            else
            {
                replaceProperties.Add("OPERATE_DATE", "NULL");
            }

            // With a BID_ID the row must already exist; the update (mode 1) is limited by the same
            // WHERE BID_ID condition used for the existence check.
            if (bidModel.BID_ID != null)
            {
                string templateCondition = " WHERE BID_ID = " + bidModel.BID_ID.ToString();
                DataTable dt_ = sELLERPROINST.ExecuteDataTable("SELECT * FROM SELLER_STORAGE.T_BID" + templateCondition);
                if (dt_.Rows.Count > 0)
                {
                    tableExcuteSQL = OperationDataHelper<BIDModel>.GetTableExcuteSQL(bidModel, 1, tableName, primaryKey, seqName, replaceProperties, notInsertOrUpdateProperties, templateCondition);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                //生成序列
                DataTable dt = sELLERPROINST.ExecuteDataTable($"SELECT {seqName}.NEXTVAL FROM DUAL");
                bidModel.BID_ID = dt.Rows[0][0].TryParseToInt();
                tableExcuteSQL = OperationDataHelper<BIDModel>.GetTableExcuteSQL(bidModel, 0, tableName, primaryKey, seqName, replaceProperties, notInsertOrUpdateProperties, "");
            }
            // One statement is run, either the update or the insert, depending on the branch taken
            // above.
            sELLERPROINST.ExecuteNonQuery(tableExcuteSQL);
            return bResult;
        }

        /// <summary>
        /// Deletion only sets BID_STATE to 0; GetBIDGoodsList counts only bids with BID_STATE above
        /// 0. A null id returns false without any query, and true means at least one row was
        /// updated.
        /// </summary>
        public static bool DeleteBID(Transaction transaction, int? BIDId)
        {
            bool bResult = false;
            if (BIDId != null)
            {
                string updatesql = "UPDATE SELLER_STORAGE.T_BID SET BID_STATE = 0 WHERE BID_ID = " + BIDId;
                if (new SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST(transaction).ExecuteNonQuery(updatesql) > 0)
                    bResult = true;
            }

            return bResult;
        }

        public static bool CreateBID(Transaction transaction, BIDModel bidModel)
        {
            // Every bid saved here gets state 2000 first; SynchroBID still updates rather than
            // inserts when the model already carries a BID_ID.
            bidModel.BID_STATE = 2000;
            bool bResult = SynchroBID(transaction, bidModel);
            if (bResult)
            {
                // BIDGOODSList must not be null here. Image rows for all goods are fetched in one
                // call and then filtered per good through the DataView.
                List<string> commodityIds = bidModel.BIDGOODSList.Select(t => t.SELLERCOMMODITY_ID.ToString()).ToList();
                var bills = IMAGEHelper.GetBillImageTable(transaction, commodityIds);

                foreach (BIDGOODSModel bidGoodsModel in bidModel.BIDGOODSList)
                {
                    //图片
                    bills.DefaultView.RowFilter = "TABLE_ID = " + bidGoodsModel.SELLERCOMMODITY_ID;
                    bidGoodsModel.BID_ID = bidModel.BID_ID;
                    bidGoodsModel.IMAGE_URL = bills.DefaultView.ToTable().Rows.Count > 0 ? bills.DefaultView.ToTable().Rows[0]["IMAGE_URL"].TryParseToString() : string.Empty;
                    // bResult is overwritten on each pass, so after the loop it reflects only the
                    // last good saved; an empty goods list leaves SynchroBID's result.
                    bResult = BIDGOODSHelper.SynchroBID_GOODS(transaction, bidGoodsModel);
                }

                if (!string.IsNullOrEmpty(bidModel.SUPPLIER_IDS))
                {
                    //使用增量保存的方式进行关联关系，默认等待
                    bidModel.SUPPLIER_IDS.Split(',').ToList().ForEach(t =>
                    {
                        RTBIDSUPPLIERModel rT = new RTBIDSUPPLIERModel
                        {
                            BID_ID = bidModel.BID_ID,
                            SUPPLIER_ID = int.Parse(t),
                            RTBID_SUPPLIER_STATE = 1000
                        };
                        RTBIDSUPPLIERHelper.SynchroRTBID_SUPPLIER(transaction, rT);
                    });
                }
            }
            return bResult;
        }
        /// <summary>
        /// 检查竞价条件
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="bidCheckReqModel"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static bool CheckBID(Transaction transaction, BidCheckReqModel bidCheckReqModel, out string msg)
        {
            msg = string.Empty;
            var startDate = DateTime.Parse(bidCheckReqModel.EFFECT_STARTDATE);
            // The zeros are copied as literal characters, giving a 14-digit value at midnight that
            // matches the stored yyyyMMddHHmmss numbers.
            string start = startDate.ToString("yyyyMMdd000000");
            var endDate = DateTime.Parse(bidCheckReqModel.EFFECT_ENDDATE);
            // The end bound moves to midnight after the end day, so the "< end" test below
            // includes every time on the end day.
            endDate = endDate.AddDays(1);
            string end = endDate.ToString("yyyyMMdd000000");

            DataTable dt_serverpart = new SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST(transaction).ExecuteDataTable($"SELECT * FROM HIGHWAY_STORAGE.T_SERVERPART WHERE SERVERPART_ID IN ({SafeIdList(bidCheckReqModel.SERVERPART_IDS)})");
            if (dt_serverpart.Rows.Count > 0)
            {
                // Server part ids come back as decimal? from the NUMBER column and are converted
                // for the comparisons below.
                var Serverparts = dt_serverpart.AsEnumerable().Select(p => new ServerpartVMModel
                {
                    ServerpartId = p.Field<decimal?>("SERVERPART_ID").TryParseToInt(),
                    ServerpartName = p.Field<string>("SERVERPART_NAME")
                }).ToList();

                var goodsList = bidCheckReqModel.GoodsList;
                // Requested commodity ids are joined into the IN list of the overlap query.
                string sIds = string.Join(",", goodsList.Select(t => t.SELLERCOMMODITY_ID).ToList());

                DataTable dtbidEffect = new SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST(transaction).ExecuteDataTable($@"SELECT * 
                    FROM 
                        SELLER_STORAGE.T_BID t1,
                        SELLER_STORAGE.T_BID_GOODS t2
                    WHERE t1.BID_ID = t2.BID_ID AND t1.EFFECT_STARTDATE >= {start} AND 
                        t1.EFFECT_STARTDATE < {end} AND t2.SELLERCOMMODITY_ID IN ({sIds})");
                if (dtbidEffect.Rows.Count > 0)
                {
                    StringBuilder str = new StringBuilder();
                    foreach (var serverpart in Serverparts)
                    {
                        // Both sides are wrapped in commas so only whole ids match: ",12,3,"
                        // contains ",3," but not ",2," for id 2.
                        var effectBids = dtbidEffect.AsEnumerable().Where(p => ("," + p.Field<string>("SERVERPART_IDS") + ",").Contains("," + serverpart.ServerpartId.ToString() + ",")).Select(p => new
                        {
                            SERVERPART_NAME = serverpart.ServerpartName,//服务区名称
                            SELLERCOMMODITY_ID = p.Field<decimal?>("SELLERCOMMODITY_ID").TryParseToInt(),//商品ID
                            COMMODITY_NAME = p.Field<string>("COMMODITY_NAME")//商品名称
                        }).ToList();
                        if (effectBids.Count == 0)
                        {
                            continue;
                        }
                        //服务区关联的商品在某一时段已经正常启用
                        str.Append("服务区：" + serverpart.ServerpartName + ",商品：" + string.Join(",", effectBids.Select(t => t.COMMODITY_NAME).Distinct()) + "|");
                    }
                    msg = str.ToString();
                    // An empty message means the overlapping bids touched none of the requested
                    // server parts, so the check still passes.
                    if (!string.IsNullOrEmpty(msg))
                        return false;
                }
            }
            return true;
        }
        /// <summary>
        /// 获取竞价相关信息
        /// <param name="searchModel"></param>
        /// <param name="transaction"></param>
        /// <returns></returns>
        public static BIDSEARCHMODEL GetBidSearchModel(Transaction transaction, SearchModel<BIDModel> searchModel)
        {
            int TotalCount = 0;
            //查询招标信息
            var bidWinSuppliers = BIDSUPPLIERHelper.GetBID_SUPPLIERList(transaction, ref TotalCount, new SearchModel<BIDSUPPLIERModel>
            {
                SearchParameter = new BIDSUPPLIERModel
                {
                    BID_RESULT = 1
                },
                PageIndex = 1,
                PageSize = 999999,
            });
            TotalCount = 0;
            var bidSuppliers = RTBIDSUPPLIERHelper.GetRTBID_SUPPLIERList(transaction, ref TotalCount, new SearchModel<RTBIDSUPPLIERModel>
            {
                PageIndex = 1,
                PageSize = 999999,
            });
            TotalCount = 0;
            searchModel.PageIndex = 1;
            searchModel.PageSize = 999999;
            searchModel.SearchParameter.STAFF_ID = null;
            // All matching bids are loaded on one page, so the counts below cover the whole result
            // rather than one page.
            List<BIDModel> bidModels = GetBIDList(transaction, ref TotalCount, searchModel);
            BIDSEARCHMODEL bIDSEARCHMODEL = new BIDSEARCHMODEL
            {
                TotalCount = bidModels.Count(),
                InBidCount = bidModels.Where(w => w.BID_STATE == 2000 && DateTime.Parse(w.END_DATE).AddDays(1) > DateTime.Now).Count(),
                SelectBidCount = bidModels.Where(w => w.BID_STATE == 2000 && DateTime.Parse(w.END_DATE).AddDays(1) <= DateTime.Now).Count()
            };
            bIDSEARCHMODEL.CompleteBidCount = bIDSEARCHMODEL.TotalCount - bIDSEARCHMODEL.InBidCount - bIDSEARCHMODEL.SelectBidCount;
            // bIDInModels holds the same objects as bidModels, so the state and text changes made
            // below also show up through bIDMyModels.
            bIDSEARCHMODEL.bIDInModels = bidModels.Where(w => w.BID_STATE == 2000).ToList();
            if (string.IsNullOrEmpty(searchModel.SearchParameter.SUPPLIER_IDS))
            {
                bIDSEARCHMODEL.bIDMyModels = bidModels;
            }
            else
            {
                // SUPPLIER_IDS is read here as a single id; won and lost lists include only
                // finished bids (state 9000), split by whether that supplier has a winning offer
                // on them.
                var bidWins = bidWinSuppliers.Where(w => w.SUPPLIER_ID == searchModel.SearchParameter.SUPPLIER_IDS.TryParseToInt() && w.BID_RESULT == 1).Select(s => s.BID_ID).Distinct().ToList();
                bIDSEARCHMODEL.bIDWinModels = bidModels.Where(w => w.BID_STATE == 9000 && bidWins.Contains(w.BID_ID)).ToList();
                bIDSEARCHMODEL.bIDFailModels = bidModels.Where(w => w.BID_STATE == 9000 && !bidWins.Contains(w.BID_ID)).ToList();
            }
            bIDSEARCHMODEL.bIDInModels.ForEach(t =>
            {
                var endDate = DateTime.Parse(t.END_DATE).AddDays(1);
                if (endDate > DateTime.Now)
                {
                    // More than one day left shows whole days from TotalDays; otherwise hours are
                    // shown with a floor of one, so 0.4 hours left reads "1小时".
                    if (endDate > DateTime.Now.AddDays(1))
                    {
                        t.Remian = $"{(endDate.Subtract(DateTime.Now).TotalDays).TryParseToInt()}天";
                    }
                    else
                    {
                        double hour = endDate.Subtract(DateTime.Now).TotalHours;
                        t.Remian = $"{(hour > 1 ? hour.TryParseToInt() : 1)}小时";
                    }
                }
                else
                {
                    // A state-2000 bid past its end day is shown as 3000, after the counts above
                    // were already taken with the old state.
                    if (t.BID_STATE != 9000)
                    {
                        t.BID_STATE = 3000;//已截止（结束）
                    }
                    t.Remian = "0小时";
                }
                // Counts comma pieces of SUPPLIER_IDS, so an empty string still counts as one
                // supplier.
                t.TotalSupplier = t.SUPPLIER_IDS.Split(',').Length;
                // Only links in state 2000 count as suppliers who took part.
                t.BidSupplier = bidSuppliers.Where(w => w.BID_ID == t.BID_ID && w.RTBID_SUPPLIER_STATE == 2000).Count();
            });
            if (bIDSEARCHMODEL.bIDMyModels != null)
            {
                bIDSEARCHMODEL.bIDMyModels.ForEach(t =>
                {
                    // Finished bids get the first winning supplier name found for them; other bids
                    // past their end day are shown as state 3000.
                    if (t.BID_STATE == 9000)
                    {
                        t.WinSupplier = bidWinSuppliers.Where(w => w.BID_ID == t.BID_ID).Select(s => s.SUPPLIER_NAME).FirstOrDefault();
                        return;
                    }
                    if (DateTime.Parse(t.END_DATE).AddDays(1) < DateTime.Now)
                    {
                        t.BID_STATE = 3000;//已截止（结束）
                    }
                });
            }
            return bIDSEARCHMODEL;
        }
        /// <summary>
        /// 查询指定时间段启用的商品信息列表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount"></param>
        /// <param name="searchModel"></param>
        /// <param name="bidModel"></param>
        /// <returns></returns>
        public static List<SELLERCOMMODITYModel> GetBIDGoodsList(Transaction transaction, ref int TotalCount, SearchModel<SELLERCOMMODITYModel> searchModel,BIDModel bidModel)
        {
            //条件下的所有商品
            var goodsList = SELLERCOMMODITYHelper.GetSELLERCOMMODITYList(transaction, ref TotalCount, searchModel);
            // Two periods overlap when the existing end is not before the new start and the
            // existing start is not after the new end; both are compared as 14-digit
            // yyyyMMddHHmmss numbers, and BID_STATE > 0 leaves out bids removed by DeleteBID.
            var sbidModel = $@"SELECT 
                    A.BID_ID,A.BID_NAME,A.SUPPLIER_IDS,A.SUPPLIER_NAME,
                    B.SELLERCOMMODITY_ID,B.COMMODITY_NAME,B.COMMODITY_BARCODE 
                FROM 
                    SELLER_STORAGE.T_BID A,
                    SELLER_STORAGE.T_BID_GOODS B 
                WHERE 
                    A.BID_ID = B.BID_ID AND A.BID_STATE > 0 AND 
                    A.EFFECT_ENDDATE >= {DateTime.Parse(bidModel.EFFECT_STARTDATE).ToString("yyyyMMddHHmmss")} AND A.EFFECT_STARTDATE <= {DateTime.Parse(bidModel.EFFECT_ENDDATE).ToString("yyyyMMddHHmmss")} AND 
                    EXISTS (SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPART C 
                        WHERE ',' || A.SERVERPART_IDS || ',' LIKE '%,' || C.SERVERPART_ID || ',%' AND 
                            C.SERVERPART_ID IN ({SafeIdList(bidModel.SERVERPART_IDS)})) AND A.SELLER_ID = {bidModel.SELLER_ID}";

            //判断符合时间条件下的商品是否已参与并保存进对象里
            DataTable dtbidEffect = new SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST(transaction).ExecuteDataTable(sbidModel);
            foreach (var model in goodsList)
            {
                // DataTable.Select matches each commodity id against the overlapping bid goods;
                // only the commodities on the page from SELLERCOMMODITYHelper are marked, and
                // TotalCount comes from that helper.
                if (dtbidEffect.Select("SELLERCOMMODITY_ID = " + model.SELLERCOMMODITY_ID).Length == 0)
                {
                    model.PURCHASE_STATE = 1;
                }
                else
                {
                    model.PURCHASE_STATE = 0;
                }
            }
            return goodsList;
        }
        /// <summary>
        /// 提交竞价的流程
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="bidMaterialModel"></param>
        /// <returns></returns>
        public static bool ApplyBIDProinst(Transaction transaction, BIDMaterialModel bidMaterialModel)
        {
            // The accept code joins operation type and process id with a hyphen, so type 12 and
            // process 5 give "12-5"; new approvals start in state 2000.
            bidMaterialModel.businessApprovalModel.ACCEPT_CODE = bidMaterialModel.businessApprovalModel.OPERATION_TYPE.ToString() + "-" + bidMaterialModel.businessApprovalModel.BUSINESSPROCESS_ID.ToString();
            bidMaterialModel.businessApprovalModel.BUSINESS_STARTDATE = DateTime.Now.ToString();
            bidMaterialModel.businessApprovalModel.BUSINESSAPPROVAL_STATE = 2000;
            if (BUSINESSAPPROVALHelper.SynchroBUSINESSAPPROVAL(transaction, bidMaterialModel.businessApprovalModel))
            {
                //上传凭证
                int intTABLEID = (int)bidMaterialModel.businessApprovalModel.BUSINESSAPPROVAL_ID;
                var file = bidMaterialModel.TableType;
                var tb = bidMaterialModel.TableName;
                var srvid = "";
                // TranslateStorageTable may replace the file type, table name and server id
                // through ref before the upload uses them.
                PictureHelper.TranslateStorageTable(transaction,intTABLEID, ref file, ref tb, ref srvid);
                PictureHelper.UploadFileImage(transaction, file, intTABLEID, tb, srvid, AppSettings.AlsaRenApiMainUrls, bidMaterialModel.ImageName, bidMaterialModel.ImageType, bidMaterialModel.ImageIndex);
                // True is returned once the approval record saves; no result from the upload calls
                // is checked.
                return true;
            }
            return false;
        }
        /// <summary>
        /// 审批竞价的流程
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="businessApprovalID">流程表的主键ID</param>
        /// <param name="curProinstState">当前（审批时）流程环节编码，用于防并发问题</param>
        /// <param name="approveedStaffId">当前登录账号（审批）对应的员工id</param>
        /// <param name="approveedStaffName">当前登录账号（审批）对应的员工姓名</param>
        /// <param name="approveedInfo">审批意见</param>
        /// <param name="nextStaffId">下一步操作人（如果不传则按照业务环节对应的下一环节绑定的账号处理）</param>
        /// <param name="errorMsg"></param>
        /// <returns></returns>
        public static bool ApproveBIDProinst(Transaction transaction, int businessApprovalID, int curProinstState, int? approveedStaffId, string approveedStaffName, string approveedInfo, int? nextStaffId, ref string errorMsg)
        {
            BUSINESSAPPROVALModel bUSINESSAPPROVALModel = BUSINESSAPPROVALHelper.GetBUSINESSAPPROVALDetail(transaction, businessApprovalID);

            if (bUSINESSAPPROVALModel != null && bUSINESSAPPROVALModel.BUSINESSAPPROVAL_ID != null)
            {
                // The stored state moving past the one the approver saw means someone else already
                // acted, so nothing is saved; equal or lower states go on.
                if (bUSINESSAPPROVALModel.BUSINESSAPPROVAL_STATE > curProinstState)
                {
                    errorMsg = "流程环节已发生变化，请重新打开流程！";
                    return false;
                }
                //1、记录审批意见
                APPLYAPPROVEModel applyApprove = new APPLYAPPROVEModel
                {
                    TABLE_ID = bUSINESSAPPROVALModel.BUSINESSAPPROVAL_ID,
                    TABLE_NAME = "PLATFORM_FRAMEWORK.T_BUSINESSAPPROVAL",
                    APPLYAPPROVE_TYPE = curProinstState,//审批时的状态
                    APPLYAPPROVE_INFO = approveedInfo,
                    APPLYAPPROVE_DATE = DateTime.Now.ToString(),
                    STAFF_ID = approveedStaffId,//审批账号
                    STAFF_NAME = approveedStaffName//审批账号
                };
                //2、查询业务流程环节
                SearchModel<APPROVALROUTEModel> model = new SearchModel<APPROVALROUTEModel>
                {
                    SearchParameter = new APPROVALROUTEModel
                    {
                        OPERATION_TYPE = bUSINESSAPPROVALModel.OPERATION_TYPE,
                        APPROVALROUTE_STATE = curProinstState,//当前审批时的流程环节
                        APPROVALROUTE_VALID = 1,//有效流程环节
                    }
                };
                // The route is found by operation type, the caller's current state and validity;
                // only the first matching route is used, and its NEXT_STATE becomes the new state.
                var reBusinessModel = APPROVALROUTEHelper.GetAPPROVALROUTEList(transaction, model);
                if (reBusinessModel.Count > 0)
                {
                    applyApprove.APPLYAPPROVE_NAME = reBusinessModel[0].APPROVALROUTE_NAME;

                    //3、在当前状态上按下一个状态处理
                    bUSINESSAPPROVALModel.BUSINESSAPPROVAL_STATE = reBusinessModel[0].NEXT_STATE;
                    //设置审批账号（待审批账号）
                    if (reBusinessModel[0].NEXT_STATE == 9000)
                    {
                        //最后的状态（流程结束）
                        bUSINESSAPPROVALModel.BUSINESS_ENDDATE = DateTime.Now.ToString();
                        BUSINESSAPPROVALHelper.SynchroBUSINESSAPPROVAL(transaction, bUSINESSAPPROVALModel);
                        APPLYAPPROVEHelper.SynchroAPPLYAPPROVE(transaction, applyApprove);
                    }
                    else
                    {
                        //明确下一个节点审批账号，审批账号取业务环节设置的人
                        if (nextStaffId != null)
                        {
                            //判断账号是否存在
                            USERModel userModel = USERHelper.GetUSERDetail(transaction, (int)nextStaffId, false);
                            if (userModel != null)
                            {
                                if (userModel.USER_ID != null)
                                {
                                    bUSINESSAPPROVALModel.APPOVED_IDS = userModel.USER_ID.ToString();
                                    bUSINESSAPPROVALModel.APPOVED_NAME = userModel.USER_NAME;
                                }
                            }
                            BUSINESSAPPROVALHelper.SynchroBUSINESSAPPROVAL(transaction, bUSINESSAPPROVALModel);
                            APPLYAPPROVEHelper.SynchroAPPLYAPPROVE(transaction, applyApprove);
                        }
                        else
                        {
                            //明确当前审批环节的审批账号，重新赋值到审批账号
                            if (bUSINESSAPPROVALModel.UserList != null && bUSINESSAPPROVALModel.UserList.Count > 0)
                            {
                                bUSINESSAPPROVALModel.APPOVED_IDS = "";
                                bUSINESSAPPROVALModel.APPOVED_NAME = "";
                                foreach (USERModel userModel in bUSINESSAPPROVALModel.UserList)
                                {
                                    bUSINESSAPPROVALModel.APPOVED_IDS += (bUSINESSAPPROVALModel.APPOVED_IDS == "" ? "" : ",") + userModel.USER_ID.ToString();
                                    bUSINESSAPPROVALModel.APPOVED_NAME += (bUSINESSAPPROVALModel.APPOVED_NAME == "" ? "" : ",") + userModel.USER_NAME;
                                }
                                BUSINESSAPPROVALHelper.SynchroBUSINESSAPPROVAL(transaction, bUSINESSAPPROVALModel);
                                APPLYAPPROVEHelper.SynchroAPPLYAPPROVE(transaction, applyApprove);
                            }
                            else
                            {
                                errorMsg = "下一环节信息不存在，请配置后再审批！";
                                return false;
                            }
                        }
                    }
                }
                else
                {
                    errorMsg = "业务环节信息不存在，请配置后再审批！";
                    return false;
                }
            }
            else
            {
                errorMsg = "流程信息不存在，请刷新后再操作！";
                return false;
            }

            // True is returned without checking what the save calls report.
            return true;
        }
        /// <summary>
        /// 驳回竞价的流程
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="businessApprovalID"></param>
        /// <param name="approveedStaffId"></param>
        /// <param name="approveedStaffName"></param>
        /// <param name="approveedInfo"></param>
        /// <param name="targetProinstState">如果1000=重置表示所有人都可以操作（下一状态是待发布）</param>
        /// <param name="errorMsg"></param>
        /// <returns></returns>
        public static bool RejectBIDProinst(Transaction transaction, int businessApprovalID, int? approveedStaffId, string approveedStaffName, string approveedInfo, int targetProinstState, ref string errorMsg)
        {
            BUSINESSAPPROVALModel bUSINESSAPPROVALModel = BUSINESSAPPROVALHelper.GetBUSINESSAPPROVALDetail(transaction, businessApprovalID);
            if (bUSINESSAPPROVALModel != null && bUSINESSAPPROVALModel.BUSINESSAPPROVAL_ID != null)
            {
                if (bUSINESSAPPROVALModel.BUSINESSAPPROVAL_STATE == 9000)
                {
                    errorMsg = "流程已办结，无法进行此操作！";
                    return false;
                }
                if (bUSINESSAPPROVALModel.BUSINESSAPPROVAL_STATE == 3000)
                {
                    errorMsg = "流程已驳回，请勿重复操作！";
                    return false;
                }
                // The route for the state before rejection is read first, so the history entry
                // below can name the step being rejected; a null result would throw when that name
                // is read.
                APPROVALROUTEModel aPPROVALROUTEModel = APPROVALROUTEHelper.GetAPPROVALROUTEDetail(transaction, null, 12, bUSINESSAPPROVALModel.BUSINESSAPPROVAL_STATE, 1, false, "", "");
                // Target 1000 sets state 3000, stamps the end date and clears both approver lists,
                // so the reset record has no assigned approver.
                if (targetProinstState == 1000)
                {
                    //初始化
                    bUSINESSAPPROVALModel.BUSINESS_ENDDATE = DateTime.Now.ToString();
                    bUSINESSAPPROVALModel.BUSINESSAPPROVAL_STATE = 3000;
                    bUSINESSAPPROVALModel.APPOVED_IDS = "";
                    bUSINESSAPPROVALModel.APPOVED_NAME = "";
                }
                else
                {
                    bUSINESSAPPROVALModel.BUSINESSAPPROVAL_STATE = targetProinstState;

                    //查找上一级的审批记录
                    SearchModel<APPLYAPPROVEModel> searchModelApplyApprove = new SearchModel<APPLYAPPROVEModel>
                    {
                        SearchParameter = new APPLYAPPROVEModel
                        {
                            TABLE_ID = bUSINESSAPPROVALModel.BUSINESSAPPROVAL_ID,
                            TABLE_NAME = "PLATFORM_FRAMEWORK.T_BUSINESSAPPROVAL",
                            APPLYAPPROVE_TYPE = targetProinstState
                        },
                        PageIndex = 1,
                        PageSize = 9999,
                        SortStr = "APPLYAPPROVE_DATE desc"
                    };
                    // Sorted newest first, so the most recent approver at the target state gets it
                    // back; with no such entry the approver fields keep their old values.
                    List<APPLYAPPROVEModel> applyApproveList = APPLYAPPROVEHelper.GetAPPLYAPPROVEList(transaction, searchModelApplyApprove);
                    if (applyApproveList.Count > 0)
                    {
                        bUSINESSAPPROVALModel.APPOVED_IDS = applyApproveList[0].STAFF_ID.ToString();
                        bUSINESSAPPROVALModel.APPOVED_NAME = applyApproveList[0].STAFF_NAME;
                    }
                }
                bUSINESSAPPROVALModel.REJECTSTAFF_NAME = approveedStaffName;
                bUSINESSAPPROVALModel.REJECT_INFO = approveedInfo;
                //更新流程
                if (BUSINESSAPPROVALHelper.SynchroBUSINESSAPPROVAL(transaction, bUSINESSAPPROVALModel))
                {
                    APPLYAPPROVEModel applyApprove = new APPLYAPPROVEModel
                    {
                        TABLE_ID = bUSINESSAPPROVALModel.BUSINESSAPPROVAL_ID,
                        TABLE_NAME = "PLATFORM_FRAMEWORK.T_BUSINESSAPPROVAL",
                        APPLYAPPROVE_TYPE = 3000,//补充说明本次操作
                        APPLYAPPROVE_NAME = aPPROVALROUTEModel.APPROVALROUTE_NAME + "驳回",//补充说明本次操作驳回
                        APPLYAPPROVE_INFO = approveedInfo,
                        APPLYAPPROVE_DATE = DateTime.Now.ToString(),
                        STAFF_ID = approveedStaffId,//审批账号
                        STAFF_NAME = approveedStaffName//审批账号
                    };
                    //新增审批意见记录
                    APPLYAPPROVEHelper.SynchroAPPLYAPPROVE(transaction, applyApprove);
                }
            }
            else
            {
                errorMsg = "流程信息不存在，请刷新后再操作！";
                return false;
            }

            return true;
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            // Doubles single quotes for values placed inside quoted SQL literals or DataView
            // filter strings, so a'b becomes a''b; null becomes "".
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// 只保留数字、逗号和负号的ID列表
        /// </summary>
        private static string SafeIdList(string ids)
        {
            // Removes every character except digits, commas and minus signs, so "12, 34" becomes
            // "12,34"; null becomes "".
            return ids == null ? "" : Regex.Replace(ids, @"[^0-9,\-]", "");
        }

        /// <summary>
        /// 判断是否为合法的列名
        /// </summary>
        private static bool IsColumnName(string name)
        {
            // Accepts a trimmed identifier starting with a letter or underscore, optionally with
            // one dot-qualified part: "A.BID_NAME" passes, while "BID NAME" and "1COL" do not.
            return name != null && Regex.IsMatch(name.Trim(), @"^[A-Za-z_][A-Za-z0-9_]*(\.[A-Za-z_][A-Za-z0-9_]*)?$");
        }
    }
}
