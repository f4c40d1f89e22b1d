/*
 * Reads and writes rows of the MOBILESERVICE_PLATFORM.T_RTNOTICEINFO table through an APPMANAGE
 * object bound to the caller's transaction. The list query first builds a SQL WHERE clause from
 * the search model. That clause includes IN clauses made from the comma-separated plural
 * properties. The keyword filter, sorting and paging then run in memory on the loaded DataTable,
 * and each remaining row is mapped through BindDataRowToModel. The detail query uses the same row
 * mapping. Saving updates a row whose id already exists, or takes a new id from a sequence and
 * inserts.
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
    /// RTNOTICEINFOHelper
    /// </summary>
    public class RTNOTICEINFOHelper
    {
        /// <summary>
        /// 获取RTNOTICEINFOModel数据集
        /// </summary>
        /// <param name="transaction">数据库连接对象</param>
        /// <param name="searchModel">搜索条件Model</param>
        /// <remarks>通知栏设置DataTable数据集（通知栏设置类型、通知栏设置名称、公众ID）</remarks>
        public static List<RTNOTICEINFOModel> GetRTNOTICEINFOList(Transaction transaction, SearchModel<RTNOTICEINFOModel> searchModel)
        {
            // This overload has no use for the total, so it passes a throwaway variable, and
            // callers get only the requested page.
            int TotalCount = 0;

            return GetRTNOTICEINFOList(transaction, ref TotalCount, searchModel);
        }
        /// <summary>
        /// 获取RTNOTICEINFOModel数据集
        /// </summary>
        /// <param name="transaction">数据库连接对象</param>
        /// <param name="TotalCount">总行数</param>
        /// <param name="searchModel">搜索条件Model</param>
        /// <remarks>通知栏设置DataTable数据集（通知栏设置类型、通知栏设置名称、公众ID）</remarks>
        public static List<RTNOTICEINFOModel> GetRTNOTICEINFOList(Transaction transaction, ref int TotalCount, SearchModel<RTNOTICEINFOModel> searchModel)
        {
            List<RTNOTICEINFOModel> rtnoticeinfoList = new List<RTNOTICEINFOModel>();

            #region 条件

            string qryenv = "";
            string keywordWhere = "";
            if (searchModel.SearchParameter != null)
            {
                // The five plural list properties are kept out of the generic builder because they
                // become IN clauses below. The builder's result has no WHERE keyword, so it is
                // prefixed here.
                qryenv = OperationDataHelper<RTNOTICEINFOModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "",
                    new string[] { "NOTICEINFO_IDS", "APPGUIDS", "WECHATAPP_APPIDS", "MEMBERSHIP_TYPES", "MEMBERSHIP_IDS" });
                if (qryenv != "")
                {
                    qryenv = " WHERE " + qryenv;
                }

                // Each list filter starts with WHERE when nothing came before it and with AND
                // otherwise. Numeric lists go through ToNumberList, so "3, x,5" becomes IN (3,5).
                if (searchModel.SearchParameter.NOTICEINFO_IDS.TryParseToString() != "")
                {
                    qryenv += (qryenv == "" ? " WHERE " : " AND ") + "NOTICEINFO_ID IN (" + ToNumberList(searchModel.SearchParameter.NOTICEINFO_IDS.TryParseToString()) + ")";
                }
                if (searchModel.SearchParameter.APPGUIDS.TryParseToString() != "")
                {
                    // Text lists are quoted item by item: single quotes are doubled and each comma
                    // becomes ',' so "a,b" gives IN ('a','b'). Unlike the numeric lists, spaces
                    // around the items are kept.
                    qryenv += (qryenv == "" ? " WHERE " : " AND ") + "APPGUID IN ('" + searchModel.SearchParameter.APPGUIDS.Replace("'", "''").Replace(",", "','") + "')";
                }
                if (searchModel.SearchParameter.WECHATAPP_APPIDS.TryParseToString() != "")
                {
                    qryenv += (qryenv == "" ? " WHERE " : " AND ") + "WECHATAPP_APPID IN ('" + searchModel.SearchParameter.WECHATAPP_APPIDS.Replace("'", "''").Replace(",", "','") + "')";
                }
                if (searchModel.SearchParameter.MEMBERSHIP_TYPES.TryParseToString() != "")
                {
                    qryenv += (qryenv == "" ? " WHERE " : " AND ") + "MEMBERSHIP_TYPE IN ('" + searchModel.SearchParameter.MEMBERSHIP_TYPES.Replace("'", "''").Replace(",", "','") + "')";
                }
                if (searchModel.SearchParameter.MEMBERSHIP_IDS.TryParseToString() != "")
                {
                    qryenv += (qryenv == "" ? " WHERE " : " AND ") + "MEMBERSHIP_ID IN (" + ToNumberList(searchModel.SearchParameter.MEMBERSHIP_IDS.TryParseToString()) + ")";
                }
            }

            #endregion

            //获取该用户操作对象信息
            APPMANAGE appmanageDB = new APPMANAGE(transaction);

            // qryenv is either empty or starts with a space, so it can be joined straight after
            // the table name.
            string sql = "SELECT * FROM MOBILESERVICE_PLATFORM.T_RTNOTICEINFO" + qryenv;
            // The whole SQL-filtered result is loaded here, because the keyword filter, sorting
            // and paging below work on this DataTable in memory.
            DataTable tableRTNOTICEINFO = appmanageDB.ExecuteDataTable(sql, null, 0, 0);
            //关键字查询
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                string[] keys = searchModel.keyWord.Key.Split(',');
                foreach (string key in keys)
                {
                    // keyWord.Key may name several columns, separated by commas. Each column gets
                    // a LIKE on the same Value, and the parts are joined with or, in DataView
                    // RowFilter syntax. For example, Key "APPGUID,STAFF_NAME" with Value "ab"
                    // gives "APPGUID like '%ab%' or STAFF_NAME like '%ab%'".
                    keywordWhere += (keywordWhere == "" ? "" : " or ") + key + " like '%" + searchModel.keyWord.Value + "%'";
                }
            }
            if (keywordWhere != "")
            {
                tableRTNOTICEINFO.DefaultView.RowFilter = keywordWhere;
            }
            //排序及分页
            tableRTNOTICEINFO.DefaultView.Sort = searchModel.SortStr;
            // ToTable copies the filtered, sorted view into a new table, so the row count below
            // reflects the keyword filter.
            tableRTNOTICEINFO = tableRTNOTICEINFO.DefaultView.ToTable();
            // The count is taken before paging, so it is the total number of matches, not the size
            // of one page.
            TotalCount = tableRTNOTICEINFO.Rows.Count;
            // Paging is handed to CommonHelper with the page size and page index from the search
            // model.
            tableRTNOTICEINFO = CommonHelper.GetDataTableWithPageSize(tableRTNOTICEINFO, searchModel.PageSize, searchModel.PageIndex);
            //遍历数据行
            foreach (DataRow drRTNOTICEINFO in tableRTNOTICEINFO.Rows)
            {
                RTNOTICEINFOModel rtnoticeinfoModel = new RTNOTICEINFOModel();

                BindDataRowToModel(drRTNOTICEINFO, rtnoticeinfoModel);

                rtnoticeinfoList.Add(rtnoticeinfoModel);
            }

            return rtnoticeinfoList;
        }

        /// <summary>
        /// 保留逗号分隔列表中的数字项
        /// </summary>
        /// <param name="values">逗号分隔的编码列表</param>
        private static string ToNumberList(string values)
        {
            // number only receives the parse result. The filter keeps each trimmed item's own
            // text, so "1.50" stays "1.50" in the SQL, and empty input yields an empty string.
            decimal number;
            return string.Join(",", values.Split(',').Select(v => v.Trim()).Where(v => decimal.TryParse(v, out number)));
        }

        /// <summary>
        /// 获取RTNOTICEINFOModel数据集
        /// </summary>
        /// <param name="drRTNOTICEINFO">通知栏设置数据行</param>
        /// <param name="rtnoticeinfoModel">通知栏设置Model</param>
        public static void BindDataRowToModel(DataRow drRTNOTICEINFO, RTNOTICEINFOModel rtnoticeinfoModel)
        {
            //获取通知栏设置Model数据
            if (drRTNOTICEINFO["RTNOTICEINFO_ID"].ToString() != "")
            {
                // Numeric and date columns are assigned only when the cell's text is non-empty, so
                // a DBNull cell leaves the property at its default. String columns are always
                // assigned, and DBNull becomes "".
                rtnoticeinfoModel.RTNOTICEINFO_ID = drRTNOTICEINFO["RTNOTICEINFO_ID"].TryParseToInt();
            }
            if (drRTNOTICEINFO["NOTICEINFO_ID"].ToString() != "")
            {
                rtnoticeinfoModel.NOTICEINFO_ID = drRTNOTICEINFO["NOTICEINFO_ID"].TryParseToInt();
            }
            rtnoticeinfoModel.APPGUID = drRTNOTICEINFO["APPGUID"].ToString();
            rtnoticeinfoModel.WECHATAPP_APPID = drRTNOTICEINFO["WECHATAPP_APPID"].ToString();
            rtnoticeinfoModel.MEMBERSHIP_TYPE = drRTNOTICEINFO["MEMBERSHIP_TYPE"].ToString();
            if (drRTNOTICEINFO["MEMBERSHIP_ID"].ToString() != "")
            {
                rtnoticeinfoModel.MEMBERSHIP_ID = drRTNOTICEINFO["MEMBERSHIP_ID"].TryParseToInt();
            }
            if (drRTNOTICEINFO["STAFF_ID"].ToString() != "")
            {
                rtnoticeinfoModel.STAFF_ID = drRTNOTICEINFO["STAFF_ID"].TryParseToInt();
            }
            rtnoticeinfoModel.STAFF_NAME = drRTNOTICEINFO["STAFF_NAME"].ToString();
            if (drRTNOTICEINFO["OPERATE_DATE"].ToString() != "")
            {
                rtnoticeinfoModel.OPERATE_DATE = drRTNOTICEINFO["OPERATE_DATE"].TryParseToDateTime();
            }


        }
        /// <summary>
        /// 获取RTNOTICEINFOModel详情
        /// </summary>
        /// <param name="transaction">数据库连接对象</param>
        /// <param name="RTNOTICEINFOId">通知栏设置编码</param>
        /// <remarks>通知栏设置编码返回RTNOTICEINFOModel</remarks>
        public static RTNOTICEINFOModel GetRTNOTICEINFODetail(Transaction transaction, int RTNOTICEINFOId)
        {
            // The result is never null. When no row matches, the caller gets this freshly
            // constructed model with nothing bound to it.
            RTNOTICEINFOModel rtnoticeinfoModel = new RTNOTICEINFOModel();
            //where条件
            string qryenv = "WHERE RTNOTICEINFO_ID = " + RTNOTICEINFOId.ToString();

            //获取该用户操作对象信息
            APPMANAGE appmanageDB = new APPMANAGE(transaction);
            // The id is an int, so the WHERE clause can only hold a number.
            string sql = "SELECT * FROM MOBILESERVICE_PLATFORM.T_RTNOTICEINFO " + qryenv;
            DataTable tableRTNOTICEINFO = appmanageDB.ExecuteDataTable(sql, null, 0, 0);
            //遍历数据行
            if (tableRTNOTICEINFO.Rows.Count > 0)
            {
                //绑定数据行到Model类
                BindDataRowToModel(tableRTNOTICEINFO.Rows[0], rtnoticeinfoModel);
            }


            return rtnoticeinfoModel;
        }
        /// <summary>
        /// 通知栏设置信息同步
        /// </summary>
        /// <param name="transaction">数据库连接对象</param>
        /// <param name="rtnoticeinfoModel">通知栏设置Model</param>
        /// <remarks>增加修改通知栏设置数据信息</remarks>
        public static bool SynchroRTNOTICEINFO(Transaction transaction, RTNOTICEINFOModel rtnoticeinfoModel)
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
            String table = "MOBILESERVICE_PLATFORM.T_RTNOTICEINFO";
            // key and seq are passed to the SQL generator, and seq also names the sequence that is
            // read below when a new id is needed.
            String key = "RTNOTICEINFO_ID";
            String seq = "SEQ_RTNOTICEINFO";
            //同步的表示在处理物理端数据库的操作
            APPMANAGE appmanageDB = new APPMANAGE(transaction);

            //同步对象传入信息
            igorColumn.Add("NOTICEINFO_IDS");
            // These plural properties are search-only list filters, not table columns, so they are
            // left out of the generated statement.
            igorColumn.Add("APPGUIDS");
            igorColumn.Add("WECHATAPP_APPIDS");
            igorColumn.Add("MEMBERSHIP_TYPES");
            igorColumn.Add("MEMBERSHIP_IDS");

            #endregion
            //编码是否为空
            if (rtnoticeinfoModel.RTNOTICEINFO_ID.HasValue)
            {
                //编辑查询语句
                string editSql = " WHERE RTNOTICEINFO_ID = " + rtnoticeinfoModel.RTNOTICEINFO_ID.ToString();

                // This existence check means that saving with an unknown id returns false instead
                // of inserting a row under that id.
                DataTable dt = appmanageDB.ExecuteDataTable("SELECT * FROM MOBILESERVICE_PLATFORM.T_RTNOTICEINFO" + editSql, null, 0, 0);
                //判断是否可以编辑
                if (dt.Rows.Count > 0)
                {
                    // Mode 1 together with editSql produces an update limited to this id. Mode 0
                    // below produces an insert.
                    sql = OperationDataHelper<RTNOTICEINFOModel>.GetTableExcuteSQL(rtnoticeinfoModel, 1, table, key, seq, Special, igorColumn, editSql);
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
                // The new id is written into the caller's model before the SQL is built. The
                // insert therefore carries it, and the caller can read it after the call.
                rtnoticeinfoModel.RTNOTICEINFO_ID = dt.Rows[0][0].TryParseToInt();
                //生成sql
                sql = OperationDataHelper<RTNOTICEINFOModel>.GetTableExcuteSQL(rtnoticeinfoModel, 0, table, key, seq, Special, igorColumn, "");
            }

            //执行保存
            appmanageDB.ExecuteNonQuery(sql, null);


            return flage;
        }
        /// <summary>
        /// 删除RTNOTICEINFOModel数据
        /// </summary>
        /// <param name="transaction">数据库连接对象</param>
        /// <param name="RTNOTICEINFOId">通知栏设置编码</param>
        /// <remarks>通知栏设置编码</remarks>
        public static bool DeleteRTNOTICEINFO(Transaction transaction, int? RTNOTICEINFOId)
        {
            bool flage = false;

            return flage;
        }

    }
}
