/*
 * Reads, saves and soft-deletes merchant qualification records, and links qualifications to
 * commodity rows. Every method takes the caller's Transaction and passes it to each business
 * object it creates, so all reads and writes join that one unit of work. GetQUALIFICATIONList
 * builds a SQL clause from the search model and loads the matching rows. It then filters by
 * keyword, sorts and pages them in memory before mapping them to QUALIFICATIONModel objects.
 * SynchroQUALIFICATION writes through SynchroModelToObject and then copies each saved record into
 * the history table. The two private helpers clean user text before it is spliced into filter or
 * SQL strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SuperMap.RealEstate.ServiceModel;
using System.Data;
using HZQR.Common;
using HZQR.Common.Common;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.Coop.Merchant.Business;
using COOP_MERCHANT = SuperMap.RealEstate.Coop.Merchant;


namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 商户资质管理相关操作函数
    /// </summary>
    public class QUALIFICATIONHelper
    {
        /// <summary>
        /// 取得商户资质列表
        /// </summary>
        /// <param name="transaction">事务对象</param>
        /// <param name="TotalCount">总记录数</param>
        /// <param name="searchModel">搜索条件</param>
        /// <returns>商户资质列表</returns>
        public static List<QUALIFICATIONModel> GetQUALIFICATIONList(Transaction transaction, ref int TotalCount, SearchModel<QUALIFICATIONModel> searchModel)
        {
            List<QUALIFICATIONModel> tableData = new List<QUALIFICATIONModel>();

            // Set only when the search names a supplier; image lookups then run once per returned
            // row.
            bool imageFlag = false;//是否需要图片标志位
            string whereSql = "";//sql搜索条件
            string keySearchStr = "";//关键字搜索

            #region //取得where条件语句

            if (searchModel.SearchParameter != null)
            {
                // These properties are kept out of the generic clause builder. The state, date and
                // merchant ones get their own clauses below, and each of those picks "WHERE " or "
                // AND " by testing whether whereSql is still empty.
                whereSql = OperationDataHelper<QUALIFICATIONModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", new string[]{"SUPPLIER_NAME","QUALIFICATION_STARTDATE",
                        "QUALIFICATION_ENDDATE","QUALIFICATION_STATESEARCH","BUSINESSMAN_ID"});

                // The builder returns only the conditions, so the keyword is added here. This
                // keeps the empty-string test used by the later clauses working.
                if (whereSql != "")
                {
                    whereSql = "WHERE " + whereSql;
                }


                //如果查询条件中含有商户ＩＤ则联动其所有下属业户
                if (searchModel.SearchParameter.BUSINESSMAN_ID.HasValue)
                {

                    DataTable ownerunitTable = new OWNERUNIT(transaction).FillDataTable("WHERE OWNERUNIT_NATURE = 2000", null, 0, 0);
                    string subUserId = searchModel.SearchParameter.BUSINESSMAN_ID.ToString();
                    // subUserId starts as the merchant ID and is passed by ref, so its final
                    // value, after the call walks the nature-2000 owner unit table loaded above,
                    // becomes the IN list.
                    new OWNERUNIT(transaction).GetSubType(ref subUserId, searchModel.SearchParameter.BUSINESSMAN_ID.ToString(), "", true, ownerunitTable);
                    whereSql += (whereSql == "" ? "WHERE " : " AND ") + "BUSINESSMAN_ID IN (" + subUserId + ")";

                }

                //查询资质状态范围
                if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.QUALIFICATION_STATESEARCH))
                {
                    // FilterIdList keeps only items that parse as integers, so "10,20,abc" becomes
                    // "10,20" in the IN list.
                    whereSql += (whereSql == "" ? "WHERE " : " AND ")+"QUALIFICATION_STATE IN (" + FilterIdList(searchModel.SearchParameter.QUALIFICATION_STATESEARCH) + ")";
                }


                #region 查询资质有效期在范围时间内
                if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.QUALIFICATION_STARTDATE))//开始时间
                {
                    // Keeps records whose validity ends on or after the search start. A null end
                    // date falls back to the start date. Stored dates are compared as eight-digit
                    // yyyyMMdd numbers, and DateTime.Parse throws on text it cannot read.
                    whereSql += (whereSql == "" ? "WHERE " : " AND ") + "NVL(QUALIFICATION_ENDDATE,QUALIFICATION_STARTDATE) >= "
                                + DateTime.Parse(searchModel.SearchParameter.QUALIFICATION_STARTDATE).ToString("yyyyMMdd");
                }
                if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.QUALIFICATION_ENDDATE))//结束时间
                {
                    // Together with the clause above, this keeps records whose validity period
                    // overlaps the requested range. A null start date falls back to the end date.
                    whereSql += (whereSql == "" ? "WHERE " : " AND ") + "NVL(QUALIFICATION_STARTDATE,QUALIFICATION_ENDDATE) <= "
                                + DateTime.Parse(searchModel.SearchParameter.QUALIFICATION_ENDDATE).ToString("yyyyMMdd");
                }
                #endregion

                //查询的数据需要包含图片
                if (searchModel.SearchParameter.SUPPLIER_ID.HasValue)
                {
                    imageFlag = true;
                }
            }

            #endregion

            // Loads every row matching the SQL clause. The keyword filter, sorting and paging
            // below run on this table in memory.
            DataTable orderTable = new COOP_MERCHANT.Business.QUALIFICATION(transaction).FillDataTable(whereSql, null, 0, 0);

            #region//关键字搜索

            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {

                // Key holds comma-separated column names and Value the text to find. With Key
                // "QUALIFICATION_NAME,QUALIFICATION_CODE" and Value "a%b", the filter becomes
                // "[QUALIFICATION_NAME] like '%a[%]b%' or [QUALIFICATION_CODE] like '%a[%]b%'".
                string[] keyArray = searchModel.keyWord.Key.Split(new char[] { ',' });
                string likeValue = EscapeRowFilterLikeValue(searchModel.keyWord.Value);
                foreach (var key in keyArray)
                {
                    // Each column name is trimmed and bracketed, with backslashes and closing
                    // brackets escaped so a name cannot end the bracket early.
                    keySearchStr += (keySearchStr == "" ? "" : " or ") + "[" + key.Trim().Replace("\\", "\\\\").Replace("]", "\\]") + "]"
                        + " like '%" + likeValue + "%'";
                }

            }
            if (keySearchStr != "")
            {
                // The filter sits on the DefaultView and only reaches the data when ToTable copies
                // the view below.
                orderTable.DefaultView.RowFilter = keySearchStr;
            }

            #endregion

            //设置排序方式
            orderTable.DefaultView.Sort = string.IsNullOrWhiteSpace(searchModel.SortStr) ? "OPERATE_DATE desc" : searchModel.SortStr;
            // Copies the filtered, sorted view into a new table, so paging slices rows in their
            // final order.
            orderTable = orderTable.DefaultView.ToTable();

            // Counted after keyword filtering but before paging, so callers get the number of all
            // matches rather than the size of one page.
            TotalCount = orderTable.Rows.Count;

            //按照分页信息进行查询
            orderTable = CommonHelper.GetDataTableWithPageSize(orderTable, searchModel.PageSize, searchModel.PageIndex);

            #region//读取数据表中的信息,构造实体类列表
            foreach (DataRow row in orderTable.Rows)
            {
                QUALIFICATIONModel obj = new QUALIFICATIONModel();
                obj.QUALIFICATION_ID = TypeParseExtenions.TryParseToInt(row["QUALIFICATION_ID"]);
                // Nullable columns are parsed only when their text is non-empty. A database null
                // prints as empty text, so the model property stays unset for such rows.
                if (!string.IsNullOrWhiteSpace(row["QUALIFICATION_TYPE"].ToString()))
                {
                    obj.QUALIFICATION_TYPE = TypeParseExtenions.TryParseToShort(row["QUALIFICATION_TYPE"]);
                }
                obj.QUALIFICATION_NAME = row["QUALIFICATION_NAME"].ToString();
                obj.QUALIFICATION_CODE = row["QUALIFICATION_CODE"].ToString();
                obj.ISSUING_AUTHORITY = row["ISSUING_AUTHORITY"].ToString();
                obj.ISSUING_DATE = HZQR.Common.Common.Common.TranslateDateTime(row["ISSUING_DATE"].ToString());
                obj.QUALIFICATION_STARTDATE = HZQR.Common.Common.Common.TranslateDateTime(row["QUALIFICATION_STARTDATE"].ToString());
                obj.QUALIFICATION_ENDDATE = HZQR.Common.Common.Common.TranslateDateTime(row["QUALIFICATION_ENDDATE"].ToString());

                if (!string.IsNullOrWhiteSpace(row["BUSINESSMAN_ID"].ToString()))
                {
                    obj.BUSINESSMAN_ID = TypeParseExtenions.TryParseToInt(row["BUSINESSMAN_ID"]);
                }
                if (!string.IsNullOrWhiteSpace(row["SUPPLIER_ID"].ToString()))
                {
                    obj.SUPPLIER_ID = TypeParseExtenions.TryParseToInt(row["SUPPLIER_ID"]);

                    // Supplier names are not in the qualification table, so each row with a
                    // supplier ID costs one extra lookup. The name stays unset when Select finds
                    // nothing.
                    var supplier = new COOP_MERCHANT.Business.SUPPLIER(transaction);
                    supplier.SUPPLIER_ID = obj.SUPPLIER_ID;
                    if (supplier.Select())
                    {
                        obj.SUPPLIER_NAME = supplier.SUPPLIER_NAME;
                    }
                }
                if (!string.IsNullOrWhiteSpace(row["STAFF_ID"].ToString()))
                {
                    obj.STAFF_ID = TypeParseExtenions.TryParseToInt(row["STAFF_ID"]);
                }
                obj.STAFF_NAME = row["STAFF_NAME"].ToString();
                obj.OPERATE_DATE = TypeParseExtenions.TryParseToDateTime(row["OPERATE_DATE"]);

                if (!string.IsNullOrWhiteSpace(row["QUALIFICATION_STATE"].ToString()))
                {
                    obj.QUALIFICATION_STATE = TypeParseExtenions.TryParseToShort(row["QUALIFICATION_STATE"]);
                }


                obj.QUALIFICATION_DESC = row["QUALIFICATION_DESC"].ToString();

                if (imageFlag)
                {
                    obj.ImgList = new List<PictureModel>();
                    // Images are tied to a qualification by the table name T_QUALIFICATION and the
                    // qualification ID stored in TABLE_ID.
                    foreach (var image in new COOP_MERCHANT.Business.IMAGE(transaction).FillCollection(
                                                                "WHERE TABLE_NAME = 'T_QUALIFICATION' AND TABLE_ID = " + obj.QUALIFICATION_ID.ToString(), null))
                    {
                        PictureModel picModel = new PictureModel();
                        picModel.ImageId = image.IMAGE_ID.Value;
                        picModel.ImageName = image.IMAGE_TITLE;
                        picModel.ImageUrl = image.IMAGE_URL;
                        picModel.ImagePath = image.IMAGE_PATH;
                        obj.ImgList.Add(picModel);
                    }
                }

                tableData.Add(obj);
            }
            #endregion

            return tableData;
        }

        /// <summary>
        /// 取得资质详细信息
        /// </summary>
        /// <param name="transaction">事务对象</param>
        /// <param name="QUALIFICATIONId">资质ID</param>
        /// <returns>资质详情</returns>
        public static QUALIFICATIONModel GetQUALIFICATIONDetail(Transaction transaction, int QUALIFICATIONId)
        {
            // When no record has the given ID, this model is returned with its fields at their
            // defaults rather than null.
            QUALIFICATIONModel QUALIFICATION = new QUALIFICATIONModel();
            var qualificationBusiness = new COOP_MERCHANT.Business.QUALIFICATION(transaction);
            qualificationBusiness.QUALIFICATION_ID = QUALIFICATIONId;

            if (qualificationBusiness.Select())
            {
                QUALIFICATION.QUALIFICATION_ID = qualificationBusiness.QUALIFICATION_ID;

                QUALIFICATION.QUALIFICATION_TYPE = qualificationBusiness.QUALIFICATION_TYPE;
                QUALIFICATION.QUALIFICATION_NAME = qualificationBusiness.QUALIFICATION_NAME;
                QUALIFICATION.QUALIFICATION_CODE = qualificationBusiness.QUALIFICATION_CODE;
                QUALIFICATION.ISSUING_AUTHORITY = qualificationBusiness.ISSUING_AUTHORITY;
                // Each nullable date is converted only when it has a value, so a missing date
                // leaves the model property at its default.
                if (qualificationBusiness.ISSUING_DATE.HasValue)
                {
                    QUALIFICATION.ISSUING_DATE = HZQR.Common.Common.Common.TranslateDateTime(qualificationBusiness.ISSUING_DATE.ToString());
                }

                if (qualificationBusiness.QUALIFICATION_STARTDATE.HasValue)
                {
                    QUALIFICATION.QUALIFICATION_STARTDATE = HZQR.Common.Common.Common.TranslateDateTime(qualificationBusiness.QUALIFICATION_STARTDATE.ToString());
                }

                if (qualificationBusiness.QUALIFICATION_ENDDATE.HasValue)
                {
                    QUALIFICATION.QUALIFICATION_ENDDATE = HZQR.Common.Common.Common.TranslateDateTime(qualificationBusiness.QUALIFICATION_ENDDATE.ToString());
                }

                QUALIFICATION.BUSINESSMAN_ID = qualificationBusiness.BUSINESSMAN_ID;

                QUALIFICATION.SUPPLIER_ID = qualificationBusiness.SUPPLIER_ID;
                if (qualificationBusiness.SUPPLIER_ID.HasValue)
                {
                    var supplier = new COOP_MERCHANT.Business.SUPPLIER(transaction);
                    supplier.SUPPLIER_ID = qualificationBusiness.SUPPLIER_ID;
                    if (supplier.Select())
                    {
                        QUALIFICATION.SUPPLIER_NAME = supplier.SUPPLIER_NAME;
                    }
                }


                QUALIFICATION.STAFF_ID = qualificationBusiness.STAFF_ID;
                QUALIFICATION.STAFF_NAME = qualificationBusiness.STAFF_NAME;
                QUALIFICATION.OPERATE_DATE = qualificationBusiness.OPERATE_DATE;
                QUALIFICATION.QUALIFICATION_STATE = qualificationBusiness.QUALIFICATION_STATE;
                QUALIFICATION.QUALIFICATION_DESC = qualificationBusiness.QUALIFICATION_DESC;

                QUALIFICATION.ImgList = new List<PictureModel>();
                // Images are matched on the business object's KeyID, the same table-name and ID
                // pairing the list method uses.
                foreach (var image in new COOP_MERCHANT.Business.IMAGE(transaction).FillCollection(
                                                            "WHERE TABLE_NAME = 'T_QUALIFICATION' AND TABLE_ID = " + qualificationBusiness.KeyID, null))
                {
                    PictureModel picModel = new PictureModel();
                    picModel.ImageId = image.IMAGE_ID.Value;
                    picModel.ImageName = image.IMAGE_TITLE;
                    picModel.ImageUrl = image.IMAGE_URL;
                    picModel.ImagePath = image.IMAGE_PATH;
                    QUALIFICATION.ImgList.Add(picModel);
                }

            }
            return QUALIFICATION;
        }

        /// <summary>
        /// 资质管理信息同步
        /// </summary>
        /// <param name="transaction">事务对象</param>
        /// <param name="FailureString">操作失败记录字符</param>
        /// <param name="qualificationModel">资质管理实体类</param>
        /// <returns>是否插入成功标志位</returns>
        public static bool SynchroQUALIFICATION(Transaction transaction, ref string FailureString, QUALIFICATIONModel qualificationModel)
        {
            bool flag = true;


            // This check runs before any database work, so an end date later than one year from
            // now rejects the call with a message and writes nothing.
            if (qualificationModel.QUALIFICATION_ENDDATE.TryParseToDateTime() > DateTime.Now.AddYears(1))
            {
                FailureString = "同步失败，有效期截止时间不能超出一年";
                return false;
            }


            var qualificationBusiness = new COOP_MERCHANT.Business.QUALIFICATION(transaction);

            //如果更新的话则检索此ＩＤ是否存在
            if (qualificationModel.QUALIFICATION_ID != null)
            {
                // Select loads the stored record, so the update starts from the saved values and
                // fails cleanly when the ID is unknown.
                qualificationBusiness.QUALIFICATION_ID = qualificationModel.QUALIFICATION_ID;
                if (qualificationBusiness.Select())
                {
                    // Model values overwrite the loaded fields before Update. Fields that
                    // SynchroModelToObject does not set, such as the ID, keep their stored values.
                    SynchroModelToObject(qualificationBusiness, qualificationModel);
                    qualificationBusiness.Update();
                    //插入历史表
                    var qualificationHis = new COOP_MERCHANT.Business.QUALIFICATION_HIS(transaction);
                    // The history copy is taken after Update, so it holds the state just written.
                    qualificationHis.CopyFrom(qualificationBusiness, true);
                    qualificationHis.Insert();
                }
                else
                {
                    // FailureString is written only on failure paths and left as passed in on
                    // success.
                    FailureString = "更新失败，数据不存在";
                    flag = false;
                }
            }
                //否则执行插入操作
            else
            {
                // The insert path maps the model onto a fresh business object. The insert and its
                // history row both happen before the ID is read back.
                SynchroModelToObject(qualificationBusiness, qualificationModel);
                qualificationBusiness.Insert();

                //插入历史表
                var qualificationHis = new COOP_MERCHANT.Business.QUALIFICATION_HIS(transaction);
                qualificationHis.CopyFrom(qualificationBusiness, true);
                qualificationHis.Insert();

                // Copies the ID held by the business object after Insert back into the caller's
                // model, so the caller can use the new record's key.
                qualificationModel.QUALIFICATION_ID = qualificationBusiness.QUALIFICATION_ID;
            }

            return flag;

        }

        /// <summary>
        /// 设置业务类属性
        /// </summary>
        /// <param name="_QUALIFICATION">业务类</param>
        /// <param name="qualificationModel">资质管理实体类</param>
        public static void SynchroModelToObject(COOP_MERCHANT.Business.QUALIFICATION _QUALIFICATION, QUALIFICATIONModel qualificationModel)
        {
            // Copies every editable field from the model. Date strings become integers in yyyyMMdd
            // form, and empty text stores null, clearing the column.
            _QUALIFICATION.QUALIFICATION_TYPE = qualificationModel.QUALIFICATION_TYPE;

            _QUALIFICATION.QUALIFICATION_NAME = qualificationModel.QUALIFICATION_NAME;
            _QUALIFICATION.QUALIFICATION_CODE = qualificationModel.QUALIFICATION_CODE;
            _QUALIFICATION.ISSUING_AUTHORITY = qualificationModel.ISSUING_AUTHORITY;
            if (!string.IsNullOrWhiteSpace(qualificationModel.ISSUING_DATE))
            {
                // DateTime.Parse reads the text and ToString("yyyyMMdd") packs it as year*10000 +
                // month*100 + day. ISSUING_DATE is stored as int, while the two validity dates are
                // stored as long.
                _QUALIFICATION.ISSUING_DATE = int.Parse(DateTime.Parse(qualificationModel.ISSUING_DATE).ToString("yyyyMMdd"));
            }
            else
            {
                _QUALIFICATION.ISSUING_DATE = null;
            }

            if (!string.IsNullOrWhiteSpace(qualificationModel.QUALIFICATION_STARTDATE))
            {
                _QUALIFICATION.QUALIFICATION_STARTDATE = long.Parse(DateTime.Parse(qualificationModel.QUALIFICATION_STARTDATE).ToString("yyyyMMdd"));
            }
            else
            {
                _QUALIFICATION.QUALIFICATION_STARTDATE = null;
            }

            if (!string.IsNullOrWhiteSpace(qualificationModel.QUALIFICATION_ENDDATE))
            {
                _QUALIFICATION.QUALIFICATION_ENDDATE = long.Parse(DateTime.Parse(qualificationModel.QUALIFICATION_ENDDATE).ToString("yyyyMMdd"));
            }
            else
            {
                _QUALIFICATION.QUALIFICATION_ENDDATE = null;
            }


            _QUALIFICATION.BUSINESSMAN_ID = qualificationModel.BUSINESSMAN_ID;

            _QUALIFICATION.SUPPLIER_ID = qualificationModel.SUPPLIER_ID;
            _QUALIFICATION.STAFF_ID = qualificationModel.STAFF_ID;
            _QUALIFICATION.STAFF_NAME = qualificationModel.STAFF_NAME;
            _QUALIFICATION.OPERATE_DATE = qualificationModel.OPERATE_DATE;
            _QUALIFICATION.QUALIFICATION_STATE = qualificationModel.QUALIFICATION_STATE;
            _QUALIFICATION.QUALIFICATION_DESC = qualificationModel.QUALIFICATION_DESC;
        }

        /// <summary>
        /// 删除资质管理信息
        /// </summary>
        /// <param name="transaction">事务对象</param>
        /// <param name="QUALIFICATIONId">资质管理ＩＤ</param>
        /// <returns>成功标志位</returns>
        public static bool DeleteQUALIFICATION(Transaction transaction, int? QUALIFICATIONId)
        {
            // Soft delete: the record stays but its state becomes the delete value. The method
            // returns false for a null ID or an unknown record, and otherwise returns whatever
            // Update reports.
            bool flag = false;
            if (QUALIFICATIONId != null)
            {
                var qualificationBusiness = new COOP_MERCHANT.Business.QUALIFICATION(transaction);
                qualificationBusiness.QUALIFICATION_ID = QUALIFICATIONId;
                if (qualificationBusiness.Select())
                {
                    //将状态调整为删除
                    qualificationBusiness.QUALIFICATION_STATE = (short)QUALIFICATION_STATE.RD_STATE_DEL;
                    flag= qualificationBusiness.Update();
                }
            }
            return flag;
        }

        /// <summary>
        /// 建立供应商资质与商品之间关联关系
        /// </summary>
        /// <param name="transaction">事务对象</param>
        /// <param name="QualificationId">资质ＩＤ</param>
        /// <param name="CommodityIds">商品IDS</param>
        /// <param name="StaffId">当前职员ID</param>
        /// <param name="StaffName">当前职员姓名</param>
        /// <returns>成功标志位</returns>
        public static bool RelateBusinessCommodity(Transaction transaction, int? QualificationId, string CommodityIds,int? StaffId,string StaffName)
        {
            // Only integer-looking items remain, because the list is spliced straight into the SQL
            // below and split again for the relation inserts.
            CommodityIds = FilterIdList(CommodityIds);

            //解除商品与其他资质之间的关系
            var changeCount = new SuperMap.RealEstate.HighWay.Storage.Business.COMMODITY_BUSINESS(transaction).ExecuteNonQuery("UPDATE HIGHWAY_STORAGE.T_COMMODITY_BUSINESS SET QUALIFICATION_ID = "
                + QualificationId.ToString() + ",QUALIFICATION_ENDDATE = NULL,COMMODITY_QTYPE = 1 WHERE COMMODITY_BUSINESS_ID IN ("
                + CommodityIds + ")", null);

            //获取商品当前资质关系ＩＤ，用于插入关系对象表
            var commoditys = new SuperMap.RealEstate.HighWay.Storage.Business.COMMODITY_BUSINESS(transaction).ExecuteDataTable(
                "SELECT * FROM HIGHWAY_STORAGE.T_RELATIONTABLES WHERE FORMATTABLE_ID = "
                + QualificationId.ToString() + " AND FORMATTABLE_NAME = 'T_QUALIFICATION' AND FORMATUSER_NAME = 'COOP_MERCHANT' " +
                        "AND NEXTTABLE_NAME = 'T_COMMODITY_BUSINESS' AND NEXTUSER_NAME = 'HIGHWAY_STORAGE'", null);
            
            //插入关系对象表
            foreach (var item in CommodityIds.Split(new char[]{','}))
            {
                // Skips commodities that already have a relation row to this qualification, so
                // repeated calls add no duplicate links.
                if (commoditys.Select("NEXTTABLE_ID = " + item).Length == 0)
                {
                    // A null StaffId is written as the SQL literal NULL. Single quotes in
                    // StaffName are doubled to keep the literal closed, and a null name formats as
                    // empty text between the quotes.
                    string insertSql = string.Format(@"INSERT INTO HIGHWAY_STORAGE.T_RELATIONTABLES (
                            RELATIONTABLES_ID,FORMATTABLE_ID,FORMATTABLE_NAME,FORMATUSER_NAME,
                            NEXTTABLE_ID,NEXTTABLE_NAME,NEXTUSER_NAME,
                            STAFF_ID,STAFF_NAME,RELATE_DATE,RTPROINST_DESC) 
                        VALUES (HIGHWAY_STORAGE.SEQ_RELATIONTABLES.NEXTVAL,
                            {0},'T_QUALIFICATION','COOP_MERCHANT',
                            {1},'T_COMMODITY_BUSINESS','HIGHWAY_STORAGE',
                            {2},'{3}',SYSDATE,'{4}')",QualificationId,item
                                                        ,StaffId==null?"NULL":StaffId.ToString(),StaffName == null ? null : StaffName.Replace("'", "''"),"从供应商资质管理页面授权商品");

                    new SuperMap.RealEstate.HighWay.Storage.Business.COMMODITY_BUSINESS(transaction).ExecuteNonQuery(insertSql, null);

                    // Adding the new link to the in-memory table makes the check above catch
                    // repeats within the same call. With CommodityIds "5,5", only one relation row
                    // is inserted.
                    var newRow = commoditys.NewRow();
                    newRow["FORMATTABLE_ID"] = QualificationId;
                    newRow["NEXTTABLE_ID"] = item;
                    commoditys.Rows.Add(newRow);
                    // changeCount starts from the value returned by the update call and grows by
                    // one for each relation row inserted.
                    changeCount++;
                }
            }
            bool flag = false;
            // Returns true when the update call returned a positive value or at least one relation
            // row was added. Otherwise it returns false.
            if (changeCount > 0)
            {
                flag = true;
            }
            return flag;
        }

        /// <summary>
        /// 转义DataView筛选表达式中LIKE的匹配值
        /// </summary>
        /// <param name="value">匹配值</param>
        /// <returns>转义后的匹配值</returns>
        private static string EscapeRowFilterLikeValue(string value)
        {
            // Inside a DataView LIKE pattern, *, %, [ and ] are wrapped in brackets so they match
            // literally. Single quotes are doubled so the quoted pattern stays closed. A null
            // value yields an empty string, so "50%'s" becomes "50[%]''s".
            StringBuilder builder = new StringBuilder();
            foreach (char c in value ?? "")
            {
                if (c == '*' || c == '%' || c == '[' || c == ']')
                {
                    builder.Append('[').Append(c).Append(']');
                }
                else if (c == '\'')
                {
                    builder.Append("''");
                }
                else
                {
                    builder.Append(c);
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// 过滤ID列表，只保留整数形式的ID
        /// </summary>
        /// <param name="ids">逗号分隔的ID列表</param>
        /// <returns>过滤后的ID列表</returns>
        private static string FilterIdList(string ids)
        {
            // Null or blank input is returned unchanged. Otherwise each comma-separated item is
            // kept, as its original text, only if it parses as a long once surrounding spaces and
            // single quotes are trimmed, so "1, abc ,2" becomes "1,2".
            if (string.IsNullOrWhiteSpace(ids))
            {
                return ids;
            }
            long id;
            return string.Join(",", ids.Split(new char[] { ',' }).Where(item => long.TryParse(item.Trim().Trim('\''), out id)));
        }
    }


}
