/*
 * Soft-deletes a business project and reads business-project data back from several storage
 * schemas, all through the caller's Transaction. Each method builds an Oracle SQL string from
 * optional comma-separated filters passed through ToIdList, then runs it on a storage business
 * object bound to that transaction. Deletion checks for dependent payment and royalty rows, marks
 * the project invalid, zeroes its split rows and writes a business log entry. The account query
 * reads only valid projects and active splits, so a project deleted here drops out of later
 * account results. The shop list returns shops not yet covered by a project, as label/value
 * models.
 */
using System;
using System.Data;
using System.Collections.Generic;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.CoreFrameWork;
using SuperMap.RealEstate.CoreFrameWork.Dictionary.Business;
using HZQR.Common;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.HighWay.Storage.References;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.HighWay.Storage.Interface;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 经营项目帮助类
    /// </summary>
    public partial class BUSINESSPROJECTHelper
    {
        /// <summary>
        /// 删除经营项目
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="BUSINESSPROJECTId"></param>
        /// <param name="FailureString"></param>
        /// <param name="UserId"></param>
        /// <param name="UserName"></param>
        /// <param name="ForceDelete">为了系统初始化，强制删除，不会有状态</param>
        /// <returns></returns>
        public static bool DeleteBUSINESSPROJECT(Transaction transaction, int? BUSINESSPROJECTId, ref string FailureString, int? UserId, string UserName, Boolean ForceDelete)
        {
            // Only the Update call can set this to true; every failure path returns false or
            // leaves it false.
            Boolean result = false;

            if (BUSINESSPROJECTId.HasValue)
            {
                // The same clause is used by both dependency counts below, because PAYMENTCONFIRM
                // and SHOPROYALTY are both keyed by BUSINESSPROJECT_ID.
                string sWhere = "WHERE BUSINESSPROJECT_ID = " + BUSINESSPROJECTId;

                // ForceDelete skips the dependency check entirely, so a project with payment or
                // royalty rows can still be invalidated.
                if (!ForceDelete)
                {
                    // Any PAYMENTCONFIRM or SHOPROYALTY row for the project blocks the delete
                    // before anything is changed.
                    if (new SuperMap.RealEstate.Contract.Storage.Business.PAYMENTCONFIRM(transaction).GetCount(sWhere, null) > 0 ||
                        new SuperMap.RealEstate.Contract.Storage.Business.SHOPROYALTY(transaction).GetCount(sWhere, null) > 0)
                    {
                        FailureString = "删除失败，请删除拆分、往来款信息后再删除经营项目";
                        return false;
                    }
                }

                // Select loads the row by the ID set just below and returns false when no such row
                // exists.
                SuperMap.RealEstate.Contract.Storage.Business.BUSINESSPROJECT BusinessProject = new SuperMap.RealEstate.Contract.Storage.Business.BUSINESSPROJECT(transaction);
                BusinessProject.BUSINESSPROJECT_ID = BUSINESSPROJECTId;

                if (BusinessProject.Select())
                {
                    // The project row is not removed: it is kept with PROJECT_VALID = 0, which the
                    // account query in this class filters out with PROJECT_VALID = 1.
                    BusinessProject.PROJECT_VALID = 0;
                    result = BusinessProject.Update();
                    // Split and monthly split rows are deactivated by setting their state to 0,
                    // matching the BUSINESSPROJECTSPLIT_STATE = 1 filter in the account query; the
                    // row counts returned by these statements are not checked, so result reflects
                    // only Update.
                    string strSql = "UPDATE PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT SET BUSINESSPROJECTSPLIT_STATE = 0 WHERE BUSINESSPROJECT_ID = " + BusinessProject.KeyID;
                    BusinessProject.ExecuteNonQuery(strSql);
                    strSql = "UPDATE PLATFORM_DASHBOARD.T_BIZPSPLITMONTH SET BIZPSPLITMONTH_STATE = 0 WHERE BUSINESSPROJECT_ID = " + BusinessProject.KeyID;
                    BusinessProject.ExecuteNonQuery(strSql);

                    // The log entry is written after Update whatever Update returned, inside the
                    // same transaction as the changes.
                    String strBusinessLog = UserName + "于" + DateTime.Now.ToString() + "作废经营项目：" + BusinessProject.BUSINESSPROJECT_NAME;
                    BusinessLogHelper.RecordBusinessLog(transaction, 14, BusinessProject.BUSINESSPROJECT_ID.Value, "T_BUSINESSPROJECT", "CONTRACT_STORAGE", strBusinessLog, 1, 1, UserId, "");
                }
                else
                {
                    // result stays false here, so the caller sees both false and this message.
                    FailureString = "删除失败，数据不存在";
                }
            }
            else
            {
                // A null ID is rejected before any database access.
                FailureString = "删除失败，请传入经营项目内码再进行删除";
            }
            return result;
        }

        #region 地区业态，服务区摘要

        /// <summary>
        /// 根据经营项目获取服务区信息
        /// </summary>
        /// <param name="BusinessProjectIds">经营项目编号集合[如：1,2,3]</param>
        /// <param name="MerchantIds">商户编号集合[如：1,2,3]</param>
        /// <param name="ServerpartShopIds">门店编号集合[如：1,2,3]</param>
        /// <returns></returns>
        public static DataTable GetProjectServerpart(Transaction transaction, string BusinessProjectIds = "", string MerchantIds = "", string ServerpartShopIds = "", Int32? projectValid = null)
        {
            // Every fragment starts with " AND" because it is appended after the fixed join
            // conditions in the query's WHERE clause.
            string sWhere = "";
            // Null means projects of any validity are returned; 0 or 1 narrows to that
            // PROJECT_VALID value.
            if (projectValid != null)
            {
                sWhere += " AND B.PROJECT_VALID=" + projectValid.Value.ToString();
            }
            if (!string.IsNullOrWhiteSpace(BusinessProjectIds))
            {
                sWhere += " AND B.BUSINESSPROJECT_ID IN (" + ToIdList(BusinessProjectIds) + ")";
            }
            if (!string.IsNullOrWhiteSpace(MerchantIds))
            {
                sWhere += " AND B.MERCHANTS_ID IN (" + ToIdList(MerchantIds) + ")";
            }
            if (!string.IsNullOrWhiteSpace(ServerpartShopIds))
            {
                // B.SERVERPARTSHOP_ID may hold several comma-separated shop IDs, so both sides are
                // wrapped in commas: for "12,34", ",12,34," LIKE "%,34,%" matches shop 34, but
                // "%,3,%" does not match shop 3.
                sWhere += @" AND EXISTS (SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP E 
                    WHERE ',' || B.SERVERPARTSHOP_ID || ',' LIKE '%,' || E.SERVERPARTSHOP_ID || ',%' AND
                        E.SERVERPARTSHOP_ID IN(" + ToIdList(ServerpartShopIds) + "))";
            }

            // There is one output row per project; the service areas and region types reached
            // through its related registered contracts are joined into comma lists with WM_CONCAT,
            // and DAYINCAR is summed over the joined rows.
            string strSql = string.Format(@"SELECT 
                        WM_CONCAT(DISTINCT A.SERVERPART_ID) AS SERVERPART_IDS,
                        WM_CONCAT(DISTINCT A.SERVERPART_NAME) AS SERVERPART_NAME,
                        WM_CONCAT(DISTINCT A.SPREGIONTYPE_ID) AS SPREGIONTYPE_IDS,
                        WM_CONCAT(DISTINCT A.SPREGIONTYPE_NAME) AS SPREGIONTYPE_NAME,
                        WM_CONCAT(D.REGISTERCOMPACT_ID) AS REGISTERCOMPACT_IDS,
                        MIN(A.SERVERPART_TYPE) AS SERVERPART_TYPE,SUM(A.DAYINCAR) AS DAYINCAR,
                        B.BUSINESSPROJECT_ID,B.BUSINESSPROJECT_NAME,B.SERVERPARTSHOP_ID,
                        B.REGISTERCOMPACT_ID,B.COMPACT_NAME,B.PROJECT_VALID,B.PROJECT_STARTDATE,B.PROJECT_ENDDATE
                    FROM 
                        HIGHWAY_STORAGE.T_SERVERPART A,
                        CONTRACT_STORAGE.T_BUSINESSPROJECT B,
                        CONTRACT_STORAGE.T_RTREGISTERCOMPACT D 
                    WHERE 
                        EXISTS (SELECT 1 FROM CONTRACT_STORAGE.T_RTBUSINESSPROJECT C 
                        WHERE B.BUSINESSPROJECT_ID = C.BUSINESSPROJECT_ID AND 
                            C.REGISTERCOMPACT_ID = D.REGISTERCOMPACT_ID) AND 
                            A.SERVERPART_ID = D.SERVERPART_ID {0} 
                    GROUP BY 
                        B.BUSINESSPROJECT_ID,B.BUSINESSPROJECT_NAME,B.SERVERPARTSHOP_ID,
                        B.REGISTERCOMPACT_ID,B.COMPACT_NAME,B.PROJECT_VALID,B.PROJECT_STARTDATE,B.PROJECT_ENDDATE", sWhere);

            // The RTBUSINESSPROJECT object is used only to run the raw SQL on the caller's
            // transaction.
            SuperMap.RealEstate.Contract.Storage.Business.RTBUSINESSPROJECT business = new SuperMap.RealEstate.Contract.Storage.Business.RTBUSINESSPROJECT(transaction);
            return business.ExecuteDataTable(strSql);
        }

        #endregion

        #region 结算账单查询

        /// <summary>
        /// 获取经营项目账单信息（月结）
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="AccountDate">账期[如：2018-01]</param>
        /// <param name="MerchantsId">商户编号（加密）</param>
        /// <param name="BusinessProjectId">经营项目编号[如：1,2,3]</param>
        /// <param name="BusinessType">业态类型[如：1,2,3]</param>
        /// <returns></returns>
        public static DataTable GetBusinessProjectAccountList(Transaction transaction, string AccountDate, string MerchantsId = "", string BusinessProjectId = "", string BusinessType = "")
        {
            string projectWhere = ""; //第二部分数据，从关系合同取出来的数据不限制经营项目
            // contractWhere filters the fifth UNION branch, which reads registered contracts
            // rather than projects, so it uses the contract aliases A (contract) and C (contract
            // sub).
            string contractWhere = "";
            if (!string.IsNullOrWhiteSpace(MerchantsId))
            {
                // On the project branches the merchant is compared with "=", and on the contract
                // branch the contract's SECONDPART_ID takes the same value; both run the value
                // through ToDecrypt before ToIdList.
                projectWhere += " AND A.MERCHANTS_ID = " + ToIdList(MerchantsId.ToDecrypt());
                contractWhere += " AND A.SECONDPART_ID = " + ToIdList(MerchantsId.ToDecrypt());
            }
            if (!string.IsNullOrWhiteSpace(BusinessProjectId))
            {
                projectWhere += " AND A.BUSINESSPROJECT_ID IN (" + ToIdList(BusinessProjectId) + ")";
                // A contract row carries no project ID, so a project filter turns the contract
                // branch off instead of letting unrelated contracts through.
                contractWhere += " AND 1 = 2";
            }
            if (!string.IsNullOrWhiteSpace(BusinessType))
            {
                projectWhere += " AND A.BUSINESS_TYPE IN (" + ToIdList(BusinessType) + ")";
                // On the contract branch the business type comes from the contract sub table C,
                // because that branch has no project row.
                contractWhere += " AND C.BUSINESS_TYPE IN (" + ToIdList(BusinessType) + ")";
            }

            // This is five UNION ALL branches with the same 13 columns. Branch 1 gives active
            // ACCOUNT_TYPE 1000, DATE_TYPE 2 splits per project, with summed ROYALTY_THEORY as
            // both amount and balance. Branch 2 gives other split types except 1000 and 7000, with
            // negated REVENUEDAILY_AMOUNT and zero balance. Branch 3 gives ACCOUNT_TYPE 9000
            // payment confirmations per merchant only, so the project columns are null. Branch 4
            // gives zero rows for valid projects without an active 1000 split, so they still
            // appear. Branch 5 gives contracts in state 1000 that have no valid project.
            string strSql = string.Format(@"
                    SELECT 
                        A.MERCHANTS_ID,A.MERCHANTS_NAME,A.BUSINESSPROJECT_ID,A.BUSINESSPROJECT_NAME,
                        A.BUSINESS_TYPE,A.SERVERPARTSHOP_NAME,B.ACCOUNT_TYPE,
                        MAX(STATISTICS_DATE) AS ACCOUNT_DATE,SUM(ROYALTY_THEORY) AS ACCOUNT_AMOUNT,
                        NULL AS PAYMENTDATE,0 AS ACTUAL_PAYMENT,SUM(B.ROYALTY_THEORY) AS CURRENTBALANCE,
                        A.REGISTERCOMPACT_ID || '_' || A.BUSINESSPROJECT_ID AS PROJECT_SIGNID
                    FROM 
                        CONTRACT_STORAGE.T_BUSINESSPROJECT A,
                        PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT B 
                    WHERE 
                        A.BUSINESSPROJECT_ID = B.BUSINESSPROJECT_ID AND 
                        B.ACCOUNT_TYPE = 1000 AND B.DATE_TYPE = 2 AND 
                        A.PROJECT_VALID = 1 AND B.BUSINESSPROJECTSPLIT_STATE = 1{1} 
                    GROUP BY 
                        A.MERCHANTS_ID,A.MERCHANTS_NAME,A.BUSINESSPROJECT_ID,A.BUSINESSPROJECT_NAME,
                        A.BUSINESS_TYPE,A.SERVERPARTSHOP_NAME,B.ACCOUNT_TYPE,
                        A.REGISTERCOMPACT_ID || '_' || A.BUSINESSPROJECT_ID 
                    UNION ALL 
                    SELECT 
                        A.MERCHANTS_ID,A.MERCHANTS_NAME,A.BUSINESSPROJECT_ID,A.BUSINESSPROJECT_NAME,
                        A.BUSINESS_TYPE,A.SERVERPARTSHOP_NAME,B.ACCOUNT_TYPE,
                        MAX(STATISTICS_DATE) AS ACCOUNT_DATE,
                        -SUM(REVENUEDAILY_AMOUNT) AS ACCOUNT_AMOUNT,
                        MAX(STATISTICS_DATE) AS PAYMENTDATE,0 AS ACTUAL_PAYMENT,0 AS CURRENTBALANCE,
                        A.REGISTERCOMPACT_ID || '_' || A.BUSINESSPROJECT_ID AS PROJECT_SIGNID
                    FROM 
                        CONTRACT_STORAGE.T_BUSINESSPROJECT A,
                        PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT B 
                    WHERE 
                        A.BUSINESSPROJECT_ID = B.BUSINESSPROJECT_ID AND 
                        B.ACCOUNT_TYPE NOT IN (1000,7000) AND 
                        A.PROJECT_VALID = 1 AND B.BUSINESSPROJECTSPLIT_STATE = 1{1} 
                    GROUP BY 
                        A.MERCHANTS_ID,A.MERCHANTS_NAME,A.BUSINESSPROJECT_ID,A.BUSINESSPROJECT_NAME,
                        A.BUSINESS_TYPE,A.SERVERPARTSHOP_NAME,B.ACCOUNT_TYPE,
                        A.REGISTERCOMPACT_ID || '_' || A.BUSINESSPROJECT_ID 
                    UNION ALL 
                    SELECT 
                        A.MERCHANTS_ID,A.MERCHANTS_NAME,NULL,NULL,NULL,NULL,9000,
                        NULL,0,MAX(PAYMENTDATE) AS PAYMENTDATE,SUM(B.CURRENTBALANCE),-SUM(B.CURRENTBALANCE),NULL 
                    FROM 
                        CONTRACT_STORAGE.T_BUSINESSPROJECT A,
                        CONTRACT_STORAGE.T_PAYMENTCONFIRM B 
                    WHERE 
                        A.BUSINESSPROJECT_ID = B.BUSINESSPROJECT_ID AND 
                        A.PROJECT_VALID = 1 AND B.PAYMENTCONFIRM_VALID > 0 AND 
                        B.ACCOUNT_TYPE = 9000{1} 
                    GROUP BY 
                        A.MERCHANTS_ID,A.MERCHANTS_NAME 
                    UNION ALL 
                    SELECT 
                        A.MERCHANTS_ID,A.MERCHANTS_NAME,A.BUSINESSPROJECT_ID,A.BUSINESSPROJECT_NAME,A.BUSINESS_TYPE,
                        A.SERVERPARTSHOP_NAME,NULL,NULL,0,NULL,0,0,A.REGISTERCOMPACT_ID || '_' || A.BUSINESSPROJECT_ID 
                    FROM 
                        CONTRACT_STORAGE.T_BUSINESSPROJECT A 
                    WHERE 
                        A.PROJECT_VALID = 1 AND NOT EXISTS (SELECT 1 
                        FROM PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT B 
                        WHERE A.BUSINESSPROJECT_ID = B.BUSINESSPROJECT_ID AND 
                            B.ACCOUNT_TYPE = 1000 AND B.BUSINESSPROJECTSPLIT_STATE = 1){1} 
                    UNION ALL 
                    SELECT 
                        A.SECONDPART_ID,A.SECONDPART_NAME,NULL,NULL,C.BUSINESS_TYPE,
                        NULL,NULL,NULL,0,NULL,0,0,TO_CHAR(A.REGISTERCOMPACT_ID) 
                    FROM 
                        CONTRACT_STORAGE.T_REGISTERCOMPACT A,
                        CONTRACT_STORAGE.T_REGISTERCOMPACTSUB C 
                    WHERE 
                        A.REGISTERCOMPACT_ID = C.REGISTERCOMPACT_ID AND 
                        A.COMPACT_STATE = 1000 AND A.SECONDPART_ID IS NOT NULL AND 
                        NOT EXISTS (SELECT 1 FROM CONTRACT_STORAGE.T_RTBUSINESSPROJECT B,
                                CONTRACT_STORAGE.T_BUSINESSPROJECT D 
                            WHERE A.REGISTERCOMPACT_ID = B.REGISTERCOMPACT_ID AND 
                                B.BUSINESSPROJECT_ID = D.BUSINESSPROJECT_ID AND D.PROJECT_VALID = 1){2}", AccountDate, projectWhere, contractWhere);

            // Balances are signed so that adding a merchant's CURRENTBALANCE values nets charges
            // against payments: a royalty of 100 from branch 1 and a payment of 30 from branch 3
            // (-30) give 70.
            SuperMap.RealEstate.Contract.Storage.Business.BUSINESSPROJECT business = new SuperMap.RealEstate.Contract.Storage.Business.BUSINESSPROJECT(transaction);
            return business.ExecuteDataTable(strSql);
        }

        #endregion

        #region 门店选择

        /// <summary>
        /// 获取未创建经营项目的门店列表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ProvinceCode">省份编码</param>
        /// <param name="SPRegionTypeID">地区内码</param>
        /// <param name="ServerpartID">服务区内码</param>
        /// <returns></returns>
        public static List<LabelValueModel> GetNoProjectShopList(Transaction transaction, string ProvinceCode, string SPRegionTypeID, string ServerpartID)
        {
            // An empty list is returned when no shop matches.
            List<LabelValueModel> resultList = new List<LabelValueModel>();

            string sWhere = "";
            // Only the narrowest filter given is applied, in the order service area, then region,
            // then province; a province code is ignored once a region or service area is supplied.
            if (!string.IsNullOrWhiteSpace(ServerpartID))
            {
                sWhere += " AND B.SERVERPART_ID IN (" + ToIdList(ServerpartID) + ")";
            }
            else if (!string.IsNullOrWhiteSpace(SPRegionTypeID))
            {
                sWhere += " AND B.SPREGIONTYPE_ID IN (" + ToIdList(SPRegionTypeID) + ")";
            }
            else if (!string.IsNullOrWhiteSpace(ProvinceCode))
            {
                // The province code is looked up in the DIVISION_CODE dictionary, and the enum's
                // FieldEnum_ID, not the code passed in, is compared with B.PROVINCE_CODE.
                FieldEnum enumProvinceCode = DictionaryHelper.GetFieldEnum("DIVISION_CODE", ProvinceCode, transaction);
                sWhere += " AND B.PROVINCE_CODE = " + enumProvinceCode.FieldEnum_ID.ToString();
            }

            // A shop is excluded when any project with SETTLEMENT_MODES 3000 or 400 lists its ID
            // in its comma-separated SERVERPARTSHOP_ID, using the same comma-wrapped LIKE match as
            // GetProjectServerpart. Only shops with a ROYALTYRATE and ISVALID = 1 qualify, and
            // shops are grouped by short name within each service area, so duplicates collapse to
            // their lowest SERVERPARTSHOP_ID.
            string strSql = string.Format(@"SELECT 
                    B.SPREGIONTYPE_NAME,B.SPREGIONTYPE_INDEX,B.SERVERPART_ID,B.SERVERPART_INDEX,B.SERVERPART_CODE,
                    B.SERVERPART_NAME,MIN(A.SERVERPARTSHOP_ID) AS SERVERPARTSHOP_ID,A.SHOPSHORTNAME 
                FROM 
                    HIGHWAY_STORAGE.T_SERVERPARTSHOP A,
                    HIGHWAY_STORAGE.T_SERVERPART B 
                WHERE 
                    A.SERVERPART_ID = B.SERVERPART_ID AND A.ROYALTYRATE IS NOT NULL AND 
                    A.ISVALID = 1 AND B.SERVERPART_CODE NOT IN ('348888') AND 
                    NOT EXISTS (SELECT 1 FROM CONTRACT_STORAGE.T_BUSINESSPROJECT C,
                            CONTRACT_STORAGE.T_BUSINESSPROJECT D 
	                    WHERE ',' || C.SERVERPARTSHOP_ID || ',' LIKE '%,' || A.SERVERPARTSHOP_ID || ',%' AND 
                            C.SETTLEMENT_MODES IN (3000,400) AND C.BUSINESSPROJECT_ID = D.BUSINESSPROJECT_ID){0} 
                GROUP BY 
                    B.SPREGIONTYPE_NAME,B.SPREGIONTYPE_INDEX,B.SERVERPART_ID,B.SERVERPART_INDEX,
                    B.SERVERPART_CODE,B.SERVERPART_NAME,A.SHOPSHORTNAME", sWhere);

            SuperMap.RealEstate.HighWay.Storage.Business.SERVERPARTSHOP business = new SuperMap.RealEstate.HighWay.Storage.Business.SERVERPARTSHOP(transaction);
            DataTable resultTable = business.ExecuteDataTable(strSql);
            // The SQL has no ORDER BY, so the rows are sorted in memory by region, service area
            // index, service area code and then shop short name before they are mapped.
            foreach (DataRow row in resultTable.Select("", "SPREGIONTYPE_INDEX,SERVERPART_INDEX,SERVERPART_CODE,SHOPSHORTNAME"))
            {
                // The shop short name becomes the label, the shop ID the value, the service area
                // name the key and the region name the ico field, so each entry carries its
                // grouping context.
                LabelValueModel model = new LabelValueModel()
                {
                    label = row["SHOPSHORTNAME"].ToString(),
                    value = TypeParseExtenions.TryParseToDecimal(row["SERVERPARTSHOP_ID"]),
                    key = row["SERVERPART_NAME"].ToString(),
                    ico = row["SPREGIONTYPE_NAME"].ToString()
                };
                resultList.Add(model);
            }
            return resultList;
        }

        #endregion
    }
}
