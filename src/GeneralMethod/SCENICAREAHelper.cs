/*
 * Loads, saves and soft-deletes rows of MOBILESERVICE_PLATFORM.T_SCENICAREA through an APPMANAGE
 * object bound to the caller's transaction. The list query builds a SQL WHERE clause from the
 * search model, including IN clauses for the comma-separated province, type, level and state
 * lists. Keyword filtering, sorting and paging are then done on the loaded DataTable. Every read
 * path maps rows through BindDataRowToModel, and the detail query also attaches the area's
 * pictures. Saving updates an existing id or draws a new id from a sequence and inserts; deleting
 * sets SCENICAREA_STATE to 0 and keeps the row.
 */
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using HZQR.Common;

using AlsaRen.Common.Model;
using SuperMap.RealEstate.MobileServicePlatform.Business;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// SCENICAREAHelper
    /// </summary>
    public class SCENICAREAHelper
    {
        /// <summary>
        /// 获取SCENICAREAModel数据集
        /// </summary>
        /// <param name="transaction">数据库连接对象</param>
        /// <param name="TotalCount">总行数</param>
        /// <param name="searchModel">搜索条件Model</param>
        /// <remarks>景区设置DataTable数据集（景区编码、景区名称、景区简称）</remarks>
        public static List<SCENICAREAModel> GetSCENICAREAList(Transaction transaction, ref int TotalCount, SearchModel<SCENICAREAModel> searchModel)
        {
            List<SCENICAREAModel> scenicareaList = new List<SCENICAREAModel>();

            #region 条件

            string qryenv = "";
            string keywordWhere = "";
            if (searchModel.SearchParameter != null)
            {
                // The four plural list properties are kept out of the generic builder because they
                // become IN clauses below. The builder's result carries no WHERE keyword, so it is
                // prefixed here.
                qryenv = OperationDataHelper<SCENICAREAModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "",
                    new string[] { "PROVINCE_CODES", "SCENICAREA_TYPES", "SCENICAREA_LEVELS", "SCENICAREA_STATES" });
                if (qryenv != "")
                {
                    qryenv = " WHERE " + qryenv;
                }

                if (searchModel.SearchParameter.PROVINCE_CODES.TryParseToString() != "")
                {
                    // The province, type and state lists pass through ToNumberList, so only
                    // numeric items reach the SQL. For example, "1, 2,a" gives PROVINCE_CODE IN
                    // (1,2).
                    qryenv += (qryenv == "" ? " WHERE " : " AND ") + "PROVINCE_CODE IN (" + ToNumberList(searchModel.SearchParameter.PROVINCE_CODES.TryParseToString()) + ")";
                }
                if (searchModel.SearchParameter.SCENICAREA_TYPES.TryParseToString() != "")
                {
                    qryenv += (qryenv == "" ? " WHERE " : " AND ") + "SCENICAREA_TYPE IN (" + ToNumberList(searchModel.SearchParameter.SCENICAREA_TYPES.TryParseToString()) + ")";
                }
                if (searchModel.SearchParameter.SCENICAREA_LEVELS.TryParseToString() != "")
                {
                    // SCENICAREA_LEVEL is bound as text, so its list is quoted item by item with
                    // single quotes doubled. "A,B" gives IN ('A','B'), and spaces around the items
                    // are kept.
                    qryenv += (qryenv == "" ? " WHERE " : " AND ") + "SCENICAREA_LEVEL IN ('" + searchModel.SearchParameter.SCENICAREA_LEVELS.Replace("'", "''").Replace(",", "','") + "')";
                }
                if (searchModel.SearchParameter.SCENICAREA_STATES.TryParseToString() != "")
                {
                    qryenv += (qryenv == "" ? " WHERE " : " AND ") + "SCENICAREA_STATE IN (" + ToNumberList(searchModel.SearchParameter.SCENICAREA_STATES.TryParseToString()) + ")";
                }
            }

            #endregion

            //获取该用户操作对象信息
            APPMANAGE appmanageDB = new APPMANAGE(transaction);

            // qryenv is either empty or starts with a space, so it can be joined straight after
            // the table name.
            string sql = "SELECT * FROM MOBILESERVICE_PLATFORM.T_SCENICAREA" + qryenv;
            // The whole SQL-filtered result is loaded here, because the keyword filter, sorting
            // and paging below are applied in memory.
            DataTable tableSCENICAREA = appmanageDB.ExecuteDataTable(sql, null, 0, 0);
            //关键字查询
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                string[] keys = searchModel.keyWord.Key.Split(',');
                foreach (string key in keys)
                {
                    // Every column named in Key gets a LIKE on the same Value, and the parts are
                    // joined with or. For example, Key "SCENICAREA_NAME,SCENICAREA_LOCATION" with
                    // Value "lake" matches rows where either column contains "lake".
                    keywordWhere += (keywordWhere == "" ? "" : " or ") + key + " like '%" + searchModel.keyWord.Value + "%'";
                }
            }
            if (keywordWhere != "")
            {
                // RowFilter affects only DefaultView. The filter reaches the table only when the
                // view is copied out below.
                tableSCENICAREA.DefaultView.RowFilter = keywordWhere;
            }
            //排序及分页
            tableSCENICAREA.DefaultView.Sort = searchModel.SortStr;
            // The sort and the keyword filter take effect only through this copy. Counting the
            // rows before this step would count unfiltered rows.
            tableSCENICAREA = tableSCENICAREA.DefaultView.ToTable();
            // The count is taken before paging, so the caller gets the total number of matches
            // along with one page of rows.
            TotalCount = tableSCENICAREA.Rows.Count;
            // Paging is handed to CommonHelper with the page size and page index from the search
            // model.
            tableSCENICAREA = CommonHelper.GetDataTableWithPageSize(tableSCENICAREA, searchModel.PageSize, searchModel.PageIndex);
            //遍历数据行
            foreach (DataRow drSCENICAREA in tableSCENICAREA.Rows)
            {
                SCENICAREAModel scenicareaModel = new SCENICAREAModel();

                BindDataRowToModel(drSCENICAREA, scenicareaModel);

                scenicareaList.Add(scenicareaModel);
            }

            return scenicareaList;
        }

        /// <summary>
        /// 保留逗号分隔列表中的数字项
        /// </summary>
        /// <param name="values">逗号分隔的编码列表</param>
        private static string ToNumberList(string values)
        {
            decimal number;
            // Items are trimmed and kept only if they parse as decimal, and the original text is
            // kept, so "3.0" stays "3.0". An input with no numeric items yields "".
            return string.Join(",", values.Split(',').Select(v => v.Trim()).Where(v => decimal.TryParse(v, out number)));
        }

        /// <summary>
        /// 获取SCENICAREAModel数据集
        /// </summary>
        /// <param name="drSCENICAREA">景区数据行</param>
        /// <param name="scenicareaModel">景区Model</param>
        public static void BindDataRowToModel(DataRow drSCENICAREA, SCENICAREAModel scenicareaModel)
        {
            //获取景区Model数据
            if (drSCENICAREA["SCENICAREA_ID"].ToString() != "")
            {
                // Numeric and date columns are assigned only when the cell's text is non-empty, so
                // DBNull leaves the property at its default. Text columns are always assigned, and
                // DBNull becomes "".
                scenicareaModel.SCENICAREA_ID = drSCENICAREA["SCENICAREA_ID"].TryParseToInt();
            }
            if (drSCENICAREA["PROVINCE_CODE"].ToString() != "")
            {
                scenicareaModel.PROVINCE_CODE = drSCENICAREA["PROVINCE_CODE"].TryParseToInt();
            }
            if (drSCENICAREA["SCENICAREA_TYPE"].ToString() != "")
            {
                scenicareaModel.SCENICAREA_TYPE = drSCENICAREA["SCENICAREA_TYPE"].TryParseToInt();
            }
            scenicareaModel.SCENICAREA_NAME = drSCENICAREA["SCENICAREA_NAME"].ToString();
            scenicareaModel.SCENICAREA_LOCATION = drSCENICAREA["SCENICAREA_LOCATION"].ToString();
            if (drSCENICAREA["SCENICAREA_X"].ToString() != "")
            {
                // Coordinates, ticket price and score are parsed as double. The evaluation count
                // is parsed as int.
                scenicareaModel.SCENICAREA_X = drSCENICAREA["SCENICAREA_X"].TryParseToDouble();
            }
            if (drSCENICAREA["SCENICAREA_Y"].ToString() != "")
            {
                scenicareaModel.SCENICAREA_Y = drSCENICAREA["SCENICAREA_Y"].TryParseToDouble();
            }
            scenicareaModel.SCENICAREA_FACILITY = drSCENICAREA["SCENICAREA_FACILITY"].ToString();
            scenicareaModel.SCENICAREA_INFO = drSCENICAREA["SCENICAREA_INFO"].ToString();
            scenicareaModel.SCENICAREA_OPENHOURS = drSCENICAREA["SCENICAREA_OPENHOURS"].ToString();
            if (drSCENICAREA["TICKET_PRICE"].ToString() != "")
            {
                scenicareaModel.TICKET_PRICE = drSCENICAREA["TICKET_PRICE"].TryParseToDouble();
            }
            scenicareaModel.SCENICAREA_LEVEL = drSCENICAREA["SCENICAREA_LEVEL"].ToString();
            if (drSCENICAREA["SCENICAREA_SCORE"].ToString() != "")
            {
                scenicareaModel.SCENICAREA_SCORE = drSCENICAREA["SCENICAREA_SCORE"].TryParseToDouble();
            }
            if (drSCENICAREA["SCENICAREA_EVALUATENUM"].ToString() != "")
            {
                scenicareaModel.SCENICAREA_EVALUATENUM = drSCENICAREA["SCENICAREA_EVALUATENUM"].TryParseToInt();
            }
            scenicareaModel.SCENICAREA_PHONE = drSCENICAREA["SCENICAREA_PHONE"].ToString();
            scenicareaModel.SCENICAREA_EMAIL = drSCENICAREA["SCENICAREA_EMAIL"].ToString();
            scenicareaModel.SCENICAREA_WEBSITE = drSCENICAREA["SCENICAREA_WEBSITE"].ToString();
            if (drSCENICAREA["SCENICAREA_STATE"].ToString() != "")
            {
                // State is parsed as short. The value 0 is the one DeleteSCENICAREA writes.
                scenicareaModel.SCENICAREA_STATE = drSCENICAREA["SCENICAREA_STATE"].TryParseToShort();
            }
            if (drSCENICAREA["STAFF_ID"].ToString() != "")
            {
                scenicareaModel.STAFF_ID = drSCENICAREA["STAFF_ID"].TryParseToInt();
            }
            scenicareaModel.STAFF_NAME = drSCENICAREA["STAFF_NAME"].ToString();
            if (drSCENICAREA["OPERATE_DATE"].ToString() != "")
            {
                scenicareaModel.OPERATE_DATE = drSCENICAREA["OPERATE_DATE"].TryParseToDateTime();
            }
            scenicareaModel.SCENICAREA_DESC = drSCENICAREA["SCENICAREA_DESC"].ToString();


        }
        /// <summary>
        /// 获取SCENICAREAModel详情
        /// </summary>
        /// <param name="transaction">数据库连接对象</param>
        /// <param name="SCENICAREAId">景区编码</param>
        /// <remarks>景区编码返回SCENICAREAModel</remarks>
        public static SCENICAREAModel GetSCENICAREADetail(Transaction transaction, int SCENICAREAId)
        {
            // The result is never null. When no row matches, the caller gets this fresh model with
            // nothing bound and no image list loaded.
            SCENICAREAModel scenicareaModel = new SCENICAREAModel();
            //where条件
            string qryenv = "WHERE SCENICAREA_ID = " + SCENICAREAId.ToString();

            //获取该用户操作对象信息
            APPMANAGE appmanageDB = new APPMANAGE(transaction);
            string sql = "SELECT * FROM MOBILESERVICE_PLATFORM.T_SCENICAREA " + qryenv;
            // When a row is found, it is bound first, and then ImageList is filled by
            // PictureHelper. The lookup uses a fixed code, the bound SCENICAREA_ID and the table
            // name "T_SCENICAREA", so the binding must come before the picture lookup.
            DataTable tableSCENICAREA = appmanageDB.ExecuteDataTable(sql, null, 0, 0);
            //遍历数据行
            if (tableSCENICAREA.Rows.Count > 0)
            {
                //绑定数据行到Model类
                BindDataRowToModel(tableSCENICAREA.Rows[0], scenicareaModel);
                //获取附属数据信息
                scenicareaModel.ImageList = PictureHelper.GetPictureList(transaction
                    , "1305"
                    , scenicareaModel.SCENICAREA_ID.Value
                    , "T_SCENICAREA", "", "");

            }


            return scenicareaModel;
        }
        /// <summary>
        /// 景区信息同步
        /// </summary>
        /// <param name="transaction">数据库连接对象</param>
        /// <param name="scenicareaModel">景区Model</param>
        /// <remarks>增加修改景区数据信息</remarks>
        public static bool SynchroSCENICAREA(Transaction transaction, SCENICAREAModel scenicareaModel)
        {
            // flage stays true. The method returns false only when the model carries an id that no
            // row has. Exceptions from the database calls propagate to the caller.
            bool flage = true;

            #region 存储过程数据
            //拼接sql语句
            string sql = "";
            //传入参数
            List<string> igorColumn = new List<string>();
            //处理特殊字段
            Dictionary<string, string> Special = new Dictionary<string, string>();

            //存储过程数据
            String table = "MOBILESERVICE_PLATFORM.T_SCENICAREA";
            // key and seq are passed to the SQL generator, and seq also names the sequence that is
            // read below when a new id is needed.
            String key = "SCENICAREA_ID";
            String seq = "SEQ_SCENICAREA";
            //同步的表示在处理物理端数据库的操作
            APPMANAGE appmanageDB = new APPMANAGE(transaction);

            //同步对象传入信息
            igorColumn.Add("PROVINCE_CODES");
            // The plural filter lists and ImageList are not columns of this table, so they are
            // left out of the generated insert or update. Pictures are stored through
            // PictureHelper, not here.
            igorColumn.Add("SCENICAREA_TYPES");
            igorColumn.Add("SCENICAREA_LEVELS");
            igorColumn.Add("SCENICAREA_STATES");
            igorColumn.Add("ImageList");

            #endregion
            //编码是否为空
            if (scenicareaModel.SCENICAREA_ID.HasValue)
            {
                //编辑查询语句
                string editSql = " WHERE SCENICAREA_ID = " + scenicareaModel.SCENICAREA_ID.ToString();

                // This existence check means that saving with an unknown id returns false instead
                // of inserting a row under that id.
                DataTable dt = appmanageDB.ExecuteDataTable("SELECT * FROM MOBILESERVICE_PLATFORM.T_SCENICAREA" + editSql, null, 0, 0);
                //判断是否可以编辑
                if (dt.Rows.Count > 0)
                {
                    // Mode 1 together with editSql produces an update limited to this id. Mode 0
                    // below produces an insert.
                    sql = OperationDataHelper<SCENICAREAModel>.GetTableExcuteSQL(scenicareaModel, 1, table, key, seq, Special, igorColumn, editSql);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                //获取唯一标识码
                DataTable dt = appmanageDB.ExecuteDataTable("SELECT " + seq + ".NEXTVAL FROM DUAL", null, 0, 0);
                // The new id from the sequence is written into the caller's model before the
                // insert is generated, so the caller can read the assigned id after the call.
                scenicareaModel.SCENICAREA_ID = dt.Rows[0][0].TryParseToInt();
                //生成sql
                sql = OperationDataHelper<SCENICAREAModel>.GetTableExcuteSQL(scenicareaModel, 0, table, key, seq, Special, igorColumn, "");
            }

            //执行保存
            appmanageDB.ExecuteNonQuery(sql, null);


            return flage;
        }
        /// <summary>
        /// 删除景区数据
        /// </summary>
        /// <param name="transaction">数据库连接对象</param>
        /// <param name="SCENICAREAId">景区编码</param>
        public static bool DeleteSCENICAREA(Transaction transaction, int? SCENICAREAId)
        {
            // The method returns false for a null id, without touching the database, and also when
            // no row was updated.
            bool flage = false;

            //景区编码是否为空
            if (SCENICAREAId.HasValue)
            {
                //执行前台删除
                string sql = "UPDATE MOBILESERVICE_PLATFORM.T_SCENICAREA SET SCENICAREA_STATE = 0 WHERE SCENICAREA_ID = " + SCENICAREAId;
                APPMANAGE appmanageDB = new APPMANAGE(transaction);
                // Deleting is a soft delete that sets the state to 0. ExecuteNonQuery's
                // affected-row count above zero means the id exists, and a row that is already at
                // state 0 still counts as updated.
                if (appmanageDB.ExecuteNonQuery(sql, null) > 0)
                {
                    flage = true;
                }
            }

            return flage;
        }


    }
}
