/*
 * Reads, maps, saves and deletes coupon analysis rows through the YSCOUPONANALYSIS storage object
 * and the YSCOUPONANALYSISModel class. The list query filters in the database by the search
 * parameter. It then applies keyword filtering, sorting and paging in memory on the DataTable, and
 * maps each row with BindDataRowToModel. Saving fills in missing province, service area and shop
 * IDs from the shop codes, then updates or inserts depending on whether the model carries an ID.
 * SynchroModelToObject is the shared copy step for both updates and inserts. Every method works
 * inside the Transaction it is given.
 */
using SuperMap.RealEstate.ExchangeData.Business;
using SuperMap.RealEstate.MobileServicePlatform.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using HZQR.Common;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.HighWay.Storage.Model;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.MemberShip.Storage.Model;
using SuperMap.RealEstate.MemberShip.Storage.Business;
using System.Data.OracleClient;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 优惠券统计辅助类
    /// </summary>
    public class YSCOUPONANALYSISHelper
    {
        /// <summary>
        /// 获取YSCOUPONANALYSIS列表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public static List<YSCOUPONANALYSISModel> GetYSCOUPONANALYSISList(Transaction transaction, ref int TotalCount, SearchModel<YSCOUPONANALYSISModel> searchModel)
        {
            // Filled only with rows from the requested page, while TotalCount reports the count
            // from before paging.
            List<YSCOUPONANALYSISModel> yscouponanalysisModelList = new List<YSCOUPONANALYSISModel>();
            string strSQLWhere = "";
            string strKeyWhere = "";
            // With no search parameter, the WHERE clause stays empty and FillDataTable loads all
            // rows.
            if (searchModel.SearchParameter != null)
            {
                strSQLWhere = OperationDataHelper<YSCOUPONANALYSISModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
                if (strSQLWhere != "")
                {
                    // The prefix is added only when the helper returns a condition, so an empty
                    // result never produces a bare "WHERE".
                    strSQLWhere = "WHERE " + strSQLWhere;
                }
            }

            YSCOUPONANALYSIS yscouponanalysis = new YSCOUPONANALYSIS(transaction);
            DataTable dt = yscouponanalysis.FillDataTable(strSQLWhere);
            // The keyword names one or more comma-separated columns, and all of them are matched
            // against the same Value.
            if (searchModel.keyWord != null&& !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                string[] keys = searchModel.keyWord.Key.Split(',');
                foreach (string key in keys)
                {
                    // Builds an OR chain of LIKE tests for the DataView filter. For example, Key
                    // "SHOPNAME,SERVERPART_NAME" with Value "A'B" gives "SHOPNAME like '%A''B%' or
                    // SERVERPART_NAME like '%A''B%'". A null Value yields like '%%'.
                    strKeyWhere += (strKeyWhere == "" ? "" : " or ") + key + " like '%" + searchModel.keyWord.Value?.Replace("'", "''") + "%'";
                }
            }
            if (strKeyWhere != "")
            {
                dt.DefaultView.RowFilter = strKeyWhere;
            }
            // The sort and row filter act on the view, and ToTable copies the result out in that
            // order, so paging sees filtered, sorted rows.
            dt.DefaultView.Sort = searchModel.SortStr;
            dt = dt.DefaultView.ToTable();
            // The total is taken after keyword filtering but before paging, so callers can compute
            // the page count.
            TotalCount = dt.Rows.Count;
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow dr in dt.Rows)
            {
                YSCOUPONANALYSISModel yscouponanalysisModel = new YSCOUPONANALYSISModel();
                BindDataRowToModel(dr, yscouponanalysisModel);
                yscouponanalysisModelList.Add(yscouponanalysisModel);
            }
            return yscouponanalysisModelList;
        }


        /// <summary>
        /// 绑定datarow数据集到YSCOUPONANALYSISModel
        /// </summary>
        /// <param name="drYSCOUPONANALYSIS">datarow数据集</param>
        /// <param name="yscouponanalysisModel">YSCOUPONANALYSISModel对象</param>
        public static void BindDataRowToModel(DataRow drYSCOUPONANALYSIS, YSCOUPONANALYSISModel yscouponanalysisModel)
        {
            // A DBNull value turns into "" through ToString, so empty columns are skipped and the
            // nullable model fields stay null. String columns, by contrast, receive "" for DBNull.
            if (drYSCOUPONANALYSIS["YSCOUPONANALYSIS_ID"].ToString() != "")
            {
                yscouponanalysisModel.YSCOUPONANALYSIS_ID = drYSCOUPONANALYSIS["YSCOUPONANALYSIS_ID"].ToString().TryParseToInt();
            }
            yscouponanalysisModel.COUPONANALYSIS_CODE = drYSCOUPONANALYSIS["COUPONANALYSIS_CODE"].ToString();
            if (drYSCOUPONANALYSIS["COUPONANALYSIS_TYPE"].ToString() != "")
            {
                yscouponanalysisModel.COUPONANALYSIS_TYPE = drYSCOUPONANALYSIS["COUPONANALYSIS_TYPE"].ToString().TryParseToShort();
            }
            if (drYSCOUPONANALYSIS["PROVINCE_CODE"].ToString() != "")
            {
                yscouponanalysisModel.PROVINCE_CODE = drYSCOUPONANALYSIS["PROVINCE_CODE"].ToString().TryParseToInt();
            }
            if (drYSCOUPONANALYSIS["SERVERPART_ID"].ToString() != "")
            {
                yscouponanalysisModel.SERVERPART_ID = drYSCOUPONANALYSIS["SERVERPART_ID"].ToString().TryParseToInt();
            }
            yscouponanalysisModel.SERVERPART_CODE = drYSCOUPONANALYSIS["SERVERPART_CODE"].ToString();
            yscouponanalysisModel.SERVERPART_NAME = drYSCOUPONANALYSIS["SERVERPART_NAME"].ToString();
            if (drYSCOUPONANALYSIS["SERVERPARTSHOP_ID"].ToString() != "")
            {
                yscouponanalysisModel.SERVERPARTSHOP_ID = drYSCOUPONANALYSIS["SERVERPARTSHOP_ID"].ToString().TryParseToInt();
            }
            yscouponanalysisModel.SHOPCODE = drYSCOUPONANALYSIS["SHOPCODE"].ToString();
            yscouponanalysisModel.SHOPNAME = drYSCOUPONANALYSIS["SHOPNAME"].ToString();
            yscouponanalysisModel.MACHINECODE = drYSCOUPONANALYSIS["MACHINECODE"].ToString();
            // COUPONANALYSIS_DATE is parsed as a long, not as a date; DOWNLOAD_DATE further down
            // is the only DateTime field.
            if (drYSCOUPONANALYSIS["COUPONANALYSIS_DATE"].ToString() != "")
            {
                yscouponanalysisModel.COUPONANALYSIS_DATE = drYSCOUPONANALYSIS["COUPONANALYSIS_DATE"].ToString().TryParseToLong();
            }
            if (drYSCOUPONANALYSIS["TICKETCOUNT"].ToString() != "")
            {
                yscouponanalysisModel.TICKETCOUNT = drYSCOUPONANALYSIS["TICKETCOUNT"].ToString().TryParseToInt();
            }
            if (drYSCOUPONANALYSIS["TOTALAMOUNT"].ToString() != "")
            {
                yscouponanalysisModel.TOTALAMOUNT = drYSCOUPONANALYSIS["TOTALAMOUNT"].ToString().TryParseToDouble();
            }
            if (drYSCOUPONANALYSIS["COUPONCOUNT"].ToString() != "")
            {
                yscouponanalysisModel.COUPONCOUNT = drYSCOUPONANALYSIS["COUPONCOUNT"].ToString().TryParseToInt();
            }
            if (drYSCOUPONANALYSIS["COUPONAMOUNT"].ToString() != "")
            {
                yscouponanalysisModel.COUPONAMOUNT = drYSCOUPONANALYSIS["COUPONAMOUNT"].ToString().TryParseToDouble();
            }
            if (drYSCOUPONANALYSIS["COUPONTOTALAMOUNT"].ToString() != "")
            {
                yscouponanalysisModel.COUPONTOTALAMOUNT = drYSCOUPONANALYSIS["COUPONTOTALAMOUNT"].ToString().TryParseToDouble();
            }
            yscouponanalysisModel.COUPONNAME = drYSCOUPONANALYSIS["COUPONNAME"].ToString();
            if (drYSCOUPONANALYSIS["DOWNLOAD_DATE"].ToString() != "")
            {
                yscouponanalysisModel.DOWNLOAD_DATE = drYSCOUPONANALYSIS["DOWNLOAD_DATE"].ToString().TryParseToDateTime();
            }
            yscouponanalysisModel.COUPONANALYSIS_DESC = drYSCOUPONANALYSIS["COUPONANALYSIS_DESC"].ToString();
        }


        /// <summary>
        /// 获取YSCOUPONANALYSIS
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="YSCOUPONANALYSISId"></param>
        /// <returns></returns>
        public static YSCOUPONANALYSISModel GetYSCOUPONANALYSISDetail(Transaction transaction, int YSCOUPONANALYSISId)
        {
            // Returned even when no row is found, so a missing ID gives a model with every field
            // unset instead of null.
            YSCOUPONANALYSISModel yscouponanalysisModel = new YSCOUPONANALYSISModel();
            YSCOUPONANALYSIS _yscouponanalysis = new YSCOUPONANALYSIS(transaction);
            // Select loads the row whose key is set here and reports whether it exists.
            _yscouponanalysis.YSCOUPONANALYSIS_ID = YSCOUPONANALYSISId;
            if (_yscouponanalysis.Select())
            {
                yscouponanalysisModel.YSCOUPONANALYSIS_ID = _yscouponanalysis.YSCOUPONANALYSIS_ID;
                yscouponanalysisModel.COUPONANALYSIS_CODE = _yscouponanalysis.COUPONANALYSIS_CODE;
                yscouponanalysisModel.COUPONANALYSIS_TYPE = _yscouponanalysis.COUPONANALYSIS_TYPE;
                yscouponanalysisModel.PROVINCE_CODE = _yscouponanalysis.PROVINCE_CODE;
                yscouponanalysisModel.SERVERPART_ID = _yscouponanalysis.SERVERPART_ID;
                yscouponanalysisModel.SERVERPART_CODE = _yscouponanalysis.SERVERPART_CODE;
                yscouponanalysisModel.SERVERPART_NAME = _yscouponanalysis.SERVERPART_NAME;
                yscouponanalysisModel.SERVERPARTSHOP_ID = _yscouponanalysis.SERVERPARTSHOP_ID;
                yscouponanalysisModel.SHOPCODE = _yscouponanalysis.SHOPCODE;
                yscouponanalysisModel.SHOPNAME = _yscouponanalysis.SHOPNAME;
                yscouponanalysisModel.MACHINECODE = _yscouponanalysis.MACHINECODE;
                yscouponanalysisModel.COUPONANALYSIS_DATE = _yscouponanalysis.COUPONANALYSIS_DATE;
                yscouponanalysisModel.TICKETCOUNT = _yscouponanalysis.TICKETCOUNT;
                yscouponanalysisModel.TOTALAMOUNT = _yscouponanalysis.TOTALAMOUNT;
                yscouponanalysisModel.COUPONCOUNT = _yscouponanalysis.COUPONCOUNT;
                yscouponanalysisModel.COUPONAMOUNT = _yscouponanalysis.COUPONAMOUNT;
                yscouponanalysisModel.COUPONTOTALAMOUNT = _yscouponanalysis.COUPONTOTALAMOUNT;
                yscouponanalysisModel.COUPONNAME = _yscouponanalysis.COUPONNAME;
                yscouponanalysisModel.DOWNLOAD_DATE = _yscouponanalysis.DOWNLOAD_DATE;
                yscouponanalysisModel.COUPONANALYSIS_DESC = _yscouponanalysis.COUPONANALYSIS_DESC;
            }
            return yscouponanalysisModel;
        }

        /// <summary>
        /// 同步YSCOUPONANALYSIS
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="yscouponanalysisModel"></param>
        public static bool SynchroYSCOUPONANALYSIS(Transaction transaction, YSCOUPONANALYSISModel yscouponanalysisModel)
        {
            // Stays true for every insert and for every update that finds its row. Only an ID with
            // no stored row returns false.
            bool result = true;
            // The lookup runs when any one of the three IDs is missing, and it overwrites all
            // three together with both names.
            if (!yscouponanalysisModel.PROVINCE_CODE.HasValue || !yscouponanalysisModel.SERVERPART_ID.HasValue || !yscouponanalysisModel.SERVERPARTSHOP_ID.HasValue)
            {
                // Both codes are needed to find the shop; without them the IDs stay as they are
                // and the record is saved unchanged.
                if (!string.IsNullOrWhiteSpace(yscouponanalysisModel.SHOPCODE) && !string.IsNullOrWhiteSpace(yscouponanalysisModel.SERVERPART_CODE))
                {
                    DataTable dt = ServerpartShopHelper.GetMSPBShopByCode(transaction, yscouponanalysisModel.SERVERPART_CODE, yscouponanalysisModel.SHOPCODE);
                    // Only the first matching shop row is used. No match leaves the model
                    // untouched.
                    if (dt.Rows.Count > 0)
                    {
                        yscouponanalysisModel.PROVINCE_CODE = dt.Rows[0]["PROVINCE_CODE"].TryParseToInt();
                        yscouponanalysisModel.SERVERPART_ID = dt.Rows[0]["SERVERPART_ID"].TryParseToInt();
                        yscouponanalysisModel.SERVERPART_NAME = dt.Rows[0]["SERVERPART_NAME"].ToString();
                        yscouponanalysisModel.SERVERPARTSHOP_ID = dt.Rows[0]["SERVERPARTSHOP_ID"].TryParseToInt();
                        yscouponanalysisModel.SHOPNAME = dt.Rows[0]["SHOPNAME"].ToString();
                    }
                }
            }
            // A model arriving without a download time is stamped with the local time of the save.
            if (!yscouponanalysisModel.DOWNLOAD_DATE.HasValue)
            {
                yscouponanalysisModel.DOWNLOAD_DATE = DateTime.Now;
            }
            YSCOUPONANALYSIS _YSCOUPONANALYSIS = new YSCOUPONANALYSIS(transaction);
            // The ID decides the path: with one, the stored row is updated; without one, a new row
            // is inserted.
            if (yscouponanalysisModel.YSCOUPONANALYSIS_ID.HasValue)
            {
                _YSCOUPONANALYSIS.YSCOUPONANALYSIS_ID = yscouponanalysisModel.YSCOUPONANALYSIS_ID;
                // An ID with no stored row is not inserted. The method returns false and writes
                // nothing.
                if (_YSCOUPONANALYSIS.Select())
                {
                    // Copying after Select means every model field, nulls included, replaces the
                    // loaded values before Update.
                    SynchroModelToObject(_YSCOUPONANALYSIS, yscouponanalysisModel);
                    _YSCOUPONANALYSIS.Update();
                }
                else
                {
                    result = false;
                }
            }
            else
            {
                // The ID is never copied, so the new row's key comes from Insert and not from the
                // model.
                SynchroModelToObject(_YSCOUPONANALYSIS, yscouponanalysisModel);
                _YSCOUPONANALYSIS.Insert();
            }
            return result;
        }

        /// <summary>
        /// 同步模型到对象
        /// </summary>
        /// <param name="_YSCOUPONANALYSIS"></param>
        /// <param name="yscouponanalysisModel"></param>
        public static void SynchroModelToObject(YSCOUPONANALYSIS _YSCOUPONANALYSIS, YSCOUPONANALYSISModel yscouponanalysisModel)
        {
            // Every field except YSCOUPONANALYSIS_ID is copied, null values included. A partly
            // filled model therefore clears the columns it leaves null.
            _YSCOUPONANALYSIS.COUPONANALYSIS_CODE = yscouponanalysisModel.COUPONANALYSIS_CODE;
            _YSCOUPONANALYSIS.COUPONANALYSIS_TYPE = yscouponanalysisModel.COUPONANALYSIS_TYPE;
            _YSCOUPONANALYSIS.PROVINCE_CODE = yscouponanalysisModel.PROVINCE_CODE;
            _YSCOUPONANALYSIS.SERVERPART_ID = yscouponanalysisModel.SERVERPART_ID;
            _YSCOUPONANALYSIS.SERVERPART_CODE = yscouponanalysisModel.SERVERPART_CODE;
            _YSCOUPONANALYSIS.SERVERPART_NAME = yscouponanalysisModel.SERVERPART_NAME;
            _YSCOUPONANALYSIS.SERVERPARTSHOP_ID = yscouponanalysisModel.SERVERPARTSHOP_ID;
            _YSCOUPONANALYSIS.SHOPCODE = yscouponanalysisModel.SHOPCODE;
            _YSCOUPONANALYSIS.SHOPNAME = yscouponanalysisModel.SHOPNAME;
            _YSCOUPONANALYSIS.MACHINECODE = yscouponanalysisModel.MACHINECODE;
            _YSCOUPONANALYSIS.COUPONANALYSIS_DATE = yscouponanalysisModel.COUPONANALYSIS_DATE;
            _YSCOUPONANALYSIS.TICKETCOUNT = yscouponanalysisModel.TICKETCOUNT;
            _YSCOUPONANALYSIS.TOTALAMOUNT = yscouponanalysisModel.TOTALAMOUNT;
            _YSCOUPONANALYSIS.COUPONCOUNT = yscouponanalysisModel.COUPONCOUNT;
            _YSCOUPONANALYSIS.COUPONAMOUNT = yscouponanalysisModel.COUPONAMOUNT;
            _YSCOUPONANALYSIS.COUPONTOTALAMOUNT = yscouponanalysisModel.COUPONTOTALAMOUNT;
            _YSCOUPONANALYSIS.COUPONNAME = yscouponanalysisModel.COUPONNAME;
            _YSCOUPONANALYSIS.DOWNLOAD_DATE = yscouponanalysisModel.DOWNLOAD_DATE;
            _YSCOUPONANALYSIS.COUPONANALYSIS_DESC = yscouponanalysisModel.COUPONANALYSIS_DESC;
        }

        /// <summary>
        /// 删除YSCOUPONANALYSIS
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="YSCOUPONANALYSISId"></param>
        public static bool DeleteYSCOUPONANALYSIS(Transaction transaction, int? YSCOUPONANALYSISId)
        {
            // Returns true even when no ID is given or no row matches, so the result does not show
            // whether a delete happened.
            bool result = true;
            if (YSCOUPONANALYSISId.HasValue)
            {
                YSCOUPONANALYSIS _yscouponanalysis = new YSCOUPONANALYSIS(transaction);
                _yscouponanalysis.YSCOUPONANALYSIS_ID = YSCOUPONANALYSISId;
                // The row is loaded first and deleted only if it exists; a missing row is ignored.
                if (_yscouponanalysis.Select())
                {
                    _yscouponanalysis.Delete();
                }
            }
            return result;
        }
    }
}
