/*
 * Moves interface-response records between the INTERFACERESPONSE business object and
 * INTERFACERESPONSEModel, with every database call running on the caller's transaction. The list
 * method builds a WHERE clause from the search parameters and loads the matching rows. It then
 * applies a keyword filter and sort in memory, counts, pages and maps each row through
 * BindDataRowToModel. The detail, write and delete methods each set an ID on a fresh business
 * object and call Select before acting on it. SynchroINTERFACERESPONSE updates when the model
 * carries an ID and inserts otherwise, copying fields through SynchroModelToObject in both cases.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using AlsaRen.Common.Model;
using AlsaRen;  using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.FrameWork.Platform.Business;

using HZQR.Common;
using INTERFACERESPONSE = SuperMap.RealEstate.FrameWork.Platform.Business.INTERFACERESPONSE;


namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 项目名称：ERP系统
    /// 文件名：INTERFACERESPONSEHelper.cs
    /// 创建标识：2020-4-21 19:14:26
    /// 功能描述：应答结果操作文件
    /// 当前版本：V3.6.0
    /// 内部版本：v3.4.1.20191011
    /// </summary>
    public class INTERFACERESPONSEHelper
    {
        #region 获取应答结果列表
        /// <summary>
        /// 应答结果 - 获取应答结果列表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public static List<INTERFACERESPONSEModel> GetINTERFACERESPONSEList(Transaction transaction, ref int TotalCount, SearchModel<INTERFACERESPONSEModel> searchModel)
        {
            List<INTERFACERESPONSEModel> returnList = new List<INTERFACERESPONSEModel>();

            // Both strings stay empty when there is nothing to apply, so FillDataTable gets an
            // empty condition and the row filter is left unset.
            string sqlWhere = "";
            string myFilter = "";

            if (searchModel.SearchParameter != null)
            {
                sqlWhere = OperationDataHelper<INTERFACERESPONSEModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
                if (sqlWhere != "")
                {
                    // The prefix is added only when GetWhereSQL produced a condition, so an empty
                    // result never becomes a bare "WHERE ".
                    sqlWhere = "WHERE " + sqlWhere;
                }
            }

            //获取数据表
            DataTable INTERFACERESPONSETable = new INTERFACERESPONSE(transaction).FillDataTable(sqlWhere);

            //过滤表达式
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // Key holds comma-separated column names, and each column gets a LIKE test on the
                // same value, joined with "or". For example, Key "A,B" with Value "x" gives "A
                // like '%x%' or B like '%x%'".
                var searchCols = searchModel.keyWord.Key.Split(',');
                foreach (var item in searchCols)
                {
                    // Single quotes in the value are doubled so it stays inside the string
                    // literal. When Value is null, the ?. yields null and the pattern becomes
                    // '%%'.
                    myFilter += (myFilter == "" ? "" : " or ") + item + " like '%" + searchModel.keyWord.Value?.Replace("'", "''") + "%'";
                }
            }

            // The filter is set only when at least one column produced a clause.
            if (myFilter != "")
            {
                INTERFACERESPONSETable.DefaultView.RowFilter = myFilter;
            }

            //设置排序方式
            INTERFACERESPONSETable.DefaultView.Sort = searchModel.SortStr;
            // ToTable copies the filtered and sorted view into a new table, so the count and
            // paging below see only matching rows, in sorted order.
            INTERFACERESPONSETable = INTERFACERESPONSETable.DefaultView.ToTable();
            // The total is taken after filtering but before paging, so it counts all matches
            // rather than just the rows on the current page.
            TotalCount = INTERFACERESPONSETable.Rows.Count;

            //单页数据
            INTERFACERESPONSETable = CommonHelper.GetDataTableWithPageSize(INTERFACERESPONSETable, searchModel.PageSize, searchModel.PageIndex);

            // Only the rows of the requested page reach here, and each becomes its own new model.
            foreach (DataRow dr in INTERFACERESPONSETable.Rows)
            {
                INTERFACERESPONSEModel m = new INTERFACERESPONSEModel();
                BindDataRowToModel(dr, m);
                returnList.Add(m);
            }

            return returnList;
        }


        /// <summary>
        /// 绑定数据行到应答结果Model
        /// </summary>
        /// <param name="drINTERFACERESPONSE"></param>
        /// <param name="interfaceresponseModel"></param>
        public static void BindDataRowToModel(DataRow drINTERFACERESPONSE, INTERFACERESPONSEModel interfaceresponseModel)
        {
            //应答结果Id
            if (drINTERFACERESPONSE["INTERFACERESPONSE_ID"].ToString() != "")
            {
                // ID columns are read only when their text is non-empty, so DBNull leaves the
                // model property at its default. Text that does not parse as an integer falls back
                // to 0.
                interfaceresponseModel.INTERFACERESPONSE_ID = TypeParseExtenions.TryParseToInt(drINTERFACERESPONSE["INTERFACERESPONSE_ID"], 0);
            }
            //接口ID
            if (drINTERFACERESPONSE["INTERFACE_ID"].ToString() != "")
            {
                interfaceresponseModel.INTERFACE_ID = TypeParseExtenions.TryParseToInt(drINTERFACERESPONSE["INTERFACE_ID"], 0);
            }
            //接口模型ID
            if (drINTERFACERESPONSE["INTERFACEMODEL_ID"].ToString() != "")
            {
                interfaceresponseModel.INTERFACEMODEL_ID = TypeParseExtenions.TryParseToInt(drINTERFACERESPONSE["INTERFACEMODEL_ID"], 0);
            }
            //应答类型
            if (drINTERFACERESPONSE["INTERFACERESPONSE_FORMAT"].ToString() != "")
            {
                // The format column is parsed as a short and uses the same empty check and
                // fallback of 0.
                interfaceresponseModel.INTERFACERESPONSE_FORMAT = TypeParseExtenions.TryParseToShort(drINTERFACERESPONSE["INTERFACERESPONSE_FORMAT"], 0);
            }
            //应答结果名称
            interfaceresponseModel.INTERFACERESPONSE_NAME = drINTERFACERESPONSE["INTERFACERESPONSE_NAME"].ToString();
            //注释
            interfaceresponseModel.INTERFACERESPONSE_COMMENT = drINTERFACERESPONSE["INTERFACERESPONSE_COMMENT"].ToString();
            //操作日期
            if (drINTERFACERESPONSE["OPERATE_DATE"].ToString() != "")
            {
                // The date is set only for non-empty values. The name, comment and description
                // columns are copied without a check, so DBNull becomes an empty string.
                interfaceresponseModel.OPERATE_DATE = TypeParseExtenions.TryParseToDateTime(drINTERFACERESPONSE["OPERATE_DATE"]);
            }
            //内容
            interfaceresponseModel.INTERFACERESPONSE_DESC = drINTERFACERESPONSE["INTERFACERESPONSE_DESC"].ToString();
        }
        #endregion


        #region 获取应答结果详细信息
        /// <summary>
        /// 应答结果 - 获取应答结果详细信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="INTERFACERESPONSEId"></param>
        /// <returns></returns>
        public static INTERFACERESPONSEModel GetINTERFACERESPONSEDetail(Transaction transaction, int INTERFACERESPONSEId)
        {
            // A new model is returned even when no record matches, so a missing ID yields a model
            // with default properties rather than null.
            INTERFACERESPONSEModel interfaceresponseModel = new INTERFACERESPONSEModel();
            INTERFACERESPONSE _INTERFACERESPONSE = new INTERFACERESPONSE(transaction);
            _INTERFACERESPONSE.INTERFACERESPONSE_ID = INTERFACERESPONSEId;
            // Select loads the record for the ID set just above, and the fields are copied only
            // when it returns true.
            if (_INTERFACERESPONSE.Select())
            {
            interfaceresponseModel.INTERFACERESPONSE_ID = _INTERFACERESPONSE.INTERFACERESPONSE_ID;//应答结果Id 
            interfaceresponseModel.INTERFACE_ID = _INTERFACERESPONSE.INTERFACE_ID;//接口ID 
            interfaceresponseModel.INTERFACEMODEL_ID = _INTERFACERESPONSE.INTERFACEMODEL_ID;//接口模型ID 
            interfaceresponseModel.INTERFACERESPONSE_FORMAT = _INTERFACERESPONSE.INTERFACERESPONSE_FORMAT;//应答类型 
            interfaceresponseModel.INTERFACERESPONSE_NAME = _INTERFACERESPONSE.INTERFACERESPONSE_NAME;//应答结果名称 
            interfaceresponseModel.INTERFACERESPONSE_COMMENT = _INTERFACERESPONSE.INTERFACERESPONSE_COMMENT;//注释 
            interfaceresponseModel.OPERATE_DATE = _INTERFACERESPONSE.OPERATE_DATE;//操作日期 
            interfaceresponseModel.INTERFACERESPONSE_DESC = _INTERFACERESPONSE.INTERFACERESPONSE_DESC;//内容 
            }
            return interfaceresponseModel;
        }
        #endregion


        #region 写入应答结果信息
        /// <summary>
        /// 应答结果 - 写入应答结果信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="interfaceresponseModel"></param>
        /// <returns></returns>
        public static bool SynchroINTERFACERESPONSE(Transaction transaction, INTERFACERESPONSEModel interfaceresponseModel)
        {
            // The result starts true and turns false only when an ID is given but no record is
            // found for it.
            bool blSynchroSucess = true;

            INTERFACERESPONSE _INTERFACERESPONSE = new INTERFACERESPONSE(transaction);
            // A non-null ID means the record should be updated in place, while a null ID means a
            // new record is inserted.
            if (interfaceresponseModel.INTERFACERESPONSE_ID!=null)
            {
                _INTERFACERESPONSE.INTERFACERESPONSE_ID = interfaceresponseModel.INTERFACERESPONSE_ID;
                // An update happens only if a record with this ID exists. Otherwise nothing is
                // written and false is returned, with no fallback to insert.
                if (_INTERFACERESPONSE.Select())
                {
                    SynchroModelToObject(_INTERFACERESPONSE, interfaceresponseModel);
                    _INTERFACERESPONSE.Update();
                }
                else
                {
                    blSynchroSucess = false;
                }
            }
            else
            {
                SynchroModelToObject(_INTERFACERESPONSE, interfaceresponseModel);
                // On the insert path no ID is copied from the model, and the result stays true.
                _INTERFACERESPONSE.Insert();
            }
            return blSynchroSucess;
        }


        /// <summary>
        /// 将应答结果Model绑定到DataBaseBusiness
        /// </summary>
        /// <param name="_INTERFACERESPONSE"></param>
        /// <param name="interfaceresponseModel"></param>
        public static void SynchroModelToObject(INTERFACERESPONSE _INTERFACERESPONSE, INTERFACERESPONSEModel interfaceresponseModel)
        {
            // Every field except the ID is copied. The update path sets the ID before Select, and
            // the insert path never takes it from the model.
            _INTERFACERESPONSE.INTERFACE_ID = interfaceresponseModel.INTERFACE_ID;//接口ID
            _INTERFACERESPONSE.INTERFACEMODEL_ID = interfaceresponseModel.INTERFACEMODEL_ID;//接口模型ID
            _INTERFACERESPONSE.INTERFACERESPONSE_FORMAT = interfaceresponseModel.INTERFACERESPONSE_FORMAT;//应答类型
            _INTERFACERESPONSE.INTERFACERESPONSE_NAME = interfaceresponseModel.INTERFACERESPONSE_NAME;//应答结果名称
            _INTERFACERESPONSE.INTERFACERESPONSE_COMMENT = interfaceresponseModel.INTERFACERESPONSE_COMMENT;//注释
            _INTERFACERESPONSE.OPERATE_DATE = interfaceresponseModel.OPERATE_DATE;//操作日期
            _INTERFACERESPONSE.INTERFACERESPONSE_DESC = interfaceresponseModel.INTERFACERESPONSE_DESC;//内容
        }
        #endregion


        #region 删除应答结果信息
        /// <summary>
        /// 应答结果 - 删除应答结果信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="INTERFACERESPONSEId"></param>
        /// <returns></returns>
        public static bool DeleteINTERFACERESPONSE(Transaction transaction, int? INTERFACERESPONSEId)
        {
            // The result is false for a null ID or when no record is found, and true only after
            // Delete has been called.
            bool blDeleteSucess = false;
            if (INTERFACERESPONSEId!= null)
            {
                INTERFACERESPONSE _INTERFACERESPONSE = new INTERFACERESPONSE(transaction);
                _INTERFACERESPONSE.INTERFACERESPONSE_ID = INTERFACERESPONSEId;
                if (_INTERFACERESPONSE.Select())
                {
                    // Select runs first, so Delete is called only for a record that exists for
                    // this ID.
                    _INTERFACERESPONSE.Delete();
                    blDeleteSucess = true;
                }
            }
            return blDeleteSucess;
        }
        #endregion
    }
}
