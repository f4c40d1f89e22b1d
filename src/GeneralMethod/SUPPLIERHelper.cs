/*
 * Reads, shapes and writes supplier records through the SUPPLIER, QUALIFICATION, IMAGE and
 * OWNERUNIT data objects, all run on the caller's Transaction. GetSUPPLIERList builds a WHERE
 * clause from the search model and loads the matching rows. It then filters, sorts and pages them
 * in memory before turning each row into a SUPPLIERModel with qualification counts.
 * GetSUPPLIERTreeList takes one page of that list and hangs its suppliers under category rows read
 * through AUTOSTATISTICSHelper; BindData recurses down the category levels and MapToExtendModel
 * copies supplier fields into tree nodes. GetSUPPLIERDetail, SynchroSUPPLIER and DeleteSUPPLIER
 * load, write or mark a single supplier, and GetUploadCount counts distinct owner units that hold
 * active suppliers.
 */
using AlsaRen.Common.Config;
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.Coop.Merchant.Business;
using SuperMap.RealEstate.Coop.Merchant.Model;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 供应商公共方法：
    /// </summary>
    public class SUPPLIERHelper
    {
        #region 字段属性
        #endregion

        #region 方法

        /// <summary>
        /// 供应商列表
        /// </summary>
        public static List<SUPPLIERModel> GetSUPPLIERList(Transaction transaction, ref int TotalCount, SearchModel<SUPPLIERModel> searchModel)
        {
            List<SUPPLIERModel> supplierList = new List<SUPPLIERModel>();
            // SQLString is reused. It first holds the WHERE clause for the main query, and later
            // an AND fragment that limits the qualification query to the suppliers on the current
            // page.
            string SQLString = "";
            // WhereStr holds a DataView RowFilter expression, not SQL. It is applied in memory
            // after the rows are loaded, so it can only name columns of the loaded table.
            string WhereStr = "";

            // With no SearchParameter, SQLString stays empty and every supplier row is loaded
            // before keyword filtering.
            if (searchModel.SearchParameter != null)
            {
                SQLString = OperationDataHelper<SUPPLIERModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", "OWNERUNIT_ID");
                // GetWhereSQL returns the condition without the WHERE keyword, so the keyword is
                // prefixed only when some condition came back.
                if (SQLString != "")
                {
                    SQLString = "WHERE " + SQLString;
                }

                /// 若查询的是某个业户的子业户披露的企业，则在此方法封装SQL语句
                if (searchModel.SearchParameter.OWNERUNIT_ID != null)
                {
                    // Loads the owner-unit rows with OWNERUNIT_NATURE 2000 once, and GetSubType is
                    // handed this table together with the requested owner unit ID.
                    DataTable OwnerUnitDatatable = new OWNERUNIT(transaction).FillDataTable("WHERE OWNERUNIT_NATURE = 2000", null);
                    string OwnerUnitIDStr = searchModel.SearchParameter.OWNERUNIT_ID.ToString();
                    // GetSubType rewrites OwnerUnitIDStr through ref. The result is dropped
                    // straight into an IN list, so the string it leaves must be a comma-separated
                    // list of IDs.
                    new OWNERUNIT(transaction).GetSubType(ref OwnerUnitIDStr, OwnerUnitIDStr, "", true, OwnerUnitDatatable);
                    // Chooses WHERE or AND depending on whether an earlier condition exists. For
                    // example, an empty SQLString becomes "WHERE OWNERUNIT_ID IN (5,8,9)", while
                    // an existing clause gets " AND OWNERUNIT_ID IN (5,8,9)" appended.
                    SQLString += (SQLString == "" ? "WHERE " : " AND ") + "OWNERUNIT_ID IN (" + OwnerUnitIDStr + ")";
                }
            }

            // All matching rows are pulled into memory. Keyword filtering, sorting and paging
            // below all run on this DataTable.
            DataTable dtSupplier = new SUPPLIER(transaction).FillDataTable(SQLString, null);

            // keyWord.Key may name several columns separated by commas, and the value is matched
            // as a substring in any of them.
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // Doubling single quotes keeps the value inside the quoted literal of the
                // RowFilter expression. A null value becomes an empty string.
                string keyValue = (searchModel.keyWord.Value ?? "").Replace("'", "''");
                foreach (string key in searchModel.keyWord.Key.Split(','))
                {
                    string column = key.Trim();
                    // Names that are not columns of the loaded table are skipped, so a wrong name
                    // adds no condition instead of making the row filter throw when it is set.
                    if (!dtSupplier.Columns.Contains(column))
                    {
                        continue;
                    }
                    // Conditions are joined with "or". For example, Key
                    // "SUPPLIER_NAME,SUPPLIER_CODE" with Value "abc" gives "[SUPPLIER_NAME] like
                    // '%abc%' or [SUPPLIER_CODE] like '%abc%'".
                    WhereStr = WhereStr + (WhereStr == "" ? "" : " or ") + "[" + column + "] like '%" + keyValue + "%'";
                }
            }

            // If no key named a real column, no row filter is set and all loaded rows stay.
            if (WhereStr != "")
            {
                dtSupplier.DefaultView.RowFilter = WhereStr;
            }

            //如果排序为空则采用默认的排序方式
            dtSupplier.DefaultView.Sort = String.IsNullOrWhiteSpace(searchModel.SortStr) ? "OPERATE_DATE desc" : BuildSortExpression(dtSupplier, searchModel.SortStr);
            // ToTable materialises the filtered and sorted view, so TotalCount counts rows after
            // keyword filtering but before paging.
            dtSupplier = dtSupplier.DefaultView.ToTable();
            TotalCount = dtSupplier.Rows.Count;

            // Only the requested page is kept from here on, and both the qualification query and
            // the models are built for this page alone.
            dtSupplier = CommonHelper.GetDataTableWithPageSize(dtSupplier, searchModel.PageSize, searchModel.PageIndex);

            if (dtSupplier.Rows.Count > 0)
            {
                // The page's SUPPLIER_ID values are joined for the IN list. If the join comes back
                // empty, the 1 = 2 condition makes the qualification query return no rows instead
                // of rows for every supplier.
                string SupplierStr = CommonHelper.JoinStrFromDataTable(dtSupplier, "SUPPLIER_ID");
                if (SupplierStr != "")
                {
                    SQLString = " AND SUPPLIER_ID IN (" + SupplierStr + ")";
                }
                else
                {
                    SQLString = " AND 1 = 2";
                }
                // A single grouped query gives counts per supplier and state for the whole page.
                // Each row below reads its own counts from this table with Compute instead of
                // querying again.
                DataTable dtQualification = new QUALIFICATION(transaction).ExecuteDataTable("SELECT COUNT(1) AS QUALIFICATION_COUNT,QUALIFICATION_STATE,SUPPLIER_ID FROM T_QUALIFICATION WHERE QUALIFICATION_STATE > 0 " + SQLString + " GROUP BY QUALIFICATION_STATE,SUPPLIER_ID");
                
                foreach (DataRow drSupplier in dtSupplier.Rows)
                {
                    SUPPLIERModel supplierModel = new SUPPLIERModel();
                    BindDataRowToModel(drSupplier, supplierModel);

                    // Compute returns DBNull when no grouped row matches, and the 0 passed to
                    // TryParseToInt is the fallback value in that case.
                    supplierModel.UPLOAD_QUALIFICATION = dtQualification.Compute("sum(QUALIFICATION_COUNT)", "SUPPLIER_ID = '" + supplierModel.SUPPLIER_ID.ToString() + "'").TryParseToInt(0);
                    // Only the state-2 group is summed here. For example, grouped rows (3, state
                    // 1) and (2, state 2) give UPLOAD_QUALIFICATION 5 and EXPIRED_QUALIFICATION 2.
                    supplierModel.EXPIRED_QUALIFICATION = dtQualification.Compute("sum(QUALIFICATION_COUNT)", "SUPPLIER_ID = '" + supplierModel.SUPPLIER_ID.ToString() + "' and QUALIFICATION_STATE = 2").TryParseToInt(0);

                    supplierList.Add(supplierModel);
                }

            }

            // Returns an empty list when the page has no rows, and TotalCount has been set in
            // every case.
            return supplierList;
        }

        /// <summary>
        /// 根据表中已有列生成排序表达式
        /// </summary>
        private static string BuildSortExpression(DataTable table, string sortStr)
        {
            // Each comma-separated item must be a column name, optionally followed by ASC or DESC.
            // Anything else is dropped before it can reach DataView.Sort, which throws on an
            // unknown column.
            List<string> parts = new List<string>();
            foreach (string item in sortStr.Split(','))
            {
                // Splitting with null separators splits on whitespace, and RemoveEmptyEntries
                // collapses repeated spaces, so "SUPPLIER_NAME   desc" gives two tokens.
                string[] tokens = item.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (tokens.Length == 0 || tokens.Length > 2 || !table.Columns.Contains(tokens[0]))
                {
                    continue;
                }
                // The direction is upper-cased, so "desc" and "Desc" are both accepted, and a bare
                // column name defaults to ASC.
                string direction = tokens.Length == 2 ? tokens[1].ToUpperInvariant() : "ASC";
                if (direction != "ASC" && direction != "DESC")
                {
                    continue;
                }
                // For example, "SUPPLIER_CODE desc, BAD, SUPPLIER_NAME" yields "[SUPPLIER_CODE]
                // DESC,[SUPPLIER_NAME] ASC" when BAD is not a column.
                parts.Add("[" + tokens[0] + "] " + direction);
            }
            // If every item was dropped, this falls back to the same OPERATE_DATE desc order used
            // when no sort string is given.
            return parts.Count > 0 ? string.Join(",", parts) : "OPERATE_DATE desc";
        }

        /// <summary>
        /// 供应商实体绑定
        /// </summary>
        public static void BindDataRowToModel(DataRow drSUPPLIER, SUPPLIERModel supplierModel)
        {
            // Every column read here must exist in the row's table, because indexing a DataRow by
            // a missing column name throws. Nullable columns below are assigned only when
            // non-empty, so a DBNull (whose ToString is empty) leaves the model property unset
            // rather than turning it into 0.
            supplierModel.SUPPLIER_ID = drSUPPLIER["SUPPLIER_ID"].TryParseToInt(0);
            if (drSUPPLIER["SUPPLIER_PID"].ToString() != "")
            {
                supplierModel.SUPPLIER_PID = drSUPPLIER["SUPPLIER_PID"].TryParseToInt(0);
            }
            if (drSUPPLIER["OWNERUNIT_ID"].ToString() != "")
            {
                supplierModel.OWNERUNIT_ID = drSUPPLIER["OWNERUNIT_ID"].TryParseToInt(0);
            }
            // Text columns are copied through ToString, so DBNull becomes an empty string rather
            // than null.
            supplierModel.OWNERUNIT_NAME = drSUPPLIER["OWNERUNIT_NAME"].ToString();
            if (drSUPPLIER["PROVINCE_CODE"].ToString() != "")
            {
                supplierModel.PROVINCE_CODE = drSUPPLIER["PROVINCE_CODE"].TryParseToInt(0);
            }
            if (drSUPPLIER["SUPPLIER_NATURE"].ToString() != "")
            {
                supplierModel.SUPPLIER_NATURE = drSUPPLIER["SUPPLIER_NATURE"].TryParseToInt(0);
            }
            supplierModel.SUPPLIER_CODE = drSUPPLIER["SUPPLIER_CODE"].ToString();
            supplierModel.SUPPLIER_NAME = drSUPPLIER["SUPPLIER_NAME"].ToString();
            supplierModel.SUPPLIER_TYPE = drSUPPLIER["SUPPLIER_TYPE"].ToString();
            supplierModel.SUPPLIER_EN = drSUPPLIER["SUPPLIER_EN"].ToString();
            supplierModel.TAXPAYER_IDENTIFYCODE = drSUPPLIER["TAXPAYER_IDENTIFYCODE"].ToString();
            supplierModel.SUPPLIER_DRAWER = drSUPPLIER["SUPPLIER_DRAWER"].ToString();
            supplierModel.BANK_NAME = drSUPPLIER["BANK_NAME"].ToString();
            supplierModel.BANK_ACCOUNT = drSUPPLIER["BANK_ACCOUNT"].ToString();
            supplierModel.SUPPLIER_LINKMAN = drSUPPLIER["SUPPLIER_LINKMAN"].ToString();
            supplierModel.SUPPLIER_TELEPHONE = drSUPPLIER["SUPPLIER_TELEPHONE"].ToString();
            supplierModel.SUPPLIER_MOBILEPHONE = drSUPPLIER["SUPPLIER_MOBILEPHONE"].ToString();
            supplierModel.SUPPLIER_FAX = drSUPPLIER["SUPPLIER_FAX"].ToString();
            supplierModel.SUPPLIER_EMAIL = drSUPPLIER["SUPPLIER_EMAIL"].ToString();
            supplierModel.SUPPLIER_ADDRESS = drSUPPLIER["SUPPLIER_ADDRESS"].ToString();
            if (drSUPPLIER["SUPPLIER_STATE"].ToString() != "")
            {
                // SUPPLIER_STATE is parsed as a short, unlike the int ID columns.
                supplierModel.SUPPLIER_STATE = drSUPPLIER["SUPPLIER_STATE"].TryParseToShort((short)0);
            }
            if (drSUPPLIER["STAFF_ID"].ToString() != "")
            {
                supplierModel.STAFF_ID = drSUPPLIER["STAFF_ID"].TryParseToInt(0);
            }
            supplierModel.STAFF_NAME = drSUPPLIER["STAFF_NAME"].ToString();
            if (drSUPPLIER["OPERATE_DATE"].ToString() != "")
            {
                supplierModel.OPERATE_DATE = drSUPPLIER["OPERATE_DATE"].TryParseToDateTime();
            }
            supplierModel.SUPPLIER_DESC = drSUPPLIER["SUPPLIER_DESC"].ToString();
            if (drSUPPLIER["MERCHANTTYPE_ID"].ToString() != "")
            {
                supplierModel.MERCHANTTYPE_ID = drSUPPLIER["MERCHANTTYPE_ID"].TryParseToInt(0);
            }
            supplierModel.MERCHANTTYPE_NAME = drSUPPLIER["MERCHANTTYPE_NAME"].ToString();
        }

        /// <summary>
        /// 供应商 && 门类统计图表 树形列表树
        /// </summary>
        public static List<NestingModel<SUPPLIERExtendModel>> GetSUPPLIERTreeList(Transaction transaction, ref int TotalCount, SearchModel<SUPPLIERExtendModel> searchModel)
        {
            // searchModel.SearchParameter must be non-null, because its PROVINCE_CODE is read when
            // the category rows are requested.
            List<NestingModel<SUPPLIERExtendModel>> nestingModelList = new List<NestingModel<SUPPLIERExtendModel>>();

            /// 获取统计图表所需结构树 --- 门类固定内容
            List<AUTOSTATISTICSModel> statisticsList = AUTOSTATISTICSHelper.GetAUTOSTATISTICSList(transaction, ref TotalCount, new SearchModel<AUTOSTATISTICSModel>()
            {
                SearchParameter = new AUTOSTATISTICSModel()
                {
                    PROVINCE_CODE = searchModel.SearchParameter.PROVINCE_CODE,
                    AUTOSTATISTICS_STATE = 1,
                    AUTOSTATISTICS_TYPE = 4000 // 供应商门类
                },
                PageIndex = 1,
                PageSize = 999999
            });
            // Siblings are ordered by AUTOSTATISTICS_INDEX, with ties broken by ID. BindData
            // filters this list with Where, which keeps the order, so this sort sets the display
            // order of the tree.
            statisticsList = statisticsList.OrderBy(p => p.AUTOSTATISTICS_INDEX).ThenBy(p => p.AUTOSTATISTICS_ID).ToList();

            // Only the parameters and the paging are carried over, not keyWord or SortStr. The
            // supplier list therefore has no keyword filter, uses the default OPERATE_DATE desc
            // order, and only one page of suppliers is placed in the tree.
            SearchModel<SUPPLIERModel> searchModel_SUPPLIER = new SearchModel<SUPPLIERModel>
            {
                SearchParameter = searchModel.SearchParameter,
                PageIndex = searchModel.PageIndex,
                PageSize = searchModel.PageSize
            };
            // TotalCount is passed again here, so the count from the category query is overwritten
            // and the caller receives the supplier count.
            List<SUPPLIERModel> supplierList = GetSUPPLIERList(transaction, ref TotalCount, searchModel_SUPPLIER);

            // Roots are categories whose AUTOSTATISTICS_PID is -1, and each root is expanded
            // through BindData into a fresh list.
            foreach (AUTOSTATISTICSModel autostatisticsModel in statisticsList.Where(p => p.AUTOSTATISTICS_PID == -1).ToList())
            {
                List<NestingModel<SUPPLIERExtendModel>> List = new List<NestingModel<SUPPLIERExtendModel>>();
                BindData(statisticsList, autostatisticsModel.AUTOSTATISTICS_ID, supplierList, List);
                if (List != null && List.Count > 0)
                {
                    // BindData is called with the root's ID as the parent. The list therefore
                    // holds nodes for the root's child categories, or, for a root without
                    // children, one node for the root itself. Only the first of these nodes is
                    // added to the result.
                    nestingModelList.Add(List.FirstOrDefault());
                }
            }
            return nestingModelList;
        }

        /// <summary>
        ///  统计图表所需结构树 --- 门类固定内容 && 企业列表
        /// </summary>
        /// <param name="statisticsTypeList"></param>
        /// <param name="AutoStatistics_PID"></param>
        /// <param name="supplierList"></param>
        /// <param name="nestingModelList"></param>
        public static void BindData(List<AUTOSTATISTICSModel> statisticsTypeList, int? AutoStatistics_PID, List<SUPPLIERModel> supplierList, List<NestingModel<SUPPLIERExtendModel>> nestingModelList)
        {
            // Picks the direct child categories of AutoStatistics_PID from the full category list.
            // Recursive calls get the full category list again but a narrowed supplier list.
            List<AUTOSTATISTICSModel> statisticsList = statisticsTypeList.Where(p => p.AUTOSTATISTICS_PID == AutoStatistics_PID).ToList();
            if (statisticsList != null && statisticsList.Count > 0)
            {
                foreach (AUTOSTATISTICSModel supplierType in statisticsList)
                {
                    // 查询当前统计图表参数所属模型 匹配查询条件的 企业列表
                    List<SUPPLIERModel> tmpSupplierList = new List<SUPPLIERModel>();
                    // AUTOSTATISTICS_ID is nullable, and a category without an ID gets no
                    // suppliers.
                    if (supplierType.AUTOSTATISTICS_ID != null)
                    {
                        // A supplier belongs here when both its PROVINCE_CODE and its
                        // MERCHANTTYPE_ID match this category, so the category ID is compared
                        // directly against the merchant type ID.
                        tmpSupplierList = supplierList.Where(p => p.PROVINCE_CODE == supplierType.PROVINCE_CODE && p.MERCHANTTYPE_ID == supplierType.AUTOSTATISTICS_ID).ToList();
                    }

                    // 树形列表节点信息 --- 统计图表结构树型父节点参数转换
                    NestingModel<SUPPLIERExtendModel> nestingModel = new NestingModel<SUPPLIERExtendModel>();
                    SUPPLIERExtendModel treeNode = new SUPPLIERExtendModel
                    {
                        AUTOSTATISTICS_ID = supplierType.AUTOSTATISTICS_ID,
                        AUTOSTATISTICS_PID = supplierType.AUTOSTATISTICS_PID,
                        AUTOSTATISTICS_NAME = supplierType.AUTOSTATISTICS_NAME,
                        AUTOSTATISTICS_ICO = supplierType.AUTOSTATISTICS_ICO,
                                                
                        OWNERUNIT_ID = supplierType.OWNERUNIT_ID,
                        OWNERUNIT_NAME = supplierType.OWNERUNIT_NAME,

                        PROVINCE_CODE = supplierType.PROVINCE_CODE
                    };
                    nestingModel.node = treeNode;
                    // Icons stored as paths starting with "/" are prefixed with
                    // AppSettings.CoopMerchantUrls, so "/img/a.png" becomes that base followed by
                    // "/img/a.png". Empty values and other values are left as stored.
                    if (nestingModel.node != null && !string.IsNullOrWhiteSpace(nestingModel.node.AUTOSTATISTICS_ICO) && nestingModel.node.AUTOSTATISTICS_ICO.StartsWith("/"))
                    {
                        nestingModel.node.AUTOSTATISTICS_ICO = AppSettings.CoopMerchantUrls + nestingModel.node.AUTOSTATISTICS_ICO;
                    }

                    // A category with no sub-categories lists its matched suppliers directly as
                    // children. Otherwise the method recurses into the sub-categories.
                    if (statisticsTypeList.Where(p => p.AUTOSTATISTICS_PID == treeNode.AUTOSTATISTICS_ID).Count() <= 0)
                    {
                        // 统计图表结构树交叉树型节点 循环
                        if (tmpSupplierList != null && tmpSupplierList.Count > 0)
                        {
                            // 统计图表结构树型子节点参数层级关系
                            nestingModel.children = new List<NestingModel<SUPPLIERExtendModel>>();
                            foreach (SUPPLIERModel supplierModel in tmpSupplierList)
                            {
                                // 企业数据转换
                                SUPPLIERExtendModel tmpSupplierModel = MapToExtendModel(supplierModel);
                                /// 统计图表结构树型子节点参数转换
                                tmpSupplierModel.AUTOSTATISTICS_ID = supplierType.AUTOSTATISTICS_ID;
                                // Each supplier node takes its category's ID, parent, name, icon,
                                // owner unit and province, replacing the owner unit and province
                                // copied from the supplier. The icon is copied as stored, without
                                // the prefix applied to the category node.
                                tmpSupplierModel.AUTOSTATISTICS_PID = supplierType.AUTOSTATISTICS_PID;
                                tmpSupplierModel.AUTOSTATISTICS_NAME = supplierType.AUTOSTATISTICS_NAME;
                                tmpSupplierModel.AUTOSTATISTICS_ICO = supplierType.AUTOSTATISTICS_ICO;

                                tmpSupplierModel.OWNERUNIT_ID = supplierType.OWNERUNIT_ID;
                                tmpSupplierModel.OWNERUNIT_NAME = supplierType.OWNERUNIT_NAME;

                                tmpSupplierModel.PROVINCE_CODE = supplierType.PROVINCE_CODE;
                                nestingModel.children.Add(new NestingModel<SUPPLIERExtendModel>() { node = tmpSupplierModel });
                            }
                        }
                    }
                    else
                    {
                        nestingModel.children = new List<NestingModel<SUPPLIERExtendModel>>();
                        // Recursion passes tmpSupplierList, the suppliers already matched to this
                        // category, so deeper levels can only choose from those.
                        BindData(statisticsTypeList, nestingModel.node.AUTOSTATISTICS_ID, tmpSupplierList, nestingModel.children);
                        nestingModelList.Add(nestingModel);
                    }
                }
            }
            else
            {
                // 之前当前统计图表参数所属模型 匹配查询条件的 企业列表
                List<SUPPLIERModel> tmpSupplierList = supplierList.Where(p => p.MERCHANTTYPE_ID == AutoStatistics_PID).ToList();
                // With no child categories under AutoStatistics_PID, the node is built for that
                // category itself. Suppliers are matched by MERCHANTTYPE_ID alone, without the
                // province check used for sub-categories.
                if (tmpSupplierList != null && tmpSupplierList.Count > 0)
                {
                    // Looks up the category record for this ID. If none is found, treeNode stays
                    // an empty SUPPLIERExtendModel.
                    AUTOSTATISTICSModel autoStatisModel = statisticsTypeList.FirstOrDefault(p => p.AUTOSTATISTICS_ID == AutoStatistics_PID);
                    NestingModel<SUPPLIERExtendModel> nestingModel = new NestingModel<SUPPLIERExtendModel>();
                    SUPPLIERExtendModel treeNode = new SUPPLIERExtendModel();
                    if (autoStatisModel != null)
                    {
                        treeNode = new SUPPLIERExtendModel
                        {
                            AUTOSTATISTICS_ID = autoStatisModel.AUTOSTATISTICS_ID,
                            AUTOSTATISTICS_PID = autoStatisModel.AUTOSTATISTICS_PID,
                            AUTOSTATISTICS_NAME = autoStatisModel.AUTOSTATISTICS_NAME,
                            AUTOSTATISTICS_ICO = autoStatisModel.AUTOSTATISTICS_ICO,

                            OWNERUNIT_ID = autoStatisModel.OWNERUNIT_ID,
                            OWNERUNIT_NAME = autoStatisModel.OWNERUNIT_NAME,

                            PROVINCE_CODE = autoStatisModel.PROVINCE_CODE
                        };
                    }
                    nestingModel.node = treeNode;

                    // 树形列表中的统计图表结构树型子节点生成，此子结构 包括 统计图表所需结构树 --- 门类固定内容 && 企业列表
                    nestingModel.children = new List<NestingModel<SUPPLIERExtendModel>>();
                    foreach (SUPPLIERModel supplierModel in tmpSupplierList)
                    {
                        // 企业数据转换
                        SUPPLIERExtendModel tmpSupplierModel = MapToExtendModel(supplierModel);
                        /// 统计图表结构树型子节点参数转换
                        tmpSupplierModel.AUTOSTATISTICS_ID = autoStatisModel.AUTOSTATISTICS_ID;
                        tmpSupplierModel.AUTOSTATISTICS_PID = autoStatisModel.AUTOSTATISTICS_PID;
                        tmpSupplierModel.AUTOSTATISTICS_NAME = autoStatisModel.AUTOSTATISTICS_NAME;
                        tmpSupplierModel.AUTOSTATISTICS_ICO = autoStatisModel.AUTOSTATISTICS_ICO;
                        
                        tmpSupplierModel.OWNERUNIT_ID = autoStatisModel.OWNERUNIT_ID;
                        tmpSupplierModel.OWNERUNIT_NAME = autoStatisModel.OWNERUNIT_NAME;

                        tmpSupplierModel.PROVINCE_CODE = autoStatisModel.PROVINCE_CODE;

                        nestingModel.children.Add(new NestingModel<SUPPLIERExtendModel>() { node = tmpSupplierModel });
                    }

                    // A single node for the category, holding every matched supplier as a child,
                    // is added.
                    nestingModelList.Add(nestingModel);
                }
                else
                {
                    // 查无图表数据时 刷新的统计图表结构大树后的树型生成
                    List<AUTOSTATISTICSModel> autoStatisList = statisticsTypeList.Where(p => p.AUTOSTATISTICS_ID == AutoStatistics_PID).ToList();
                    // With no matched suppliers, a childless node is still added for each category
                    // row carrying this ID. Nothing is added if the ID is not in the list.
                    if (autoStatisList != null && autoStatisList.Count > 0)
                    {
                        foreach (AUTOSTATISTICSModel autoStatisModel in autoStatisList)
                        {
                            NestingModel<SUPPLIERExtendModel> nestingModel = new NestingModel<SUPPLIERExtendModel>();
                            SUPPLIERExtendModel treeNode = new SUPPLIERExtendModel
                            {
                                AUTOSTATISTICS_ID = autoStatisModel.AUTOSTATISTICS_ID,
                                AUTOSTATISTICS_PID = autoStatisModel.AUTOSTATISTICS_PID,
                                AUTOSTATISTICS_NAME = autoStatisModel.AUTOSTATISTICS_NAME,
                                AUTOSTATISTICS_ICO = autoStatisModel.AUTOSTATISTICS_ICO,

                                OWNERUNIT_ID = autoStatisModel.OWNERUNIT_ID,
                                OWNERUNIT_NAME = autoStatisModel.OWNERUNIT_NAME,

                                PROVINCE_CODE = autoStatisModel.PROVINCE_CODE
                            };
                            nestingModel.node = treeNode;
                            nestingModelList.Add(nestingModel);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 企业Model to SUPPLIERExtendModel 对模型参数补全
        /// </summary>
        public static SUPPLIERExtendModel MapToExtendModel(SUPPLIERModel supplierModel)
        {
            // Copies the supplier fields one to one. UPLOAD_QUALIFICATION, EXPIRED_QUALIFICATION
            // and ImgList are not carried over, and the AUTOSTATISTICS fields are left for the
            // caller to fill.
            return new SUPPLIERExtendModel
            {
                SUPPLIER_PID = supplierModel.SUPPLIER_PID,
                SUPPLIER_ID = supplierModel.SUPPLIER_ID,
                OWNERUNIT_ID = supplierModel.OWNERUNIT_ID,
                OWNERUNIT_NAME = supplierModel.OWNERUNIT_NAME,
                PROVINCE_CODE = supplierModel.PROVINCE_CODE,
                SUPPLIER_NATURE = supplierModel.SUPPLIER_NATURE,
                SUPPLIER_CODE = supplierModel.SUPPLIER_CODE,
                SUPPLIER_NAME = supplierModel.SUPPLIER_NAME,
                SUPPLIER_TYPE = supplierModel.SUPPLIER_TYPE,
                SUPPLIER_EN = supplierModel.SUPPLIER_EN,
                TAXPAYER_IDENTIFYCODE = supplierModel.TAXPAYER_IDENTIFYCODE,
                SUPPLIER_DRAWER = supplierModel.SUPPLIER_DRAWER,
                BANK_NAME = supplierModel.BANK_NAME,
                BANK_ACCOUNT = supplierModel.BANK_ACCOUNT,
                SUPPLIER_LINKMAN = supplierModel.SUPPLIER_LINKMAN,
                SUPPLIER_TELEPHONE = supplierModel.SUPPLIER_TELEPHONE,
                SUPPLIER_MOBILEPHONE = supplierModel.SUPPLIER_MOBILEPHONE,
                SUPPLIER_FAX = supplierModel.SUPPLIER_FAX,
                SUPPLIER_EMAIL = supplierModel.SUPPLIER_EMAIL,
                SUPPLIER_ADDRESS = supplierModel.SUPPLIER_ADDRESS,
                SUPPLIER_STATE = supplierModel.SUPPLIER_STATE,
                STAFF_ID = supplierModel.STAFF_ID,
                STAFF_NAME = supplierModel.STAFF_NAME,
                OPERATE_DATE = supplierModel.OPERATE_DATE,
                SUPPLIER_DESC = supplierModel.SUPPLIER_DESC,
                MERCHANTTYPE_ID = supplierModel.MERCHANTTYPE_ID,
                MERCHANTTYPE_NAME = supplierModel.MERCHANTTYPE_NAME
            };
        }

        /// <summary>
        /// 供应商资料
        /// </summary>
        public static SUPPLIERModel GetSUPPLIERDetail(Transaction transaction, int SUPPLIERId)
        {
            // Never returns null. If Select finds no record, the result is an empty model whose
            // SUPPLIER_ID is unset.
            SUPPLIERModel supplierModel = new SUPPLIERModel();
            SUPPLIER supplierSvr = new SUPPLIER(transaction);
            supplierSvr.SUPPLIER_ID = SUPPLIERId;
            // Select is run after SUPPLIER_ID is set, and its result decides whether any field is
            // filled.
            if (supplierSvr.Select())
            {
                supplierModel.SUPPLIER_ID = supplierSvr.SUPPLIER_ID;
                supplierModel.SUPPLIER_PID = supplierSvr.SUPPLIER_PID;
                supplierModel.OWNERUNIT_ID = supplierSvr.OWNERUNIT_ID;
                supplierModel.OWNERUNIT_NAME = supplierSvr.OWNERUNIT_NAME;
                supplierModel.PROVINCE_CODE = supplierSvr.PROVINCE_CODE;
                supplierModel.SUPPLIER_NATURE = supplierSvr.SUPPLIER_NATURE;
                supplierModel.SUPPLIER_CODE = supplierSvr.SUPPLIER_CODE;
                supplierModel.SUPPLIER_NAME = supplierSvr.SUPPLIER_NAME;
                supplierModel.SUPPLIER_TYPE = supplierSvr.SUPPLIER_TYPE;
                supplierModel.SUPPLIER_EN = supplierSvr.SUPPLIER_EN;
                supplierModel.TAXPAYER_IDENTIFYCODE = supplierSvr.TAXPAYER_IDENTIFYCODE;
                supplierModel.SUPPLIER_DRAWER = supplierSvr.SUPPLIER_DRAWER;
                supplierModel.BANK_NAME = supplierSvr.BANK_NAME;
                supplierModel.BANK_ACCOUNT = supplierSvr.BANK_ACCOUNT;
                supplierModel.SUPPLIER_LINKMAN = supplierSvr.SUPPLIER_LINKMAN;
                supplierModel.SUPPLIER_TELEPHONE = supplierSvr.SUPPLIER_TELEPHONE;
                supplierModel.SUPPLIER_MOBILEPHONE = supplierSvr.SUPPLIER_MOBILEPHONE;
                supplierModel.SUPPLIER_FAX = supplierSvr.SUPPLIER_FAX;
                supplierModel.SUPPLIER_EMAIL = supplierSvr.SUPPLIER_EMAIL;
                supplierModel.SUPPLIER_ADDRESS = supplierSvr.SUPPLIER_ADDRESS;
                // SUPPLIER_STATE is boxed and run through TryParseToShort to fit the model's short
                // type.
                supplierModel.SUPPLIER_STATE = ((object)supplierSvr.SUPPLIER_STATE).TryParseToShort((short)0);
                supplierModel.STAFF_ID = supplierSvr.STAFF_ID;
                supplierModel.STAFF_NAME = supplierSvr.STAFF_NAME;
                supplierModel.OPERATE_DATE = supplierSvr.OPERATE_DATE;
                supplierModel.SUPPLIER_DESC = supplierSvr.SUPPLIER_DESC;
                supplierModel.MERCHANTTYPE_ID = supplierSvr.MERCHANTTYPE_ID;
                supplierModel.MERCHANTTYPE_NAME = supplierSvr.MERCHANTTYPE_NAME;

                // Unlike the list, the counts come from two separate count queries. Their
                // conditions match the ones the list applies to its grouped table.
                supplierModel.UPLOAD_QUALIFICATION = new QUALIFICATION(transaction).GetCount("WHERE SUPPLIER_ID = '" + supplierModel.SUPPLIER_ID.ToString() + "' and QUALIFICATION_STATE > 0");
                supplierModel.EXPIRED_QUALIFICATION = new QUALIFICATION(transaction).GetCount("WHERE SUPPLIER_ID = '" + supplierModel.SUPPLIER_ID.ToString() + "' and QUALIFICATION_STATE = 2");

                supplierModel.ImgList = new List<PictureModel>();
                // Images are linked by the table name T_SUPPLIER and the record's KeyID, and only
                // the ID, table name, URL and path are copied into each PictureModel.
                foreach (IMAGE item in new IMAGE(transaction).FillCollection("WHERE TABLE_NAME = 'T_SUPPLIER' AND TABLE_ID = " + supplierSvr.KeyID))
                {
                    PictureModel imgModel = new PictureModel();
                    imgModel.ImageId = item.IMAGE_ID.Value;
                    imgModel.ImageName = item.TABLE_NAME;
                    imgModel.ImageUrl = item.IMAGE_URL;
                    imgModel.ImagePath = item.IMAGE_PATH;
                    supplierModel.ImgList.Add(imgModel);
                }
            }

            return supplierModel;
        }

        /// <summary>
        /// 同步供应商
        /// </summary>
        public static bool SynchroSUPPLIER(Transaction transaction, SUPPLIERModel supplierModel)
        {
            // Flag turns false only when an ID was given but no record with it exists.
            bool Flag = true;

            // When BUSINESSMAN_ID is set, the owner unit with that ID supplies OWNERUNIT_ID and
            // OWNERUNIT_NAME, replacing what the caller sent. An unknown ID leaves both values
            // unchanged.
            if (supplierModel.BUSINESSMAN_ID != null)
            {
                OWNERUNIT OwnerUnit = new OWNERUNIT(transaction);
                OwnerUnit.OWNERUNIT_ID = supplierModel.BUSINESSMAN_ID;

                if (OwnerUnit.Select())
                {
                    supplierModel.OWNERUNIT_ID = OwnerUnit.OWNERUNIT_ID;
                    supplierModel.OWNERUNIT_NAME = OwnerUnit.OWNERUNIT_NAME;
                }
            }

            SUPPLIER supplierSvr = new SUPPLIER(transaction);
            // A non-null SUPPLIER_ID updates an existing record, and a null one inserts a new
            // record.
            if (supplierModel.SUPPLIER_ID != null)
            {
                supplierSvr.SUPPLIER_ID = supplierModel.SUPPLIER_ID;

                if (supplierSvr.Select())
                {
                    // Model values are written onto the loaded record, so every mapped field is
                    // overwritten, null values included.
                    SynchroModelToObject(supplierSvr, supplierModel);

                    supplierSvr.Update();
                }
                else
                {
                    Flag = false;
                }
            }
            else
            {
                SynchroModelToObject(supplierSvr, supplierModel);

                supplierSvr.Insert();

                // Reads SUPPLIER_ID from the data object after Insert and stores it in the
                // caller's model.
                supplierModel.SUPPLIER_ID = supplierSvr.SUPPLIER_ID;
            }

            return Flag;
        }

        /// <summary>
        /// 同步模型到生产对象
        /// </summary>
        public static void SynchroModelToObject(SUPPLIER _SUPPLIER, SUPPLIERModel supplierModel)
        {
            // SUPPLIER_ID is not copied, so the caller sets the key before calling Select, or
            // leaves it for Insert. UPLOAD_QUALIFICATION, EXPIRED_QUALIFICATION, ImgList and
            // BUSINESSMAN_ID are not written.
            _SUPPLIER.SUPPLIER_PID = supplierModel.SUPPLIER_PID;
            _SUPPLIER.OWNERUNIT_ID = supplierModel.OWNERUNIT_ID;
            _SUPPLIER.OWNERUNIT_NAME = supplierModel.OWNERUNIT_NAME;
            _SUPPLIER.PROVINCE_CODE = supplierModel.PROVINCE_CODE;
            _SUPPLIER.SUPPLIER_NATURE = supplierModel.SUPPLIER_NATURE;
            _SUPPLIER.SUPPLIER_CODE = supplierModel.SUPPLIER_CODE;
            _SUPPLIER.SUPPLIER_NAME = supplierModel.SUPPLIER_NAME;
            _SUPPLIER.SUPPLIER_TYPE = supplierModel.SUPPLIER_TYPE;
            _SUPPLIER.SUPPLIER_EN = supplierModel.SUPPLIER_EN;
            _SUPPLIER.TAXPAYER_IDENTIFYCODE = supplierModel.TAXPAYER_IDENTIFYCODE;
            _SUPPLIER.SUPPLIER_DRAWER = supplierModel.SUPPLIER_DRAWER;
            _SUPPLIER.BANK_NAME = supplierModel.BANK_NAME;
            _SUPPLIER.BANK_ACCOUNT = supplierModel.BANK_ACCOUNT;
            _SUPPLIER.SUPPLIER_LINKMAN = supplierModel.SUPPLIER_LINKMAN;
            _SUPPLIER.SUPPLIER_TELEPHONE = supplierModel.SUPPLIER_TELEPHONE;
            _SUPPLIER.SUPPLIER_MOBILEPHONE = supplierModel.SUPPLIER_MOBILEPHONE;
            _SUPPLIER.SUPPLIER_FAX = supplierModel.SUPPLIER_FAX;
            _SUPPLIER.SUPPLIER_EMAIL = supplierModel.SUPPLIER_EMAIL;
            _SUPPLIER.SUPPLIER_ADDRESS = supplierModel.SUPPLIER_ADDRESS;
            _SUPPLIER.SUPPLIER_STATE = supplierModel.SUPPLIER_STATE;
            _SUPPLIER.STAFF_ID = supplierModel.STAFF_ID;
            _SUPPLIER.STAFF_NAME = supplierModel.STAFF_NAME;
            _SUPPLIER.OPERATE_DATE = supplierModel.OPERATE_DATE;
            _SUPPLIER.SUPPLIER_DESC = supplierModel.SUPPLIER_DESC;
            _SUPPLIER.MERCHANTTYPE_ID = supplierModel.MERCHANTTYPE_ID;
            _SUPPLIER.MERCHANTTYPE_NAME = supplierModel.MERCHANTTYPE_NAME;
        }

        /// <summary>
        /// 删除供应商
        /// </summary>
        public static bool DeleteSUPPLIER(Transaction transaction, int? SUPPLIERId)
        {
            // Returns false for a null ID or a missing record. Otherwise the record stays in
            // place, only its state changes, and the result is whatever Update reports.
            bool Flag = false;
            if (SUPPLIERId != null)
            {
                SUPPLIER SUPPLIERSvr = new SUPPLIER(transaction);
                SUPPLIERSvr.SUPPLIER_ID = SUPPLIERId;
                if (SUPPLIERSvr.Select())
                {
                    SUPPLIERSvr.SUPPLIER_STATE = 0;//数据有效 数据状态 【1有效 0 删除】
                    Flag = SUPPLIERSvr.Update();
                }
            }

            return Flag;
        }
        #endregion

        /// <summary>
        /// 获取当前地区已有供应商的业户数量
        /// </summary>
        public static int GetUploadCount(Transaction transaction, int? ProvinceCode)
        {
            // Only suppliers with SUPPLIER_STATE above zero are counted, which leaves out those
            // DeleteSUPPLIER has set to 0.
            string SQLString = "WHERE SUPPLIER_STATE > 0";

            if (ProvinceCode != null)
            {
                // A null ProvinceCode counts across all provinces.
                SQLString += " AND PROVINCE_CODE = " + ProvinceCode;
            }

            // ToTable(true, "OWNERUNIT_ID") keeps distinct owner unit IDs, so a unit with several
            // suppliers counts once. For example, suppliers under units 3, 3 and 7 give 2, and
            // rows with no owner unit form one more distinct value.
            return new SUPPLIER(transaction).FillDataTable(SQLString, null).DefaultView.ToTable(true, "OWNERUNIT_ID").Rows.Count;
        }
    }
}
