/*
 * Loads one seller commodity with its price, supplier and category name into a GoodsDetailModel,
 * together with the image rows linked to it. The commodity comes from a three-table join, and its
 * images come from the IMAGE entity keyed by the commodity id.
 */
using AlsaRen.Common.Model.WeChatMall;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.Seller.Storage.Interface;
using SuperMap.RealEstate.Seller.Storage.Business;
using SuperMap.RealEstate.HighWay.Storage.Business;
using System;
using System.Collections.Generic;
using System.Data;
using HZQR.Common;

namespace AlsaRen.Common.GeneralMethod.WeChatMall
{
    public class GetGoodsDetailHelper
    {
        /// <summary>
        /// An unknown id, or a commodity with no non-null COSTTAXPRICE, returns an empty model
        /// whose List is left unset. The loop runs once per priced T_ROLEPRICE row: later rows
        /// overwrite the scalar fields, and each pass appends that commodity's images to the one
        /// shared list.
        /// </summary>
        public static GoodsDetailModel GetGoodsDetail(Transaction _Transaction, int commodityId)
        {
            GoodsDetailModel result = new GoodsDetailModel();
            List<List> items = new List<List> { };

            string wheresql = string.Format(@"SELECT 
	                                                A.SELLERCOMMODITY_ID,    --商品内码
	                                                A.COMMODITY_CODE,      --商品编号
	                                                A.COMMODITY_BARCODE,    --商品条码
	                                                A.COMMODITY_NAME,      --商品名称
	                                                A.COMMODITY_UNIT,      --商品单位
	                                                A.COMMODITY_RULE,     --商品规格
	                                                A.COMMODITY_DESC,     --商品简介
	                                                B.SUPPLIER_ID,			--供应商内码
	                                                B.COSTTAXPRICE,     --商品售价              
	                                                C.TYPE_NAME      --商品类别名称
                                                FROM 
	                                                Seller_storage.T_SELLERCOMMODITY A,
	                                                Seller_storage.T_ROLEPRICE B,
	                                                Seller_storage.T_SELLERCOMMODITYTYPE C
                                                WHERE
	                                                A.SELLERCOMMODITY_ID = B.SELLERCOMMODITY_ID AND
	                                                A.SELLERCOMMODITYTYPE_ID = C.SELLERCOMMODITYTYPE_ID AND
	                                                A.SELLERCOMMODITY_ID = {0} AND
	                                                B.COSTTAXPRICE IS NOT NULL", commodityId);

            //商品对象
            DataTable goodsTable = new SELLERPROINST(_Transaction).ExecuteDataTable(wheresql);
            foreach (DataRow dr in goodsTable.Rows)
            {
                // The (decimal) casts need the values to arrive boxed as decimal. A NULL arrives
                // as DBNull, and the cast then throws.
                result.COMMODITY_ID = (decimal)dr["SELLERCOMMODITY_ID"];
                result.COMMODITY_CODE = dr["COMMODITY_CODE"].ToString();
                result.COMMODITY_BARCODE = dr["COMMODITY_BARCODE"].ToString();
                result.COMMODITY_NAME = dr["COMMODITY_NAME"].ToString();
                result.COMMODITY_UNIT = dr["COMMODITY_UNIT"].ToString();
                result.COMMODITY_RULE = dr["COMMODITY_RULE"].ToString();
                result.SUPPLIER_ID = (decimal)dr["SUPPLIER_ID"];
                result.COMMODITY_DESC = dr["COMMODITY_DESC"].ToString();
                result.COSTTAXPRICE = (decimal)dr["COSTTAXPRICE"];
                result.TYPE_NAME = dr["TYPE_NAME"].ToString();

                //商品图片
                string whereSQLimage = "WHERE TABLE_ID = ";
                // Images are linked by TABLE_ID equal to the commodity id, with 0 passed as the
                // fallback when conversion fails.
                int TABLE_ID = dr["SELLERCOMMODITY_ID"].TryParseToInt(0);

                IMAGE image = new IMAGE(_Transaction);
                DataTable images = image.FillDataTable(whereSQLimage + TABLE_ID);
                foreach (DataRow dr2 in images.Rows)
                {
                    List item = new List { };

                    item.IMAGE_URL = dr2["IMAGE_URL"].ToString();
                    item.IMAGE_ID = (decimal)dr2["IMAGE_ID"];
                    item.IMAGE_PATH = dr2["IMAGE_PATH"].ToString();
                    item.IMAGE_TYPE = dr2["IMAGE_TYPE"].ToString();
                    // IMAGE_DATE is cast directly, so every image row needs a non-null date or the
                    // cast throws.
                    item.IMAGE_DATE = (DateTime)dr2["IMAGE_DATE"];

                    items.Add(item);
                }
                //商品图片ende

                result.List = items;
            }

            return result;
        }
    }
}
