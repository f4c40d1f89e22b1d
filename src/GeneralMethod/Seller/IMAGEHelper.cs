/*
 * Reads, saves and deletes image rows in SELLER_STORAGE.T_IMAGE, and collects images for a list of
 * commodities. The list and detail reads share BindDataRowToModel, and SynchroIMAGE picks between
 * the existing-row and new-row SQL by whether IMAGE_ID is set. The bill-image methods turn a
 * commodity table into a list of distinct ids and, depending on WareHouseType, query either
 * T_IMAGE or an attachment table whose columns are aliased to image names. GetBillImageList then
 * pairs each commodity row with its newest image, or with a title-only placeholder, placing images
 * with a URL ahead of the placeholders.
 */
using AlsaRen.Common.Model;
using AlsaRen.Common.Model.Seller;
using HZQR.Common;
using HZQR.Common.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using SuperMap.RealEstate.Seller.Storage.Business;
using SuperMap.RealEstate.ServiceModel;

namespace AlsaRen.Common.GeneralMethod.Seller
{
    public class IMAGEHelper
    {
        /// <summary>
        /// Convenience overload for callers that do not need the total; the count is filled and
        /// discarded.
        /// </summary>
        public static List<IMAGEModel> GetIMAGEList(Transaction transaction, SearchModel<IMAGEModel> searchModel)
        {
            int TotalCount = 0;
            return GetIMAGEList(transaction, ref TotalCount, searchModel);
        }

        /// <summary>
        /// Uses the same database-then-memory pipeline as the comment list, plus three search-only
        /// fields (date range and id list) that are turned into conditions by hand below.
        /// </summary>
        public static List<IMAGEModel> GetIMAGEList(Transaction transaction, ref int TotalCount, SearchModel<IMAGEModel> searchModel)
        {
            List<IMAGEModel> modelList = new List<IMAGEModel>();

            string sWhere = "";
            string sqlTemp = "";

            // 查询条件
            if (searchModel.SearchParameter != null)
            {
                // The three extra names are the search-only properties whose conditions are
                // appended after this call.
                sWhere = OperationDataHelper<IMAGEModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", "IMAGE_INDEX_Start", "IMAGE_INDEX_End", "TABLE_IDS");

                if (sWhere != "")
                {
                    sWhere = " WHERE " + sWhere;
                }

                if (searchModel.SearchParameter.IMAGE_INDEX_Start.TryParseToString() != "")
                {
                    // The start text is parsed by DateTime.Parse and written as a yyyyMMdd number,
                    // so IMAGE_INDEX is compared as a number made of the year, month and day
                    // digits. Text that cannot be parsed throws FormatException. The ternary adds
                    // WHERE or AND, depending on whether a clause already exists.
                    sWhere += (sWhere == "" ? " WHERE " : " AND ") + "IMAGE_INDEX >= " + DateTime.Parse(searchModel.SearchParameter.IMAGE_INDEX_Start).ToString("yyyyMMdd");
                }

                if (searchModel.SearchParameter.IMAGE_INDEX_End.TryParseToString() != "")
                {
                    // The end bound is formatted the same way as the start and is inclusive.
                    sWhere += (sWhere == "" ? " WHERE " : " AND ") + "IMAGE_INDEX <= " + DateTime.Parse(searchModel.SearchParameter.IMAGE_INDEX_End).ToString("yyyyMMdd");
                }

                if (searchModel.SearchParameter.TABLE_IDS.TryParseToString() != "")
                {
                    // TABLE_IDS is split on commas, each piece is trimmed of spaces and single
                    // quotes, and pieces that do not parse as int are dropped; " 5,'7',x" becomes
                    // "5,7". If no piece survives, the IN list is empty.
                    string tableIds = string.Join(",", searchModel.SearchParameter.TABLE_IDS.TryParseToString().Split(',')
                        .Select(o => o.Trim().Trim('\'')).Where(o => int.TryParse(o, out int tableId)));
                    sWhere += (sWhere == "" ? " WHERE " : " AND ") + "TABLE_ID IN (" + tableIds + ")";
                }
            }

            DataTable dtIMAGE = new SELLERPROINST(transaction).ExecuteDataTable("SELECT * FROM SELLER_STORAGE.T_IMAGE" + sWhere);

            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                string[] fields = searchModel.keyWord.Key.Split(',');

                foreach (string field in fields)
                {
                    // Each listed field is ORed into one LIKE filter, as in the comment list.
                    sqlTemp += (sqlTemp == "" ? "" : " or ") + field + " like '%" + searchModel.keyWord.Value + "%'";
                }
            }

