/*
 * Reads and writes rows of HIGHWAY_STORAGE.T_RTSERVERPART through HIGHWAYPROINST, inside the
 * Transaction the caller passes in. The list query narrows rows in SQL from the search parameters.
 * It then applies the keyword filter and sort in memory through the DataTable's DefaultView,
 * records the match count, cuts out one page and maps each row with BindDataRowToModel, which the
 * detail lookup also uses. The sync method updates a row when the model carries an RTSERVERPART_ID
 * that exists, and inserts under a sequence-drawn ID when it carries none.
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
    public class RTSERVERPARTHelper
    {
        /// <summary>
        /// 获取服务分区列表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount"></param>
        /// <param name="searchModel">查询的参数和过滤的条件，包括分页参数</param>
        /// <returns></returns>
        public static List<RTSERVERPARTModel> GetRTSERVERPARTList(Transaction transaction, ref int TotalCount, SearchModel<RTSERVERPARTModel> searchModel)
        {
            List<RTSERVERPARTModel> list = new List<RTSERVERPARTModel>();
            string whereSQL = "";
            string keywordSQL = "";
            if (searchModel.SearchParameter != null)
            {
                // GetWhereSQL builds the condition from the search parameter; only a non-empty
                // result gets the WHERE prefix, so with no conditions the whole table is read.
                whereSQL = OperationDataHelper<RTSERVERPARTModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "");
                if (whereSQL != "")
                    whereSQL = " WHERE " + whereSQL;
            }
            // Only the structured conditions reach the database; keyword matching, sorting and
            // paging below all work on this in-memory table.
            DataTable dt = new HIGHWAYPROINST(transaction).ExecuteDataTable("SELECT * FROM HIGHWAY_STORAGE.T_RTSERVERPART" + whereSQL);

            // 根据输入自定义过滤条件，过滤支持LIKE过滤，多个字段使用逗号(,)分割，如：userName,name
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                string[] keyWordsArray = searchModel.keyWord.Key.Split(',');
                foreach (string keyWordStr in keyWordsArray)
                {
                    // The clause is a DataView RowFilter expression, not database SQL. For Key
                    // "SERVERPART_ADDRESS,EXPRESSWAY_NAME" and Value "G1" it becomes
                    // "SERVERPART_ADDRESS like '%G1%' or EXPRESSWAY_NAME like '%G1%'". Single
                    // quotes in the value are doubled so the value stays inside its literal.
                    keywordSQL += (keywordSQL == "" ? "" : " or ") + keyWordStr + " like '%" + searchModel.keyWord.Value.TryParseToString().Replace("'", "''") + "%'";
                }
            }
            if (keywordSQL != "")
            {
                dt.DefaultView.RowFilter = keywordSQL;
            }
            //排序方式
            dt.DefaultView.Sort = searchModel.SortStr;
            // ToTable copies out the filtered, sorted view, so the count and paging that follow
            // see only matching rows in the requested order.
            dt = dt.DefaultView.ToTable();
            // TotalCount is taken before paging, so it is the number of all matches, not the size
            // of the returned page.
            TotalCount = dt.Rows.Count;
            // Paging comes last, after filtering and sorting, so each page is a slice of the
            // ordered matches.
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);

            foreach (DataRow dr in dt.Rows)
            {
                RTSERVERPARTModel model = new RTSERVERPARTModel();
                BindDataRowToModel(dr, model);
                list.Add(model);
            }
            return list;
        }

        /// <summary>
        /// 绑定表格数据至服务分区实体类
        /// </summary>
        /// <param name="drRTSERVERPART"></param>
        /// <param name="rtserverpartModel"></param>
        public static void BindDataRowToModel(DataRow drRTSERVERPART, RTSERVERPARTModel rtserverpartModel)
        {
            
            // Numeric and date properties are set only when the column text is non-empty; a DBNull
            // column gives "" from ToString, so such properties keep their model defaults. String
            // properties are copied directly, so a null column becomes "".
            if (drRTSERVERPART["RTSERVERPART_ID"].ToString() != "")
            {
                rtserverpartModel.RTSERVERPART_ID = drRTSERVERPART["RTSERVERPART_ID"].TryParseToInt();
            }
            //服务分区主键
            if (drRTSERVERPART["SERVERPART_ID"].ToString() != "")
            {
                rtserverpartModel.SERVERPART_ID = drRTSERVERPART["SERVERPART_ID"].TryParseToInt();
            }
            //分区地址
            rtserverpartModel.SERVERPART_ADDRESS = drRTSERVERPART["SERVERPART_ADDRESS"].ToString();
            //高速名称
            rtserverpartModel.EXPRESSWAY_NAME = drRTSERVERPART["EXPRESSWAY_NAME"].ToString();
            //商家数量
            if (drRTSERVERPART["SELLERCOUNT"].ToString() != "")
            {
                rtserverpartModel.SELLERCOUNT = drRTSERVERPART["SELLERCOUNT"].TryParseToInt();
            }
            //坐标X
            if (drRTSERVERPART["SERVERPART_X"].ToString() != "")
            {
                rtserverpartModel.SERVERPART_X = drRTSERVERPART["SERVERPART_X"].TryParseToDouble();
            }
            //坐标Y
            if (drRTSERVERPART["SERVERPART_Y"].ToString() != "")
            {
                rtserverpartModel.SERVERPART_Y = drRTSERVERPART["SERVERPART_Y"].TryParseToDouble();
            }
            //服务电话
            rtserverpartModel.SERVERPART_TEL = drRTSERVERPART["SERVERPART_TEL"].ToString();
            //起始日期
            if (drRTSERVERPART["STARTDATE"].ToString() != "")
            {
                rtserverpartModel.STARTDATE = drRTSERVERPART["STARTDATE"].TryParseToDateTime();
            }
            //服务分区占地面积
            if (drRTSERVERPART["SERVERPART_AREA"].ToString() != "")
            {
                rtserverpartModel.SERVERPART_AREA = drRTSERVERPART["SERVERPART_AREA"].TryParseToDouble();
            }
            //建筑面积
            if (drRTSERVERPART["FLOORAREA"].ToString() != "")
            {
                rtserverpartModel.FLOORAREA = drRTSERVERPART["FLOORAREA"].TryParseToDouble();
            }
            //对外营业面积
            if (drRTSERVERPART["BUSINESSAREA"].ToString() != "")
            {
                rtserverpartModel.BUSINESSAREA = drRTSERVERPART["BUSINESSAREA"].TryParseToDouble();
            }
            //分摊面积
            if (drRTSERVERPART["SHAREAREA"].ToString() != "")
            {
                rtserverpartModel.SHAREAREA = drRTSERVERPART["SHAREAREA"].TryParseToDouble();
            }
            //机动车位总数
            if (drRTSERVERPART["TOTALPARKING"].ToString() != "")
            {
                rtserverpartModel.TOTALPARKING = drRTSERVERPART["TOTALPARKING"].TryParseToInt();
            }
            //所属公司
            rtserverpartModel.OWNEDCOMPANY = drRTSERVERPART["OWNEDCOMPANY"].ToString();
            //管理公司
            rtserverpartModel.MANAGERCOMPANY = drRTSERVERPART["MANAGERCOMPANY"].ToString();
            //操作人ID
            if (drRTSERVERPART["STAFF_ID"].ToString() != "")
            {
                rtserverpartModel.STAFF_ID = drRTSERVERPART["STAFF_ID"].TryParseToInt();
            }
            //操作人名称
            rtserverpartModel.STAFF_NAME = drRTSERVERPART["STAFF_NAME"].ToString();
            //操作时间
            if (drRTSERVERPART["OPERATE_DATE"].ToString() != "")
            {
                rtserverpartModel.OPERATE_DATE = drRTSERVERPART["OPERATE_DATE"].TryParseToDateTime();
            }
            //备注
            rtserverpartModel.SERVERPART_INFO = drRTSERVERPART["SERVERPART_INFO"].ToString();
            //主归口
            rtserverpartModel.CENTERSTAKE_NUM = drRTSERVERPART["CENTERSTAKE_NUM"].ToString();
            //纳税人识别码
            rtserverpartModel.TAXPAYER_IDENTIFYCODE = drRTSERVERPART["TAXPAYER_IDENTIFYCODE"].ToString();
            //给水系统
            if (drRTSERVERPART["WATERINTAKE_TYPE"].ToString() != "")
            {
                rtserverpartModel.WATERINTAKE_TYPE = drRTSERVERPART["WATERINTAKE_TYPE"].TryParseToShort();
            }
            //污水处理系统
            if (drRTSERVERPART["SEWAGEDISPOSAL_TYPE"].ToString() != "")
            {
                rtserverpartModel.SEWAGEDISPOSAL_TYPE = drRTSERVERPART["SEWAGEDISPOSAL_TYPE"].TryParseToShort();
            }
            //经营区域
            if (drRTSERVERPART["BUSINESS_REGION"].ToString() != "")
            {
                rtserverpartModel.BUSINESS_REGION = drRTSERVERPART["BUSINESS_REGION"].TryParseToShort();
            }
            //服务对象
            rtserverpartModel.SERVERPART_TARGET = drRTSERVERPART["SERVERPART_TARGET"].ToString();
        }

        /// <summary>
        /// 获取服务分区详细
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="RTSERVERPARTId"></param>
        /// <returns></returns>
        public static RTSERVERPARTModel GetRTSERVERPARTDetail(Transaction transaction, int? RTSERVERPARTId, int? ServerpartId)
        {
            // RTSERVERPART_ID wins when both IDs are given; with neither, or with no matching row,
            // an empty model is returned rather than null.
            RTSERVERPARTModel model = new RTSERVERPARTModel();
            string whereStr = "";
            if (RTSERVERPARTId != null)
                whereStr = "WHERE RTSERVERPART_ID = " + RTSERVERPARTId;
            else if (ServerpartId != null)
                whereStr = "WHERE SERVERPART_ID = " + ServerpartId;
            else
                return model;

            DataTable dt = new HIGHWAYPROINST(transaction).ExecuteDataTable("SELECT * FROM HIGHWAY_STORAGE.T_RTSERVERPART " + whereStr);
            if (dt.Rows.Count > 0)
            {
                // Only the first row is bound; a lookup by SERVERPART_ID can match several rows,
                // and then whichever row the database returns first is used.
                BindDataRowToModel(dt.Rows[0], model);
            }
            return model;
        }

        /// <summary>
        /// 同步服务分区
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="rtserverpartModel"></param>
        public static bool SynchroRTSERVERPART(Transaction transaction, RTSERVERPARTModel rtserverpartModel)
        {
            // Stays true for both insert and update; the only false result is an update whose
            // target row does not exist.
            bool returnBool = true;
            string sql;
            // Both collections stay empty here, so GetTableExcuteSQL gets no property to skip and
            // no raw SQL text to substitute.
            List<string> propNoProcessList = new List<string>();
            Dictionary<string, string> propStringDic = new Dictionary<string, string>();
            string tableName = "HIGHWAY_STORAGE.T_RTSERVERPART";
            string PrimaryKeyName = "RTSERVERPART_ID";
            string PrimarySeqName = "SEQ_RTSERVERPART";
            HIGHWAYPROINST highwayproinst = new HIGHWAYPROINST(transaction);
            if (rtserverpartModel.RTSERVERPART_ID != null)
            {
                string whereStr = " WHERE RTSERVERPART_ID = " + rtserverpartModel.RTSERVERPART_ID;
                // The row is checked before building the statement; a missing row returns false
                // with nothing written.
                DataTable dtList = highwayproinst.ExecuteDataTable("SELECT * FROM HIGHWAY_STORAGE.T_RTSERVERPART" + whereStr);
                if (dtList.Rows.Count > 0)
                {
                    // The update branch passes flag 1 together with the WHERE clause; the insert
                    // branch below passes 0 and no clause.
                    sql = OperationDataHelper<RTSERVERPARTModel>.GetTableExcuteSQL(rtserverpartModel, 1, tableName, PrimaryKeyName, PrimarySeqName, propStringDic, propNoProcessList, whereStr);
                }
                else
                    return false;
            }
            else
            {
                // The new key is drawn from the Oracle sequence before the INSERT is built, so the
                // model holds the new RTSERVERPART_ID when the method returns.
                DataTable dt = highwayproinst.ExecuteDataTable("SELECT " + PrimarySeqName + ".NEXTVAL FROM DUAL");
                rtserverpartModel.RTSERVERPART_ID = dt.Rows[0][0].TryParseToInt();
                sql = OperationDataHelper<RTSERVERPARTModel>.GetTableExcuteSQL(rtserverpartModel, 0, tableName, PrimaryKeyName, PrimarySeqName, propStringDic, propNoProcessList);
            }
            // The statement runs in the caller's transaction; committing or rolling back is left
            // to the caller.
            highwayproinst.ExecuteNonQuery(sql);
            return returnBool;
        }

        public static bool DeleteRTSERVERPART(Transaction transaction, int? RTSERVERPARTId)
        {
            bool returnBool = false;
            return returnBool;
        }
    }
}
