/*
 * Reads and writes rows of SENDREC_STORAGE.T_RTSUPPLIERRAW through a SENDRECPROINST object tied to
 * the caller's transaction. The list query turns the search parameter into a SQL WHERE clause,
 * adding integer-only IN lists for service part, raw material and supplier IDs and an inclusive
 * day range on OPERATE_DATE. It then filters by keyword, sorts and pages in memory before mapping
 * rows with BindDataRowToModel. Saving writes OPERATE_DATE and RECORD_DATE as yyyyMMddHHmmss text,
 * which is the form whose first eight characters the date range compares. A row with a known ID is
 * updated; otherwise an ID is drawn from an Oracle sequence and a row is inserted.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.SendRec.Storage.Model;
using SuperMap.RealEstate.SendRec.Storage.Business;
using SuperMap.RealEstate.SendRec.Storage.References;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.HighWay.Storage.Model;
using AlsaRen.Common.Model;
using HZQR.Common;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 说明：RTSUPPLIERRAW帮助类
    /// 描述：RTSUPPLIERRAW帮助类
    /// </summary>
    public class RTSUPPLIERRAWHelper
    {
        #region 列表查询
        /// <summary>
        /// 说明：查询门店供应商对应原材料数据
        /// 描述：查询门店供应商对应原材料数据
        /// </summary>
        /// <param name="transaction">Transaction对象</param>
        /// <param name="TotalCount">总记录数引用</param>
        /// <param name="searchModel">查询条件</param>
        /// <returns>RTSUPPLIERRAWModel列表</returns>
        public static List<RTSUPPLIERRAWModel> GetRTSUPPLIERRAWList(Transaction transaction, ref int TotalCount, SearchModel<RTSUPPLIERRAWModel> searchModel)
        {
            List<RTSUPPLIERRAWModel> list = new List<RTSUPPLIERRAWModel>();
            string condition = "";
            string keyWhere = "";
            if (searchModel.SearchParameter != null)
            {
                // The five excluded names are the properties turned into their own clauses below,
                // so they are kept out of the generated condition.
                condition = OperationDataHelper<RTSUPPLIERRAWModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", new string[] { "SERVERPART_IDS", "RAWMATERIAL_IDS", "SUPPLIER_IDS", "OPERATE_DATE_Start", "OPERATE_DATE_End" });
                if (condition != "")
                {
                    // The clauses that follow choose " WHERE " or " AND " by whether condition is
                    // still empty, so this prefix must come first.
                    condition = " WHERE " + condition;
                }

                if (searchModel.SearchParameter.SERVERPART_IDS.TryParseToString() != "")
                {
                    // Each ID list is reduced to integers before concatenation; input "4,abc"
                    // becomes "SERVERPART_ID IN (4)", and input with no integers becomes IN
                    // (NULL), which matches no rows.
                    condition += (condition == "" ? " WHERE " : " AND ") + "SERVERPART_ID IN (" + GetSafeIdList(searchModel.SearchParameter.SERVERPART_IDS) + ")";
                }
                if (searchModel.SearchParameter.RAWMATERIAL_IDS.TryParseToString() != "")
                {
                    condition += (condition == "" ? " WHERE " : " AND ") + "RAWMATERIAL_ID IN (" + GetSafeIdList(searchModel.SearchParameter.RAWMATERIAL_IDS) + ")";
                }

                if (searchModel.SearchParameter.SUPPLIER_IDS.TryParseToString() != "")
                {
                    condition += (condition == "" ? " WHERE " : " AND ") + "SUPPLIER_ID IN (" + GetSafeIdList(searchModel.SearchParameter.SUPPLIER_IDS) + ")";
                }
                if (searchModel.SearchParameter.OPERATE_DATE_Start.TryParseToString() != "")
                {
                    // The start value is reformatted as an eight-digit yyyyMMdd number and
                    // compared with the first eight characters of the stored OPERATE_DATE, so the
                    // bound is inclusive and the time of day is ignored.
                    condition += (condition == "" ? " WHERE " : " AND ") + "SUBSTR(OPERATE_DATE,1,8) >= " + DateTime.Parse(searchModel.SearchParameter.OPERATE_DATE_Start).ToString("yyyyMMdd");
                }
                if (searchModel.SearchParameter.OPERATE_DATE_End.TryParseToString() != "")
                {
                    // Same day-level comparison for the upper bound, also inclusive, so a start
                    // and end on the same day return that whole day.
                    condition += (condition == "" ? " WHERE " : " AND ") + "SUBSTR(OPERATE_DATE,1,8) <= " + DateTime.Parse(searchModel.SearchParameter.OPERATE_DATE_End).ToString("yyyyMMdd");
                }
            }

            SuperMap.RealEstate.SendRec.Storage.Business.SENDRECPROINST svrBll = new SuperMap.RealEstate.SendRec.Storage.Business.SENDRECPROINST(transaction);
            string sqlExcute = "";
            sqlExcute = "SELECT * FROM SENDREC_STORAGE.T_RTSUPPLIERRAW" + condition;
            DataTable dt = svrBll.ExecuteDataTable(sqlExcute);

            // Keyword filtering is not sent to the database; it runs on the fetched rows through
            // the DataView.
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                string[] keys = searchModel.keyWord.Key.Split(',');
                foreach (string k in keys)
                {
                    // Column names come from Key split on commas and are ORed; only the search
                    // value has its single quotes doubled for the filter expression.
                    keyWhere += (keyWhere == "" ? "" : " or ") + k + " like '%" + (searchModel.keyWord.Value ?? "").Replace("'", "''") + "%'";
                }
            }
            if (keyWhere != "")
            {
                dt.DefaultView.RowFilter = keyWhere;
            }
            dt.DefaultView.Sort = searchModel.SortStr;
            // ToTable materialises the filtered, sorted view so that the count and the paging
            // below follow it.
            dt = dt.DefaultView.ToTable();

            // Taken before paging, so it is the total number of matches rather than the page size.
            TotalCount = dt.Rows.Count;
            dt = dt.GetDataTableWithPageSize(searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow dr in dt.Rows)
            {
                RTSUPPLIERRAWModel model = new RTSUPPLIERRAWModel();
                RTSUPPLIERRAWHelper.BindDataRowToModel(dr, model);
                list.Add(model);
            }
            return list;
        }

        /// <summary>
        /// 过滤逗号分隔的ID列表，仅保留整数
        /// </summary>
        /// <param name="ids">逗号分隔的ID列表</param>
        private static string GetSafeIdList(string ids)
        {
            List<string> idList = new List<string>();
            // Has no null guard; each caller reaches it only after TryParseToString of the value
            // is non-empty.
            foreach (string id in ids.Split(','))
            {
                int value;
                if (int.TryParse(id.Trim(), out value))
                {
                    idList.Add(value.ToString());
                }
            }
            // "NULL" keeps the caller's IN clause syntactically valid while matching no rows.
            return idList.Count > 0 ? string.Join(",", idList) : "NULL";
        }
        #endregion

        #region 数据转化
        /// <summary>
        /// 说明：将DataRow转化为RTSUPPLIERRAWModel
        /// 描述：将DataRow转化为RTSUPPLIERRAWModel
        /// </summary>
        /// <param name="drRTSUPPLIERRAW">DataRow</param>
        /// <param name="rtsupplierrawModel">RTSUPPLIERRAWModel</param>
        public static void BindDataRowToModel(DataRow drRTSUPPLIERRAW, RTSUPPLIERRAWModel rtsupplierrawModel)
        {

            // Numeric properties are assigned only when the cell text is non-empty, so DBNull
            // leaves them unset; all columns read here must be present in the row.
            if (drRTSUPPLIERRAW["RTSUPPLIERRAW_ID"].ToString() != "")
            {
                rtsupplierrawModel.RTSUPPLIERRAW_ID = drRTSUPPLIERRAW["RTSUPPLIERRAW_ID"].TryParseToInt();
            }
            if (drRTSUPPLIERRAW["SERVERPART_ID"].ToString() != "")
            {
                rtsupplierrawModel.SERVERPART_ID = drRTSUPPLIERRAW["SERVERPART_ID"].TryParseToInt();
            }
            if (drRTSUPPLIERRAW["RAWMATERIAL_ID"].ToString() != "")
            {
                rtsupplierrawModel.RAWMATERIAL_ID = drRTSUPPLIERRAW["RAWMATERIAL_ID"].TryParseToInt();
            }
            rtsupplierrawModel.RAWMATERIAL_NAME = drRTSUPPLIERRAW["RAWMATERIAL_NAME"].ToString();
            rtsupplierrawModel.RAWMATERIAL_BARCODE = drRTSUPPLIERRAW["RAWMATERIAL_BARCODE"].ToString();
            if (drRTSUPPLIERRAW["RAWMATERIAL_PURCHASEPRICE"].ToString() != "")
            {
                rtsupplierrawModel.RAWMATERIAL_PURCHASEPRICE = drRTSUPPLIERRAW["RAWMATERIAL_PURCHASEPRICE"].TryParseToDouble();
            }
            if (drRTSUPPLIERRAW["RAWMATERIAL_TYPEID"].ToString() != "")
            {
                rtsupplierrawModel.RAWMATERIAL_TYPEID = drRTSUPPLIERRAW["RAWMATERIAL_TYPEID"].TryParseToInt();
            }
            if (drRTSUPPLIERRAW["DUTY_PARAGRAPH"].ToString() != "")
            {
                rtsupplierrawModel.DUTY_PARAGRAPH = drRTSUPPLIERRAW["DUTY_PARAGRAPH"].TryParseToDouble();
            }
            if (drRTSUPPLIERRAW["SUPPLIER_ID"].ToString() != "")
            {
                rtsupplierrawModel.SUPPLIER_ID = drRTSUPPLIERRAW["SUPPLIER_ID"].TryParseToInt();
            }
            rtsupplierrawModel.SUPPLIER_NAME = drRTSUPPLIERRAW["SUPPLIER_NAME"].ToString();
            // Blank date text is skipped, leaving the property unset; otherwise the stored text is
            // passed through TranslateDateTime.
            if (!string.IsNullOrWhiteSpace(drRTSUPPLIERRAW["OPERATE_DATE"].ToString()))
            {
                rtsupplierrawModel.OPERATE_DATE = HZQR.Common.Common.Common.TranslateDateTime(drRTSUPPLIERRAW["OPERATE_DATE"].ToString());
            }
            if (!string.IsNullOrWhiteSpace(drRTSUPPLIERRAW["RECORD_DATE"].ToString()))
            {
                rtsupplierrawModel.RECORD_DATE = HZQR.Common.Common.Common.TranslateDateTime(drRTSUPPLIERRAW["RECORD_DATE"].ToString());
            }
        }

        #endregion

        #region 详细
        /// <summary>
        /// 获取门店供应商对应原材料详细
        /// </summary>
        /// <param name="transaction">Transaction对象</param>
        /// <param name="RTSUPPLIERRAWId">门店供应商对应原材料ID</param>
        public static RTSUPPLIERRAWModel GetRTSUPPLIERRAWDetail(SuperMap.RealEstate.ServiceModel.Transaction transaction, Int32 RTSUPPLIERRAWId)
        {
            RTSUPPLIERRAWModel rtsupplierrawModel = new RTSUPPLIERRAWModel();
            // The integer ID is concatenated directly into the condition.
            string condition = "WHERE RTSUPPLIERRAW_ID = " + RTSUPPLIERRAWId;
            SuperMap.RealEstate.SendRec.Storage.Business.SENDRECPROINST cBLL = new SuperMap.RealEstate.SendRec.Storage.Business.SENDRECPROINST(transaction);

            DataTable dt = cBLL.ExecuteDataTable("SELECT * FROM SENDREC_STORAGE.T_RTSUPPLIERRAW " + condition);
            if (dt.Rows.Count > 0)
            {
                RTSUPPLIERRAWHelper.BindDataRowToModel(dt.Rows[0], rtsupplierrawModel);
            }
            // A missing row yields an empty model rather than null, so callers must test
            // RTSUPPLIERRAW_ID.
            return rtsupplierrawModel;
        }
        #endregion

        #region 同步
        /// <summary>
        /// 保存门店供应商对应原材料
        /// </summary>
        public static bool SynchroRTSUPPLIERRAW(SuperMap.RealEstate.ServiceModel.Transaction transaction, RTSUPPLIERRAWModel rtsupplierrawModel)
        {
            bool result = true;
            string pkname = "RTSUPPLIERRAW_ID";
            string seqname = "SEQ_RTSUPPLIERRAW";
            string tablename = "SENDREC_STORAGE.T_RTSUPPLIERRAW";

            List<string> m_noUpdateProterty = new List<string>();
            Dictionary<string, string> m_specifyProterty = new Dictionary<string, string>();
            SuperMap.RealEstate.SendRec.Storage.Business.SENDRECPROINST cBLL = new SuperMap.RealEstate.SendRec.Storage.Business.SENDRECPROINST(transaction);

            // These five are query-only inputs used by the list method and are not columns read
            // back from the table.
            m_noUpdateProterty.Add("SERVERPART_IDS");
            m_noUpdateProterty.Add("RAWMATERIAL_IDS");
            m_noUpdateProterty.Add("SUPPLIER_IDS");
            m_noUpdateProterty.Add("OPERATE_DATE_Start");
            m_noUpdateProterty.Add("OPERATE_DATE_End");
            // Exactly one entry per date is always added, either the value reparsed and written as
            // yyyyMMddHHmmss or the literal NULL, so the list query's SUBSTR(OPERATE_DATE,1,8)
            // sees the day part.
            if (!string.IsNullOrWhiteSpace(rtsupplierrawModel.OPERATE_DATE))
            {
                m_specifyProterty.Add("OPERATE_DATE", DateTime.Parse(rtsupplierrawModel.OPERATE_DATE).ToString("yyyyMMddHHmmss"));
            }
            else
            {
                m_specifyProterty.Add("OPERATE_DATE", "NULL");
            }
            // RECORD_DATE follows the same rule, so a blank value on the model is written as SQL
            // NULL.
            if (!string.IsNullOrWhiteSpace(rtsupplierrawModel.RECORD_DATE))
            {
                m_specifyProterty.Add("RECORD_DATE", DateTime.Parse(rtsupplierrawModel.RECORD_DATE).ToString("yyyyMMddHHmmss"));
            }
            else
            {
                m_specifyProterty.Add("RECORD_DATE", "NULL");
            }


            string sqlexcute;
            // A present ID means update and an absent one means insert.
            if (rtsupplierrawModel.RTSUPPLIERRAW_ID.HasValue)
            {
                string sqlWhere = " WHERE RTSUPPLIERRAW_ID = " + rtsupplierrawModel.RTSUPPLIERRAW_ID;
                // Existence check before updating; an unknown ID returns false and writes nothing.
                DataTable dt = cBLL.ExecuteDataTable("SELECT * FROM SENDREC_STORAGE.T_RTSUPPLIERRAW" + sqlWhere);
                if (dt.Rows.Count > 0)
                {
                    // Mode 1 with the WHERE clause builds the update for the matched row.
                    sqlexcute = OperationDataHelper<RTSUPPLIERRAWModel>.GetTableExcuteSQL(rtsupplierrawModel, 1, tablename, pkname, seqname, m_specifyProterty, m_noUpdateProterty, sqlWhere);

                }
                else
                {
                    return false;
                }
            }
            else
            {
                // The next value of the Oracle sequence SEQ_RTSUPPLIERRAW supplies the new key.
                DataTable dt = cBLL.ExecuteDataTable("SELECT " + seqname + ".NEXTVAL FROM DUAL");
                // Written onto the caller's model before the insert text is built, so the
                // statement and the caller both use the new ID.
                rtsupplierrawModel.RTSUPPLIERRAW_ID = dt.Rows[0][0].TryParseToInt();
                // Mode 0 with an empty WHERE clause builds the insert statement.
                sqlexcute = OperationDataHelper<RTSUPPLIERRAWModel>.GetTableExcuteSQL(rtsupplierrawModel, 0, tablename, pkname, seqname, m_specifyProterty, m_noUpdateProterty, "");
            }
            cBLL.ExecuteNonQuery(sqlexcute);
            // Reached only after the statement has run, so this path always returns true.
            return result;

        }
        #endregion




        #region 删除
        /// <summary>
        /// 删除门店供应商对应原材料
        /// </summary>
        /// <param name="transaction">Transaction对象</param>
        /// <param name="RTSUPPLIERRAWId">门店供应商对应原材料ID</param>
        public static bool DeleteRTSUPPLIERRAW(SuperMap.RealEstate.ServiceModel.Transaction transaction, Int32? RTSUPPLIERRAWId)
        {

            bool result = false;
            return result;
        }
        #endregion

    }

}
