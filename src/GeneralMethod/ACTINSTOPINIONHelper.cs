/*
 * Reads approval opinions from the T_ACTINSTOPINION tables of the HIGHWAY_RUNNING and
 * HIGHWAY_STORAGE schemas in one UNION ALL query, with the same SQL condition on both halves. The
 * whole result is loaded into a DataTable, then keyword matching, sorting, counting and paging all
 * happen in memory on that table. Each row left on the requested page is copied into an
 * ACTINSTOPINIONModel, and the count before paging goes back through the ref parameter.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.HighWay.Storage.References;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.HighWay.Storage.Model;
using System.Data.OracleClient;
using OracleType = SuperMap.RealEstate.ServiceModel.TableSchemaExtenions.OracleType;
using HZQR.Common;
using System.Linq.Expressions;
using AlsaRen.Common.Model;

namespace AlsaRen.Common.GeneralMethod
{
    public class ACTINSTOPINIONHelper
    {
        #region 列表
        /// <summary>
        ///  获取审批意见
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public static List<ACTINSTOPINIONModel> GetACTINSTOPINIONList(Transaction transaction, ref  int TotalCount, SearchModel<ACTINSTOPINIONModel> searchModel)
        {
            List<ACTINSTOPINIONModel> listACTINSTOPINION = new List<ACTINSTOPINIONModel>();
            string strWhere = "";
            string strWhere2 = "";
            // With no SearchParameter, or when GetWhereSQL returns an empty string, strWhere stays
            // empty and both halves of the query run unfiltered. The "WHERE " prefix is added only
            // for a non-empty condition.
            if (searchModel.SearchParameter != null)
            {
                strWhere = searchModel.SearchParameter.GetWhereSQL(searchModel.QueryType);
                if (strWhere != "")
                    strWhere = "WHERE " + strWhere;
            }

            // {0} appears twice, so the same condition is applied to both schemas. UNION ALL keeps
            // duplicates, so a row present in both tables is returned and counted twice.
            string strSQL = string.Format(@"SELECT 
                    A.ACTINSTOPINION_ID,A.HIGHWAYPROINST_ID,A.ACTINST_ID,A.DEPARTMENT_NAME,
	                A.APPROVED_TYPE,A.APPROVED_INFO,A.STAFF_ID,A.STAFF_NAME,A.APPROVED_STAFF,
	                A.APPROVED_DATE,A.APPROVED_MARK,A.APPROVED_NAME,A.APPROVED_DESC 
                FROM 
                    HIGHWAY_RUNNING.T_ACTINSTOPINION A {0} 
                UNION ALL 
                SELECT 
                    A.ACTINSTOPINION_ID,A.HIGHWAYPROINST_ID,A.ACTINST_ID,A.DEPARTMENT_NAME,
	                A.APPROVED_TYPE,A.APPROVED_INFO,A.STAFF_ID,A.STAFF_NAME,A.APPROVED_STAFF,
	                A.APPROVED_DATE,A.APPROVED_MARK,A.APPROVED_NAME,A.APPROVED_DESC 
                FROM 
                    HIGHWAY_STORAGE.T_ACTINSTOPINION A {0}"
                , strWhere);

            // The complete unioned result is pulled into memory here, before any keyword filter,
            // sort or page is applied.
            DataTable dt = new SuperMap.RealEstate.HighWay.Storage.Business.ACTINSTOPINION(transaction).ExecuteDataTable(strSQL, null, 0, 0);

            // Key is a comma-separated list of column names and Value is the text to look for. For
            // example, Key "STAFF_NAME,APPROVED_INFO" with Value "A'B" builds "STAFF_NAME like
            // '%A''B%' or APPROVED_INFO like '%A''B%'".
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                foreach (string item in searchModel.keyWord.Key.Split(','))
                {
                    // Doubling single quotes keeps the value inside its quoted literal in the
                    // RowFilter expression. Concatenating with "" turns a null Value into an empty
                    // string.
                    strWhere2 = strWhere2 + ((strWhere2 == "") ? "" : " or ") + item + " like '%" + (searchModel.keyWord.Value + "").Replace("'", "''") + "%'";
                }
            }

            if (strWhere2 != "")
                dt.DefaultView.RowFilter = strWhere2;
            // ToTable copies the view with the row filter and SortStr applied into a new table, so
            // the count and the paging below see only the matching rows, in sorted order.
            dt.DefaultView.Sort = searchModel.SortStr;
            dt = dt.DefaultView.ToTable();
            // TotalCount is taken after keyword filtering but before paging, so it is the number
            // of matches across all pages.
            TotalCount = dt.Rows.Count;
            dt = dt.GetDataTableWithPageSize(searchModel.PageSize, searchModel.PageIndex);

            // Numeric and date columns go through the TryParse helpers, and text columns through
            // ToString.
            foreach (DataRow dr in dt.Rows)
            {
                ACTINSTOPINIONModel actinstopinionModel = new ACTINSTOPINIONModel();
                actinstopinionModel.ACTINSTOPINION_ID=dr["ACTINSTOPINION_ID"].TryParseToInt();
                actinstopinionModel.HIGHWAYPROINST_ID=dr["HIGHWAYPROINST_ID"].TryParseToInt();
                actinstopinionModel.ACTINST_ID=dr["ACTINST_ID"].TryParseToInt();
                actinstopinionModel.DEPARTMENT_NAME=dr["DEPARTMENT_NAME"].ToString();
                actinstopinionModel.APPROVED_TYPE=dr["APPROVED_TYPE"].TryParseToInt();
                actinstopinionModel.APPROVED_INFO=dr["APPROVED_INFO"].ToString();
                actinstopinionModel.STAFF_ID=dr["STAFF_ID"].TryParseToInt();
                actinstopinionModel.STAFF_NAME=dr["STAFF_NAME"].ToString();
                actinstopinionModel.APPROVED_STAFF=dr["APPROVED_STAFF"].ToString();
                actinstopinionModel.APPROVED_DATE=dr["APPROVED_DATE"].TryParseToDateTime();
                actinstopinionModel.APPROVED_MARK=dr["APPROVED_MARK"].TryParseToInt();
                actinstopinionModel.APPROVED_NAME=dr["APPROVED_NAME"].ToString();
                actinstopinionModel.APPROVED_DESC=dr["APPROVED_DESC"].ToString();
                listACTINSTOPINION.Add(actinstopinionModel);
            }
            return listACTINSTOPINION;
        }
        #endregion

    }
}
