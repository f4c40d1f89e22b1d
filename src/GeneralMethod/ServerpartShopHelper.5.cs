/*
 * Builds a flat list of shop nodes for a tree dropdown, and applies batch business-state changes
 * to shops. The dropdown filters SERVERPARTSHOP rows in SQL by service area code, owner unit and
 * validity, then by name in memory. For each requested change, ModifyShopState loads the shop and
 * opens or closes its latest RTSERVERPARTSHOP change record. It then calls
 * OperatePropertyShopStatus with the old and new states. Finally, SetShopBusinessState writes the
 * new state to the shop and commits the shared transaction.
 */
using SuperMap.RealEstate.ServiceModel;
using System.Collections.Generic;
using SuperMap.RealEstate.HighWay.Storage.Business;
using System.Data;
using AlsaRen.Common.Model;
using HZQR.Common.Common;
using System;
using HZQR.Common;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class ServerpartShopHelper
    {

        /// <summary>
        /// 获取店铺树形下拉
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ServerpartCodes"></param>
        /// <param name="OWNERUNIT_ID"></param>
        /// <param name="ISVALID"></param>
        /// <param name="SearchKey"></param>
        /// <returns></returns>
        public static List<NestingModel<CommonTypeModel>> GetNestingServerpartShopTree(Transaction transaction, string ServerpartCodes, string OWNERUNIT_ID, string ISVALID, string SearchKey)
        {
            List<NestingModel<CommonTypeModel>> tagList = new List<NestingModel<CommonTypeModel>>();
            string where = "";
            string select = "";
            // Codes are comma separated and become a quoted SQL list, so "A01,B02" yields
            // SERVERPART_CODE IN ('A01','B02'); single quotes are doubled first.
            if (!string.IsNullOrWhiteSpace(ServerpartCodes))
            {
                where += $"{(where == "" ? "WHERE " : " AND ")}SERVERPART_CODE IN ('{ServerpartCodes.Replace("'", "''").Replace(",", "','")}')";
            }
            if (!string.IsNullOrWhiteSpace(OWNERUNIT_ID))
            {
                where += $"{(where == "" ? "WHERE " : " AND ")}OWNERUNIT_ID IN ({ToNumberList(OWNERUNIT_ID)})";
            }
            if (!string.IsNullOrWhiteSpace(ISVALID))
            {
                where += $"{(where == "" ? "WHERE " : " AND ")}ISVALID IN ({ToNumberList(ISVALID)})";
            }
            // The name search does not go into the SQL WHERE; it becomes a DataTable.Select filter
            // applied to the fetched rows, and an empty filter keeps every row.
            if (!string.IsNullOrWhiteSpace(SearchKey))
            {
                string safeKey = SearchKey.Replace("'", "''");
                select = $"SHOPNAME like '%{safeKey}%' or SHOPSHORTNAME like '%{safeKey}%'";
            }

            // Select also sorts the rows by service area, region, trade, short name and shop code,
            // which sets the order of the returned nodes.
            DataRow[] SERVERPARTSHOPData = new SERVERPARTSHOP(transaction).FillDataTable(where, null).Select(select, "SERVERPART_CODE,SHOPREGION,SHOPTRADE,SHOPSHORTNAME,SHOPCODE");
            foreach (DataRow item in SERVERPARTSHOPData)
            {
                NestingModel<CommonTypeModel> tag = new NestingModel<CommonTypeModel>();
                CommonTypeModel TreeNode = new CommonTypeModel();
                TreeNode.label = item["SHOPNAME"].ToString();
                TreeNode.value = item["SERVERPARTSHOP_ID"].TryParseToInt();
                TreeNode.type = 1;
                // The key joins node type and shop id, e.g. type 1 and id 25 give "1-25".
                TreeNode.key = TreeNode.type + "-" + TreeNode.value;
                // Only the node is filled, so every shop is a top-level entry with no children.
                tag.node = TreeNode;
                tagList.Add(tag);
            }
            return tagList;
        }

        /// <summary>
        /// 将逗号分隔的数字列表规范化
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        private static string ToNumberList(string values)
        {
            // Each comma part is trimmed and parsed as a long, and unparsable parts are dropped,
            // so " 3, x,5" gives "3,5".
            List<string> numbers = new List<string>();
            foreach (string value in values.Split(','))
            {
                long number;
                if (long.TryParse(value.Trim(), out number))
                {
                    numbers.Add(number.ToString());
                }
            }
            // With no valid number the result is "NULL", and IN (NULL) matches no rows rather than
            // removing the filter.
            return numbers.Count > 0 ? string.Join(",", numbers) : "NULL";
        }

        /// <summary>
        /// 批量修改店铺状态,状态时间
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ShopModifyList"></param>
        /// <returns></returns>
        public static bool ModifyShopState(Transaction transaction, List<ShopModifyModel> ShopModifyList)
        {
            // Stays false for an empty list or when no listed shop is found. Otherwise it holds
            // the last SetShopBusinessState result, and the first failure returns false at once.
            bool result = false;
            foreach (var item in ShopModifyList)
            {
                SERVERPARTSHOP _SERVERPARTSHOP = new SERVERPARTSHOP(transaction);
                _SERVERPARTSHOP.SERVERPARTSHOP_ID = item.SERVERPARTSHOP_ID;
                if (_SERVERPARTSHOP.Select())
                {

                    RTSERVERPARTSHOP rslist = new RTSERVERPARTSHOP(transaction);
                    // Records are ordered by id descending, so rtList[0] is the most recent change
                    // record.
                    var rtList = rslist.FillCollection($"WHERE SERVERPARTSHOP_ID = {_SERVERPARTSHOP.SERVERPARTSHOP_ID} ORDER BY RTSERVERPARTSHOP_ID DESC", null);
                    //实例化商铺业态状态变更记录
                    RTSERVERPARTSHOP _RTSERVERPARTSHOP = new RTSERVERPARTSHOP(transaction);
                    switch (item.BUSINESS_STATE)
                    {
                        //正常营业
                        case 1000:
                        // For states 1000 and 1010, the latest record is reused only if it is
                        // still open, meaning it has no end date. Otherwise a new record is
                        // created with the start date.
                        case 1010:
                            if (rtList.Count > 0)
                            {
                                //最近记录是否关闭
                                if (rtList[0].BUSINESS_ENDDATE == null)
                                {
                                    _RTSERVERPARTSHOP = rtList[0];
                                }
                            }
                            _RTSERVERPARTSHOP.BUSINESS_DATE = item.BUSINESS_DATE;
                            break;
                        // For any other state, the latest record is closed with the end date
                        // whether or not it was already closed. With no history, a new record is
                        // inserted carrying only an end date.
                        default:
                            if (rtList.Count > 0)
                            {
                                _RTSERVERPARTSHOP = rtList[0];
                            }
                            _RTSERVERPARTSHOP.BUSINESS_ENDDATE = item.BUSINESS_ENDDATE;
                            break;
                    }
                    _RTSERVERPARTSHOP.SERVERPARTSHOP_ID = _SERVERPARTSHOP.SERVERPARTSHOP_ID;
                    _RTSERVERPARTSHOP.SHOPNAME = _SERVERPARTSHOP.SHOPNAME;
                    _RTSERVERPARTSHOP.BUSINESS_TYPE = _SERVERPARTSHOP.BUSINESS_TYPE;
                    _RTSERVERPARTSHOP.BUSINESS_REGION = _SERVERPARTSHOP.BUSINESS_REGION;
                    _RTSERVERPARTSHOP.BUSINESS_NATURE = _SERVERPARTSHOP.BUSINESS_NATURE;
                    _RTSERVERPARTSHOP.STAFF_ID = item.STAFF_ID;
                    _RTSERVERPARTSHOP.STAFF_NAME = item.STAFF_NAME;
                    _RTSERVERPARTSHOP.OPERATE_DATE = item.OPERATE_DATE;
                    // A record taken from rtList already has an id and is updated; a fresh one has
                    // none and is inserted.
                    if (_RTSERVERPARTSHOP.RTSERVERPARTSHOP_ID != null)
                    {
                        _RTSERVERPARTSHOP.Update();
                    }
                    else
                    {
                        _RTSERVERPARTSHOP.Insert();
                    }
                    // This must run before SetShopBusinessState, because it reads the shop's old
                    // BUSINESS_STATE, which that method overwrites. ISVALID is passed as both old
                    // and new value.
                    OperatePropertyShopStatus(transaction, _SERVERPARTSHOP, (int?)_SERVERPARTSHOP.BUSINESS_STATE, _SERVERPARTSHOP.ISVALID, (int?)item.BUSINESS_STATE, _SERVERPARTSHOP.ISVALID);
                    result = SetShopBusinessState(_SERVERPARTSHOP, item);
                    if (!result)
                    {
                        return false;
                    }
                }
            }
            return result;
        }


        /// <summary>
        /// 修改店铺状态
        /// </summary>
        /// <param name="_SERVERPARTSHOP"></param>
        private static bool SetShopBusinessState(SERVERPARTSHOP _SERVERPARTSHOP, ShopModifyModel shopModifyModel)
        {
            // For states below 2000, a stored end date earlier than the requested one is cleared.
            // If either date is null, the comparison is false and nothing is cleared.
            _SERVERPARTSHOP.BUSINESS_STATE = shopModifyModel.BUSINESS_STATE;
            int? SHOP_BUSINESS_STATE = _SERVERPARTSHOP.BUSINESS_STATE;
            if (SHOP_BUSINESS_STATE < 2000)
            {
                if (shopModifyModel.BUSINESS_ENDDATE > _SERVERPARTSHOP.BUSINESS_ENDDATE)
                {
                    _SERVERPARTSHOP.BUSINESS_ENDDATE = null;
                }
            }

            if (!_SERVERPARTSHOP.Update())
            {
                return false;
            }
            // The commit runs once per shop on the shared transaction, so shops processed earlier
            // stay committed if a later one fails.
            _SERVERPARTSHOP.Transaction.Commit();

            //统计使用
            CommonHelper.RecordShopCount(_SERVERPARTSHOP.SERVERPART_ID.ToString(), DateTime.Now.AddDays(-1).ToShortDateString());
            return true;
        }
    }
}
