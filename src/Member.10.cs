/*
 * Reads and updates commodity and member rows by building SQL text from caller strings and running
 * it through business objects bound to the caller's Transaction. The category query and the
 * commodity update both turn comma-separated lists into SQL IN lists. The update writes only the
 * columns whose arguments are non-blank, then uploads images per commodity and commits the
 * transaction. The two location methods write and read LOCATION_X and LOCATION_Y of one membership
 * row, keyed by an int id.
 */
using System;
using System.Data;
using HZQR.Common;
using SuperMap.RealEstate.Coop.Merchant.Business;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.MobileServicePlatform.Business;
using AlsaRen.Common.Model;
using AUTOTYPE = SuperMap.RealEstate.Coop.Merchant.Business.AUTOTYPE;

namespace AlsaRen.Common
{
    public partial class Member
    {
        /// <summary>
        ///  商品-根据门店编码或商品ID求出商品分类
        /// </summary>
        /// <param name="transaction"></param>
        /// <returns></returns>
        public static DataTable GetUserDefinedTypeInfoByID(Transaction transaction, string ServerpartShopCodes = "", string Commodity_ID = "")
        {
            // The configured CoopMerchantUrls value is put in front of each non-null icon path, so
            // USERDEFINEDTYPE_ICO comes back as a full address, or '' when the column is NULL. If
            // the key is missing, the indexer returns null and ToString throws.
            string CoopMerchantUrl = System.Configuration.ConfigurationManager.AppSettings["CoopMerchantUrls"].ToString();
            string strwhere = "";
            // Quotes are doubled before commas are expanded, so the quotes added around each item
            // are not doubled again. For example, "01A,02B" becomes IN ('01A','02B') and is
            // matched against SERVERPARTCODE || SHOPCODE.
            if (!string.IsNullOrWhiteSpace(ServerpartShopCodes))
            {
                strwhere += @" AND B.SERVERPARTCODE || B.SHOPCODE IN ('" + ServerpartShopCodes.Replace("'", "''").Replace(",", "','") + "')";
            }
            // When both filters are given they are ANDed. With neither, every category that has at
            // least one commodity joined to a shop is returned.
            if (!string.IsNullOrWhiteSpace(Commodity_ID))
            {
                strwhere += " AND B.COMMODITY_ID IN ('" + Commodity_ID.Replace("'", "''").Replace(",", "','") + "')";
            }
            // The filters in {1} sit inside the EXISTS subquery, so they select commodities and
            // not categories. EXISTS returns each category once, however many commodities point to
            // it.
            string strSql = string.Format(@"SELECT A.USERDEFINEDTYPE_ID,A.USERDEFINEDTYPE_PID,A.USERDEFINEDTYPE_NAME,A.SCANCODE_ORDER,
                    CASE WHEN USERDEFINEDTYPE_ICO IS NULL THEN '' ELSE '{0}' || USERDEFINEDTYPE_ICO END AS USERDEFINEDTYPE_ICO,
                    A.USERDEFINEDTYPE_INDEX,A.USERDEFINEDTYPE_DESC 
                FROM COOP_MERCHANT.T_USERDEFINEDTYPE A 
                WHERE GOODSTYPE = 3000 AND EXISTS (SELECT 1 FROM COOP_MERCHANT.T_COMMODITY B,T_SERVERPARTSHOP@MSPB C 
                    WHERE A.USERDEFINEDTYPE_ID = B.USERDEFINEDTYPE_ID AND B.PROVINCE_CODE = C.PROVINCE_CODE AND 
                        B.SERVERPARTSHOP_ID = C.SERVERPARTSHOP_ID AND A.SCANCODE_ORDER = 1 {1})", CoopMerchantUrl, strwhere);
            
            // AUTOTYPE is the Coop.Merchant alias from the usings and is used here only to run the
            // query on the transaction.
            return new AUTOTYPE(transaction).ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 修改店铺信息-修改店铺商品组(移动端)
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="commodity_id"></param>
        /// <param name="usedefinedtype_id"></param>
        /// <param name="commodity_name"></param>
        /// <param name="commodity_retailprice"></param>
        /// <param name="commodity_purchaseprice"></param>
        /// <param name="commodity_memberprice"></param>
        /// <param name="commodity_stock"></param>
        /// <param name="upper_date"></param>
        /// <param name="off_date"></param>
        /// <param name="upper_state"></param>
        /// <param name="operate_staff"></param>
        /// <param name="img_Arr"></param>
        /// <param name="islimited">1----限量</param>
        public static bool UpdateShopGoodsInfoByMobile(Transaction transaction, string commodity_id, string usedefinedtype_id, string commodity_name, string commodity_retailprice
            , string commodity_purchaseprice, string commodity_memberprice, string commodity_stock, string upper_date, string off_date, string upper_state, string operate_staff, string img_Arr,string islimited)
        { 
            COMMODITY bll = new COMMODITY(transaction);
            // Each clause is prefixed with a comma only when setstr is already non-empty, so the
            // columns join without a leading comma. A blank or whitespace argument leaves its
            // column untouched.
            string setstr = "";

            if (!string.IsNullOrWhiteSpace(usedefinedtype_id))
            {
                setstr += (setstr == "" ? "" : ",") + "USERDEFINEDTYPE_ID = '" + usedefinedtype_id.Replace("'", "''") + "'";
            }
            if (!string.IsNullOrWhiteSpace(commodity_name))
            {
                setstr += (setstr == "" ? "" : ",") + "COMMODITY_NAME = '" + commodity_name.Replace("'", "''") + "'";
            }
            if (!string.IsNullOrWhiteSpace(commodity_retailprice))
            {
                // Prices are written as quoted string literals, so any conversion to a number is
                // left to the database.
                setstr += (setstr == "" ? "" : ",") + "COMMODITY_RETAILPRICE = '" + commodity_retailprice.Replace("'", "''") + "'";
            }
            if (!string.IsNullOrWhiteSpace(commodity_purchaseprice))
            {
                setstr += (setstr == "" ? "" : ",") + "COMMODITY_PURCHASEPRICE = '" + commodity_purchaseprice.Replace("'", "''") + "'";
            }
            if (!string.IsNullOrWhiteSpace(commodity_memberprice))
            {
                setstr += (setstr == "" ? "" : ",") + "COMMODITY_MEMBERPRICE = '" + commodity_memberprice.Replace("'", "''") + "'";
            }
            // A blank islimited leaves both stock columns as they are. When TryParseToInt gives 1
            // and a stock is given, both columns get that value; for example, "1" with "50" writes
            // COMMODITY_STOCK = '50',COMMODITY_NATURE = '50'. Any other value, or a blank stock,
            // sets both columns to NULL.
            if (!string.IsNullOrWhiteSpace(islimited))
            {
                if(islimited.TryParseToInt() == 1 && !string.IsNullOrWhiteSpace(commodity_stock))
                {
                    setstr += (setstr == "" ? "" : ",") + "COMMODITY_STOCK = '" + commodity_stock.Replace("'", "''") + "'," + "COMMODITY_NATURE = '" + commodity_stock.Replace("'", "''") + "'";
                }
                else
                {
                    setstr += (setstr == "" ? "" : ",") + "COMMODITY_STOCK = NULL," + "COMMODITY_NATURE = NULL";
                }
            }
            
            if (!string.IsNullOrWhiteSpace(upper_date))
            {
                // The date text must match the format YYYY/MM/DD HH24:MI:SS that TO_DATE is given.
                setstr += (setstr == "" ? "" : ",") + "UPPER_DATE = TO_DATE('" + upper_date.Replace("'", "''") + "','YYYY/MM/DD HH24:MI:SS')";
            }
            if (!string.IsNullOrWhiteSpace(off_date))
            {
                setstr += (setstr == "" ? "" : ",") + "OFF_DATE = TO_DATE('" + off_date.Replace("'", "''") + "','YYYY/MM/DD HH24:MI:SS')";
            }
            if (!string.IsNullOrWhiteSpace(upper_state))
            {
                setstr += (setstr == "" ? "" : ",") + "UPPER_STATE = '" + upper_state.Replace("'", "''") + "'";
            }
            if (!string.IsNullOrWhiteSpace(operate_staff))
            {
                setstr += (setstr == "" ? "" : ",") + "OPERATE_PERSON = '" + operate_staff.Replace("'", "''") + "'";
            }

            // At least one non-blank field is needed to form the SET clause. For example, the ids
            // "12,15" become IN ('12','15'), and a null commodity_id becomes IN ('').
            string strSql = "Update T_COMMODITY set " + setstr + " where Commodity_ID IN ('" + commodity_id?.Replace("'", "''").Replace(",", "','") + "')";

            // Images are uploaded and the transaction committed only when at least one row
            // changed. With zero rows the method returns false and leaves the transaction to the
            // caller.
            if (bll.ExecuteNonQuery(strSql) > 0)
            {
                if (!string.IsNullOrWhiteSpace(img_Arr))
                {
                    // The same img_Arr is uploaded for each id in the list. Empty pieces, as in
                    // "12,,15", are skipped.
                    foreach (string commodity_ID in commodity_id.Split(','))
                    {
                        if (string.IsNullOrEmpty(commodity_ID)||string.IsNullOrEmpty(img_Arr))
                        {
                            continue;
                        }
                        else
                        {
                            // Each id is passed as an int from TryParseToInt, with a fixed table
                            // name and upload directory.
                            Base.AppletUploadImage(transaction, img_Arr, commodity_ID.TryParseToInt(), "T_COMMODITY", "/UploadImageDir/Commodity/");
                        }
                    }
                }

                // The caller's transaction is committed here, after the uploads, and only on this
                // path.
                transaction.Commit();

                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 修改用户位置
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="membershipId"></param>
        /// <param name="location_X"></param>
        /// <param name="location_Y"></param>
        /// <returns></returns>
        public static bool UpdateMemberLocation(Transaction transaction, int membershipId, string location_X, string location_Y)
        {
            // The update runs only when GetMemberInfoById returns a member with a PropertyObject
            // and a non-null MEMBERSHIP_ID; otherwise the result is false.
            MEMBERSHIP member = GetMemberInfoById(transaction, membershipId);
            if (member != null && member.PropertyObject != null)
            {
                if (member.MEMBERSHIP_ID != null)
                {
                    // Coordinates are stored as quoted strings, and a null coordinate becomes ''.
                    // membershipId is an int, so it needs no quoting.
                    string strsql = @"UPDATE MOBILESERVICE_PLATFORM.T_MEMBERSHIP 
                    SET LOCATION_X = '" + location_X?.Replace("'", "''") + "',LOCATION_Y = '" + location_Y?.Replace("'", "''") + @"' 
                    WHERE MEMBERSHIP_ID = " + membershipId.ToString();
                    // Returns true when at least one row changed. Nothing is committed here.
                    return member.ExecuteNonQuery(strsql) > 0;
                }
            }

            return false;
        }

        /// <summary>
        /// 获取用户位置
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="membershipId"></param>
        /// <returns></returns>
        public static CommonModel GetMemberLocation(Transaction transaction, int membershipId)
        {
            // Stays null when no row matches the id.
            CommonModel returnobj = null;

            string strsql = @"SELECT LOCATION_X,LOCATION_Y FROM MOBILESERVICE_PLATFORM.T_MEMBERSHIP 
                WHERE MEMBERSHIP_ID = " + membershipId.ToString();
            DataTable dt = new MEMBERSHIP(transaction).ExecuteDataTable(strsql);
            if (dt.Rows.Count > 0)
            {
                // Columns are read by position: label gets LOCATION_X and value gets LOCATION_Y. A
                // NULL column turns into "" through ToString.
                returnobj = new CommonModel()
                {
                    label = dt.Rows[0][0].ToString(),
                    value = dt.Rows[0][1].ToString(),
                };
            }
            return returnobj;
        }
    }
}