            if (sqlTemp != "")
            {
                dtIMAGE.DefaultView.RowFilter = sqlTemp;
            }

            // 排序条件
            dtIMAGE.DefaultView.Sort = searchModel.SortStr;

            // The view is copied so that the count and paging see only filtered, sorted rows.
            dtIMAGE = dtIMAGE.DefaultView.ToTable();
            TotalCount = dtIMAGE.Rows.Count;

            // 分页条件
            dtIMAGE = CommonHelper.GetDataTableWithPageSize(dtIMAGE, searchModel.PageSize, searchModel.PageIndex);

            for (int i = 0; i < dtIMAGE.Rows.Count; i++)
            {
                IMAGEModel mode = new IMAGEModel();
                BindDataRowToModel(dtIMAGE.Rows[i], mode);
                modelList.Add(mode);
            }

            return modelList;
        }

        /// <summary>
        /// 指定DATAROW向Model对象属性赋值的方法
        /// </summary>
        /// <param name="drIMAGE">DataRow对象</param>
        /// <param name="imageModel">IMAGEModel对象</param>
        /// <returns></returns>
        public static void BindDataRowToModel(DataRow drIMAGE, IMAGEModel imageModel)
        {
            // IMAGE_TYPE is parsed to short and the other numbers to int. Non-text columns are set
            // only when their text is non-empty, so DBNull leaves them unset, while text columns
            // become an empty string. All columns named here must exist in the row.
            if (drIMAGE["IMAGE_ID"].ToString() != "")
            {
                imageModel.IMAGE_ID = drIMAGE["IMAGE_ID"].TryParseToInt();
            }
            imageModel.IMAGE_PATH = drIMAGE["IMAGE_PATH"].ToString();
            if (drIMAGE["IMAGE_TYPE"].ToString() != "")
            {
                imageModel.IMAGE_TYPE = drIMAGE["IMAGE_TYPE"].TryParseToShort();
            }
            if (drIMAGE["IMAGE_INDEX"].ToString() != "")
            {
                imageModel.IMAGE_INDEX = drIMAGE["IMAGE_INDEX"].TryParseToInt();
            }
            if (drIMAGE["TABLE_ID"].ToString() != "")
            {
                imageModel.TABLE_ID = drIMAGE["TABLE_ID"].TryParseToInt();
            }
            imageModel.TABLE_NAME = drIMAGE["TABLE_NAME"].ToString();
            imageModel.IMAGE_CONTENT = drIMAGE["IMAGE_CONTENT"].ToString();
            imageModel.IMAGE_DESC = drIMAGE["IMAGE_DESC"].ToString();
            imageModel.IMAGE_URL = drIMAGE["IMAGE_URL"].ToString();
            imageModel.IMAGE_TITLE = drIMAGE["IMAGE_TITLE"].ToString();
            if (drIMAGE["IMAGE_DATE"].ToString() != "")
            {
                imageModel.IMAGE_DATE = drIMAGE["IMAGE_DATE"].TryParseToDateTime();
            }
            if (drIMAGE["ISVALID"].ToString() != "")
            {
                imageModel.ISVALID = drIMAGE["ISVALID"].TryParseToInt();
            }
        }

        /// <summary>
        /// Returns an empty model, not null, when no row has this id.
        /// </summary>
        public static IMAGEModel GetIMAGEDetail(Transaction transaction, int IMAGEId)
        {
            IMAGEModel imageModel = new IMAGEModel();
            string sWhere = "WHERE IMAGE_ID = " + IMAGEId;

            DataTable dtIMAGE = new SELLERPROINST(transaction).ExecuteDataTable("SELECT * FROM SELLER_STORAGE.T_IMAGE " + sWhere);
            if (dtIMAGE.Rows.Count > 0)
            {
                BindDataRowToModel(dtIMAGE.Rows[0], imageModel);
            }

            return imageModel;
        }

