/*
 * Reads and writes rows of HIGHWAY_STORAGE.T_RTSERVERPARTSHOP through HIGHWAYPROINST within the
 * caller's Transaction, in the same pattern as the service-area helper. The list query also turns
 * comma-separated ID and business-type strings into SQL IN clauses, with GetNumberListSQL keeping
 * only integer entries. Its date fields are held as strings: rows are read into them as text, and
 * on sync they are parsed and written back as TO_DATE expressions. Delete goes through the
 * RTSERVERPARTSHOP business object instead of a generated statement.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;

namespace AlsaRen.Common.GeneralMethod
{
    public class RTSERVERPARTSHOPHelper
    {
        /// <summary>
        /// 获取组铺位列表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount"></param>
        /// <param name="searchModel">查询的参数和过滤的条件，包括分页参数</param>
        /// <returns></returns>
        public static List<RTSERVERPARTSHOPModel> GetRTSERVERPARTSHOPList(Transaction transaction, ref int TotalCount, SearchModel<RTSERVERPARTSHOPModel> searchModel)
        {
            List<RTSERVERPARTSHOPModel> list = new List<RTSERVERPARTSHOPModel>();
            string whereSQL = "";
            string keywordSQL = "";
            if (searchModel.SearchParameter != null)
            {
                // The two list properties are named in this call, and the IN clauses for them are
                // built separately below.
                whereSQL = OperationDataHelper<RTSERVERPARTSHOPModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", "SERVERPARTSHOP_IDS", "BUSINESS_TYPES");
                if (whereSQL != "")
                    whereSQL = " WHERE " + whereSQL;
                // Each list clause is joined with WHERE or AND, depending on whether a condition
                // is already present. For SERVERPARTSHOP_IDS "3, 7,x" alone this yields " WHERE
                // SERVERPARTSHOP_ID IN (3,7)".
                if (searchModel.SearchParameter.SERVERPARTSHOP_IDS.TryParseToString() != "")//以主键过滤
                    whereSQL += (whereSQL == "" ? " WHERE " : " AND ") + "SERVERPARTSHOP_ID IN (" + GetNumberListSQL(searchModel.SearchParameter.SERVERPARTSHOP_IDS.TryParseToString()) + ")";
                // Built the same way as the ID clause; with both lists set, the two IN clauses are
                // joined by AND.
                if (searchModel.SearchParameter.BUSINESS_TYPES.TryParseToString() != "")//以业务类型过滤
                    whereSQL += (whereSQL == "" ? " WHERE " : " AND ") + "BUSINESS_TYPE IN (" + GetNumberListSQL(searchModel.SearchParameter.BUSINESS_TYPES.TryParseToString()) + ")";
            }
            DataTable dt = new HIGHWAYPROINST(transaction).ExecuteDataTable("SELECT * FROM HIGHWAY_STORAGE.T_RTSERVERPARTSHOP" + whereSQL);

            // 根据输入自定义过滤条件，过滤支持LIKE过滤，多个字段使用逗号(,)分割，如：userName,name
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                string[] keyWordsArray = searchModel.keyWord.Key.Split(',');
                foreach (string keyWordStr in keyWordsArray)
                {
                    // Same in-memory RowFilter expression as in the service-area list: each listed
                    // column is ORed with a LIKE on the value, and single quotes in the value are
                    // doubled.
                    keywordSQL += (keywordSQL == "" ? "" : " or ") + keyWordStr + " like '%" + searchModel.keyWord.Value.TryParseToString().Replace("'", "''") + "%'";
                }
            }
            if (keywordSQL != "")
            {
                dt.DefaultView.RowFilter = keywordSQL;
            }
            //排序方式
            dt.DefaultView.Sort = searchModel.SortStr;
            dt = dt.DefaultView.ToTable();
            // Counted after the keyword filter and before paging, so it is the total match count
            // across all pages.
            TotalCount = dt.Rows.Count;
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);

            foreach (DataRow dr in dt.Rows)
            {
                RTSERVERPARTSHOPModel model = new RTSERVERPARTSHOPModel();
                BindDataRowToModel(dr, model);
                list.Add(model);
            }
            return list;
        }

        /// <summary>
        /// 只保留逗号分隔列表中的整数
        /// </summary>
        /// <param name="numbers"></param>
        /// <returns></returns>
        private static string GetNumberListSQL(string numbers)
        {
            List<string> numberList = new List<string>();
            // Each entry is trimmed and parsed; entries that are not integers are dropped, and
            // kept ones are re-rendered, so " 007" becomes "7".
            foreach (string number in numbers.Split(','))
            {
                int parsedNumber;
                if (int.TryParse(number.Trim(), out parsedNumber))
                    numberList.Add(parsedNumber.ToString());
            }
            // When nothing parses (for example "a,b"), the result is "NULL", giving IN (NULL).
            // That matches no rows, so the filter returns nothing instead of being dropped.
            return numberList.Count > 0 ? string.Join(",", numberList) : "NULL";
        }

        /// <summary>
        /// 绑定表格数据至组铺位实体类
        /// </summary>
        /// <param name="drRTSERVERPARTSHOP"></param>
        /// <param name="rtserverpartshopModel"></param>
        public static void BindDataRowToModel(DataRow drRTSERVERPARTSHOP, RTSERVERPARTSHOPModel rtserverpartshopModel)
        {
            
            // Numeric properties follow the same rule as in the service-area binder: they are set
            // only when the column text is non-empty.
            if (drRTSERVERPARTSHOP["RTSERVERPARTSHOP_ID"].ToString() != "")
            {
                rtserverpartshopModel.RTSERVERPARTSHOP_ID = drRTSERVERPARTSHOP["RTSERVERPARTSHOP_ID"].TryParseToInt();
            }
            //服务分区铺位主键
            if (drRTSERVERPARTSHOP["SERVERPARTSHOP_ID"].ToString() != "")
            {
                rtserverpartshopModel.SERVERPARTSHOP_ID = drRTSERVERPARTSHOP["SERVERPARTSHOP_ID"].TryParseToInt();
            }  
            //名称
            rtserverpartshopModel.SHOPNAME = drRTSERVERPARTSHOP["SHOPNAME"].ToString();
            //所属商户ID
            if (drRTSERVERPARTSHOP["SELLER_ID"].ToString() != "")
            {
                rtserverpartshopModel.SELLER_ID = drRTSERVERPARTSHOP["SELLER_ID"].TryParseToInt();
            }  
            //经营单位
            rtserverpartshopModel.BUSINESS_UNIT = drRTSERVERPARTSHOP["BUSINESS_UNIT"].ToString();
            //特许权使用费缴纳比率
            if (drRTSERVERPARTSHOP["ROYALTYRATE"].ToString() != "")
            {
                rtserverpartshopModel.ROYALTYRATE = drRTSERVERPARTSHOP["ROYALTYRATE"].TryParseToDouble();
            }
            //经营生效日期
            if (!string.IsNullOrWhiteSpace(drRTSERVERPARTSHOP["BUSINESS_DATE"].ToString()))
            {
                // The date columns land as text in the current culture's format, and only when not
                // blank; SynchroRTSERVERPARTSHOP parses this text back with DateTime.Parse.
                rtserverpartshopModel.BUSINESS_DATE = drRTSERVERPARTSHOP["BUSINESS_DATE"].ToString();
            }
            //截止日期
            if (!string.IsNullOrWhiteSpace(drRTSERVERPARTSHOP["BUSINESS_ENDDATE"].ToString()))
            {
                rtserverpartshopModel.BUSINESS_ENDDATE = drRTSERVERPARTSHOP["BUSINESS_ENDDATE"].ToString();
            }
            //业务开始日期
            rtserverpartshopModel.BUS_STARTDATE = drRTSERVERPARTSHOP["BUS_STARTDATE"].ToString();
            //经营面积
            if (drRTSERVERPARTSHOP["BUSINESSAREA"].ToString() != "")
            {
                rtserverpartshopModel.BUSINESSAREA = drRTSERVERPARTSHOP["BUSINESSAREA"].TryParseToDouble();
            }
            //业务类型
            if (drRTSERVERPARTSHOP["BUSINESS_TYPE"].ToString() != "")
            {
                rtserverpartshopModel.BUSINESS_TYPE = drRTSERVERPARTSHOP["BUSINESS_TYPE"].TryParseToShort();
            }
            //经营区域
            if (drRTSERVERPARTSHOP["BUSINESS_REGION"].ToString() != "")
            {
                rtserverpartshopModel.BUSINESS_REGION = drRTSERVERPARTSHOP["BUSINESS_REGION"].TryParseToShort();
            }
            //经营性质
            if (drRTSERVERPARTSHOP["BUSINESS_NATURE"].ToString()!="")
            {
                rtserverpartshopModel.BUSINESS_NATURE = drRTSERVERPARTSHOP["BUSINESS_NATURE"].TryParseToShort();
            }
            //法定代表人
            rtserverpartshopModel.TOPPERSON = drRTSERVERPARTSHOP["TOPPERSON"].ToString();
            //法定代表人联系电话
            rtserverpartshopModel.TOPPERSON_MOBILE = drRTSERVERPARTSHOP["TOPPERSON_MOBILE"].ToString();
            //联系人
            rtserverpartshopModel.LINKMAN = drRTSERVERPARTSHOP["LINKMAN"].ToString();
            //联系人电话
            rtserverpartshopModel.LINKMAN_MOBILE = drRTSERVERPARTSHOP["LINKMAN_MOBILE"].ToString();
            //合同ID
            if (drRTSERVERPARTSHOP["REGISTERCOMPACT_ID"].ToString()!="")
            {
                rtserverpartshopModel.REGISTERCOMPACT_ID = drRTSERVERPARTSHOP["REGISTERCOMPACT_ID"].TryParseToInt();
            }
            //合同编号
            rtserverpartshopModel.REGISTERCOMPACT_NAME = drRTSERVERPARTSHOP["REGISTERCOMPACT_NAME"].ToString();
            //操作人ID
            if (drRTSERVERPARTSHOP["STAFF_ID"].ToString() != "")
            {
                rtserverpartshopModel.STAFF_ID = drRTSERVERPARTSHOP["STAFF_ID"].TryParseToInt();
            }  
            //操作人名称
            rtserverpartshopModel.STAFF_NAME = drRTSERVERPARTSHOP["STAFF_NAME"].ToString();
            //操作时间
            if (!string.IsNullOrWhiteSpace(drRTSERVERPARTSHOP["OPERATE_DATE"].ToString()))
            {
                rtserverpartshopModel.OPERATE_DATE = drRTSERVERPARTSHOP["OPERATE_DATE"].ToString();
            }
            //备注
            rtserverpartshopModel.RTSERVERPARTSHOP_DESC = drRTSERVERPARTSHOP["RTSERVERPARTSHOP_DESC"].ToString();
            
        }

        /// <summary>
        /// 获取组铺位详细
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="RTSERVERPARTSHOPId"></param>
        /// <returns></returns>
        public static RTSERVERPARTSHOPModel GetRTSERVERPARTSHOPDetail(Transaction transaction, int RTSERVERPARTSHOPId)
        {
            RTSERVERPARTSHOPModel model = new RTSERVERPARTSHOPModel();
            // The ID is not nullable, so a query always runs; when no row matches, an empty model
            // is returned.
            string whereStr = "WHERE RTSERVERPARTSHOP_ID = " + RTSERVERPARTSHOPId;
            DataTable dt = new HIGHWAYPROINST(transaction).ExecuteDataTable("SELECT * FROM HIGHWAY_STORAGE.T_RTSERVERPARTSHOP " + whereStr);
            if (dt.Rows.Count > 0)
            {
                BindDataRowToModel(dt.Rows[0], model);
            }
            return model;
        }

        /// <summary>
        /// 同步组铺位
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="rtserverpartshopModel"></param>
        public static bool SynchroRTSERVERPARTSHOP(Transaction transaction, RTSERVERPARTSHOPModel rtserverpartshopModel)
        {
            bool returnBool = true;
            string sql;
            List<string> propNoProcessList = new List<string>();
            Dictionary<string, string> propStringDic = new Dictionary<string, string>();
            string tableName = "HIGHWAY_STORAGE.T_RTSERVERPARTSHOP";
            string PrimaryKeyName = "RTSERVERPARTSHOP_ID";
            string PrimarySeqName = "SEQ_RTSERVERPARTSHOP";
            HIGHWAYPROINST highwayproinst = new HIGHWAYPROINST(transaction);

            // The two list-filter properties are put in the no-process collection handed to
            // GetTableExcuteSQL.
            propNoProcessList.Add("SERVERPARTSHOP_IDS");
            propNoProcessList.Add("BUSINESS_TYPES");
            if (!string.IsNullOrWhiteSpace(rtserverpartshopModel.BUSINESS_DATE))
            {
                // The string is parsed with DateTime.Parse and re-rendered with
                // DateTime.ToString() inside a TO_DATE call with mask 'YYYY/MM/DD HH24:MI:SS'.
                // Text that does not parse throws FormatException before any SQL runs.
                propStringDic.Add("BUSINESS_DATE", "TO_DATE('" + DateTime.Parse(rtserverpartshopModel.BUSINESS_DATE).ToString() + "','YYYY/MM/DD HH24:MI:SS')");
            }
            else
            {
                // A blank date becomes the literal NULL, so the column is written as null rather
                // than left unchanged.
                propStringDic.Add("BUSINESS_DATE", "NULL");
            }
            if (!string.IsNullOrWhiteSpace(rtserverpartshopModel.BUSINESS_ENDDATE))
            {
                propStringDic.Add("BUSINESS_ENDDATE", "TO_DATE('" + DateTime.Parse(rtserverpartshopModel.BUSINESS_ENDDATE).ToString() + "','YYYY/MM/DD HH24:MI:SS')");
            }
            else
            {
                // Same rule as BUSINESS_DATE: a blank end date becomes the literal NULL.
                propStringDic.Add("BUSINESS_ENDDATE", "NULL");
            }
            if (!string.IsNullOrWhiteSpace(rtserverpartshopModel.OPERATE_DATE))
            {
                // Same conversion as BUSINESS_DATE: the parsed, re-rendered text is wrapped in
                // TO_DATE with the same mask.
                propStringDic.Add("OPERATE_DATE", "TO_DATE('" + DateTime.Parse(rtserverpartshopModel.OPERATE_DATE).ToString() + "','YYYY/MM/DD HH24:MI:SS')");
            }
            else
            {
                propStringDic.Add("OPERATE_DATE", "NULL");
            }
            // The date entries above are built before this branch because both the update and the
            // insert use them.
            if (rtserverpartshopModel.RTSERVERPARTSHOP_ID != null)
            {
                string whereStr = " WHERE RTSERVERPARTSHOP_ID = " + rtserverpartshopModel.RTSERVERPARTSHOP_ID;
                DataTable dtList = highwayproinst.ExecuteDataTable("SELECT * FROM HIGHWAY_STORAGE.T_RTSERVERPARTSHOP" + whereStr);
                // A given ID with no row returns false and writes nothing.
                if (dtList.Rows.Count > 0)
                {
                    // The update branch passes flag 1 with the WHERE clause; the insert branch
                    // below passes 0 and no clause.
                    sql = OperationDataHelper<RTSERVERPARTSHOPModel>.GetTableExcuteSQL(rtserverpartshopModel, 1, tableName, PrimaryKeyName, PrimarySeqName, propStringDic, propNoProcessList, whereStr);
                }
                else
                    return false;
            }
            else
            {
                // The key comes from SEQ_RTSERVERPARTSHOP before the INSERT is built, so the model
                // carries the new ID when the method returns.
                DataTable dt = highwayproinst.ExecuteDataTable("SELECT " + PrimarySeqName + ".NEXTVAL FROM DUAL");
                rtserverpartshopModel.RTSERVERPARTSHOP_ID = dt.Rows[0][0].TryParseToInt();
                sql = OperationDataHelper<RTSERVERPARTSHOPModel>.GetTableExcuteSQL(rtserverpartshopModel, 0, tableName, PrimaryKeyName, PrimarySeqName, propStringDic, propNoProcessList);
            }
            // The statement runs in the caller's transaction; commit or rollback is left to the
            // caller.
            highwayproinst.ExecuteNonQuery(sql);
            return returnBool;
        }

        /// <summary>
        /// 删除组铺位
        /// </summary>
        /// <param name="RTSERVERPARTSHOPId"></param>
        public static bool DeleteRTSERVERPARTSHOP(Transaction transaction, int? RTSERVERPARTSHOPId)
        {
            bool returnBool = false;
            // A null ID returns false without touching the table.
            if (RTSERVERPARTSHOPId != null)
            {
                RTSERVERPARTSHOP obj = new RTSERVERPARTSHOP(transaction);
                obj.RTSERVERPARTSHOP_ID = RTSERVERPARTSHOPId;
                // Delete is called only when Select returns true; when Select returns false, the
                // method returns false.
                if (obj.Select())
                {
                    obj.Delete();
                    returnBool = true;
                }  
                
            }
            return returnBool;
        }
    }
}
