/*
 * Loads the detail lines of one abnormality, identified by its code, from T_YSABNORMALITYDETAIL
 * with a direct SQL query, and maps each row into a YSABNORMALITYDETAILModel. If nothing matches,
 * the list is empty.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using SuperMap.RealEstate.CoreFrameWork;
using SuperMap.RealEstate.CoreFrameWork.Dictionary;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.HighWay.Storage.Business;
using HZQR.Common;
using HZQR.Common.Common;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 异常推送明细接口数据操作类
    /// </summary>
    public class YSABNORMALITYDETAILHelper
    {
        public static List<YSABNORMALITYDETAILModel> GetYSABNORMALITYDETAILList(Transaction transaction, string AbnormalityCode)
        {
            var dataList = new List<YSABNORMALITYDETAILModel>();
            // The code is inlined as a quoted literal with single quotes doubled, so O'K becomes
            // 'O''K'. The ABNORMALITY business object only serves to run the SQL.
            DataTable dt = new SuperMap.RealEstate.ExchangeData.Business.ABNORMALITY(transaction).ExecuteDataTable("SELECT * FROM HIGHWAY_EXCHANGE.T_YSABNORMALITYDETAIL WHERE ABNORMALITY_CODE = '" + AbnormalityCode?.Replace("'", "''") + "'");
            // There is no ORDER BY, so lines come back in whatever order the database returns
            // them; a caller that needs LINENUM order has to sort.
            foreach (DataRow row in dt.Rows)
            {
                var yabnormalityModel = new YSABNORMALITYDETAILModel();
                yabnormalityModel.ABNORMALITYDETIL_CODE = row["ABNORMALITYDETIL_CODE"].ToString();
                yabnormalityModel.ABNORMALITY_CODE = row["ABNORMALITY_CODE"].ToString();
                yabnormalityModel.COMMODITY_BARCODE = row["COMMODITY_BARCODE"].ToString();
                yabnormalityModel.COMMODITY_NAME = row["COMMODITY_NAME"].ToString();
                yabnormalityModel.COMMODITY_COUNT = row["COMMODITY_COUNT"].TryParseToDouble();
                yabnormalityModel.COMMODITY_PRICE = row["COMMODITY_PRICE"].TryParseToDouble();
                yabnormalityModel.TOTALDISCOUNT = row["TOTALDISCOUNT"].TryParseToDouble();
                yabnormalityModel.TOTALAMOUNT = row["TOTALAMOUNT"].TryParseToDouble();
                yabnormalityModel.LINENUM = row["LINENUM"].TryParseToShort();
                yabnormalityModel.OPERATEDATE = row["OPERATEDATE"].TryParseToLong();
                yabnormalityModel.ABNORMALITY_STATE = row["ABNORMALITY_STATE"].TryParseToShort();
                yabnormalityModel.ABNORMALITYDETIL_DESC = row["ABNORMALITYDETIL_DESC"].ToString();
                dataList.Add(yabnormalityModel);
            }
            return dataList;
        }
    }
}
