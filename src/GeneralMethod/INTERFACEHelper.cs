/*
 * Reads, writes and deletes rows of the interface table through the BINTERFACE business object,
 * and reads the join of interfaces with their response rows. The list queries load matching rows
 * into a DataTable, then filter, sort and page them in memory. Each row is then mapped to a model
 * by the BindDataRowToModel overload that matches the model type. Detail, sync and delete each set
 * INTERFACE_ID on a new BINTERFACE and call Select before reading, updating or deleting, so the
 * key must be set before Select. Every method passes the caller's Transaction to each BINTERFACE
 * it builds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using HZQR.Common;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.FrameWork.Platform.Business;
using BINTERFACE = SuperMap.RealEstate.FrameWork.Platform.Business.INTERFACE;


namespace AlsaRen.Common.GeneralMethod
{
    public class INTERFACEHelper
    {
        #region INTERFACE


        /// <summary>
        /// Only the SearchParameter condition goes to the database through FillDataTable. The
        /// keyword filter, sort and paging are then applied to the returned DataTable in memory, so
        /// TotalCount is the number of rows left after the keyword filter and before paging.
        /// </summary>
        public static List<INTERFACEModel> GetINTERFACEList(Transaction transaction, ref int TotalCount,SearchModel<INTERFACEModel> searchModel)
        {
            List<INTERFACEModel> list = new List<INTERFACEModel>();
            string whereStr = "", keyWordStr = "";
            if (searchModel.SearchParameter!=null)
            {
                // GetWhereSQL builds the condition body, and "WHERE " is prefixed only when that
                // body is non-empty. With no parameters or an empty condition, whereStr stays ""
                // and FillDataTable loads every row.
                whereStr = OperationDataHelper<INTERFACEModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
                if (whereStr != "")
                {
                    whereStr = "WHERE " + whereStr;
                }
            }
            DataTable dt = new BINTERFACE(transaction).FillDataTable(whereStr);

            // Key is a comma-separated list of column names, and Value is matched as a substring
            // in any of them. For example, Key "INTERFACE_NAME,INTERFACE_ROUTE" with Value "user"
            // builds "INTERFACE_NAME like '%user%' or INTERFACE_ROUTE like '%user%'".
            if (searchModel.keyWord!=null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                string likeValue = EscapeLikeValue(searchModel.keyWord.Value);
                foreach (string key in searchModel.keyWord.Key.Split(','))
                {
                    keyWordStr += (keyWordStr == "" ? "" : " or ") + key + " like '%" + likeValue + "%'";
                }
            }

            if (keyWordStr != "")
            {
                // This is a DataColumn expression run on the loaded rows, not SQL, so it can only
                // narrow what FillDataTable already returned.
                dt.DefaultView.RowFilter = keyWordStr;
            }
            dt.DefaultView.Sort = searchModel.SortStr;
            // ToTable copies the filtered and sorted view into a new table, so the count and the
            // paging below see only the kept rows, in sorted order.
            dt = dt.DefaultView.ToTable();
            // Taken before paging, so it reports the full match count rather than the size of one
            // page.
            TotalCount = dt.Rows.Count;
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow dr in dt.Rows)
            {
                INTERFACEModel modelItem = new INTERFACEModel();
                BindDataRowToModel(dr, modelItem);
                list.Add(modelItem);
            }
            return list;
        }


        /// <summary>
        /// Makes a value literal inside a DataColumn LIKE pattern. The wildcard and bracket
        /// characters are each wrapped in brackets, and a single quote is doubled because the value
        /// sits inside a quoted string. For example, "50%" becomes "50[%]", "[a]" becomes
        /// "[[]a[]]", and "O'Neil" becomes "O''Neil". A null value yields "", so the pattern
        /// becomes '%%'.
        /// </summary>
        private static string EscapeLikeValue(string value)
        {
            if (value == null)
            {
                return "";
            }
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                switch (c)
                {
                    case '[':
                    case ']':
                    case '%':
                    case '*':
                        sb.Append('[').Append(c).Append(']');
                        break;
                    case '\'':
                        sb.Append("''");
                        break;
                    default:
                        sb.Append(c);
                        break;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Numeric and date fields are parsed only when the cell's text is non-empty, so a DBNull
        /// cell (whose ToString is "") leaves the model's default value in place. Text fields take
        /// ToString directly, so DBNull becomes "". The row must have every column named here, or
        /// the indexer throws.
        /// </summary>
        public static void BindDataRowToModel(DataRow drINTERFACE, INTERFACEModel interfaceModel)
        {
            if (drINTERFACE["INTERFACE_ID"].ToString() != "")
            {
                interfaceModel.INTERFACE_ID = drINTERFACE["INTERFACE_ID"].TryParseToInt();
            }
            interfaceModel.INTERFACE_NAME = drINTERFACE["INTERFACE_NAME"].ToString();
            interfaceModel.INTERFACE_ROUTE = drINTERFACE["INTERFACE_ROUTE"].ToString();
            interfaceModel.INTERFACE_DOMAINNAME = drINTERFACE["INTERFACE_DOMAINNAME"].ToString();
            interfaceModel.INTERFACE_CONTROLLER = drINTERFACE["INTERFACE_CONTROLLER"].ToString();
            if (drINTERFACE["INTERFACE_ACCEPTVERBS"].ToString() != "")
            {
                interfaceModel.INTERFACE_ACCEPTVERBS = drINTERFACE["INTERFACE_ACCEPTVERBS"].TryParseToShort();
            }
            if (drINTERFACE["OPERATE_DATE"].ToString() != "")
            {
                interfaceModel.OPERATE_DATE = drINTERFACE["OPERATE_DATE"].TryParseToDateTime();
            }
            interfaceModel.INTERFACE_DESC = drINTERFACE["INTERFACE_DESC"].ToString();
        }

        /// <summary>
        /// When Select finds no row, the method returns a new model whose fields are left at their
        /// defaults rather than null. Callers must check the fields, such as INTERFACE_ID, to tell
        /// that nothing was found.
        /// </summary>
        public static INTERFACEModel GetINTERFACEDetail(Transaction transaction,int INTERFACEId)
        {
            INTERFACEModel interfaceModel = new INTERFACEModel();
            BINTERFACE _INTERFACE = new BINTERFACE(transaction);
            _INTERFACE.INTERFACE_ID = INTERFACEId;
            if (_INTERFACE.Select())
            {
                interfaceModel.INTERFACE_ID = _INTERFACE.INTERFACE_ID;
                interfaceModel.INTERFACE_NAME = _INTERFACE.INTERFACE_NAME;
                interfaceModel.INTERFACE_ROUTE = _INTERFACE.INTERFACE_ROUTE;
                interfaceModel.INTERFACE_DOMAINNAME = _INTERFACE.INTERFACE_DOMAINNAME;
                interfaceModel.INTERFACE_CONTROLLER = _INTERFACE.INTERFACE_CONTROLLER;
                interfaceModel.INTERFACE_ACCEPTVERBS = _INTERFACE.INTERFACE_ACCEPTVERBS;
                interfaceModel.OPERATE_DATE = _INTERFACE.OPERATE_DATE;
                interfaceModel.INTERFACE_DESC = _INTERFACE.INTERFACE_DESC;
            }
            return interfaceModel;
        }

        /// <summary>
        /// A model with INTERFACE_ID set is an update. If no row has that key, the method returns
        /// false and inserts nothing. A model without INTERFACE_ID is always inserted, and the
        /// method returns true.
        /// </summary>
        public static bool SynchroINTERFACE(Transaction transaction, INTERFACEModel interfaceModel)
        {
            bool flag = true;
            BINTERFACE _INTERFACE = new BINTERFACE(transaction);
            if (interfaceModel.INTERFACE_ID != null)
            {
                _INTERFACE.INTERFACE_ID = interfaceModel.INTERFACE_ID;
                // Select loads the stored row first, and SynchroModelToObject then overwrites its
                // fields. INTERFACE_ID is not copied by that method, so it stays the key set just
                // above.
                if (_INTERFACE.Select())
                {
                    SynchroModelToObject(_INTERFACE, interfaceModel);
                    _INTERFACE.Update();
                }
                else
                {
                    flag = false;
                }
            }
            else
            {
                SynchroModelToObject(_INTERFACE, interfaceModel);
                _INTERFACE.Insert();
            }
            return flag;
        }

        /// <summary>
        /// Copies every field except INTERFACE_ID. This is a full overwrite: model fields that are
        /// null or empty are written as they are, not skipped, so a partial model clears the stored
        /// values it leaves out.
        /// </summary>
        public static void SynchroModelToObject(BINTERFACE _INTERFACE, INTERFACEModel interfaceModel)
        {
            _INTERFACE.INTERFACE_NAME = interfaceModel.INTERFACE_NAME;
            _INTERFACE.INTERFACE_ROUTE = interfaceModel.INTERFACE_ROUTE;
            _INTERFACE.INTERFACE_DOMAINNAME = interfaceModel.INTERFACE_DOMAINNAME;
            _INTERFACE.INTERFACE_CONTROLLER = interfaceModel.INTERFACE_CONTROLLER;
            _INTERFACE.INTERFACE_ACCEPTVERBS = interfaceModel.INTERFACE_ACCEPTVERBS;
            _INTERFACE.OPERATE_DATE = interfaceModel.OPERATE_DATE;
            _INTERFACE.INTERFACE_DESC = interfaceModel.INTERFACE_DESC;
        }

        /// <summary>
        /// Returns true only when an id is given and Select finds the row. A null id or a missing
        /// row returns false without calling Delete.
        /// </summary>
        public static bool DeleteINTERFACE(Transaction transaction, int? INTERFACEId)
        {
            bool flag = false;
            if (INTERFACEId != null)
            {
                BINTERFACE _INTERFACE = new BINTERFACE(transaction);
                _INTERFACE.INTERFACE_ID = INTERFACEId;
                if (_INTERFACE.Select())
                {
                    _INTERFACE.Delete();
                    flag = true;
                }
            }
            return flag;
        }
        #endregion

        /// <summary>
        /// The implicit join of T_INTERFACE and T_INTERFACERESPONSE yields one row per response, so
        /// an interface with three responses appears three times and one with none does not appear.
        /// Each non-null filter appends an " AND ..." clause. Paging runs only when both PageSize
        /// and PageIndex are given, and TotalCount counts all joined rows before paging.
        /// </summary>
        public static List<INTERFACECombineModel> GetInterfaceCombineList(Transaction transaction, ref int TotalCount, decimal? INTERFACE_ID, string INTERFACE_CONTROLLER, decimal? INTERFACE_ACCEPTVERBS, decimal? STANDARD_TYPE, decimal? INTERFACERESPONSE_ID, string INTERFACERESPONSE_NAME, int? PageIndex, int? PageSize)
        {
            List<INTERFACECombineModel> interfacecombineList = new List<INTERFACECombineModel>();
            string whereStr = "";
            if (INTERFACE_ID != null) whereStr += @" AND A.INTERFACE_ID IN ("+ INTERFACE_ID +")";
            // Quotes are doubled before commas are expanded, so the quotes added around each item
            // are not doubled themselves. For example, "User,Role" becomes IN ('User', 'Role'),
            // and "O'x" becomes IN ('O''x').
            if (!string.IsNullOrWhiteSpace(INTERFACE_CONTROLLER)) whereStr += @" AND A.INTERFACE_CONTROLLER IN ('" + INTERFACE_CONTROLLER.Replace("'", "''").Replace(",", "', '") + "')";
            if (INTERFACE_ACCEPTVERBS != null) whereStr += @" AND A.INTERFACE_ACCEPTVERBS IN (" + INTERFACE_ACCEPTVERBS + ")";
            if (STANDARD_TYPE != null) whereStr += @" AND A.STANDARD_TYPE IN (" + STANDARD_TYPE + ")";
            if (INTERFACERESPONSE_ID != null) whereStr += @" AND B.INTERFACERESPONSE_ID IN (" + INTERFACERESPONSE_ID + ")";
            if (!string.IsNullOrWhiteSpace(INTERFACERESPONSE_NAME)) whereStr += @" AND B.INTERFACERESPONSE_NAME IN ('" + INTERFACERESPONSE_NAME.Replace("'", "''").Replace(",", "', '") + "')";
            // Every clause in whereStr begins with " AND", so it can follow the join condition
            // directly; an empty whereStr leaves just the join.
            string sql = string.Format(@"SELECT 
                    A.INTERFACE_ID,A.INTERFACE_NAME,A.INTERFACE_ROUTE,A.INTERFACE_CONTROLLER,A.INTERFACE_ACCEPTVERBS,
                    A.STANDARD_TYPE,B.INTERFACERESPONSE_ID,B.INTERFACERESPONSE_FORMAT,B.INTERFACERESPONSE_NAME,B.INTERFACERESPONSE_COMMENT 
                FROM 
                    PLATFORM_FRAMEWORK.T_INTERFACE A,
                    PLATFORM_FRAMEWORK.T_INTERFACERESPONSE B 
                WHERE 
                    A.INTERFACE_ID = B.INTERFACE_ID{0}", whereStr);
            DataTable dt = new BINTERFACE(transaction).ExecuteDataTable(sql);
            TotalCount = dt.Rows.Count;
            if (PageSize != null && PageIndex != null)
            {
                dt = CommonHelper.GetDataTableWithPageSize(dt, PageSize.Value, PageIndex.Value);
            }
            foreach (DataRow dr in dt.Rows)
            {
                INTERFACECombineModel modelItem = new INTERFACECombineModel();
                // Overload resolution picks the INTERFACECombineModel version from the static type
                // of modelItem.
                BindDataRowToModel(dr, modelItem);
                interfacecombineList.Add(modelItem);
            }
            return interfacecombineList;
        }

        /// <summary>
        /// Every numeric column is parsed as decimal here, unlike the INTERFACEModel overload,
        /// which uses int and short. Empty cells are skipped in the same way, leaving the model's
        /// defaults.
        /// </summary>
        public static void BindDataRowToModel(DataRow drINTERFACECombine, INTERFACECombineModel interfacecombineModel)
        {
            if (drINTERFACECombine["INTERFACE_ID"].ToString() != "")
            {
                interfacecombineModel.INTERFACE_ID = drINTERFACECombine["INTERFACE_ID"].TryParseToDecimal();
            }
            interfacecombineModel.INTERFACE_NAME = drINTERFACECombine["INTERFACE_NAME"].ToString();
            interfacecombineModel.INTERFACE_ROUTE = drINTERFACECombine["INTERFACE_ROUTE"].ToString();
            interfacecombineModel.INTERFACE_CONTROLLER = drINTERFACECombine["INTERFACE_CONTROLLER"].ToString();
            if (drINTERFACECombine["INTERFACE_ACCEPTVERBS"].ToString() != "")
            {
                interfacecombineModel.INTERFACE_ACCEPTVERBS = drINTERFACECombine["INTERFACE_ACCEPTVERBS"].TryParseToDecimal();
            }
            if (drINTERFACECombine["STANDARD_TYPE"].ToString() != "")
            {
                interfacecombineModel.STANDARD_TYPE = drINTERFACECombine["STANDARD_TYPE"].TryParseToDecimal();
            }
            if (drINTERFACECombine["INTERFACERESPONSE_ID"].ToString() != "")
            {
                interfacecombineModel.INTERFACERESPONSE_ID = drINTERFACECombine["INTERFACERESPONSE_ID"].TryParseToDecimal();
            }
            if (drINTERFACECombine["INTERFACERESPONSE_FORMAT"].ToString() != "")
            {
                interfacecombineModel.INTERFACERESPONSE_FORMAT = drINTERFACECombine["INTERFACERESPONSE_FORMAT"].TryParseToDecimal();
            }
            interfacecombineModel.INTERFACERESPONSE_NAME = drINTERFACECombine["INTERFACERESPONSE_NAME"].ToString();
            interfacecombineModel.INTERFACERESPONSE_COMMENT = drINTERFACECombine["INTERFACERESPONSE_COMMENT"].ToString();
        }

        /// <summary>
        /// Runs the same query and filters as GetInterfaceCombineList, but nests the result instead
        /// of returning flat rows. It makes one INTERFACESubModel per distinct interface, each
        /// holding a list of its response rows. For example, interface 7 with three responses gives
        /// one item with three children. There is no paging, and TotalCount counts interfaces, not
        /// joined rows.
        /// </summary>
        public static List<INTERFACESubModel> GetInterfaceSubList(Transaction transaction, ref int TotalCount, decimal? INTERFACE_ID, string INTERFACE_CONTROLLER, decimal? INTERFACE_ACCEPTVERBS, decimal? STANDARD_TYPE, decimal? INTERFACERESPONSE_ID, string INTERFACERESPONSE_NAME)
        {
            List<INTERFACESubModel> interfacesubList = new List<INTERFACESubModel>();
            string whereStr = "";
            if (INTERFACE_ID != null) whereStr += @" AND A.INTERFACE_ID IN (" + INTERFACE_ID + ")";
            if (!string.IsNullOrWhiteSpace(INTERFACE_CONTROLLER)) whereStr += @" AND A.INTERFACE_CONTROLLER IN ('" + INTERFACE_CONTROLLER.Replace("'", "''").Replace(",", "', '") + "')";
            if (INTERFACE_ACCEPTVERBS != null) whereStr += @" AND A.INTERFACE_ACCEPTVERBS IN (" + INTERFACE_ACCEPTVERBS + ")";
            if (STANDARD_TYPE != null) whereStr += @" AND A.STANDARD_TYPE IN (" + STANDARD_TYPE + ")";
            if (INTERFACERESPONSE_ID != null) whereStr += @" AND B.INTERFACERESPONSE_ID IN (" + INTERFACERESPONSE_ID + ")";
            if (!string.IsNullOrWhiteSpace(INTERFACERESPONSE_NAME)) whereStr += @" AND B.INTERFACERESPONSE_NAME IN ('" + INTERFACERESPONSE_NAME.Replace("'", "''").Replace(",", "', '") + "')";
            string sql = string.Format(@"SELECT 
                    A.INTERFACE_ID,A.INTERFACE_NAME,A.INTERFACE_ROUTE,A.INTERFACE_CONTROLLER,A.INTERFACE_ACCEPTVERBS,
                    A.STANDARD_TYPE,B.INTERFACERESPONSE_ID,B.INTERFACERESPONSE_FORMAT,B.INTERFACERESPONSE_NAME,B.INTERFACERESPONSE_COMMENT 
                FROM 
                    PLATFORM_FRAMEWORK.T_INTERFACE A,
                    PLATFORM_FRAMEWORK.T_INTERFACERESPONSE B 
                WHERE 
                    A.INTERFACE_ID = B.INTERFACE_ID{0}", whereStr);
            DataTable dt = new BINTERFACE(transaction).ExecuteDataTable(sql);
            // ToTable(true, ...) keeps the distinct combinations of the six interface columns.
            // Because every joined row for one interface carries the same A columns, this gives
            // one row per interface.
            foreach (DataRow dr in dt.DefaultView.ToTable(true, "INTERFACE_ID", "INTERFACE_NAME", "INTERFACE_ROUTE", "INTERFACE_CONTROLLER", "INTERFACE_ACCEPTVERBS", "STANDARD_TYPE").Rows)
            {
                INTERFACESubModel modelItem = new INTERFACESubModel();
                BindDataRowToModel(dr, modelItem);
                modelItem.INTERFACERESPONSESubList = new List<INTERFACERESPONSESubModel>();
                // Selects the response rows for this interface from the full joined table,
                // matching on the string form of the parsed id. Because it scans the whole table
                // once per interface, the cost grows with interfaces times rows.
                foreach (DataRow dr2 in dt.Select("INTERFACE_ID = '" + modelItem.INTERFACE_ID.ToString() + "'"))
                {
                    INTERFACERESPONSESubModel interfaceresponsesubModel = new INTERFACERESPONSESubModel();
                    BindDataRowToModel(dr2, interfaceresponsesubModel);
                    modelItem.INTERFACERESPONSESubList.Add(interfaceresponsesubModel);
                }
                interfacesubList.Add(modelItem);
            }
            // Set from the grouped list, so it counts interfaces after grouping.
            TotalCount = interfacesubList.Count;
            return interfacesubList;
        }

        /// <summary>
        /// Maps only the interface columns. The response columns of the same row are mapped by the
        /// INTERFACERESPONSESubModel overload into the child list.
        /// </summary>
        public static void BindDataRowToModel(DataRow drINTERFACESub, INTERFACESubModel interfacesubModel)
        {
            if (drINTERFACESub["INTERFACE_ID"].ToString() != "")
            {
                interfacesubModel.INTERFACE_ID = drINTERFACESub["INTERFACE_ID"].TryParseToDecimal();
            }
            interfacesubModel.INTERFACE_NAME = drINTERFACESub["INTERFACE_NAME"].ToString();
            interfacesubModel.INTERFACE_ROUTE = drINTERFACESub["INTERFACE_ROUTE"].ToString();
            interfacesubModel.INTERFACE_CONTROLLER = drINTERFACESub["INTERFACE_CONTROLLER"].ToString();
            if (drINTERFACESub["INTERFACE_ACCEPTVERBS"].ToString() != "")
            {
                interfacesubModel.INTERFACE_ACCEPTVERBS = drINTERFACESub["INTERFACE_ACCEPTVERBS"].TryParseToDecimal();
            }
            if (drINTERFACESub["STANDARD_TYPE"].ToString() != "")
            {
                interfacesubModel.STANDARD_TYPE = drINTERFACESub["STANDARD_TYPE"].TryParseToDecimal();
            }
        }

        /// <summary>
        /// Maps only the response columns, so child items do not repeat the interface fields that
        /// their parent INTERFACESubModel already holds.
        /// </summary>
        public static void BindDataRowToModel(DataRow drINTERFACERESPONSESub, INTERFACERESPONSESubModel interfaceresponsesubModel)
        {
            if (drINTERFACERESPONSESub["INTERFACERESPONSE_ID"].ToString() != "")
            {
                interfaceresponsesubModel.INTERFACERESPONSE_ID = drINTERFACERESPONSESub["INTERFACERESPONSE_ID"].TryParseToDecimal();
            }
            if (drINTERFACERESPONSESub["INTERFACERESPONSE_FORMAT"].ToString() != "")
            {
                interfaceresponsesubModel.INTERFACERESPONSE_FORMAT = drINTERFACERESPONSESub["INTERFACERESPONSE_FORMAT"].TryParseToDecimal();
            }
            interfaceresponsesubModel.INTERFACERESPONSE_NAME = drINTERFACERESPONSESub["INTERFACERESPONSE_NAME"].ToString();
            interfaceresponsesubModel.INTERFACERESPONSE_COMMENT = drINTERFACERESPONSESub["INTERFACERESPONSE_COMMENT"].ToString();
        }
    }
}
