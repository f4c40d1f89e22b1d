/*
 * Reads, maps and writes rows of the PLATFORM_DASHBOARD.T_BRANDANALYSIS table through a
 * CATERINGGROSSMARGIN object bound to the caller's transaction. The list query builds a SQL WHERE
 * from the search model, with the server-part and trade id lists turned into IN clauses. It then
 * applies the keyword filter, sorting, paging and the shop-id filter in memory on the returned
 * DataTable. The list and detail queries both pass each row through BindDataRowToModel. The save
 * method either updates an existing row or takes a new id from an Oracle sequence and inserts.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate;
using SuperMap.RealEstate.PlatForm.Dashboard.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace AlsaRen.Common.GeneralMethod
{
    public class BRANDANALYSISHelper
    {
        /// <summary>
        /// 获取BRANDANALYSIS列表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public static List<BRANDANALYSISModel> GetBRANDANALYSISList(Transaction transaction, ref int TotalCount, SearchModel<BRANDANALYSISModel> searchModel)
        {
            List<BRANDANALYSISModel> BRANDANALYSISList = new List<BRANDANALYSISModel>();

            string sqlwhere = "";
            string keyWordSqlwhere = "";
            if (searchModel.SearchParameter != null)
            {
                // The three plural list properties are excluded from the generic WHERE builder
                // because they hold comma-separated id lists, which are turned into IN clauses
                // just below.
                sqlwhere = OperationDataHelper<BRANDANALYSISModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", "SERVERPART_IDS", "BUSINESS_TRADES", "SERVERPARTSHOP_IDS");
                if (sqlwhere != "")
                {
                    sqlwhere = " WHERE " + sqlwhere;
                }

                if (searchModel.SearchParameter.SERVERPART_IDS.TryParseToString() != "")
                {
                    // The prefix check keeps the clause valid whether or not GetWhereSQL produced
                    // anything. For example, SERVERPART_IDS "3,5" with an empty sqlwhere gives "
                    // WHERE SERVERPART_ID IN (3,5)".
                    sqlwhere += ( sqlwhere == "" ? " WHERE " : " AND " ) + "SERVERPART_ID IN (" + GetSafeIdList(searchModel.SearchParameter.SERVERPART_IDS) + ")";
                }

                if (searchModel.SearchParameter.BUSINESS_TRADES.TryParseToString() != "")
                {
                    sqlwhere += ( sqlwhere == "" ? " WHERE " : " AND " ) + "BUSINESS_TRADE IN (" + GetSafeIdList(searchModel.SearchParameter.BUSINESS_TRADES) + ")";
                }
            }

            // Only the WHERE built above is applied in the database. The keyword filter, sort,
            // paging and shop filter below all work on this in-memory table.
            DataTable dtBRANDANALYSIS = new CATERINGGROSSMARGIN(transaction).ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_BRANDANALYSIS" + sqlwhere);

            // Key is a comma-separated list of column names that are OR-ed together. For example,
            // Key "SERVERPART_NAME,SHOPSHORTNAME" with Value "A" gives "SERVERPART_NAME like '%A%'
            // or SHOPSHORTNAME like '%A%'" as a DataView RowFilter expression.
            if (searchModel.keyWord != null && !String.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // Single quotes are doubled so that the value stays inside the quoted like pattern
                // of the RowFilter expression.
                string keyWordValue = (searchModel.keyWord.Value ?? "").Replace("'", "''");
                foreach (string key in searchModel.keyWord.Key.Split(','))
                {
                    keyWordSqlwhere += ( keyWordSqlwhere == "" ? "" : " or " ) + key + " like '%" + keyWordValue + "%'";
                }
            }
            if (keyWordSqlwhere != "")
            {
                dtBRANDANALYSIS.DefaultView.RowFilter = keyWordSqlwhere;
            }
            dtBRANDANALYSIS.DefaultView.Sort = searchModel.SortStr;
            // ToTable copies the filtered and sorted view into a new table, so the paging step
            // sees rows in view order with the filtered rows already gone.
            dtBRANDANALYSIS = dtBRANDANALYSIS.DefaultView.ToTable();


            dtBRANDANALYSIS = CommonHelper.GetDataTableWithPageSize(dtBRANDANALYSIS, searchModel.PageSize, searchModel.PageIndex);
            List<DataRow> lstDRBRANDANALYSIS = dtBRANDANALYSIS.AsEnumerable().ToList<DataRow>();

            // The shop filter runs after paging, on the rows of the current page only. A row
            // matches when any id in its comma-separated SERVERPARTSHOP_ID equals any requested
            // id, for example stored "11,12" against requested "12,30".
            if (searchModel.SearchParameter != null && searchModel.SearchParameter.SERVERPARTSHOP_IDS.TryParseToString() != "")
            {
                string[] ServerpartShopIds = searchModel.SearchParameter.SERVERPARTSHOP_IDS.Split(",");
                lstDRBRANDANALYSIS = dtBRANDANALYSIS.AsEnumerable().Where(s => s.Field<string>("SERVERPARTSHOP_ID").Split(",").Intersect(ServerpartShopIds).Any() ).ToList<DataRow>();
            }
            // TotalCount is the number of rows kept after paging and the shop filter, so it counts
            // at most one page.
            TotalCount = lstDRBRANDANALYSIS.Count;
            foreach (DataRow dr in lstDRBRANDANALYSIS)
            {
                BRANDANALYSISModel brandanalysisModel = new BRANDANALYSISModel();
                BindDataRowToModel(dr, brandanalysisModel);
                BRANDANALYSISList.Add(brandanalysisModel);
            }
            return BRANDANALYSISList;
        }

        /// <summary>
        /// 将逗号分隔的Id列表限制为整数，防止拼接SQL时注入
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        private static string GetSafeIdList(string ids)
        {
            int id;
            // Each entry is trimmed and kept only if it parses as an int. For example, " 12, ab
            // ,7" becomes "12,7".
            string safeIds = string.Join(",", (ids ?? "").Split(',')
                .Select(s => s.Trim())
                .Where(s => int.TryParse(s, out id)));
            // When no entry parses, "NULL" is returned so that the caller's IN clause reads "IN
            // (NULL)", which is valid SQL and matches no row.
            return safeIds == "" ? "NULL" : safeIds;
        }

        /// <summary>
        /// 将数据绑定到BRANDANALYSISModel
        /// </summary>
        /// <param name="drBRANDANALYSIS"></param>
        /// <param name="brandanalysisModel"></param>
        public static void BindDataRowToModel(DataRow drBRANDANALYSIS, BRANDANALYSISModel brandanalysisModel)
        {
            // Every column read here must exist in the row's table, or the DataRow indexer throws.
            // The SELECT * queries in this class supply that. A DBNull value turns into "" through
            // ToString, so for the guarded numeric and date fields a null column leaves the model
            // property at its default.
            if (drBRANDANALYSIS["BRANDANALYSIS_ID"].ToString() != "")
            {
                brandanalysisModel.BRANDANALYSIS_ID = drBRANDANALYSIS["BRANDANALYSIS_ID"].TryParseToInt();
            }
            if (drBRANDANALYSIS["SERVERPART_ID"].ToString() != "")
            {
                brandanalysisModel.SERVERPART_ID = drBRANDANALYSIS["SERVERPART_ID"].TryParseToInt();
            }
            // Text columns are copied without a guard, so a null column becomes an empty string
            // rather than staying unset.
            brandanalysisModel.SERVERPART_NAME = drBRANDANALYSIS["SERVERPART_NAME"].ToString();
            if (drBRANDANALYSIS["SERVERPART_TYPE"].ToString() != "")
            {
                brandanalysisModel.SERVERPART_TYPE = drBRANDANALYSIS["SERVERPART_TYPE"].TryParseToInt();
            }
            if (drBRANDANALYSIS["BUSINESS_TRADE"].ToString() != "")
            {
                brandanalysisModel.BUSINESS_TRADE = drBRANDANALYSIS["BUSINESS_TRADE"].TryParseToInt();
            }
            if (drBRANDANALYSIS["VEHICLE_AMOUNT"].ToString() != "")
            {
                brandanalysisModel.VEHICLE_AMOUNT = drBRANDANALYSIS["VEHICLE_AMOUNT"].TryParseToDouble();
            }
            if (drBRANDANALYSIS["VEHICLE_MIDAMOUNT_TYPE"].ToString() != "")
            {
                brandanalysisModel.VEHICLE_MIDAMOUNT_TYPE = drBRANDANALYSIS["VEHICLE_MIDAMOUNT_TYPE"].TryParseToDouble();
            }
            if (drBRANDANALYSIS["VEHICLE_MIDAMOUNT"].ToString() != "")
            {
                brandanalysisModel.VEHICLE_MIDAMOUNT = drBRANDANALYSIS["VEHICLE_MIDAMOUNT"].TryParseToDouble();
            }
            if (drBRANDANALYSIS["REVENUE_RATE"].ToString() != "")
            {
                brandanalysisModel.REVENUE_RATE = drBRANDANALYSIS["REVENUE_RATE"].TryParseToDouble();
            }
            if (drBRANDANALYSIS["REVENUE_MIDRATE_TYPE"].ToString() != "")
            {
                brandanalysisModel.REVENUE_MIDRATE_TYPE = drBRANDANALYSIS["REVENUE_MIDRATE_TYPE"].TryParseToDouble();
            }
            if (drBRANDANALYSIS["REVENUE_MIDRATE"].ToString() != "")
            {
                brandanalysisModel.REVENUE_MIDRATE = drBRANDANALYSIS["REVENUE_MIDRATE"].TryParseToDouble();
            }
            if (drBRANDANALYSIS["MINIMART_RATE"].ToString() != "")
            {
                brandanalysisModel.MINIMART_RATE = drBRANDANALYSIS["MINIMART_RATE"].TryParseToDouble();
            }
            if (drBRANDANALYSIS["MINIMART_MIDRATE_TYPE"].ToString() != "")
            {
                brandanalysisModel.MINIMART_MIDRATE_TYPE = drBRANDANALYSIS["MINIMART_MIDRATE_TYPE"].TryParseToDouble();
            }
            if (drBRANDANALYSIS["MINIMART_MIDRATE"].ToString() != "")
            {
                brandanalysisModel.MINIMART_MIDRATE = drBRANDANALYSIS["MINIMART_MIDRATE"].TryParseToDouble();
            }
            if (drBRANDANALYSIS["ACCOUNT_AMOUNT"].ToString() != "")
            {
                brandanalysisModel.ACCOUNT_AMOUNT = drBRANDANALYSIS["ACCOUNT_AMOUNT"].TryParseToDouble();
            }
            if (drBRANDANALYSIS["ACCOUNT_MIDAMOUNT_TYPE"].ToString() != "")
            {
                brandanalysisModel.ACCOUNT_MIDAMOUNT_TYPE = drBRANDANALYSIS["ACCOUNT_MIDAMOUNT_TYPE"].TryParseToDouble();
            }
            if (drBRANDANALYSIS["ACCOUNT_MIDAMOUNT"].ToString() != "")
            {
                brandanalysisModel.ACCOUNT_MIDAMOUNT = drBRANDANALYSIS["ACCOUNT_MIDAMOUNT"].TryParseToDouble();
            }
            // SERVERPARTSHOP_ID is kept as text because it can hold a comma-separated list of shop
            // ids. The list query splits it the same way.
            brandanalysisModel.SERVERPARTSHOP_ID = drBRANDANALYSIS["SERVERPARTSHOP_ID"].ToString();
            brandanalysisModel.SHOPSHORTNAME = drBRANDANALYSIS["SHOPSHORTNAME"].ToString();
            if (drBRANDANALYSIS["BUSINESS_BRAND"].ToString() != "")
            {
                brandanalysisModel.BUSINESS_BRAND = drBRANDANALYSIS["BUSINESS_BRAND"].TryParseToInt();
            }
            brandanalysisModel.BUSINESS_UNIT = drBRANDANALYSIS["BUSINESS_UNIT"].ToString();
            if (drBRANDANALYSIS["BUSINESS_TRADECOUNT"].ToString() != "")
            {
                brandanalysisModel.BUSINESS_TRADECOUNT = drBRANDANALYSIS["BUSINESS_TRADECOUNT"].TryParseToInt();
            }
            // The rank columns are read as short values, while the earlier ids and counts are read
            // as int.
            if (drBRANDANALYSIS["REVENUE_RANK"].ToString() != "")
            {
                brandanalysisModel.REVENUE_RANK = drBRANDANALYSIS["REVENUE_RANK"].TryParseToShort();
            }
            if (drBRANDANALYSIS["ACCOUNT_RANK"].ToString() != "")
            {
                brandanalysisModel.ACCOUNT_RANK = drBRANDANALYSIS["ACCOUNT_RANK"].TryParseToShort();
            }
            if (drBRANDANALYSIS["TRADEREVENUE_RANK_TYPE"].ToString() != "")
            {
                brandanalysisModel.TRADEREVENUE_RANK_TYPE = drBRANDANALYSIS["TRADEREVENUE_RANK_TYPE"].TryParseToShort();
            }
            if (drBRANDANALYSIS["TRADEREVENUE_RANK"].ToString() != "")
            {
                brandanalysisModel.TRADEREVENUE_RANK = drBRANDANALYSIS["TRADEREVENUE_RANK"].TryParseToShort();
            }
            if (drBRANDANALYSIS["TRADEACCOUNT_RANK_TYPE"].ToString() != "")
            {
                brandanalysisModel.TRADEACCOUNT_RANK_TYPE = drBRANDANALYSIS["TRADEACCOUNT_RANK_TYPE"].TryParseToShort();
            }
            if (drBRANDANALYSIS["TRADEACCOUNT_RANK"].ToString() != "")
            {
                brandanalysisModel.TRADEACCOUNT_RANK = drBRANDANALYSIS["TRADEACCOUNT_RANK"].TryParseToShort();
            }
            if (drBRANDANALYSIS["ACCOUNT_RATE"].ToString() != "")
            {
                brandanalysisModel.ACCOUNT_RATE = drBRANDANALYSIS["ACCOUNT_RATE"].TryParseToDouble();
            }
            if (drBRANDANALYSIS["RECORD_DATE"].ToString() != "")
            {
                brandanalysisModel.RECORD_DATE = drBRANDANALYSIS["RECORD_DATE"].TryParseToDateTime();
            }
            // The amount, rate and count columns from here on are read as decimal, unlike the
            // earlier rate and amount columns, which are read as double.
            if (drBRANDANALYSIS["REVENUE_AMOUNT"].ToString() != "")
            {
                brandanalysisModel.REVENUE_AMOUNT = drBRANDANALYSIS["REVENUE_AMOUNT"].TryParseToDecimal();
            }
            if (drBRANDANALYSIS["SUBROYALTY_AMOUNT"].ToString() != "")
            {
                brandanalysisModel.SUBROYALTY_AMOUNT = drBRANDANALYSIS["SUBROYALTY_AMOUNT"].TryParseToDecimal();
            }
            if (drBRANDANALYSIS["COST_RATE"].ToString() != "")
            {
                brandanalysisModel.COST_RATE = drBRANDANALYSIS["COST_RATE"].TryParseToDecimal();
            }
            if (drBRANDANALYSIS["PROFIT_AMOUNT"].ToString() != "")
            {
                brandanalysisModel.PROFIT_AMOUNT = drBRANDANALYSIS["PROFIT_AMOUNT"].TryParseToDecimal();
            }
            if (drBRANDANALYSIS["REVENUE_MONTHLY"].ToString() != "")
            {
                brandanalysisModel.REVENUE_MONTHLY = drBRANDANALYSIS["REVENUE_MONTHLY"].TryParseToDecimal();
            }
            if (drBRANDANALYSIS["SERVERPART_REVENUE"].ToString() != "")
            {
                brandanalysisModel.SERVERPART_REVENUE = drBRANDANALYSIS["SERVERPART_REVENUE"].TryParseToDecimal();
            }
            if (drBRANDANALYSIS["MINIMART_REVENUE"].ToString() != "")
            {
                brandanalysisModel.MINIMART_REVENUE = drBRANDANALYSIS["MINIMART_REVENUE"].TryParseToDecimal();
            }
            if (drBRANDANALYSIS["VEHICLE_COUNT"].ToString() != "")
            {
                brandanalysisModel.VEHICLE_COUNT = drBRANDANALYSIS["VEHICLE_COUNT"].TryParseToDecimal();
            }
            if (drBRANDANALYSIS["ACCOUNT_TOTALAMOUNT"].ToString() != "")
            {
                brandanalysisModel.ACCOUNT_TOTALAMOUNT = drBRANDANALYSIS["ACCOUNT_TOTALAMOUNT"].TryParseToDecimal();
            }
        }

        /// <summary>
        /// 获取品牌日均营收统计详细信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="BRANDANALYSISId">品牌日均营收统计Id</param>
        /// <returns></returns>
        public static BRANDANALYSISModel GetBRANDANALYSISDetail(Transaction transaction, int BRANDANALYSISId)
        {
            BRANDANALYSISModel brandanalysisModel = new BRANDANALYSISModel();
            // The id is an int, so the WHERE text can only contain digits and an optional minus
            // sign.
            string sqlwhere = "WHERE BRANDANALYSIS_ID = " + BRANDANALYSISId.ToString();

            DataTable dt = new CATERINGGROSSMARGIN(transaction).ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_BRANDANALYSIS " + sqlwhere);
            // When no row matches, the freshly created model is returned with all properties at
            // their defaults rather than null, so callers cannot tell a missing row by a null
            // check.
            if (dt.Rows.Count > 0)
            {
                BindDataRowToModel(dt.Rows[0], brandanalysisModel);
            }

            return brandanalysisModel;
        }

        /// <summary>
        /// 保存品牌日均营收统计详细信息：如果存在就更新信息，如果不存在则新建 
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="brandanalysisModel"></param>
        /// <returns></returns>
        public static bool SynchroBRANDANALYSIS(Transaction transaction, BRANDANALYSISModel brandanalysisModel)
        {
            bool Updateflag = true;
            string Excutesql;
            var ChangeColumnName = new List<string>();
            // The dictionary is passed to GetTableExcuteSQL empty, so no column gets a custom
            // value here.
            Dictionary<string, string> CustomValueDictionary = new Dictionary<string, string> { };
            string TableName = "PLATFORM_DASHBOARD.T_BRANDANALYSIS";
            string Tableid_Name = "BRANDANALYSIS_ID";
            string SeqName = "SEQ_BRANDANALYSIS";
            CATERINGGROSSMARGIN cATERINGGROSSMARGIN = new CATERINGGROSSMARGIN(transaction);

            // These are the same three list properties that the list query keeps out of
            // GetWhereSQL. They are passed to the SQL builder for both the update and the insert.
            ChangeColumnName.Add("SERVERPART_IDS");
            ChangeColumnName.Add("BUSINESS_TRADES");
            ChangeColumnName.Add("SERVERPARTSHOP_IDS");

            // A model with an id is treated as an update. That id must already exist, or the
            // method returns false without writing anything.
            if (brandanalysisModel.BRANDANALYSIS_ID != null)
            {
                string sqlwhere = " WHERE BRANDANALYSIS_ID = " + brandanalysisModel.BRANDANALYSIS_ID.ToString();
                DataTable dt = cATERINGGROSSMARGIN.ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_BRANDANALYSIS" + sqlwhere);
                if (dt.Rows.Count > 0)
                {
                    // Mode 1 with the id's WHERE clause builds the update statement for the
                    // matched row.
                    Excutesql = OperationDataHelper<BRANDANALYSISModel>.GetTableExcuteSQL(brandanalysisModel, 1, TableName, Tableid_Name, SeqName, CustomValueDictionary, ChangeColumnName, sqlwhere);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // A model without an id gets the next value of SEQ_BRANDANALYSIS from Oracle's
                // DUAL table before the insert is built. The new id is written back into the
                // passed model, so the caller can read it after the call.
                DataTable dt = cATERINGGROSSMARGIN.ExecuteDataTable("SELECT " + SeqName + ".NEXTVAL FROM DUAL");
                brandanalysisModel.BRANDANALYSIS_ID = dt.Rows[0][0].TryParseToInt();
                // Mode 0 with an empty WHERE builds the insert statement, which includes the id
                // just assigned.
                Excutesql = OperationDataHelper<BRANDANALYSISModel>.GetTableExcuteSQL(brandanalysisModel, 0, TableName, Tableid_Name, SeqName, CustomValueDictionary, ChangeColumnName, "");
            }
            // The statement runs inside the caller's transaction. If it throws, the exception
            // leaves this method and true is not returned.
            cATERINGGROSSMARGIN.ExecuteNonQuery(Excutesql);
            return Updateflag;
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="BRANDANALYSISId">品牌日均营收统计Id</param>
        /// <returns></returns>
        public static bool DeleteBRANDANALYSIS(Transaction transaction, int? BRANDANALYSISId)
        {
            bool Updateflag = false;

            return Updateflag;
        }
    }
}