        /// <summary>
        /// 数据库 - 同步IMAGE操作
        /// </summary>
        /// <param name="imageModel">IMAGEModel对象</param>
        /// <returns>是否成功</returns>
        public static bool SynchroIMAGE(Transaction transaction, IMAGEModel imageModel)
        {
            bool isSuccess = true;

            string sql = "";

            List<string> otherKeys = new List<string>();
            Dictionary<string, string> fieldNames = new Dictionary<string, string>();

            string tableName = "SELLER_STORAGE.T_IMAGE";
            string keyName = "IMAGE_ID";
            string seqName = "SEQ_IMAGE";

            SELLERPROINST approInstBLL = new SELLERPROINST(transaction);
            // These are the search-only properties that GetIMAGEList handles by hand.
            // SynchroCOMMENT passes an empty otherKeys instead.
            otherKeys.Add("IMAGE_INDEX_Start");
            otherKeys.Add("IMAGE_INDEX_End");
            otherKeys.Add("TABLE_IDS");

            // A set IMAGE_ID must match an existing row; otherwise false is returned and nothing
            // is written.
            if (imageModel.IMAGE_ID.HasValue)
            {
                string sWhere = " WHERE IMAGE_ID = " + imageModel.IMAGE_ID;

                // 查询数据是否存在
                if (approInstBLL.ExecuteDataTable("SELECT * FROM SELLER_STORAGE.T_IMAGE" + sWhere).Rows.Count > 0)
                {
                    sql = OperationDataHelper<IMAGEModel>.GetTableExcuteSQL(imageModel, 1, tableName, keyName, seqName, fieldNames, otherKeys, sWhere);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // A new id is drawn from SEQ_IMAGE and written into the model before the SQL is
                // built, so the caller sees it afterward.
                DataTable dt = approInstBLL.ExecuteDataTable("SELECT " + seqName + ".NEXTVAL FROM DUAL");
                imageModel.IMAGE_ID = dt.Rows[0][0].TryParseToInt();
                sql = OperationDataHelper<IMAGEModel>.GetTableExcuteSQL(imageModel, 0, tableName, keyName, seqName, fieldNames, otherKeys);
            }

            // The affected-row count is not examined, so reaching here returns true.
            approInstBLL.ExecuteNonQuery(sql);
            return isSuccess;
        }

        /// <summary>
        /// 数据库 - 删除IMAGE操作
        /// </summary>
        /// <param name="IMAGEId">IMAGEId</param>
        /// <returns>是否成功</returns>
        public static bool DeleteIMAGE(Transaction transaction, int? IMAGEId)
        {
            // 操作成功才返回大于0
            bool isSuccess = false;

            if (IMAGEId != null)
            {
                // The row is removed from the table, unlike DeleteCOMMENT, which only sets a state
                // column. The method returns true only when at least one row was deleted.
                string sql = "DELETE FROM SELLER_STORAGE.T_IMAGE" + " WHERE IMAGE_ID = " + IMAGEId;

                SELLERPROINST approInstBLL = new SELLERPROINST(transaction);
                if (approInstBLL.ExecuteNonQuery(sql) > 0)
                {
                    isSuccess = true;
                }
            }

            return isSuccess;
        }

        /// <summary>
        /// Defaults to WareHouseType 1, which reads T_IMAGE rows linked to T_SELLERCOMMODITY.
        /// </summary>
        public static DataTable GetBillImageTable(Transaction transaction, List<string> CommodityIdList)
        {
            return GetBillImageTable(transaction, CommodityIdList, 1);
        }

        public static DataTable GetBillImageTable(Transaction transaction, List<string> CommodityIdList, int WareHouseType)
        {
            DataTable dt = new DataTable();

            string inStr; string sql;
            // An empty id list skips the query and returns a DataTable with no columns or rows.
            if (CommodityIdList.Count > 0)
            {
                // GetInString builds the TABLE_ID condition from the ids.
                inStr = HZQR.Common.Common.Common.GetInString("TABLE_ID", CommodityIdList);

                // Type 2 reads attachments of T_RAWMATERIALBASE and aliases their columns to image
                // names, so callers read IMAGE_ID, IMAGE_TITLE, IMAGE_URL, IMAGE_PATH and
                // IMAGE_DATE the same way. Any other value reads T_IMAGE.
                if (WareHouseType == 2)
                {
                    sql = @"SELECT 
                                ATTACHMENT_ID AS IMAGE_ID,
                                ATTACHMENT_NAME AS IMAGE_TITLE,
                                ATTACHMENT_URL AS IMAGE_URL,
                                ATTACHMENT_PATH AS IMAGE_PATH,
                                TABLE_ID,TABLE_NAME,OPERATE_DATE AS IMAGE_DATE
                            FROM 
                                SENDREC_STORAGE.T_ATTACHMENT 
                            WHERE 
                                TABLE_NAME = 'T_RAWMATERIALBASE' AND " + inStr;
                }
                else
                {
                    sql = "SELECT * FROM SELLER_STORAGE.T_IMAGE WHERE TABLE_NAME = 'T_SELLERCOMMODITY' AND " + inStr;
                }

                dt = new SELLERPROINST(transaction).ExecuteDataTable(sql);

                // 排序条件
                dt.DefaultView.Sort = "TABLE_ID,IMAGE_DATE desc";

                dt = dt.DefaultView.ToTable();
            }

            return dt;
        }

        public static DataTable GetBillImageTable(Transaction transaction, DataTable dtCommodity)
        {
            return GetBillImageTable(transaction, dtCommodity, 1);
        }

        public static DataTable GetBillImageTable(Transaction transaction, DataTable dtCommodity, int WareHouseType)
        {
            List<string> idList = new List<string>();
            // ToTable(true, ...) returns the distinct values of one column, so each id appears
            // once in the IN list. Type 2 reads the commodity table's TABLE_ID column; any other
            // type reads SELLERCOMMODITY_ID.
            foreach (DataRow dr in dtCommodity.DefaultView.ToTable(true, WareHouseType == 2 ? "TABLE_ID" : "SELLERCOMMODITY_ID").Rows)
            {
                idList.Add(dr[0].ToString());
            }
            return GetBillImageTable(transaction, idList, WareHouseType);
        }

        /// <summary>
        /// Uses the default warehouse type, so dtCommodity needs SELLERCOMMODITY_ID and
        /// COMMODITY_NAME columns.
        /// </summary>
        public static List<IMAGEModel> GetBillImageList(Transaction transaction, DataTable dtCommodity)
        {
            List<IMAGEModel> imgList = new List<IMAGEModel>();

            // 图片查询条件，需要字段：SELLERCOMMODITY_ID

            DataTable dtImage = IMAGEHelper.GetBillImageTable(transaction,dtCommodity);

            foreach (DataRow dr in dtCommodity.Rows)
            {
                // The filter is built from the id text; an id of 12 gives "TABLE_ID = 12".
                if (dtImage.Select("TABLE_ID = " + dr["SELLERCOMMODITY_ID"]?.ToString()).Length > 0)
                {
                    // Because of the sort in GetBillImageTable, the first match is the newest
                    // image for this commodity.
                    DataRow drImage = dtImage.Select("TABLE_ID = " + dr["SELLERCOMMODITY_ID"]?.ToString())[0];
                    // The title changes only in the in-memory image table; nothing is written to
                    // the database.
                    drImage["IMAGE_TITLE"] = dr["COMMODITY_NAME"].ToString();

                    // Inserting at the count of entries that have a URL keeps all of them at the
                    // front. With list [imgA(url), placeholder], imgCount is 1, so a new image
                    // goes between them.
                    int imgCount = imgList.Count(o => !string.IsNullOrWhiteSpace(o.IMAGE_URL));

                    IMAGEModel image = new IMAGEModel();
                    IMAGEHelper.BindDataRowToModel(drImage, image);
                    imgList.Insert(imgCount, image);
                }
                else
                {
                    // When a commodity has no image, it still gets an entry carrying only its name
                    // as title. Because IMAGE_URL stays unset, the entry is not counted by the URL
                    // check above.
                    IMAGEModel image = new IMAGEModel()
                    {
                        IMAGE_TITLE = dr["COMMODITY_NAME"].ToString(),
                    };
                    imgList.Add(image);
                }
            }

            // The list holds one entry per commodity row, so duplicate commodity rows give
            // duplicate entries.
            return imgList;
        }

    }

}
