/*
 * Reads, maps, saves and soft-deletes rows of PLATFORM_DASHBOARD.T_BRANDRECEIVABLE through a
 * CATERINGGROSSMARGIN object built on the caller's transaction. The list read builds a SQL WHERE
 * clause from the search parameter and turns the three comma-separated id-list fields into IN
 * conditions holding only numeric ids. It then applies keyword filtering, sorting and paging in
 * memory on the returned DataTable. Both the list and detail reads use BindDataRowToModel to copy
 * columns into the model. Saving updates an existing row when the model carries an id, or inserts
 * with an id taken from a sequence, and deleting only sets the state column to 0.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.PlatForm.Dashboard.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// Stateless static helper; every method opens its own CATERINGGROSSMARGIN on the transaction
    /// passed in, so commit and rollback stay with the caller.
    /// </summary>
    public class BRANDRECEIVABLEHelper
    {
        /// <summary>
        /// 获取应收账款列表
        /// </summary>
        /// <param name="searchModel">查询条件</param>
        /// <returns>应收账款列表</returns>
        public static List<BRANDRECEIVABLEModel> GetBRANDRECEIVABLEList(Transaction transaction, SearchModel<BRANDRECEIVABLEModel> searchModel)
        {
            // The total is discarded; use the ref overload when the filtered row count is needed
            // for paging.
            int TotalCount = 0;
            return GetBRANDRECEIVABLEList(transaction, ref TotalCount, searchModel);
        }

        /// <summary>
        /// 获取应收账款列表(分页)
        /// </summary>
        /// <param name="TotalCount">总记录数</param>
        /// <param name="searchModel">查询条件</param>
        /// <returns>应收账款列表</returns>
        public static List<BRANDRECEIVABLEModel> GetBRANDRECEIVABLEList(Transaction transaction, ref int TotalCount, SearchModel<BRANDRECEIVABLEModel> searchModel)
        {
            List<BRANDRECEIVABLEModel> brandreceivableModelList = new List<BRANDRECEIVABLEModel>();
            string strWhere = "";
            string queryKeys = "";

            if (searchModel.SearchParameter != null)
            {
                // The three id-list names are passed here and handled separately below. The
                // returned text has no WHERE keyword, which is prefixed only when it is non-empty.
                strWhere = OperationDataHelper<BRANDRECEIVABLEModel>.GetWhereSQL(searchModel.SearchParameter,
                    searchModel.QueryType, "", new string[] {
                        "SERVERPART_IDS", "BRAND_IDS", "BUSINESS_TRADEIDS"
                    });
                if (strWhere != "")
                {
                    strWhere = " WHERE " + strWhere;
                }
                if (TypeParseExtenions.TryParseToString(searchModel.SearchParameter.SERVERPART_IDS) != "")
                {
                    // Each id-list condition is joined with WHERE or AND depending on whether
                    // anything came before it. For example, SERVERPART_IDS "12, 7,x" appends
                    // "SERVERPART_ID IN (12,7)".
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "SERVERPART_ID IN (" + GetSafeIdList(searchModel.SearchParameter.SERVERPART_IDS) + ")";
                }
                if (TypeParseExtenions.TryParseToString(searchModel.SearchParameter.BRAND_IDS) != "")
                {
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "BRAND_ID IN (" + GetSafeIdList(searchModel.SearchParameter.BRAND_IDS) + ")";
                }
                if (TypeParseExtenions.TryParseToString(searchModel.SearchParameter.BUSINESS_TRADEIDS) != "")
                {
                    // Only the exact value "0" selects rows with no trade id. A list such as "0,5"
                    // takes the IN branch, where 0 is kept as an ordinary number.
                    if (searchModel.SearchParameter.BUSINESS_TRADEIDS == "0")
                    {
                        strWhere += (strWhere == "" ? " WHERE " : " AND ") + "BUSINESS_TRADEID IS NULL";
                    }
                    else
                    {
                        strWhere += (strWhere == "" ? " WHERE " : " AND ") + "BUSINESS_TRADEID IN (" + GetSafeIdList(searchModel.SearchParameter.BUSINESS_TRADEIDS) + ")";
                    }
                }
            }

            CATERINGGROSSMARGIN catergrossmargin = new CATERINGGROSSMARGIN(transaction);
            // strWhere is either empty, which fetches the whole table, or begins with " WHERE ",
            // so no separator space is needed here.
            var brandreceivableDataTable = catergrossmargin.ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_BRANDRECEIVABLE" + strWhere);

            //搜索引用
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // Single quotes are doubled because the value is embedded in a DataView RowFilter
                // string literal.
                string keyValue = (searchModel.keyWord.Value ?? "").Replace("'", "''");
                foreach (var keys in searchModel.keyWord.Key.Split(','))
                {
                    // Each key must be a column of the fetched table, because it goes into the
                    // filter as written. For example, Key "BRAND_NAME,SERVERPART_NAME" with Value
                    // "ab" gives "BRAND_NAME like '%ab%' or SERVERPART_NAME like '%ab%'".
                    queryKeys += (queryKeys == "" ? "" : " or ") + keys + " like '%" + keyValue + "%'";
                }
            }

            if (queryKeys != "")
            {
                brandreceivableDataTable.DefaultView.RowFilter = queryKeys;
            }
            // Copying the view into a new table makes the filter and the sort part of the rows.
            // The total therefore counts filtered rows before paging.
            brandreceivableDataTable.DefaultView.Sort = searchModel.SortStr;
            brandreceivableDataTable = brandreceivableDataTable.DefaultView.ToTable();
            TotalCount = brandreceivableDataTable.Rows.Count;

            // A positive PageSize keeps one page. Zero returns an empty list while TotalCount is
            // still set, which works as a count-only call. A negative value keeps all rows.
            if (searchModel.PageSize > 0)
            {
                brandreceivableDataTable = CommonHelper.GetDataTableWithPageSize(brandreceivableDataTable, searchModel.PageSize, searchModel.PageIndex);
            }
            else if (searchModel.PageSize == 0)
            {
                return brandreceivableModelList;
            }

            foreach (DataRow dr in brandreceivableDataTable.Rows)
            {
                BRANDRECEIVABLEModel brandreceivableModel = new BRANDRECEIVABLEModel();
                BindDataRowToModel(dr, brandreceivableModel);
                brandreceivableModelList.Add(brandreceivableModel);
            }
            return brandreceivableModelList;
        }

        /// <summary>
        /// 绑定实体到模型
        /// </summary>
        /// <param name="drBRANDRECEIVABLE">数据行</param>
        /// <param name="brandreceivableModel">实体</param>
        public static void BindDataRowToModel(DataRow drBRANDRECEIVABLE, BRANDRECEIVABLEModel brandreceivableModel)
        {
            // A DBNull column gives "" from ToString, so null columns leave the matching model
            // property at its default instead of being parsed. Each named column must exist in the
            // row's table, or the DataRow indexer throws.
            if (drBRANDRECEIVABLE["BRANDRECEIVABLE_ID"].ToString() != "")
            {
                brandreceivableModel.BRANDRECEIVABLE_ID = drBRANDRECEIVABLE["BRANDRECEIVABLE_ID"].TryParseToInt();
            }
            if (drBRANDRECEIVABLE["COOPMERCHANTS_ID"].ToString() != "")
            {
                brandreceivableModel.COOPMERCHANTS_ID = drBRANDRECEIVABLE["COOPMERCHANTS_ID"].TryParseToInt();
            }
            brandreceivableModel.COOPMERCHANTS_NAME = drBRANDRECEIVABLE["COOPMERCHANTS_NAME"].ToString();
            if (drBRANDRECEIVABLE["REGISTERCOMPACT_ID"].ToString() != "")
            {
                brandreceivableModel.REGISTERCOMPACT_ID = drBRANDRECEIVABLE["REGISTERCOMPACT_ID"].TryParseToInt();
            }
            brandreceivableModel.COMPACT_NAME = drBRANDRECEIVABLE["COMPACT_NAME"].ToString();
            if (drBRANDRECEIVABLE["COMPACT_TRADE"].ToString() != "")
            {
                brandreceivableModel.COMPACT_TRADE = drBRANDRECEIVABLE["COMPACT_TRADE"].TryParseToInt();
            }
            if (drBRANDRECEIVABLE["BUSINESSPROJECT_ID"].ToString() != "")
            {
                brandreceivableModel.BUSINESSPROJECT_ID = drBRANDRECEIVABLE["BUSINESSPROJECT_ID"].TryParseToInt();
            }
            brandreceivableModel.BUSINESSPROJECT_NAME = drBRANDRECEIVABLE["BUSINESSPROJECT_NAME"].ToString();
            brandreceivableModel.BUSINESSPROJECT_ICO = drBRANDRECEIVABLE["BUSINESSPROJECT_ICO"].ToString();
            if (drBRANDRECEIVABLE["SERVERPART_ID"].ToString() != "")
            {
                brandreceivableModel.SERVERPART_ID = drBRANDRECEIVABLE["SERVERPART_ID"].TryParseToInt();
            }
            brandreceivableModel.SERVERPART_TYPE = drBRANDRECEIVABLE["SERVERPART_TYPE"].ToString();
            brandreceivableModel.SERVERPART_NAME = drBRANDRECEIVABLE["SERVERPART_NAME"].ToString();
            if (drBRANDRECEIVABLE["SECTIONFLOW_NUM"].ToString() != "")
            {
                brandreceivableModel.SECTIONFLOW_NUM = drBRANDRECEIVABLE["SECTIONFLOW_NUM"].TryParseToInt();
            }
            // SERVERPARTSHOP_ID is copied as text, not parsed like the other ids, so it may hold
            // several values or non-numeric content.
            brandreceivableModel.SERVERPARTSHOP_ID = drBRANDRECEIVABLE["SERVERPARTSHOP_ID"].ToString();
            brandreceivableModel.SERVERPARTSHOP_NAME = drBRANDRECEIVABLE["SERVERPARTSHOP_NAME"].ToString();
            if (drBRANDRECEIVABLE["BRAND_ID"].ToString() != "")
            {
                brandreceivableModel.BRAND_ID = drBRANDRECEIVABLE["BRAND_ID"].TryParseToInt();
            }
            brandreceivableModel.BRAND_NAME = drBRANDRECEIVABLE["BRAND_NAME"].ToString();
            brandreceivableModel.BRAND_TYPENAME = drBRANDRECEIVABLE["BRAND_TYPENAME"].ToString();
            if (drBRANDRECEIVABLE["BUSINESS_TRADEID"].ToString() != "")
            {
                brandreceivableModel.BUSINESS_TRADEID = drBRANDRECEIVABLE["BUSINESS_TRADEID"].TryParseToInt();
            }
            brandreceivableModel.BUSINESS_TRADENAME = drBRANDRECEIVABLE["BUSINESS_TRADENAME"].ToString();
            if (drBRANDRECEIVABLE["BUSINESS_STATE"].ToString() != "")
            {
                brandreceivableModel.BUSINESS_STATE = drBRANDRECEIVABLE["BUSINESS_STATE"].TryParseToShort();
            }
            if (drBRANDRECEIVABLE["BUSINESS_TYPE"].ToString() != "")
            {
                brandreceivableModel.BUSINESS_TYPE = drBRANDRECEIVABLE["BUSINESS_TYPE"].TryParseToShort();
            }
            if (drBRANDRECEIVABLE["SETTLEMENT_MODES"].ToString() != "")
            {
                brandreceivableModel.SETTLEMENT_MODES = drBRANDRECEIVABLE["SETTLEMENT_MODES"].TryParseToShort();
            }
            // The two project dates also skip whitespace-only text and go through
            // TranslateDateTime into string properties. RECORD_DATE below is parsed with
            // TryParseToDateTime instead.
            if (!string.IsNullOrWhiteSpace(drBRANDRECEIVABLE["PROJECT_STARTDATE"].ToString()))
            {
                brandreceivableModel.PROJECT_STARTDATE = HZQR.Common.Common.Common.TranslateDateTime(drBRANDRECEIVABLE["PROJECT_STARTDATE"].ToString());
            }
            if (!string.IsNullOrWhiteSpace(drBRANDRECEIVABLE["PROJECT_ENDDATE"].ToString()))
            {
                brandreceivableModel.PROJECT_ENDDATE = HZQR.Common.Common.Common.TranslateDateTime(drBRANDRECEIVABLE["PROJECT_ENDDATE"].ToString());
            }
            if (drBRANDRECEIVABLE["PROJECT_AMOUNT"].ToString() != "")
            {
                brandreceivableModel.PROJECT_AMOUNT = drBRANDRECEIVABLE["PROJECT_AMOUNT"].TryParseToDouble();
            }
            if (drBRANDRECEIVABLE["COMPACT_DURATION"].ToString() != "")
            {
                brandreceivableModel.COMPACT_DURATION = drBRANDRECEIVABLE["COMPACT_DURATION"].TryParseToInt();
            }
            if (drBRANDRECEIVABLE["PROJECT_DAYS"].ToString() != "")
            {
                brandreceivableModel.PROJECT_DAYS = drBRANDRECEIVABLE["PROJECT_DAYS"].TryParseToInt();
            }
            // COMMISSION_RATIO stays a string, so its format is whatever the column holds.
            brandreceivableModel.COMMISSION_RATIO = drBRANDRECEIVABLE["COMMISSION_RATIO"].ToString();
            if (drBRANDRECEIVABLE["BUSINESSDAYS"].ToString() != "")
            {
                brandreceivableModel.BUSINESSDAYS = drBRANDRECEIVABLE["BUSINESSDAYS"].TryParseToInt();
            }
            if (drBRANDRECEIVABLE["DAILY_AMOUNT"].ToString() != "")
            {
                brandreceivableModel.DAILY_AMOUNT = drBRANDRECEIVABLE["DAILY_AMOUNT"].TryParseToDouble();
            }
            if (drBRANDRECEIVABLE["REVENUE_AMOUNT"].ToString() != "")
            {
                brandreceivableModel.REVENUE_AMOUNT = drBRANDRECEIVABLE["REVENUE_AMOUNT"].TryParseToDouble();
            }
            if (drBRANDRECEIVABLE["ROYALTY_PRICE"].ToString() != "")
            {
                brandreceivableModel.ROYALTY_PRICE = drBRANDRECEIVABLE["ROYALTY_PRICE"].TryParseToDouble();
            }
            if (drBRANDRECEIVABLE["SUBROYALTY_PRICE"].ToString() != "")
            {
                brandreceivableModel.SUBROYALTY_PRICE = drBRANDRECEIVABLE["SUBROYALTY_PRICE"].TryParseToDouble();
            }
            if (drBRANDRECEIVABLE["HISTORY_DATA"].ToString() != "")
            {
                brandreceivableModel.HISTORY_DATA = drBRANDRECEIVABLE["HISTORY_DATA"].TryParseToShort();
            }
            if (drBRANDRECEIVABLE["DATA_TYPE"].ToString() != "")
            {
                brandreceivableModel.DATA_TYPE = drBRANDRECEIVABLE["DATA_TYPE"].TryParseToShort();
            }
            if (drBRANDRECEIVABLE["BRANDRECEIVABLE_STATE"].ToString() != "")
            {
                brandreceivableModel.BRANDRECEIVABLE_STATE = drBRANDRECEIVABLE["BRANDRECEIVABLE_STATE"].TryParseToShort();
            }
            if (drBRANDRECEIVABLE["RECORD_DATE"].ToString() != "")
            {
                brandreceivableModel.RECORD_DATE = drBRANDRECEIVABLE["RECORD_DATE"].TryParseToDateTime();
            }
        }

        /// <summary>
        /// 获取应收账款对象
        /// </summary>
        /// <param name="transaction">数据库事务</param>
        /// <param name="BRANDRECEIVABLEId">应收账款Id</param>
        /// <returns>应收账款对象</returns>
        public static BRANDRECEIVABLEModel GetBRANDRECEIVABLEDetail(Transaction transaction, int BRANDRECEIVABLEId)
        {
            BRANDRECEIVABLEModel brandreceivableModel = new BRANDRECEIVABLEModel();

            // The id is an int, so only digits (and a sign) can reach the SQL text.
            var strWhere = "WHERE BRANDRECEIVABLE_ID = " + BRANDRECEIVABLEId.ToString();
            CATERINGGROSSMARGIN catergrossmargin = new CATERINGGROSSMARGIN(transaction);
            var BRANDRECEIVABLEDataTable = catergrossmargin.ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_BRANDRECEIVABLE " + strWhere);

            // When no row matches, the method returns a new model with every property at its
            // default, not null, so callers must check the id to detect a miss.
            if (BRANDRECEIVABLEDataTable.Rows.Count > 0)
            {
                BindDataRowToModel(BRANDRECEIVABLEDataTable.Rows[0], brandreceivableModel);
            }
            return brandreceivableModel;
        }

        /// <summary>
        /// 提取应收账款数据并保存至数据库
        /// </summary>
        /// <param name="transaction">数据库事务</param>
        /// <param name="brandreceivableModel">应收账款模型</param>
        /// <returns>保存状态</returns>
        public static bool SynchroBRANDRECEIVABLE(Transaction transaction, BRANDRECEIVABLEModel brandreceivableModel)
        {
            // The flag never changes. The method returns false only when the row to update is
            // missing, and any database error propagates as an exception.
            bool success = true;
            string strSql;
            List<string> strDelArray = new List<string>();
            Dictionary<string, string> dicDateTimeFormat = new Dictionary<string, string>();
            string Table = "PLATFORM_DASHBOARD.T_BRANDRECEIVABLE";
            string Column = "BRANDRECEIVABLE_ID";
            string Sequence = "SEQ_BRANDRECEIVABLE";
            CATERINGGROSSMARGIN catergrossmargin = new CATERINGGROSSMARGIN(transaction);
            //置空数组
            strDelArray.Add("SERVERPART_IDS");
            // The same three search-only list fields used for filtering are passed to the SQL
            // generator with the model.
            strDelArray.Add("BRAND_IDS");
            strDelArray.Add("BUSINESS_TRADEIDS");
            //转换字符串格式
            if (!string.IsNullOrWhiteSpace(brandreceivableModel.PROJECT_STARTDATE))
            {
                // Project dates are rewritten as yyyyMMddHHmmss text for the generated SQL, and an
                // empty value becomes the literal NULL. DateTime.Parse throws on unparsable text,
                // so the save stops before any SQL runs.
                dicDateTimeFormat.Add("PROJECT_STARTDATE", DateTime.Parse(brandreceivableModel.PROJECT_STARTDATE).ToString("yyyyMMddHHmmss"));
            }
            else
            {
                dicDateTimeFormat.Add("PROJECT_STARTDATE", "NULL");
            }
            if (!string.IsNullOrWhiteSpace(brandreceivableModel.PROJECT_ENDDATE))
            {
                dicDateTimeFormat.Add("PROJECT_ENDDATE", DateTime.Parse(brandreceivableModel.PROJECT_ENDDATE).ToString("yyyyMMddHHmmss"));
            }
            else
            {
                dicDateTimeFormat.Add("PROJECT_ENDDATE", "NULL");
            }
            // Whether the model carries an id decides between edit and add. The model's id is not
            // checked against a sequence.
            if (brandreceivableModel.BRANDRECEIVABLE_ID != null)
            {
                #region 修改

                var strWhere = " WHERE BRANDRECEIVABLE_ID = " + brandreceivableModel.BRANDRECEIVABLE_ID;
                // The update goes ahead only when the row already exists. Otherwise the method
                // returns false and writes nothing.
                var configDataTable = catergrossmargin.ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_BRANDRECEIVABLE" + strWhere);
                if (configDataTable.Rows.Count > 0)
                {
                    strSql = OperationDataHelper<BRANDRECEIVABLEModel>.GetTableExcuteSQL(brandreceivableModel, DataOperateType.Edit, Table, Column, Sequence, dicDateTimeFormat, strDelArray, strWhere);
                }
                else
                {
                    //没有找到对应的项目，失败
                    return false;
                }

                #endregion 修改
            }
            else
            {
                #region 增加

                // NEXTVAL from DUAL reserves a new id before the insert. It is written back into
                // the model, so after the call the caller sees the id of the inserted row.
                System.Data.DataTable sequenceTable = catergrossmargin.ExecuteDataTable("SELECT " + Sequence + ".NEXTVAL FROM DUAL");
                brandreceivableModel.BRANDRECEIVABLE_ID = TypeParseExtenions.TryParseToInt(sequenceTable.Rows[0][0]);
                strSql = OperationDataHelper<BRANDRECEIVABLEModel>.GetTableExcuteSQL(brandreceivableModel, DataOperateType.Add, Table, Column, Sequence, dicDateTimeFormat, strDelArray);

                #endregion 增加
            }
            // The affected-row count is ignored here, unlike in the delete method.
            catergrossmargin.ExecuteNonQuery(strSql);

            return success;
        }

        /// <summary>
        /// 删除应收账款
        /// </summary>
        /// <param name="transaction">数据库事务</param>
        /// <param name="BRANDRECEIVABLEId">应收账款Id</param>
        /// <returns>删除状态</returns>
        public static bool DeleteBRANDRECEIVABLE(Transaction transaction, int? BRANDRECEIVABLEId)
        {
            bool success = false;

            if (BRANDRECEIVABLEId != null)
            {
                // This is a soft delete: the row stays in the table with state 0. The list query
                // does not filter on state unless the search parameter supplies it.
                string strSql = "UPDATE PLATFORM_DASHBOARD.T_BRANDRECEIVABLE SET BRANDRECEIVABLE_STATE = 0 WHERE BRANDRECEIVABLE_ID = " + BRANDRECEIVABLEId;

                CATERINGGROSSMARGIN catergrossmargin = new CATERINGGROSSMARGIN(transaction);
                // Success needs at least one affected row, so an unknown id returns false. A null
                // id returns false without touching the database.
                if (catergrossmargin.ExecuteNonQuery(strSql) > 0)
                {
                    success = true;
                }
            }

            return success;
        }

        /// <summary>
        /// 过滤ID列表，只保留数字
        /// </summary>
        /// <param name="ids">逗号分隔的ID</param>
        /// <returns>可用于IN条件的ID列表</returns>
        private static string GetSafeIdList(string ids)
        {
            List<string> idList = new List<string>();
            // A null input is treated as empty. Each piece is trimmed, parsed as a long and
            // rewritten from the parsed value, so "007" becomes "7" and anything non-numeric is
            // dropped.
            foreach (string id in (ids ?? "").Split(','))
            {
                long value;
                if (long.TryParse(id.Trim(), out value))
                {
                    idList.Add(value.ToString());
                }
            }
            // For example, "3, a,5" gives "3,5". When nothing survives the result is "NULL", so
            // the caller's IN (NULL) matches no rows instead of producing invalid SQL.
            return idList.Count > 0 ? string.Join(",", idList) : "NULL";
        }
    }
}
