/*
 * Reads, saves and soft-deletes rows of the PLATFORM_DASHBOARD.T_COMMODITYSALE sales-analysis
 * table through a CATERINGGROSSMARGIN business object built on the caller's transaction. The list
 * query builds a WHERE clause from the search model and groups rows per commodity in SQL. It then
 * applies keyword filtering, sorting and paging in memory and adds each commodity's state from the
 * commodity list. Every read path maps rows through BindDataRowToModel, so that method must cope
 * with both the grouped column set and the full table's columns. Saving fetches a sequence value
 * for new rows and updates only rows that already exist.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using HZQR.Common.Common;
using SuperMap.RealEstate.PlatForm.Dashboard.Business;
using SuperMap.RealEstate.PlatForm.Dashboard.Model;
using SuperMap.RealEstate.PlatForm.Dashboard.References;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// Stateless static helper; every method takes the Transaction it should run its SQL in, so a
    /// caller can combine several calls in one unit of work.
    /// </summary>
    public class COMMODITYSALEHelper
    {

        /// <summary>
        /// 获取销售数据分析列表
        /// </summary>
        /// <param name="TotalCount">[输出]总记录数</param>
        /// <param name="searchModel">[输入]搜索参数</param>
        /// <param name="ProvinceCode">[输入]省份ID</param>
        /// <returns></returns>
        public static List<COMMODITYSALEModel> GetCOMMODITYSALEList(Transaction transaction, ref int TotalCount, SearchModel<COMMODITYSALEModel> searchModel, string ProvinceCode)
        {
            // Returned empty when the requested page has no rows.
            List<COMMODITYSALEModel> mCOMMODITYSALEList = new List<COMMODITYSALEModel>();
            string strWhereSQL = "";
            string strKeyWordSQL = "";
            if (searchModel.SearchParameter != null)
            {
                // The plural filter fields and COMMODITY_STATE are left out of the generic WHERE
                // builder and handled by hand below. COMMODITY_STATE is never a filter because it
                // is filled afterwards from the commodity list.
                strWhereSQL = OperationDataHelper<COMMODITYSALEModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", "SERVERPART_IDS,SERVERPARTSHOP_IDS,COMMODITY_IDS,COMMODITY_BARCODES,COMMODITYTYPE_IDS,BUSINESSPROJECT_IDS,HOLIDAY_TYPES,COMMODITY_STATE".Split(','));
                if (strWhereSQL != "") { strWhereSQL = " WHERE " + strWhereSQL; }

                // Each optional filter appends with " WHERE " if nothing came before, otherwise "
                // AND ", so the filters can be set in any combination.
                if (TypeParseExtenions.TryParseToString(searchModel.SearchParameter.SERVERPART_IDS) != "")
                {
                    // Turns a comma list into quoted IN items, e.g. "1,2" becomes SERVERPART_ID IN
                    // ('1','2'). Doubling single quotes keeps a quote inside a value from ending
                    // the literal.
                    strWhereSQL += (strWhereSQL == "" ? " WHERE " : " AND ")
                                   + "SERVERPART_ID IN ('" + searchModel.SearchParameter.SERVERPART_IDS.Replace("'", "''").Replace(",", "','") + "')";
                }
                if (TypeParseExtenions.TryParseToString(searchModel.SearchParameter.SERVERPARTSHOP_IDS) != "")
                {
                    strWhereSQL += (strWhereSQL == "" ? " WHERE " : " AND ")
                                   + "SERVERPARTSHOP_ID IN ('" + searchModel.SearchParameter.SERVERPARTSHOP_IDS.Replace("'", "''").Replace(",", "','") + "')";
                }
                // Numeric id lists go through ToNumberList, so items that do not parse as numbers
                // are dropped rather than quoted.
                if (TypeParseExtenions.TryParseToString(searchModel.SearchParameter.COMMODITY_IDS) != "")
                {
                    strWhereSQL += (strWhereSQL == "" ? " WHERE " : " AND ")
                                   + "COMMODITY_ID IN (" + ToNumberList(searchModel.SearchParameter.COMMODITY_IDS) + ")";
                }
                // Barcodes stay quoted strings, like the server-part and shop filters.
                if (TypeParseExtenions.TryParseToString(searchModel.SearchParameter.COMMODITY_BARCODES) != "")
                {
                    strWhereSQL += (strWhereSQL == "" ? " WHERE " : " AND ")                                  
                                   + "COMMODITY_BARCODE IN ('" + searchModel.SearchParameter.COMMODITY_BARCODES.Replace("'", "''").Replace(",", "','") + "')";

                    //不使用通用Model的商品条码字段，使用额外的入参，避免影响其他逻辑
                }
                if (TypeParseExtenions.TryParseToString(searchModel.SearchParameter.COMMODITYTYPE_IDS) != "")
                {
                    strWhereSQL += (strWhereSQL == "" ? " WHERE " : " AND ")
                                   + "COMMODITYTYPE_ID IN (" + ToNumberList(searchModel.SearchParameter.COMMODITYTYPE_IDS) + ")";
                }
                if (TypeParseExtenions.TryParseToString(searchModel.SearchParameter.BUSINESSPROJECT_IDS) != "")
                {
                    strWhereSQL += (strWhereSQL == "" ? " WHERE " : " AND ")
                                   + "BUSINESSPROJECT_ID IN (" + ToNumberList(searchModel.SearchParameter.BUSINESSPROJECT_IDS) + ")";
                }
                if (TypeParseExtenions.TryParseToString(searchModel.SearchParameter.HOLIDAY_TYPES) != "")
                {
                    strWhereSQL += (strWhereSQL == "" ? " WHERE " : " AND ")
                                   + "HOLIDAY_TYPE IN (" + ToNumberList(searchModel.SearchParameter.HOLIDAY_TYPES) + ")";
                }
            }
            // Groups by commodity and its type, summing counts and amounts across shops and
            // periods. AvgTotalCount sums each row's own monthly average: rows of 30 over 3 months
            // and 20 over 2 months give 10 + 10 = 20. SERVERPARTSHOP_ID becomes a comma-joined
            // list of distinct shop ids via WM_CONCAT, while SERVERPART_ID and BUSINESSPROJECT_ID
            // keep only the maximum value.
            string strSQL = string.Format(@"SELECT 
                    COMMODITYTYPE_ID,COMMODITYTYPE_CODE,COMMODITYTYPE_NAME,
                    COMMODITY_ID,COMMODITY_NAME,COMMODITY_BARCODE,COMMODITY_CURRPRICE,
                    MAX(STATISTICS_MONTHS) AS STATISTICS_MONTHS,
                    SUM(TICKETCOUNT) AS TICKETCOUNT,SUM(TOTALCOUNT) AS TOTALCOUNT,
                    SUM(TOTALSELLAMOUNT) AS TOTALSELLAMOUNT,SUM(TOTALOFFAMOUNT) AS TOTALOFFAMOUNT,
                    MAX(SERVERPART_ID) AS SERVERPART_ID,MAX(BUSINESSPROJECT_ID) AS BUSINESSPROJECT_ID,
                    ROUND(SUM(TOTALCOUNT/STATISTICS_MONTHS),2) AS AvgTotalCount,
                    ROUND(SUM(TOTALSELLAMOUNT/STATISTICS_MONTHS),2) AS AvgTotalSellAmount,
                    MIN(STATISTICS_STARTMONTH) AS STATISTICS_STARTMONTH, MAX(STATISTICS_ENDMONTH) AS STATISTICS_ENDMONTH,
                    MIN(DATA_STARTMONTH) AS DATA_STARTMONTH, MAX(DATA_ENDMONTH) AS DATA_ENDMONTH,
                    WM_CONCAT(DISTINCT SERVERPARTSHOP_ID)  AS SERVERPARTSHOP_ID
                FROM 
	                PLATFORM_DASHBOARD.T_COMMODITYSALE 
                {0}  
                GROUP BY 
                    COMMODITYTYPE_ID,COMMODITYTYPE_CODE,COMMODITYTYPE_NAME,
                    COMMODITY_ID,COMMODITY_NAME,
                    COMMODITY_BARCODE,COMMODITY_CURRPRICE", strWhereSQL);

            // Runs the whole grouped query at once, and all later filtering and paging happen in
            // memory on this table.
            DataTable dtCOMMODITYSALE = new SuperMap.RealEstate.PlatForm.Dashboard.Business.CATERINGGROSSMARGIN(transaction).ExecuteDataTable(strSQL, null);

            // Key names one or more columns separated by commas, each tested with LIKE against the
            // same Value. For example, Key "COMMODITY_NAME,COMMODITY_BARCODE" with Value "cola"
            // gives COMMODITY_NAME like '%cola%' or COMMODITY_BARCODE like '%cola%'.
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                foreach (string k in searchModel.keyWord.Key.Split(','))
                { strKeyWordSQL += (strKeyWordSQL == "" ? "" : " or ") + k + " like '%" + (searchModel.keyWord.Value ?? "").Replace("'", "''") + "%'"; }
            }
            // The filter is a DataView RowFilter expression, so the columns must be ones present
            // in the grouped result.
            if (strKeyWordSQL != "") { dtCOMMODITYSALE.DefaultView.RowFilter = strKeyWordSQL; }
            dtCOMMODITYSALE.DefaultView.Sort = searchModel.SortStr;
            // ToTable materialises the filtered, sorted view so the count and paging below see
            // rows in that order.
            dtCOMMODITYSALE = dtCOMMODITYSALE.DefaultView.ToTable();
            // The total is taken after the keyword filter and before paging, so it counts every
            // matching row, not just the current page.
            TotalCount = dtCOMMODITYSALE.Rows.Count;

            // Returning early on an empty page skips the commodity lookup entirely.
            dtCOMMODITYSALE = CommonHelper.GetDataTableWithPageSize(dtCOMMODITYSALE, searchModel.PageSize, searchModel.PageIndex);
            if (dtCOMMODITYSALE.Rows.Count == 0)
            { return mCOMMODITYSALEList; }

            int commodityTotalCount = 0;
            // Collects the shop ids of this page's rows only, so the commodity lookup covers just
            // the commodities that can appear on the page.
            string shopIds= CommonHelper.JoinListFromDataTable(dtCOMMODITYSALE, "SERVERPARTSHOP_ID", "").JoinAsString(",");
            List<CommodityStdModel> commodityList = COMMODITYHelper.GetCommodityStdList(transaction, TypeParseExtenions.TryParseToInt(ProvinceCode), "", "",
                  shopIds, "",ref commodityTotalCount);

            //加入状态
            foreach (DataRow drCOMMODITYSALE in dtCOMMODITYSALE.Rows)
            {
                COMMODITYSALEModel commoditysaleModel = new COMMODITYSALEModel();
                BindDataRowToModel(drCOMMODITYSALE, commoditysaleModel);

                // COMMODITY_ID is read as decimal? because the grouped column comes back as a
                // numeric type. A null id leaves COMMODITY_STATE unset.
                if (drCOMMODITYSALE.Field<decimal?>("COMMODITY_ID") != null)
                {
                    // Takes the first commodity with a matching id; no match yields a null state.
                    var commodityInfo = commodityList.FirstOrDefault(x => x.COMMODITY_ID == (decimal?)drCOMMODITYSALE.Field<decimal?>("COMMODITY_ID"));
                    commoditysaleModel.COMMODITY_STATE = commodityInfo?.COMMODITY_STATE;
                }
                // The averages are not columns that BindDataRowToModel maps, so they are read
                // here, and a value that cannot be parsed becomes 0.
                commoditysaleModel.AvgTotalCount = TypeParseExtenions.TryParseToDecimal(drCOMMODITYSALE["AvgTotalCount"], 0);
                commoditysaleModel.AvgTotalSellAmount = TypeParseExtenions.TryParseToDecimal(drCOMMODITYSALE["AvgTotalSellAmount"], 0);

                mCOMMODITYSALEList.Add(commoditysaleModel);
            }
            return mCOMMODITYSALEList;
        }

        /// <summary>
        /// 数字列表过滤，只保留数字项
        /// </summary>
        /// <param name="ids">逗号分隔的数字列表</param>
        /// <returns></returns>
        private static string ToNumberList(string ids)
        {
            // Builds the contents of an SQL IN list from a comma list, keeping only the items that
            // parse as decimals.
            List<string> listNumber = new List<string>();
            foreach (string id in ids.Split(','))
            {
                decimal number;
                // Items are trimmed first, and anything that fails to parse is dropped. For
                // example, "12, a,3.50" yields "12,3.50".
                if (decimal.TryParse(id.Trim(), out number))
                {
                    // Writing the number with the invariant culture always uses a dot as the
                    // decimal separator, whatever the server culture is.
                    listNumber.Add(number.ToString(CultureInfo.InvariantCulture));
                }
            }
            // When nothing parses it returns "NULL", making the clause IN (NULL), which matches no
            // row, instead of an empty IN () that would be invalid SQL.
            return listNumber.Count > 0 ? string.Join(",", listNumber) : "NULL";
        }

        /// <summary>
        /// 对象实体绑定数据
        /// </summary>
        /// <param name="drCOMMODITYSALE"></param>
        /// <param name="commoditysaleModel"></param>
        public static void BindDataRowToModel(DataRow drCOMMODITYSALE, COMMODITYSALEModel commoditysaleModel)
        {
            // Columns guarded by Columns.Contains are optional, because the grouped list query
            // does not select them. Unguarded columns such as SERVERPART_ID, STATISTICS_MONTHS and
            // DATA_STARTMONTH must be present in every table passed in.
            if (drCOMMODITYSALE.Table.Columns.Contains("COMMODITYSALE_ID") && drCOMMODITYSALE["COMMODITYSALE_ID"].ToString() != "")
            {
                commoditysaleModel.COMMODITYSALE_ID = TypeParseExtenions.TryParseToInt(drCOMMODITYSALE["COMMODITYSALE_ID"], 0);
            }
            if (drCOMMODITYSALE.Table.Columns.Contains("PROVINCE_ID") && drCOMMODITYSALE["PROVINCE_ID"].ToString() != "")
            {
                commoditysaleModel.PROVINCE_ID = TypeParseExtenions.TryParseToInt(drCOMMODITYSALE["PROVINCE_ID"], 0);
            }
            // In list results this holds the comma-joined shop ids from the grouped query, not a
            // single id.
            commoditysaleModel.SERVERPART_ID = drCOMMODITYSALE["SERVERPART_ID"].ToString();
            commoditysaleModel.SERVERPARTSHOP_ID = drCOMMODITYSALE["SERVERPARTSHOP_ID"].ToString();
            // A DBNull value turns into "" through ToString, so these checks leave the model
            // property unset for NULL columns instead of storing 0.
            if (drCOMMODITYSALE["COMMODITY_ID"].ToString() != "")
            {
                commoditysaleModel.COMMODITY_ID = TypeParseExtenions.TryParseToInt(drCOMMODITYSALE["COMMODITY_ID"], 0);
            }
            commoditysaleModel.COMMODITY_NAME = drCOMMODITYSALE["COMMODITY_NAME"].ToString();
            commoditysaleModel.COMMODITY_BARCODE = drCOMMODITYSALE["COMMODITY_BARCODE"].ToString();
            if (drCOMMODITYSALE["TICKETCOUNT"].ToString() != "")
            {
                commoditysaleModel.TICKETCOUNT = TypeParseExtenions.TryParseToLong(drCOMMODITYSALE["TICKETCOUNT"], 0);
            }
            if (drCOMMODITYSALE["TOTALCOUNT"].ToString() != "")
            {
                commoditysaleModel.TOTALCOUNT = TypeParseExtenions.TryParseToDouble(drCOMMODITYSALE["TOTALCOUNT"], 0);
            }
            if (drCOMMODITYSALE["TOTALSELLAMOUNT"].ToString() != "")
            {
                commoditysaleModel.TOTALSELLAMOUNT = TypeParseExtenions.TryParseToDouble(drCOMMODITYSALE["TOTALSELLAMOUNT"], 0);
            }
            if (drCOMMODITYSALE["TOTALOFFAMOUNT"].ToString() != "")
            {
                commoditysaleModel.TOTALOFFAMOUNT = TypeParseExtenions.TryParseToDouble(drCOMMODITYSALE["TOTALOFFAMOUNT"], 0);
            }
            if (drCOMMODITYSALE["COMMODITY_CURRPRICE"].ToString() != "")
            {
                commoditysaleModel.COMMODITY_CURRPRICE = TypeParseExtenions.TryParseToDouble(drCOMMODITYSALE["COMMODITY_CURRPRICE"], 0);
            }
            if (drCOMMODITYSALE["COMMODITYTYPE_ID"].ToString() != "")
            {
                commoditysaleModel.COMMODITYTYPE_ID = TypeParseExtenions.TryParseToInt(drCOMMODITYSALE["COMMODITYTYPE_ID"], 0);
            }
            commoditysaleModel.COMMODITYTYPE_NAME = drCOMMODITYSALE["COMMODITYTYPE_NAME"].ToString();
            commoditysaleModel.COMMODITYTYPE_CODE = drCOMMODITYSALE["COMMODITYTYPE_CODE"].ToString();
            if (drCOMMODITYSALE.Table.Columns.Contains("BUSINESSPROJECT_ID") && drCOMMODITYSALE["BUSINESSPROJECT_ID"].ToString() != "")
            {
                commoditysaleModel.BUSINESSPROJECT_ID = TypeParseExtenions.TryParseToInt(drCOMMODITYSALE["BUSINESSPROJECT_ID"], 0);
            }
            if (drCOMMODITYSALE["STATISTICS_MONTHS"].ToString() != "")
            {
                commoditysaleModel.STATISTICS_MONTHS = TypeParseExtenions.TryParseToInt(drCOMMODITYSALE["STATISTICS_MONTHS"], 0);
            }
            if (!string.IsNullOrWhiteSpace(drCOMMODITYSALE["STATISTICS_STARTMONTH"].ToString()))
            {
                // Month strings are turned back into date text by the shared TranslateDateTime
                // helper; SynchroCOMMODITYSALE writes them as 14-digit yyyyMMddHHmmss values.
                commoditysaleModel.STATISTICS_STARTMONTH = HZQR.Common.Common.Common.TranslateDateTime(drCOMMODITYSALE["STATISTICS_STARTMONTH"].ToString());
            }
            if (!string.IsNullOrWhiteSpace(drCOMMODITYSALE["STATISTICS_ENDMONTH"].ToString()))
            {
                commoditysaleModel.STATISTICS_ENDMONTH = HZQR.Common.Common.Common.TranslateDateTime(drCOMMODITYSALE["STATISTICS_ENDMONTH"].ToString());
            }
            if (drCOMMODITYSALE.Table.Columns.Contains("HOLIDAY_TYPE") && drCOMMODITYSALE["HOLIDAY_TYPE"].ToString() != "")
            {
                commoditysaleModel.HOLIDAY_TYPE = TypeParseExtenions.TryParseToShort(drCOMMODITYSALE["HOLIDAY_TYPE"], 0);
            }
            if (drCOMMODITYSALE.Table.Columns.Contains("RECORD_DATE") && !string.IsNullOrWhiteSpace(drCOMMODITYSALE["RECORD_DATE"].ToString()))
            {
                commoditysaleModel.RECORD_DATE = drCOMMODITYSALE["RECORD_DATE"].ToString();
            }
            if (drCOMMODITYSALE.Table.Columns.Contains("COMMODITYSALE_STATE") && drCOMMODITYSALE["COMMODITYSALE_STATE"].ToString() != "")
            {
                commoditysaleModel.COMMODITYSALE_STATE = TypeParseExtenions.TryParseToShort(drCOMMODITYSALE["COMMODITYSALE_STATE"], 0);
            }
            if (drCOMMODITYSALE.Table.Columns.Contains("COMMODITYSALE_DESC"))
            {
                commoditysaleModel.COMMODITYSALE_DESC = drCOMMODITYSALE["COMMODITYSALE_DESC"].ToString();
            }
            if (!string.IsNullOrWhiteSpace(drCOMMODITYSALE["DATA_STARTMONTH"].ToString()))
            {
                // DATA_STARTMONTH and DATA_ENDMONTH stay numeric, unlike the STATISTICS months,
                // which are converted to date text.
                commoditysaleModel.DATA_STARTMONTH = TypeParseExtenions.TryParseToDecimal(drCOMMODITYSALE["DATA_STARTMONTH"], 0);
            }
            if (!string.IsNullOrWhiteSpace(drCOMMODITYSALE["DATA_ENDMONTH"].ToString()))
            {
                commoditysaleModel.DATA_ENDMONTH = TypeParseExtenions.TryParseToDecimal(drCOMMODITYSALE["DATA_ENDMONTH"], 0);
            }
        }

        /// <summary>
        /// 取得销售数据分析详细
        /// </summary>
        /// <param name="COMMODITYSALEId"></param>
        /// <returns></returns>
        public static COMMODITYSALEModel GetCOMMODITYSALEDetail(Transaction transaction, int COMMODITYSALEId)
        {
            // When no row has the id, this blank model is returned rather than null.
            COMMODITYSALEModel commoditysaleModel = new COMMODITYSALEModel();
            // The id is an int, so it is concatenated into the SQL directly without quoting.
            string strWhereSQL = "WHERE COMMODITYSALE_ID = " + COMMODITYSALEId.ToString();

            string strSQL = "SELECT * FROM PLATFORM_DASHBOARD.T_COMMODITYSALE " + strWhereSQL;
            DataTable dtCOMMODITYSALE = new SuperMap.RealEstate.PlatForm.Dashboard.Business.CATERINGGROSSMARGIN(transaction).ExecuteDataTable(strSQL, null);
            if (dtCOMMODITYSALE.Rows.Count > 0)
            {
                BindDataRowToModel(dtCOMMODITYSALE.Rows[0], commoditysaleModel);
            }
            return commoditysaleModel;
        }

        /// <summary>
        /// 保存(新增、修改)
        /// </summary>
        /// <param name="transaction">The transaction.</param>
        /// <param name="commoditysaleModel">销售数据分析对象</param>
        /// <returns></returns>
        public static bool SynchroCOMMODITYSALE(Transaction transaction, COMMODITYSALEModel commoditysaleModel)
        {
            // Stays true unless the update path finds no existing row.
            bool blnExcuteResult = true;

            string strSQL;
            List<string> listExclude = new List<string>();
            Dictionary<string, string> dicDefault = new Dictionary<string, string>();

            string tablename = "PLATFORM_DASHBOARD.T_COMMODITYSALE";
            string pkname = "COMMODITYSALE_ID";
            string seqName = "SEQ_COMMODITYSALE";
            var commoditysaleBLL = new SuperMap.RealEstate.PlatForm.Dashboard.Business.CATERINGGROSSMARGIN(transaction);

            //排除字段名
            listExclude.Add("SERVERPART_IDS");
            // These search-only fields, plus COMMODITY_STATE, are not table columns and must be
            // excluded from the generated INSERT and UPDATE.
            listExclude.Add("SERVERPARTSHOP_IDS");
            listExclude.Add("COMMODITY_IDS");
            listExclude.Add("COMMODITY_BARCODES");
            listExclude.Add("COMMODITYTYPE_IDS");
            listExclude.Add("BUSINESSPROJECT_IDS");
            listExclude.Add("HOLIDAY_TYPES");
            listExclude.Add("COMMODITY_STATE");

            //默认值，定义了默认值的字段名，将使用定义的默认值
            if (!string.IsNullOrWhiteSpace(commoditysaleModel.STATISTICS_STARTMONTH))
            {
                // Fields listed in dicDefault take their SQL text from here instead of the model
                // value. Month strings are parsed by DateTime.Parse, so unparseable text throws,
                // and valid text is stored as 14 digits in yyyyMMddHHmmss form.
                dicDefault.Add("STATISTICS_STARTMONTH", DateTime.Parse(commoditysaleModel.STATISTICS_STARTMONTH).ToString("yyyyMMddHHmmss"));
            }
            else { dicDefault.Add("STATISTICS_STARTMONTH", "NULL"); }

            if (!string.IsNullOrWhiteSpace(commoditysaleModel.STATISTICS_ENDMONTH))
            {
                dicDefault.Add("STATISTICS_ENDMONTH", DateTime.Parse(commoditysaleModel.STATISTICS_ENDMONTH).ToString("yyyyMMddHHmmss"));
            }
            else { dicDefault.Add("STATISTICS_ENDMONTH", "NULL"); }

            if (!string.IsNullOrWhiteSpace(commoditysaleModel.RECORD_DATE))
            {
                // RECORD_DATE goes through TO_DATE with the mask YYYY/MM/DD HH24:MI:SS, so the
                // model string must be in that form. A blank value stores NULL.
                dicDefault.Add("RECORD_DATE", "TO_DATE('" + commoditysaleModel.RECORD_DATE.Replace("'", "''") + "','YYYY/MM/DD HH24:MI:SS')");
            }
            else { dicDefault.Add("RECORD_DATE", "NULL"); }
            
            //判断信息是否存在
            if (commoditysaleModel.COMMODITYSALE_ID != null)
            {
                //主键条件
                string strWhereSQL = " WHERE COMMODITYSALE_ID = " + commoditysaleModel.COMMODITYSALE_ID.ToString();               
                // An id that is set means an update, but only if the row exists. Otherwise the
                // method returns false without writing anything.
                if (commoditysaleBLL.ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_COMMODITYSALE" + strWhereSQL, null).Rows.Count > 0)
                {
                    //修改信息
                    strSQL = OperationDataHelper<COMMODITYSALEModel>.GetTableExcuteSQL(commoditysaleModel, 1, tablename, pkname, seqName, dicDefault, listExclude, strWhereSQL);
                }
                else
                {
                    //表主键值有值，但数据库无该值，返回false（防止属性提示并发冲突故意填充表主键值）
                    return false;
                }
            }
            else
            {
                // The next sequence value is fetched first and stored on the model, so the
                // generated INSERT carries the key and the caller can read the new id afterwards.
                DataTable dt = commoditysaleBLL.ExecuteDataTable("SELECT " + seqName + ".NEXTVAL FROM DUAL", null);
                commoditysaleModel.COMMODITYSALE_ID = TypeParseExtenions.TryParseToInt(dt.Rows[0][0],0);

                //新增信息
                strSQL = OperationDataHelper<COMMODITYSALEModel>.GetTableExcuteSQL(commoditysaleModel, 0, tablename, pkname, seqName, dicDefault, listExclude, "");
            }

            // The second argument to GetTableExcuteSQL chooses the statement: 1 for an update with
            // the key condition, 0 for an insert.
            commoditysaleBLL.ExecuteNonQuery(strSQL, null);

            // The affected-row count is not checked; once the statement runs, the result is true.
            return blnExcuteResult;
        }

        /// <summary>
        /// 删除销售数据分析
        /// </summary>
        /// <param name="COMMODITYSALEId">The id.</param>
        /// <returns></returns>
        public static bool DeleteCOMMODITYSALE(Transaction transaction, int? COMMODITYSALEId)
        {
            // Stays false for a null id or when no row matched.
            bool blnExcuteResult = false;

            if (COMMODITYSALEId != null)
            {
                // Deletion is soft: the row stays in the table and only COMMODITYSALE_STATE is set
                // to 0. The list query does not filter on this state by itself, so soft-deleted
                // rows still appear there unless the search parameters exclude them.
                string strSQL = "UPDATE PLATFORM_DASHBOARD.T_COMMODITYSALE SET COMMODITYSALE_STATE = 0 WHERE COMMODITYSALE_ID = " + COMMODITYSALEId;
                // Returns true only when at least one row was updated, so an unknown id gives
                // false.
                if (new SuperMap.RealEstate.PlatForm.Dashboard.Business.CATERINGGROSSMARGIN(transaction).ExecuteNonQuery(strSQL, null) > 0)
                {
                    blnExcuteResult = true;
                }
            }
            
            return blnExcuteResult;
        }
    }
}
