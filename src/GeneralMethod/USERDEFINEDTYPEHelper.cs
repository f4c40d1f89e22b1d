/*
 * Reads and writes rows of HIGHWAY_STORAGE.T_USERDEFINEDTYPE inside a caller-supplied transaction,
 * and moves commodity rows between these types. The list and detail queries load rows and turn
 * them into models through BindDataRowToModel. The tree builders load the whole table once and
 * then recurse in memory over USERDEFINEDTYPE_PID; the serverpart tree instead joins each type to
 * its serverpart and groups the types by region and serverpart. After each write path changes
 * rows, it posts a download command through PostCommandToSocketService, sending it to the shop
 * codes that SERVERPARTSHOP.GetSPShopCodeSBySPID resolves. Commodity tables are chosen per
 * province by adding the suffix "_" + code whenever that code differs from DefaultPCode.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using HZQR.Common.Common;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.HighWay.Storage.Interface;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 用户定义类型业务数据处理类
    /// </summary>
    public class USERDEFINEDTYPEHelper
    {
        /// <summary>
        /// 全局默认省编码
        /// </summary>
        protected static string DefaultPCode = ConfigurationManager.AppSettings["PROVINCE_CODE"];

        /// <summary>
        /// 获取用户定义类型信息列表
        /// </summary>
        /// <param name="transaction">数据库事务</param>
        /// <param name="TotalCount">返回记录总数</param>
        /// <param name="searchModel">检索参数JOSN对象</param>
        /// <returns>返回用户定义类型信息列表</returns>
        public static List<USERDEFINEDTYPEModel> GetUSERDEFINEDTYPEList(Transaction transaction, ref int TotalCount, SearchModel<USERDEFINEDTYPEModel> searchModel)
        {
            List<USERDEFINEDTYPEModel> userdefinedtypeList = new List<USERDEFINEDTYPEModel>();
            string whereStr = "";
            string filterStr = "";
            if (searchModel.SearchParameter != null)
            {
                // SERVERPARTCODES and ShopNames are left out of the generated conditions, because
                // this file also lists them as non-columns when it writes rows; SERVERPARTCODES is
                // handled separately below.
                whereStr = OperationDataHelper<USERDEFINEDTYPEModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", new string[] { "SERVERPARTCODES", "ShopNames" });
                if (whereStr != "")
                {
                    whereStr = " WHERE " + whereStr;
                }
                // A comma list such as "A,B" becomes SERVERPARTCODE IN ('A','B'). Quotes are
                // doubled first. The clause is joined with WHERE or AND depending on whether
                // GetWhereSQL produced anything.
                if ((searchModel.SearchParameter.SERVERPARTCODES?.TryParseToString() ?? "") != "")
                {
                    whereStr += (whereStr == "" ? " WHERE " : " AND ") + "SERVERPARTCODE IN ('" + searchModel.SearchParameter.SERVERPARTCODES.Replace("'", "''").Replace(",", "','") + "')";
                }
            }
            string strSQL = "SELECT * FROM HIGHWAY_STORAGE.T_USERDEFINEDTYPE" + whereStr;
            DataTable dtUSERDEFINEDTYPE = new HIGHWAYPROINST(transaction).ExecuteDataTable(strSQL);
            // Key holds one or more column names separated by commas, and each one is matched
            // against the same Value and ORed. For example, Key "USERDEFINEDTYPE_NAME,STAFF_NAME"
            // with Value "x" gives "USERDEFINEDTYPE_NAME like '%x%' or STAFF_NAME like '%x%'".
            // This filter runs in memory on the DataView, not in SQL.
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                foreach (string Key in searchModel.keyWord.Key.Split(','))
                {
                    filterStr += (filterStr == "" ? "" : " or ") + Key + " like '%" + searchModel.keyWord.Value + "%'";
                }
            }
            if (filterStr != "")
            {
                dtUSERDEFINEDTYPE.DefaultView.RowFilter = filterStr;
            }
            // ToTable materializes the filtered and sorted view. TotalCount is taken before
            // paging, so it counts every match and not just the page returned.
            dtUSERDEFINEDTYPE.DefaultView.Sort = searchModel.SortStr;
            dtUSERDEFINEDTYPE = dtUSERDEFINEDTYPE.DefaultView.ToTable();
            TotalCount = dtUSERDEFINEDTYPE.Rows.Count;
            //============================================================================
            dtUSERDEFINEDTYPE = CommonHelper.GetDataTableWithPageSize(dtUSERDEFINEDTYPE, searchModel.PageSize, searchModel.PageIndex);
            //============================================================================
            if (dtUSERDEFINEDTYPE.Rows.Count > 0)
            {
                // Stays null when the page has no SERVERPART_ID values, and the ShopNames step is
                // then skipped for every row.
                List<SERVERPARTSHOPModel> serverparShoptModelList = null;
                string spIds = CommonHelper.JoinStrFromDataTable(dtUSERDEFINEDTYPE, "SERVERPART_ID", ",", "");
                if (spIds != "")
                {
                    // One shop query covers every serverpart on the page: only valid shops, up to
                    // 9999 rows. This avoids a query per row.
                    serverparShoptModelList = ServerpartShopHelper.GetSERVERPARTSHOPList(transaction, new SearchModel<SERVERPARTSHOPModel>()
                    {
                        SearchParameter = new SERVERPARTSHOPModel()
                        {
                            SERVERPART_IDS = spIds,
                            ISVALID = 1
                        },
                        PageIndex = 1,
                        PageSize = 9999,
                        SortStr = "SHOPREGION,SHOPSHORTNAME,BUSINESS_STATE"
                    });
                }
                foreach (DataRow drUSERDEFINEDTYPE in dtUSERDEFINEDTYPE.Rows)
                {
                    USERDEFINEDTYPEModel userdefinedtypeModel = new USERDEFINEDTYPEModel();
                    BindDataRowToModel(drUSERDEFINEDTYPE, userdefinedtypeModel);
                    // ShopNames joins, with commas, the names of shops that have the same
                    // SERVERPART_ID and whose SHOPTRADE equals BUSINESSTYPE as text. With no match
                    // the property is left unset.
                    if (serverparShoptModelList != null && serverparShoptModelList.Exists(o => o.SERVERPART_ID == userdefinedtypeModel.SERVERPART_ID && o.SHOPTRADE == userdefinedtypeModel.BUSINESSTYPE.TryParseToString()))
                    {
                        userdefinedtypeModel.ShopNames = string.Join(",", serverparShoptModelList.FindAll(o => o.SHOPTRADE == userdefinedtypeModel.BUSINESSTYPE.TryParseToString() && o.SERVERPART_ID == userdefinedtypeModel.SERVERPART_ID).Select(o => o.SHOPNAME));
                    }
                    userdefinedtypeList.Add(userdefinedtypeModel);
                }
            }
            return userdefinedtypeList;
        }

        /// <summary>
        /// 绑定扫描数据集到用户定义类型模型中
        /// </summary>
        /// <param name="drUSERDEFINEDTYPE">数据行</param>
        /// <param name="userdefinedtypeModel">用户定义类型模型</param>
        public static void BindDataRowToModel(DataRow drUSERDEFINEDTYPE, USERDEFINEDTYPEModel userdefinedtypeModel)
        {
            // Numeric columns are assigned only when their text is not empty; a DBNull column
            // converts to "" and so leaves the model property at its default. Text columns are
            // copied as they are, with null becoming "", and date columns are kept as their string
            // form.
            if (drUSERDEFINEDTYPE["USERDEFINEDTYPE_ID"].ToString() != "")
            {
                userdefinedtypeModel.USERDEFINEDTYPE_ID = drUSERDEFINEDTYPE["USERDEFINEDTYPE_ID"].TryParseToInt();
            }
            if (drUSERDEFINEDTYPE["USERDEFINEDTYPE_PID"].ToString() != "")
            {
                userdefinedtypeModel.USERDEFINEDTYPE_PID = drUSERDEFINEDTYPE["USERDEFINEDTYPE_PID"].TryParseToInt();
            }
            userdefinedtypeModel.USERDEFINEDTYPE_NAME = drUSERDEFINEDTYPE["USERDEFINEDTYPE_NAME"].ToString();
            if (drUSERDEFINEDTYPE["SERVERPART_ID"].ToString() != "")
            {
                userdefinedtypeModel.SERVERPART_ID = drUSERDEFINEDTYPE["SERVERPART_ID"].TryParseToInt();
            }
            userdefinedtypeModel.SERVERPARTCODE = drUSERDEFINEDTYPE["SERVERPARTCODE"].ToString();
            if (drUSERDEFINEDTYPE["SERVERPARTSHOP_ID"].ToString() != "")
            {
                userdefinedtypeModel.SERVERPARTSHOP_ID = drUSERDEFINEDTYPE["SERVERPARTSHOP_ID"].TryParseToInt();
            }
            if (drUSERDEFINEDTYPE["BUSINESSTYPE"].ToString() != "")
            {
                userdefinedtypeModel.BUSINESSTYPE = drUSERDEFINEDTYPE["BUSINESSTYPE"].TryParseToInt();
            }
            if (drUSERDEFINEDTYPE["SCANCODE_ORDER"].ToString() != "")
            {
                userdefinedtypeModel.SCANCODE_ORDER = drUSERDEFINEDTYPE["SCANCODE_ORDER"].TryParseToInt();
            }
            if (!string.IsNullOrWhiteSpace(drUSERDEFINEDTYPE["USERDEFINEDTYPE_DATE"].ToString()))
            {
                userdefinedtypeModel.USERDEFINEDTYPE_DATE = drUSERDEFINEDTYPE["USERDEFINEDTYPE_DATE"].ToString();
            }
            if (drUSERDEFINEDTYPE["USERDEFINEDTYPE_INDEX"].ToString() != "")
            {
                userdefinedtypeModel.USERDEFINEDTYPE_INDEX = drUSERDEFINEDTYPE["USERDEFINEDTYPE_INDEX"].TryParseToInt();
            }
            if (drUSERDEFINEDTYPE["USERDEFINEDTYPE_STATE"].ToString() != "")
            {
                // The state is parsed to a short, unlike the other numeric columns, which are
                // parsed to int.
                userdefinedtypeModel.USERDEFINEDTYPE_STATE = drUSERDEFINEDTYPE["USERDEFINEDTYPE_STATE"].TryParseToShort();
            }
            if (drUSERDEFINEDTYPE["STAFF_ID"].ToString() != "")
            {
                userdefinedtypeModel.STAFF_ID = drUSERDEFINEDTYPE["STAFF_ID"].TryParseToInt();
            }
            userdefinedtypeModel.STAFF_NAME = drUSERDEFINEDTYPE["STAFF_NAME"].ToString();
            if (!string.IsNullOrWhiteSpace(drUSERDEFINEDTYPE["OPERATE_DATE"].ToString()))
            {
                userdefinedtypeModel.OPERATE_DATE = drUSERDEFINEDTYPE["OPERATE_DATE"].ToString();
            }
            userdefinedtypeModel.USERDEFINEDTYPE_DESC = drUSERDEFINEDTYPE["USERDEFINEDTYPE_DESC"].ToString();
        }

        /// <summary>
        /// 获取用户定义类型详细信息
        /// </summary>
        /// <param name="transaction">数据库事务</param>
        /// <param name="USERDEFINEDTYPEId">用户定义类型标识</param>
        /// <returns>返回用户定义类型详细信息</returns>
        public static USERDEFINEDTYPEModel GetUSERDEFINEDTYPEDetail(Transaction transaction, int USERDEFINEDTYPEId)
        {
            // When no row matches, the method still returns this fresh model with nothing bound,
            // never null. Callers such as the tree builders test USERDEFINEDTYPE_ID for null to
            // detect that case.
            USERDEFINEDTYPEModel userdefinedtypeModel = new USERDEFINEDTYPEModel();
            string whereStr = "WHERE USERDEFINEDTYPE_ID = " + USERDEFINEDTYPEId;
            string strSQL = "SELECT * FROM HIGHWAY_STORAGE.T_USERDEFINEDTYPE " + whereStr;
            DataTable dtUSERDEFINEDTYPE = new HIGHWAYPROINST(transaction).ExecuteDataTable(strSQL);
            if (dtUSERDEFINEDTYPE.Rows.Count > 0)
            {
                BindDataRowToModel(dtUSERDEFINEDTYPE.Rows[0], userdefinedtypeModel);
            }
            return userdefinedtypeModel;
        }

        /// <summary>
        /// 同步用户定义类型
        /// </summary>
        /// <param name="transaction">数据库事务</param>
        /// <param name="userdefinedtypeModel">用户定义类型模型</param>
        public static bool SynchroUSERDEFINEDTYPE(Transaction transaction, USERDEFINEDTYPEModel userdefinedtypeModel)
        {
            // Stays true on every path except one: an update whose row no longer exists returns
            // false early, without writing or notifying.
            bool bol = true;
            string strSql;
            // A missing SERVERPARTCODE is filled from the serverpart's detail, but only when
            // SERVERPART_ID is known.
            if (string.IsNullOrWhiteSpace(userdefinedtypeModel.SERVERPARTCODE) && userdefinedtypeModel.SERVERPART_ID != null)
            {
                SERVERPARTModel serverpartModel = ServerpartHelper.GetSERVERPARTDetail(transaction, userdefinedtypeModel.SERVERPART_ID.Value, null);
                userdefinedtypeModel.SERVERPARTCODE = serverpartModel.SERVERPART_CODE;
            }
            // Defaults the creation date to now. An operate date earlier than now is replaced by
            // now, so the stored stamp and the stamp sent to the socket service are current.
            if (string.IsNullOrWhiteSpace(userdefinedtypeModel.USERDEFINEDTYPE_DATE))
            {
                userdefinedtypeModel.USERDEFINEDTYPE_DATE = DateTime.Now.ToString();
            }
            if (userdefinedtypeModel.OPERATE_DATE.TryParseToDateTime() < DateTime.Now)
            {
                userdefinedtypeModel.OPERATE_DATE = DateTime.Now.ToString();
            }
            //============================================================================
            var nonColumnList = new List<string>();
            // These model properties are kept out of the generated SQL column list.
            nonColumnList.Add("SERVERPARTCODES");
            nonColumnList.Add("ShopNames");
            var strTableName = "HIGHWAY_STORAGE.T_USERDEFINEDTYPE";
            var strKeyColumn = "USERDEFINEDTYPE_ID";
            var strSequence = "SEQ_USERDEFINEDTYPE";
            var dictionary = new Dictionary<string, string>();
            var highwayproinst = new HIGHWAYPROINST(transaction);
            //============================================================================
            //自定义列名及值，采用map格式，例：{ "字段名", "字段值" }
            if (!string.IsNullOrWhiteSpace(userdefinedtypeModel.USERDEFINEDTYPE_DATE))
            {
                // Dates go in as raw SQL expressions that override the model values, parsed with
                // the layout 'YYYY/MM/DD HH24:MI:SS', so the stored text must fit that layout.
                // Quotes are doubled before embedding.
                dictionary.Add("USERDEFINEDTYPE_DATE", "TO_DATE('" + userdefinedtypeModel.USERDEFINEDTYPE_DATE.Replace("'", "''") + "','YYYY/MM/DD HH24:MI:SS')");
            }
            else
            {
                dictionary.Add("USERDEFINEDTYPE_DATE", "NULL");
            }
            if (!string.IsNullOrWhiteSpace(userdefinedtypeModel.OPERATE_DATE))
            {
                dictionary.Add("OPERATE_DATE", "TO_DATE('" + userdefinedtypeModel.OPERATE_DATE.Replace("'", "''") + "','YYYY/MM/DD HH24:MI:SS')");
            }
            else
            {
                dictionary.Add("OPERATE_DATE", "NULL");
            }
            //============================================================================
            if (userdefinedtypeModel.USERDEFINEDTYPE_ID != null)
            {
                // Update path: the row must already exist, otherwise the method returns false.
                string whereStr = " WHERE USERDEFINEDTYPE_ID = " + userdefinedtypeModel.USERDEFINEDTYPE_ID;
                string strSQL = "SELECT * FROM HIGHWAY_STORAGE.T_USERDEFINEDTYPE" + whereStr;
                DataTable tempDataTable = highwayproinst.ExecuteDataTable(strSQL);
                if (tempDataTable.Rows.Count > 0)
                {
                    //修改
                    strSql = OperationDataHelper<USERDEFINEDTYPEModel>.GetTableExcuteSQL(userdefinedtypeModel, 1, strTableName, strKeyColumn, strSequence, dictionary, nonColumnList, whereStr);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                //新增
                DataTable dataTable = highwayproinst.ExecuteDataTable("SELECT " + strSequence + ".NEXTVAL FROM DUAL");
                // Insert path: the key is taken from SEQ_USERDEFINEDTYPE.NEXTVAL before the SQL is
                // built, so the model carries its new id. Mode 0 in GetTableExcuteSQL is insert
                // and 1 is update.
                userdefinedtypeModel.USERDEFINEDTYPE_ID = dataTable.Rows[0][0].TryParseToInt();
                strSql = OperationDataHelper<USERDEFINEDTYPEModel>.GetTableExcuteSQL(userdefinedtypeModel, 0, strTableName, strKeyColumn, strSequence, dictionary, nonColumnList, "");
            }
            highwayproinst.ExecuteNonQuery(strSql);
            // Notifies the shops of this serverpart and business type that the product-type
            // parameter table changed, using OPERATE_DATE as the stamp.
            HZQR.Common.Common.CommonHelper.PostCommandToSocketService(SERVERPARTSHOP.GetSPShopCodeSBySPID(transaction, userdefinedtypeModel.SERVERPART_ID.ToString(), userdefinedtypeModel.BUSINESSTYPE.TryParseToString()), ((int)WebSocketEnum.DownloadTable.泛商铺参数表商品类型).ToString(), userdefinedtypeModel.OPERATE_DATE.ToString());
            return bol;
        }

        /// <summary>
        /// 删除用户定义类型
        /// </summary>
        /// <param name="transaction">数据库事务</param>
        /// <param name="USERDEFINEDTYPEId">用户定义类型标识</param>
        /// <param name="ProvinceCode">省编码</param>
        public static bool DeleteUSERDEFINEDTYPE(Transaction transaction, int? USERDEFINEDTYPEId, string ProvinceCode)
        {
            // Returns false when the id is null or no row was updated. It throws when commodities
            // still reference the type.
            bool bol = false;
            if (USERDEFINEDTYPEId != null)
            {
                string footStr = "";
                // With the default province code the base commodity table is used; any other code
                // selects the table with suffix "_" + code.
                if (ProvinceCode.ToString() != DefaultPCode)
                {
                    footStr = "_" + ProvinceCode;
                }
                //如果该条用户定义类型已经被使用，则无法删除
                COMMODITY commodity = new COMMODITY(transaction);
                string CommodityStr = "WHERE USERDEFINEDTYPE_ID = " + USERDEFINEDTYPEId;
                // The usage check runs against the province's commodity table, and any referencing
                // commodity blocks the delete.
                if (commodity.GetCount(CommodityStr, footStr) > 0)
                {
                    throw new Exception("已存在关联的商品数据，无法删除！");
                }
                else
                {
                    // A soft delete: the row stays and only USERDEFINEDTYPE_STATE becomes 0, so
                    // later reads still find it.
                    string strSQL = "UPDATE HIGHWAY_STORAGE.T_USERDEFINEDTYPE SET USERDEFINEDTYPE_STATE = 0 WHERE USERDEFINEDTYPE_ID = " + USERDEFINEDTYPEId;
                    HIGHWAYPROINST highwayproinst = new HIGHWAYPROINST(transaction);
                    if (highwayproinst.ExecuteNonQuery(strSQL) > 0)
                    {
                        bol = true;
                        // The row is reloaded to get SERVERPART_ID, BUSINESSTYPE and OPERATE_DATE
                        // for the notification. The notification is skipped if the reload finds
                        // nothing.
                        USERDEFINEDTYPE userdefinedtype = new USERDEFINEDTYPE(transaction);
                        userdefinedtype.USERDEFINEDTYPE_ID = USERDEFINEDTYPEId;
                        if (userdefinedtype.Select())
                        {
                            HZQR.Common.Common.CommonHelper.PostCommandToSocketService(SERVERPARTSHOP.GetSPShopCodeSBySPID(transaction, userdefinedtype.SERVERPART_ID.ToString(), userdefinedtype.BUSINESSTYPE.TryParseToString()), ((int)WebSocketEnum.DownloadTable.泛商铺参数表商品类型).ToString(), userdefinedtype.OPERATE_DATE.ToString());
                        }
                    }
                }
            }
            return bol;
        }

        /// <summary>
        /// 嵌套式获取用户定义类型列表
        /// </summary>
        /// <param name="transaction">数据库事务</param>
        /// <param name="USERDEFINEDTYPE_PID">用户定义类型父标识</param>
        /// <returns>返回用户定义类型树状列表</returns>
        public static List<NestingModel<USERDEFINEDTYPEModel>> GetNestingUSERDEFINEDTYPEList(Transaction transaction, string USERDEFINEDTYPE_PID, string SearchKey)
        {
            List<NestingModel<USERDEFINEDTYPEModel>> nestingModelList = new List<NestingModel<USERDEFINEDTYPEModel>>();
            string whereStr = "";
            // An empty condition loads the whole table once; every recursion level below filters
            // this same in-memory table.
            DataTable dtUSERDEFINEDTYPE = new USERDEFINEDTYPE(transaction).FillDataTable(whereStr);
            // "-1" lists the top level, meaning the rows whose PID is -1. Any other value makes
            // that single type the root and places its descendants under it.
            if (USERDEFINEDTYPE_PID == "-1")
            {
                BindNestingList(nestingModelList, USERDEFINEDTYPE_PID, dtUSERDEFINEDTYPE, SearchKey);
            }
            else
            {
                USERDEFINEDTYPEModel userdefinedtypeModel = GetUSERDEFINEDTYPEDetail(transaction, USERDEFINEDTYPE_PID.TryParseToInt());
                if (userdefinedtypeModel != null && userdefinedtypeModel.USERDEFINEDTYPE_ID != null)
                {
                    NestingModel<USERDEFINEDTYPEModel> nestingModel = new NestingModel<USERDEFINEDTYPEModel>();
                    nestingModel.node = userdefinedtypeModel;
                    List<NestingModel<USERDEFINEDTYPEModel>> childrenNestingModelList = new List<NestingModel<USERDEFINEDTYPEModel>>();
                    BindNestingList(childrenNestingModelList, userdefinedtypeModel.USERDEFINEDTYPE_ID.ToString(), dtUSERDEFINEDTYPE, SearchKey);
                    nestingModel.children = childrenNestingModelList;
                    // A node is kept when SearchKey is blank or when at least one of its children
                    // was kept.
                    if (childrenNestingModelList.Count > 0 || string.IsNullOrWhiteSpace(SearchKey))
                    {
                        nestingModelList.Add(nestingModel);
                    }
                }
            }
            // The nodes hold their own copied values, so the shared table can be released once the
            // tree is built.
            dtUSERDEFINEDTYPE.Clear();
            dtUSERDEFINEDTYPE.Dispose();
            return nestingModelList;
        }

        /// <summary>
        /// 遍历绑定嵌套式列表
        /// </summary>
        /// <param name="nestingModelList">嵌套式列表</param>
        /// <param name="USERDEFINEDTYPE_PID">用户定义类型父标识</param>
        /// <param name="dtUSERDEFINEDTYPE">用户定义类型列表</param>
        public static void BindNestingList(List<NestingModel<USERDEFINEDTYPEModel>> nestingModelList, string USERDEFINEDTYPE_PID, DataTable dtUSERDEFINEDTYPE, string SearchKey)
        {
            // Children are found with DataTable.Select on the parent id and ordered by id. The
            // parent links must not loop, or the recursion never ends.
            foreach (DataRow drUSERDEFINEDTYPE in dtUSERDEFINEDTYPE.Select("USERDEFINEDTYPE_PID = " + USERDEFINEDTYPE_PID, "USERDEFINEDTYPE_ID,USERDEFINEDTYPE_PID"))
            {
                NestingModel<USERDEFINEDTYPEModel> nestingModel = new NestingModel<USERDEFINEDTYPEModel>();
                USERDEFINEDTYPEModel userdefinedtypeModel = new USERDEFINEDTYPEModel();
                BindDataRowToModel(drUSERDEFINEDTYPE, userdefinedtypeModel);
                nestingModel.node = userdefinedtypeModel;
                List<NestingModel<USERDEFINEDTYPEModel>> childrenNestingModelList = new List<NestingModel<USERDEFINEDTYPEModel>>();
                // children is assigned only when the node has at least one child row; a leaf keeps
                // NestingModel's default value.
                if (dtUSERDEFINEDTYPE.Select("USERDEFINEDTYPE_PID = " + userdefinedtypeModel.USERDEFINEDTYPE_ID.ToString()).Length > 0)
                {
                    BindNestingList(childrenNestingModelList, userdefinedtypeModel.USERDEFINEDTYPE_ID.ToString(), dtUSERDEFINEDTYPE, SearchKey);
                    nestingModel.children = childrenNestingModelList;
                }
                if (childrenNestingModelList.Count > 0 || string.IsNullOrWhiteSpace(SearchKey))
                {
                    nestingModelList.Add(nestingModel);
                }
            }
        }

        /// <summary>
        /// 获取嵌套式用户定义类型树状结构
        /// </summary>
        /// <param name="transaction">数据库事务</param>
        /// <param name="USERDEFINEDTYPE_PID">用户定义类型父节点标识</param>
        /// <returns>返回用户定义类型的嵌套式树状结构</returns>
        public static List<NestingModel<CommonTypeModel>> GetNestingUSERDEFINEDTYPETree(Transaction transaction, string USERDEFINEDTYPE_PID, string SearchKey)
        {
            // 从网页前端传来的是-1时, 认定为查询顶级列表
            List<NestingModel<CommonTypeModel>> nestingModelList = new List<NestingModel<CommonTypeModel>>();
            // Builds the same tree as GetNestingUSERDEFINEDTYPEList, but each node is a
            // CommonTypeModel with label, value and type 1.
            string whereStr = "";
            //获取所有的用户定义类型
            DataTable dtUSERDEFINEDTYPE = new USERDEFINEDTYPE(transaction).FillDataTable(whereStr);
            if (USERDEFINEDTYPE_PID == "-1")
            {
                BindNestingTree(nestingModelList, USERDEFINEDTYPE_PID, dtUSERDEFINEDTYPE, SearchKey);
            }
            else
            {
                USERDEFINEDTYPEModel userdefinedtypeModel = GetUSERDEFINEDTYPEDetail(transaction, USERDEFINEDTYPE_PID.TryParseToInt());
                if (userdefinedtypeModel != null && userdefinedtypeModel.USERDEFINEDTYPE_ID != null)
                {
                    NestingModel<CommonTypeModel> nestingModel = new NestingModel<CommonTypeModel>();
                    CommonTypeModel commonTypeModel = new CommonTypeModel
                    {
                        label = userdefinedtypeModel.USERDEFINEDTYPE_NAME,
                        value = userdefinedtypeModel.USERDEFINEDTYPE_ID.TryParseToInt(),
                        type = 1
                    };
                    // The key is the type, a dash and the id; for example, id 25 gives "1-25".
                    commonTypeModel.key = commonTypeModel.type.ToString() + '-' + commonTypeModel.value.ToString();
                    nestingModel.node = commonTypeModel;
                    List<NestingModel<CommonTypeModel>> childrenNestingModelList = new List<NestingModel<CommonTypeModel>>();
                    BindNestingTree(childrenNestingModelList, userdefinedtypeModel.USERDEFINEDTYPE_ID.ToString(), dtUSERDEFINEDTYPE, SearchKey);
                    nestingModel.children = childrenNestingModelList;
                    if (childrenNestingModelList.Count > 0 || string.IsNullOrWhiteSpace(SearchKey))
                    {
                        nestingModelList.Add(nestingModel);
                    }
                }
            }
            dtUSERDEFINEDTYPE.Clear();
            dtUSERDEFINEDTYPE.Dispose();
            return nestingModelList;
        }

        /// <summary>
        /// 根据用户定义类型父标识迭代遍历绑定嵌套式用户定义类型节点
        /// </summary>
        /// <param name="nestingModelList">节点列表集合</param>
        /// <param name="USERDEFINEDTYPE_PID">用户定义类型父标识</param>
        /// <param name="dtUSERDEFINEDTYPE">该父节点下的子元素</param>
        public static void BindNestingTree(List<NestingModel<CommonTypeModel>> nestingModelList, string USERDEFINEDTYPE_PID, DataTable dtUSERDEFINEDTYPE, string SearchKey)
        {
            // Mirrors BindNestingList with the same filter, order and keep rule, but builds
            // CommonTypeModel nodes straight from the row without going through
            // BindDataRowToModel.
            foreach (DataRow drUSERDEFINEDTYPE in dtUSERDEFINEDTYPE.Select("USERDEFINEDTYPE_PID = " + USERDEFINEDTYPE_PID, "USERDEFINEDTYPE_ID,USERDEFINEDTYPE_PID"))
            {
                NestingModel<CommonTypeModel> nestingModel = new NestingModel<CommonTypeModel>();
                CommonTypeModel commonTypeModel = new CommonTypeModel
                {
                    label = drUSERDEFINEDTYPE["USERDEFINEDTYPE_NAME"].ToString(),
                    value = drUSERDEFINEDTYPE["USERDEFINEDTYPE_ID"].TryParseToInt(),
                    type = 1
                };
                commonTypeModel.key = commonTypeModel.type.ToString() + '-' + commonTypeModel.value.ToString();
                nestingModel.node = commonTypeModel;
                List<NestingModel<CommonTypeModel>> childrenNestingModelList = new List<NestingModel<CommonTypeModel>>();
                // The child check and the recursion both use the row's id as the parent filter for
                // the next level.
                if (dtUSERDEFINEDTYPE.Select("USERDEFINEDTYPE_PID = " + drUSERDEFINEDTYPE["USERDEFINEDTYPE_ID"]?.ToString()).Length > 0)
                {
                    BindNestingTree(childrenNestingModelList, drUSERDEFINEDTYPE["USERDEFINEDTYPE_ID"].ToString(), dtUSERDEFINEDTYPE, SearchKey);
                    nestingModel.children = childrenNestingModelList;
                }
                if (childrenNestingModelList.Count > 0 || string.IsNullOrWhiteSpace(SearchKey))
                {
                    nestingModelList.Add(nestingModel);
                }
            }
        }

        /// <summary>
        /// 获取服务部用户定义类型树状结构
        /// </summary>
        /// <param name="transaction">数据库事务</param>
        /// <param name="ServerpartId">服务部标识</param>
        /// <param name="ShopTrade">业态名称</param>
        /// <param name="UserDefinedTypeState">UD类别启用状态</param>
        /// <returns>返回用户定义类型的嵌套式树状结构</returns>
        public static List<NestingModel<CommonTypeModel>> GetServerpartUDTypeTree(Transaction transaction, string ServerpartId, string ShopTrade, int? UserDefinedTypeState)
        {
            // Ids are normalized to plain numbers; for example, " 12, 007" becomes "12,7". A null
            // ServerpartId throws, and so does any entry that is not a number. ShopTrade is
            // normalized only when it is given.
            ServerpartId = ToNumberList(ServerpartId);
            if (!string.IsNullOrWhiteSpace(ShopTrade))
            {
                ShopTrade = ToNumberList(ShopTrade);
            }
            // Each condition starts with AND because it is appended after the join condition in
            // the query below.
            string whereStr = " AND A.SERVERPART_ID IN (" + ServerpartId + ")";
            if (!string.IsNullOrWhiteSpace(ShopTrade))
            {
                whereStr += " AND A.BUSINESSTYPE IN (" + ShopTrade + ")";
            }
            if (UserDefinedTypeState != null)
            {
                whereStr += " AND A.USERDEFINEDTYPE_STATE = " + UserDefinedTypeState;
            }
            // The join adds the region type and serverpart fields that the tree groups by.
            string strSQL = string.Format(@"SELECT 
                    B.SPREGIONTYPE_ID,B.SPREGIONTYPE_NAME,B.SPREGIONTYPE_INDEX,
                    B.SERVERPART_ID,B.SERVERPART_NAME,B.SERVERPART_INDEX,B.SERVERPART_CODE,
                    A.USERDEFINEDTYPE_ID,A.USERDEFINEDTYPE_NAME,A.USERDEFINEDTYPE_INDEX,
                    A.BUSINESSTYPE,A.USERDEFINEDTYPE_STATE 
                FROM 
                    HIGHWAY_STORAGE.T_USERDEFINEDTYPE A,
                    HIGHWAY_STORAGE.T_SERVERPART B 
                WHERE 
                    A.SERVERPART_ID = B.SERVERPART_ID{0}", whereStr);
            DataTable dtUDType = new SuperMap.RealEstate.HighWay.Storage.Business.USERDEFINEDTYPE(transaction).ExecuteDataTable(strSQL);
            // No matching types yields an empty list, and the shop query is skipped.
            if (dtUDType.Rows.Count > 0)
            {
                // Shops are loaded once for all requested serverparts and later matched in memory.
                // SHOPTRADE is compared as text, so "3,5" becomes IN ('3','5').
                whereStr = "WHERE ISVALID = 1 AND SHOPSHORTNAME IS NOT NULL AND SERVERPART_ID IN (" + ServerpartId + ")";
                if (!string.IsNullOrWhiteSpace(ShopTrade))
                {
                    whereStr += " AND SHOPTRADE IN ('" + ShopTrade.Replace("'", "''").Replace(",", "','") + "')";
                }
                DataTable dtShop = new SERVERPARTSHOP(transaction).FillDataTable(whereStr);
                List<NestingModel<CommonTypeModel>> nestingModelList = new List<NestingModel<CommonTypeModel>>();
                // The distinct region types among the results, leaving out those with a null id
                // and sorted by index then id, each become a type 0 node with key "0-<id>".
                foreach (DataRow drSPType in dtUDType.DefaultView.ToTable(true, new string[] { "SPREGIONTYPE_ID", "SPREGIONTYPE_NAME", "SPREGIONTYPE_INDEX" }).Select("SPREGIONTYPE_ID is not null", "SPREGIONTYPE_INDEX,SPREGIONTYPE_ID"))
                {
                    NestingModel<CommonTypeModel> parentNestingModel = new NestingModel<CommonTypeModel>
                    {
                        node = new CommonTypeModel
                        {
                            label = drSPType[1].ToString(),
                            value = drSPType[0].TryParseToInt(),
                            type = 0,
                            key = "0-" + drSPType[0]?.ToString()
                        },
                        children = new List<NestingModel<CommonTypeModel>>()
                    };
                    // RowFilter is shared state on dtUDType. It must be set before each call
                    // because BindServerpartUDTypeNode takes its serverpart list from the filtered
                    // DefaultView.
                    dtUDType.DefaultView.RowFilter = "SPREGIONTYPE_ID = " + drSPType[0]?.ToString();
                    BindServerpartUDTypeNode(parentNestingModel.children, dtUDType, dtShop);
                    nestingModelList.Add(parentNestingModel);
                }
                // Serverparts with no region type are added to the top level, after all the region
                // nodes.
                dtUDType.DefaultView.RowFilter = "SPREGIONTYPE_ID is null";
                BindServerpartUDTypeNode(nestingModelList, dtUDType, dtShop);//迭代自定义列表
                return nestingModelList;
            }
            return new List<NestingModel<CommonTypeModel>>();
        }

        /// <summary>
        /// 将逗号分隔的数字标识规范为数字列表
        /// </summary>
        /// <param name="values">逗号分隔的数字标识</param>
        /// <returns>返回逗号分隔的数字列表</returns>
        private static string ToNumberList(string values)
        {
            // Each comma-separated piece is trimmed and parsed as a long, so leading zeros and
            // spaces disappear. An empty piece, for example from "1,,2", throws FormatException.
            return string.Join(",", values.Split(',').Select(o => long.Parse(o.Trim()).ToString()));
        }

        /// <summary>
        /// Adds one type 1 node, keyed "1-&lt;id&gt;", for each distinct serverpart in the current
        /// DefaultView, ordered by SERVERPART_INDEX then SERVERPART_CODE. Under it go the types of
        /// that serverpart as type 2 nodes, keyed "2-&lt;id&gt;", with the state text in desc. The
        /// type rows come from dtUDType.Select, which filters only on SERVERPART_ID and does not
        /// apply RowFilter. They are ordered by business type, enabled state first, then index and
        /// id.
        /// </summary>
        public static void BindServerpartUDTypeNode(List<NestingModel<CommonTypeModel>> ServerpartTree, DataTable dtUDType, DataTable dtShop)
        {
            foreach (DataRow drSERVERPART in dtUDType.DefaultView.ToTable(true, new string[] { "SERVERPART_ID", "SERVERPART_NAME", "SERVERPART_INDEX", "SERVERPART_CODE" }).Select("", "SERVERPART_INDEX,SERVERPART_CODE"))
            {
                NestingModel<CommonTypeModel> ServerpartModel = new NestingModel<CommonTypeModel>
                {
                    node = new CommonTypeModel
                    {
                        label = drSERVERPART[1].ToString(),
                        value = drSERVERPART[0].TryParseToInt(),
                        type = 1,
                        key = "1-" + drSERVERPART[0]?.ToString()
                    },
                    children = new List<NestingModel<CommonTypeModel>>()
                };
                foreach (DataRow drUDType in dtUDType.Select("SERVERPART_ID = " + drSERVERPART[0]?.ToString(), "BUSINESSTYPE,USERDEFINEDTYPE_STATE desc,USERDEFINEDTYPE_INDEX,USERDEFINEDTYPE_ID"))
                {
                    NestingModel<CommonTypeModel> UDTypeModel = new NestingModel<CommonTypeModel>
                    {
                        node = new CommonTypeModel
                        {
                            label = drUDType["USERDEFINEDTYPE_NAME"].ToString(),
                            value = drUDType["USERDEFINEDTYPE_ID"].TryParseToInt(),
                            type = 2,
                            key = "2-" + drUDType["USERDEFINEDTYPE_ID"]?.ToString(),
                            desc = drUDType["USERDEFINEDTYPE_STATE"].ToString()

                        },
                    };
                    // When a valid shop of the same serverpart has SHOPTRADE equal to the type's
                    // BUSINESSTYPE, the label is prefixed with the first such shop's short name;
                    // for example, a shop "X" and the type "Drinks" give "【X】Drinks".
                    if (dtShop.Select("SERVERPART_ID = " + drSERVERPART[0]?.ToString() + " and SHOPTRADE = '" + drUDType["BUSINESSTYPE"]?.ToString() + "'").Length > 0)
                    {
                        UDTypeModel.node.label = "【" + dtShop.Select("SERVERPART_ID = " + drSERVERPART[0]?.ToString() + " and SHOPTRADE = '" + drUDType["BUSINESSTYPE"]?.ToString() + "'")[0]["SHOPSHORTNAME"]?.ToString() + "】" + UDTypeModel.node.label;
                    }
                    ServerpartModel.children.Add(UDTypeModel);
                }
                ServerpartTree.Add(ServerpartModel);
            }
        }

        /// <summary>
        /// 创建批量设置价格类别
        /// </summary>
        /// <param name="transaction">数据库事务</param>
        /// <param name="ServerpartId">服务部标识</param>
        /// <param name="BusinessType">业态名称</param>
        /// <param name="GoodsProvinceCode">当前省域编码</param>
        public static void CreatePriceType(Transaction transaction, string ServerpartId, string BusinessType, string GoodsProvinceCode, int? STAFF_ID, string STAFF_NAME)
        {
            // Both values are normalized and then compared with "=", so each one is expected to be
            // a single number.
            ServerpartId = ToNumberList(ServerpartId);
            BusinessType = ToNumberList(BusinessType);
            string whereStr = "WHERE SERVERPART_ID = " + ServerpartId + " AND BUSINESSTYPE = " + BusinessType;
            // Any existing type for this serverpart and business type stops the bulk creation; new
            // types are then meant to be added one at a time.
            if (new USERDEFINEDTYPE(transaction).GetCount(whereStr) > 0)
            {
                throw new Exception("当前业态已设置过分类，请点击“添加类别”按钮进行新增操作！");
            }
            SERVERPART sp = new SERVERPART(transaction);
            sp.SERVERPART_ID = ServerpartId.TryParseToInt();
            // If the serverpart is not found, nothing is created and no notification is sent.
            if (sp.Select())
            {
                // Lists the distinct retail prices of active commodities. GoodsProvinceCode "X"
                // and "_X" both select T_COMMODITY_X, and a blank code selects T_COMMODITY.
                string strSQL = string.Format(@"SELECT COMMODITY_RETAILPRICE 
                    FROM HIGHWAY_STORAGE.T_COMMODITY{0} 
                    WHERE COMMODITY_STATE = 1 AND SERVERPART_ID = {1} AND BUSINESSTYPE = {2} 
                    GROUP BY COMMODITY_RETAILPRICE", string.IsNullOrWhiteSpace(GoodsProvinceCode) ? "" : "_" + GoodsProvinceCode.Trim('_'), ServerpartId, BusinessType);
                DataTable dtCommodity = new SuperMap.RealEstate.HighWay.Storage.Business.COMMODITY(transaction).ExecuteDataTable(strSQL);
                DateTime date = DateTime.Now;
                // Creates one top-level type (PID -1) for each price, in ascending price order,
                // named after the price; for example, 12.5 becomes "12.5元区".
                foreach (DataRow drCommodity in dtCommodity.Select("", "COMMODITY_RETAILPRICE"))
                {
                    USERDEFINEDTYPE userdefinedtype = new USERDEFINEDTYPE(transaction);
                    userdefinedtype.USERDEFINEDTYPE_PID = -1;
                    userdefinedtype.USERDEFINEDTYPE_NAME = drCommodity["COMMODITY_RETAILPRICE"]?.ToString() + "元区";
                    userdefinedtype.SERVERPART_ID = sp.SERVERPART_ID;
                    userdefinedtype.SERVERPARTCODE = sp.SERVERPART_CODE;
                    userdefinedtype.BUSINESSTYPE = BusinessType.TryParseToInt();
                    userdefinedtype.USERDEFINEDTYPE_DATE = DateTime.Now;
                    // The index is the price times 10, truncated by the cast; for example, 12.5
                    // gives 125 and 12.55 also gives 125. This makes the display order follow the
                    // price.
                    userdefinedtype.USERDEFINEDTYPE_INDEX = (int)(drCommodity["COMMODITY_RETAILPRICE"].TryParseToDecimal() * 10);
                    userdefinedtype.USERDEFINEDTYPE_STATE = 1;
                    userdefinedtype.STAFF_ID = STAFF_ID;
                    userdefinedtype.STAFF_NAME = STAFF_NAME;
                    // One timestamp is shared by every created type, every commodity update and
                    // both notifications.
                    userdefinedtype.OPERATE_DATE = date;
                    userdefinedtype.Insert();

                    // Moves the active commodities with exactly this price into the type just
                    // inserted, identified by its KeyID. The date text is formatted by
                    // string.Format and must fit the TO_DATE layout.
                    strSQL = string.Format(@"UPDATE HIGHWAY_STORAGE.T_COMMODITY{0} 
                        SET USERDEFINEDTYPE_ID = {1},OPERATE_DATE = TO_DATE('{2}','YYYY/MM/DD HH24:MI:SS') 
                        WHERE COMMODITY_STATE = 1 AND SERVERPART_ID = {3} AND 
                            BUSINESSTYPE = {4} AND COMMODITY_RETAILPRICE = {5}", string.IsNullOrWhiteSpace(GoodsProvinceCode) ? "" : "_" + GoodsProvinceCode.Trim('_'), userdefinedtype.KeyID, date, ServerpartId, BusinessType, drCommodity["COMMODITY_RETAILPRICE"]);
                    userdefinedtype.ExecuteNonQuery(strSQL);
                }
                var spCode = SERVERPARTSHOP.GetSPShopCodeSBySPID(transaction, ServerpartId, BusinessType);
                // Two notifications go out, because both the type table and the commodity table
                // changed.
                HZQR.Common.Common.CommonHelper.PostCommandToSocketService(spCode, ((int)WebSocketEnum.DownloadTable.泛商铺参数表商品类型).ToString(), date.ToString());
                HZQR.Common.Common.CommonHelper.PostCommandToSocketService(spCode, ((int)WebSocketEnum.DownloadTable.泛商铺商品参数表).ToString(), date.ToString());
            }
        }

        /// <summary>
        /// 商品关联批量设置价格类别 刷新商铺应用端列表
        /// </summary>
        /// <param name="transaction">数据库事务</param>
        /// <param name="ProvinceCode">当前省域编码</param>
        /// <param name="CommodityIdList">商品Id列表</param>
        public static bool RelateUDType(Transaction transaction, int ProvinceCode, List<CommonModel> CommodityIdList)
        {
            // Same province suffix rule as DeleteUSERDEFINEDTYPE.
            string footStr = "";
            if (ProvinceCode.ToString() != DefaultPCode)
            {
                footStr = "_" + ProvinceCode.ToString();
            }
            var result = 0;
            // In each entry, label is the target type id and value is a commodity id. Entries are
            // grouped by label, with one UPDATE per distinct label; for example,
            // [(5,101),(5,102),(7,103)] runs two updates, the first for 101 and 102 and the second
            // for 103.
            foreach (var UserDefinedId in CommodityIdList.Select(o => o.label).Distinct())//优化处理
            {
                string strSQL = string.Format(@"UPDATE HIGHWAY_STORAGE.T_COMMODITY{0} 
                    SET USERDEFINEDTYPE_ID = {1},OPERATE_DATE = TO_DATE('{2}','YYYY/MM/DD HH24:MI:SS') WHERE {3}",
                    footStr,
                    UserDefinedId,
                    DateTime.Now,
                    HZQR.Common.Common.Common.GetInString("COMMODITY_ID", CommodityIdList.Where(o => o.label == UserDefinedId).
                        Select(o => o.value).ToList()));//ToList()加此略优
                // result is overwritten on each pass, so the returned flag reflects only the last
                // UPDATE's row count.
                result = new COMMODITY(transaction).ExecuteNonQuery(strSQL);
            }
            //立即刷新商铺应用端列表
            var CommodityIdListDistinct = CommodityIdList.Select(s => s.label).Distinct().ToList();
            // Finds the distinct serverparts that own the target types and reads SERVERPART_ID as
            // decimal. It then notifies all their shops, with no business type filter, that the
            // commodity table changed.
            var spIdList = new HIGHWAYPROINST(transaction).ExecuteDataTable("SELECT * FROM HIGHWAY_STORAGE.T_USERDEFINEDTYPE WHERE " + HZQR.Common.Common.Common.GetInString("USERDEFINEDTYPE_ID", CommodityIdListDistinct)).AsEnumerable().Select(s => s.Field<decimal>("SERVERPART_ID")).Distinct().ToList();
            HZQR.Common.Common.CommonHelper.PostCommandToSocketService(SERVERPARTSHOP.GetSPShopCodeSBySPID(transaction, spIdList.JoinAsString(","), ""),
            ((int)WebSocketEnum.DownloadTable.泛商铺商品参数表).ToString(), DateTime.Now.ToString());
            return result>0;
        }

        /// <summary>
        /// 删除商品关联  批量设置价格类别
        /// </summary>
        /// <param name="transaction">数据库事务</param>
        /// <param name="ProvinceCode">当前省域编码</param>
        /// <param name="CommodityIdList">商品Id列表</param>
        public static bool DeleteRTUDType(Transaction transaction, int ProvinceCode, List<CommonModel> CommodityIdList)
        {
            string footStr = "";
            if (ProvinceCode.ToString() != DefaultPCode)
            {
                footStr = "_" + ProvinceCode;
            }
            // One UPDATE clears the type from every listed commodity id, taken from value.
            string strSQL = string.Format(@"UPDATE HIGHWAY_STORAGE.T_COMMODITY{0} 
                SET USERDEFINEDTYPE_ID = NULL,OPERATE_DATE = TO_DATE('{1}','YYYY/MM/DD HH24:MI:SS') WHERE {2}",
                footStr,
                DateTime.Now,
                HZQR.Common.Common.Common.GetInString("COMMODITY_ID", CommodityIdList.Select(o => o.value).ToList()));//ToList()加此略优
            var result = new COMMODITY(transaction).ExecuteNonQuery(strSQL);
            //立即刷新商铺应用端列表
            var CommodityIdListDistinct = CommodityIdList.Select(s => s.label).Distinct().ToList();
            var spIdList = new HIGHWAYPROINST(transaction).ExecuteDataTable("SELECT * FROM HIGHWAY_STORAGE.T_USERDEFINEDTYPE WHERE " + HZQR.Common.Common.Common.GetInString("USERDEFINEDTYPE_ID", CommodityIdListDistinct)).AsEnumerable().Select(s => s.Field<decimal>("SERVERPART_ID")).Distinct().ToList();
            HZQR.Common.Common.CommonHelper.PostCommandToSocketService(SERVERPARTSHOP.GetSPShopCodeSBySPID(transaction, spIdList.JoinAsString(","), ""),
            ((int)WebSocketEnum.DownloadTable.泛商铺商品参数表).ToString(), DateTime.Now.ToString());
            return result>0;
        }
    }
}
