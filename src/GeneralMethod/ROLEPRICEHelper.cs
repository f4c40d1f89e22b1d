/*
 * Reads, writes and logically deletes rows of SELLER_STORAGE.T_ROLEPRICE through a SELLERPROINST
 * built on the caller's transaction. The list query builds its WHERE clause in SQL, then filters
 * by keyword, sorts and pages the returned DataTable in memory. Each remaining row is mapped to a
 * model by BindDataRowToModel, which the single-row lookup also uses. The sync method updates when
 * the model carries an ID, first copying the current row into SELLER_HISTORY.T_ROLEPRICE.
 * Otherwise it draws a new ID from SEQ_ROLEPRICE and inserts. The methods keep no state between
 * calls, and each creates its own SELLERPROINST.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HZQR.Common;
using SuperMap.RealEstate.Seller.Storage.Business;
using SuperMap.RealEstate.ServiceModel;
using System.Data;
using AlsaRen.Common.Model;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// Static helpers only; every method takes the caller's Transaction and builds its
    /// SELLERPROINST from it, so reads and writes here run within that transaction.
    /// </summary>
    public class ROLEPRICEHelper
    {
        /// <summary>
        /// 获取ROLEPRICE【角色定价管理】
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public static List<ROLEPRICEModel> GetROLEPRICEList(Transaction transaction, ref int TotalCount, SearchModel<ROLEPRICEModel> searchModel)
        {
            List<ROLEPRICEModel> list = new List<ROLEPRICEModel>();
            string WhereSQL = "";
            string KeyWordWhere = "";
            if (searchModel.SearchParameter != null)
            {
                string _where = "";
                // The two list-valued ID properties are named in the array handed to GetWhereSQL
                // and are turned into IN clauses below instead. The helper's result is used
                // without a WHERE keyword, so one is prefixed here when it is non-empty.
                WhereSQL = OperationDataHelper<ROLEPRICEModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, _where, new string[] { "SELLERCOMMODITY_IDS", "SUPPLIER_IDS" });
                if (WhereSQL != "")
                {
                    WhereSQL = " WHERE " + WhereSQL;
                }
                if (searchModel.SearchParameter.SELLERCOMMODITY_IDS.TryParseToString() != "")
                {
                    // Joins with WHERE or AND depending on whether a condition already exists.
                    // Example: SELLERCOMMODITY_IDS of "5, x, 9" adds SELLERCOMMODITY_ID IN (5,9).
                    WhereSQL = WhereSQL + (WhereSQL == "" ? " WHERE " : " AND ") + "SELLERCOMMODITY_ID IN (" + GetSafeIdList(searchModel.SearchParameter.SELLERCOMMODITY_IDS.TryParseToString()) + ")";
                }
                if (searchModel.SearchParameter.SUPPLIER_IDS.TryParseToString() != "")
                {
                    WhereSQL = WhereSQL + (WhereSQL == "" ? " WHERE " : " AND ") + "SUPPLIER_ID IN (" + GetSafeIdList(searchModel.SearchParameter.SUPPLIER_IDS.TryParseToString()) + ")";
                }
            }

            SELLERPROINST cInst = new SELLERPROINST(transaction);
            
            // No space is added before WhereSQL because every non-empty value built above already
            // starts with " WHERE ".
            DataTable dtROLEPRICE = cInst.ExecuteDataTable("SELECT * FROM SELLER_STORAGE.T_ROLEPRICE" + WhereSQL);

            //判断关键词Key是否为空
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                string[] keyArray = searchModel.keyWord.Key.Split(',');
                foreach (string key in keyArray)
                {
                    // Each comma-separated column name in Key becomes one LIKE test on the same
                    // value, and the tests are joined with "or", with single quotes in the value
                    // doubled. Example: Key "BARCODE,ROLEPRICE_NAME" and Value "ab" give BARCODE
                    // like '%ab%' or ROLEPRICE_NAME like '%ab%'.
                    KeyWordWhere += (KeyWordWhere == "" ? "" : " or ") + key + " like '%" + searchModel.keyWord.Value?.Replace("'", "''") + "%'";
                }
            }
            if (KeyWordWhere != "")
            {
                // The row filter works on the in-memory rows, so it can only narrow what the SQL
                // query already returned.
                dtROLEPRICE.DefaultView.RowFilter = KeyWordWhere;
            }
            //将DataTable 排序
            dtROLEPRICE.DefaultView.Sort = searchModel.SortStr;
            // ToTable copies out the filtered, sorted view, so the counting and paging below see
            // only those rows and in that order.
            dtROLEPRICE = dtROLEPRICE.DefaultView.ToTable();

            //分页
            TotalCount = dtROLEPRICE.Rows.Count;
            // TotalCount was taken from the whole filtered table just before paging, so it reports
            // every match, not just the rows of the requested page.
            dtROLEPRICE = CommonHelper.GetDataTableWithPageSize(dtROLEPRICE, searchModel.PageSize, searchModel.PageIndex);
            //将DataTable数据添加到Model中
            foreach (DataRow drROLEPRICE in dtROLEPRICE.Rows)
            {
                ROLEPRICEModel rolepriceModel = new ROLEPRICEModel();
                BindDataRowToModel(drROLEPRICE, rolepriceModel);
                list.Add(rolepriceModel);
            }
            return list;
        }

        /// <summary>
        /// 只保留逗号分隔的数字ID
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        private static string GetSafeIdList(string ids)
        {
            long id;
            // Each comma-separated piece is trimmed and kept only if it parses as a long, and the
            // kept pieces are rejoined with commas. Example: " 12, ab,7" yields "12,7". Input with
            // no numeric piece yields an empty string.
            return string.Join(",", ids.Split(',').Select(s => s.Trim()).Where(s => long.TryParse(s, out id)));
        }


        /// <summary>
        /// 将DataRow数据转换为Model数据【角色定价管理】
        /// </summary>
        /// <param name="drROLEPRICE"></param>
        /// <param name="rolepriceModel"></param>
        public static void BindDataRowToModel(DataRow drROLEPRICE, ROLEPRICEModel rolepriceModel)
        {
            // Numeric columns are assigned only when the cell's text is non-empty. A DBNull cell
            // prints as an empty string, so the model property keeps its prior value. Text columns
            // such as COMMODITY_CODE are copied unconditionally, so DBNull becomes an empty
            // string.
            if (drROLEPRICE["ROLEPRICE_ID"].ToString() != "")
            {
                rolepriceModel.ROLEPRICE_ID = drROLEPRICE["ROLEPRICE_ID"].TryParseToInt();;
            }
            if (drROLEPRICE["SELLER_ID"].ToString() != "")
            {
                rolepriceModel.SELLER_ID = drROLEPRICE["SELLER_ID"].TryParseToInt();;
            }
            if (drROLEPRICE["SUPPLIER_ID"].ToString() != "")
            {
                rolepriceModel.SUPPLIER_ID = drROLEPRICE["SUPPLIER_ID"].TryParseToInt();;
            }
            if (drROLEPRICE["SELLERCOMMODITY_ID"].ToString() != "")
            {
                rolepriceModel.SELLERCOMMODITY_ID = drROLEPRICE["SELLERCOMMODITY_ID"].TryParseToInt();;
            }
            rolepriceModel.COMMODITY_CODE = drROLEPRICE["COMMODITY_CODE"].ToString();
            rolepriceModel.BARCODE = drROLEPRICE["BARCODE"].ToString();
            rolepriceModel.ROLEPRICE_NAME = drROLEPRICE["ROLEPRICE_NAME"].ToString();
            if (drROLEPRICE["COMMODITY_BOXSELLPRICE"].ToString() != "")
            {
                rolepriceModel.COMMODITY_BOXSELLPRICE = drROLEPRICE["COMMODITY_BOXSELLPRICE"].TryParseToDouble();;
            }
            if (drROLEPRICE["SELLTAXPRICE"].ToString() != "")
            {
                rolepriceModel.SELLTAXPRICE = drROLEPRICE["SELLTAXPRICE"].TryParseToDouble();;
            }
            if (drROLEPRICE["SELLPRICE"].ToString() != "")
            {
                rolepriceModel.SELLPRICE = drROLEPRICE["SELLPRICE"].TryParseToDouble();;
            }
            if (drROLEPRICE["SELLDUTY_PARAGRAPH"].ToString() != "")
            {
                rolepriceModel.SELLDUTY_PARAGRAPH = drROLEPRICE["SELLDUTY_PARAGRAPH"].TryParseToDouble();;
            }
            if (drROLEPRICE["COMMODITY_BOXCOSTPRICE"].ToString() != "")
            {
                rolepriceModel.COMMODITY_BOXCOSTPRICE = drROLEPRICE["COMMODITY_BOXCOSTPRICE"].TryParseToDouble();;
            }
            if (drROLEPRICE["COSTTAXPRICE"].ToString() != "")
            {
                rolepriceModel.COSTTAXPRICE = drROLEPRICE["COSTTAXPRICE"].TryParseToDouble();;
            }
            if (drROLEPRICE["COSTPRICE"].ToString() != "")
            {
                rolepriceModel.COSTPRICE = drROLEPRICE["COSTPRICE"].TryParseToDouble();;
            }
            if (drROLEPRICE["DUTY_PARAGRAPH"].ToString() != "")
            {
                rolepriceModel.DUTY_PARAGRAPH = drROLEPRICE["DUTY_PARAGRAPH"].TryParseToDouble();;
            }
            rolepriceModel.ROLEPRICE_DESC = drROLEPRICE["ROLEPRICE_DESC"].ToString();
            if (drROLEPRICE["WAREHOUSE_ID"].ToString() != "")
            {
                rolepriceModel.WAREHOUSE_ID = drROLEPRICE["WAREHOUSE_ID"].TryParseToInt();;
            }
            rolepriceModel.WAREHOUSE_NAME = drROLEPRICE["WAREHOUSE_NAME"].ToString();
            if (drROLEPRICE["BOXENTRY_COUNT"].ToString() != "")
            {
                rolepriceModel.BOXENTRY_COUNT = drROLEPRICE["BOXENTRY_COUNT"].TryParseToInt();;
            }
            if (drROLEPRICE["UPPER_STATE"].ToString() != "")
            {
                // UPPER_STATE is parsed as a short, unlike the int and double columns before it.
                rolepriceModel.UPPER_STATE = drROLEPRICE["UPPER_STATE"].TryParseToShort();;
            }
        }


        /// <summary>
        /// 获取单条角色定价信息的信息【角色定价管理】
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ROLEPRICEId"></param>
        /// <returns></returns>
        public static ROLEPRICEModel GetROLEPRICEDetail(Transaction transaction, int ROLEPRICEId)
        {
            ROLEPRICEModel rolepriceModel = new ROLEPRICEModel();
            // The int ID is formatted straight into the clause. The query below adds the space
            // between the table name and this clause.
            string WhereSQL = "WHERE ROLEPRICE_ID = " + ROLEPRICEId.ToString();
            SELLERPROINST cInst = new SELLERPROINST(transaction);
            DataTable dtROLEPRICE = cInst.ExecuteDataTable("SELECT * FROM SELLER_STORAGE.T_ROLEPRICE " + WhereSQL);
            // When no row matches, the freshly constructed model is returned unpopulated rather
            // than null, so callers must inspect its fields to detect a miss.
            if (dtROLEPRICE.Rows.Count > 0)
            {
                //将DataRow数据转换为Model数据
                BindDataRowToModel(dtROLEPRICE.Rows[0], rolepriceModel);
            }
            return rolepriceModel;
        }

        /// <summary>
        /// 同步ROLEPRICE【角色定价管理】
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="rolepriceModel"></param>
        /// <returns></returns>
        public static bool SynchroROLEPRICE(Transaction transaction, ROLEPRICEModel rolepriceModel)
        {
            //定义变量
            bool flag = true;
            string ExeSQL;
            List<string> IgnoreColumnNames = new List<string>();//需要忽略的表的列名
            Dictionary<string, string> dicZS_SpecialValue = new Dictionary<string, string>();//需要特殊处理的值
            string TableName = "SELLER_STORAGE.T_ROLEPRICE";
            string PrimaryKeyColumnName = "ROLEPRICE_ID";
            string SeqName = "SEQ_ROLEPRICE";
            SELLERPROINST cInst = new SELLERPROINST(transaction);
            // These list-valued properties serve the search above and are passed to the SQL
            // generator as columns to skip.
            IgnoreColumnNames.Add("SUPPLIER_IDS");
            IgnoreColumnNames.Add("SELLERCOMMODITY_IDS");
            if (rolepriceModel.ROLEPRICE_ID.HasValue)//如果ROLEPRICE_ID有值，说明需要进行修改更新
            {
                string Where = " WHERE ROLEPRICE_ID = " + rolepriceModel.ROLEPRICE_ID.ToString();
                //判断表中是否已经存在要更新的数据
                DataTable dt = cInst.ExecuteDataTable("SELECT * FROM SELLER_STORAGE.T_ROLEPRICE" + Where);
                if (dt.Rows.Count <= 0)
                {
                    // An update was requested for an ID that has no row, so nothing is written,
                    // not even history, and the caller gets false.
                    return false;
                }
                // The mode argument 1 together with the Where clause is used on this update path.
                // The insert path below passes 0 and no Where.
                ExeSQL = OperationDataHelper<ROLEPRICEModel>.GetTableExcuteSQL(rolepriceModel, 1, TableName, PrimaryKeyColumnName, SeqName, dicZS_SpecialValue, IgnoreColumnNames, Where);
                //记录数据的历史
                string SaveHistorySQL = "INSERT INTO SELLER_HISTORY.T_ROLEPRICE (\r\n                            ROLEPRICE_ID,SELLER_ID,SUPPLIER_ID,SELLERCOMMODITY_ID,COMMODITY_CODE,BARCODE,\r\n                            ROLEPRICE_NAME,COMMODITY_BOXSELLPRICE,SELLTAXPRICE,SELLPRICE,SELLDUTY_PARAGRAPH,\r\n                            COMMODITY_BOXCOSTPRICE,COSTTAXPRICE,COSTPRICE,DUTY_PARAGRAPH,ROLEPRICE_DESC,\r\n                            WAREHOUSE_ID,WAREHOUSE_NAME,BOXENTRY_COUNT,UPPER_STATE) \r\n                        SELECT \r\n                            ROLEPRICE_ID,SELLER_ID,SUPPLIER_ID,SELLERCOMMODITY_ID,COMMODITY_CODE,BARCODE,\r\n                            ROLEPRICE_NAME,COMMODITY_BOXSELLPRICE,SELLTAXPRICE,SELLPRICE,SELLDUTY_PARAGRAPH,\r\n                            COMMODITY_BOXCOSTPRICE,COSTTAXPRICE,COSTPRICE,DUTY_PARAGRAPH,\r\n                            TO_CHAR(SYSDATE,'YYYY/MM/DD HH24:MI:SS'),\r\n                            WAREHOUSE_ID,WAREHOUSE_NAME,BOXENTRY_COUNT,UPPER_STATE \r\n                        FROM SELLER_STORAGE.T_ROLEPRICE \r\n                        WHERE ROLEPRICE_ID = " + rolepriceModel.ROLEPRICE_ID;
                // History is written before ExeSQL runs at the end, so the copied row holds the
                // values from before this update. In the history insert, the ROLEPRICE_DESC
                // position receives the current database time formatted as text rather than the
                // row's description.
                cInst.ExecuteNonQuery(SaveHistorySQL);
            }
            else
            {
                DataTable dt = cInst.ExecuteDataTable("SELECT " + SeqName + ".NEXTVAL FROM DUAL");
                // The new sequence value is written back into the caller's model, so after the
                // call the caller can read the key of the inserted row.
                rolepriceModel.ROLEPRICE_ID = dt.Rows[0][0].TryParseToInt();//获取序列值，并赋值给ROLEPRICE_ID
                ExeSQL = OperationDataHelper<ROLEPRICEModel>.GetTableExcuteSQL(rolepriceModel, 0, TableName, PrimaryKeyColumnName, SeqName, dicZS_SpecialValue, IgnoreColumnNames);
            }
            cInst.ExecuteNonQuery(ExeSQL);
            // flag is never changed, so every path that reaches this line reports true. Errors
            // from the executes are not caught in this method.
            return flag;
        }

        /// <summary>
        /// 删除ROLEPRICE【角色定价管理】
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ROLEPRICEId"></param>
        /// <returns></returns>
        public static bool DeleteROLEPRICE(Transaction transaction, int? ROLEPRICEId)
        {
            bool flag = false;
            if (ROLEPRICEId != null)
            {
                // Deletion is logical: the row stays and its ROLEPRICE_STATE is set to 0. A null
                // ID returns false without touching the database, and so does an ID that matches
                // no row.
                string DeleteSQL = "UPDATE SELLER_STORAGE.T_ROLEPRICE SET ROLEPRICE_STATE = 0 WHERE ROLEPRICE_ID = " + ROLEPRICEId;
                SELLERPROINST cInst = new SELLERPROINST(transaction);
                if (cInst.ExecuteNonQuery(DeleteSQL) > 0)
                {
                    flag = true;
                }
            }
            return flag;
        }
    }
}
