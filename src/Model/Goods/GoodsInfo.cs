/*
 * Holds the display data for one goods item: its name, supplier name, points, price, pay method,
 * stock and sales, plus two lists of ImagePath entries for the scrolling header and the detail
 * pictures.
 */
using System;
using System.Collections.Generic;

namespace AlsaRen.Common.Model.Goods
{
    /// <summary>
    /// The numeric fields are all nullable, so a missing figure stays null rather than reading as
    /// 0. Both image lists stay null until something assigns them.
    /// </summary>
    public class GoodsInfo
    {
        //商品名称
        public string GoodsName { get; set; }
        //供应商名称
        public string OwnerUnitName { get; set; }
        //积分
        public Nullable<double> GoodsPoint { get; set; }
        //价格
        public Nullable<double> GoodsPrice { get; set; }
        /// 支付方式
        public Nullable<int> PayMothed { get; set; }
        //库存
        public Nullable<int> GoodsStock { get; set; }
        //销量
        public Nullable<int> GoodsSale { get; set; }
        //头部滚动
        public List<ImagePath> HeadImagPathList { get; set; }
        //详情图片
        public List<ImagePath> InfoImagPathList { get; set; }
    }
}
