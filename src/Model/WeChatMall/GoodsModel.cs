using System;
using System.Collections.Generic;

namespace AlsaRen.Common.Model.WeChatMall
{
    /// <summary>
    /// IDs and the shelf state are decimal, matching how they arrive from the data source rather
    /// than int.
    /// </summary>
    public class GoodsDetailModel
    {
        /// <summary>
        /// 商品ID
        /// </summary>
        public decimal COMMODITY_ID { get; set; }

        /// <summary>
        /// 品牌名
        /// </summary>
        public string BRAND_NAME { get; set; }

        /// <summary>
        /// 编码
        /// </summary>
        public string COMMODITY_CODE { get; set; }
        /// <summary>
        /// 商品条码
        /// </summary>
        public string COMMODITY_BARCODE { get; set; }
        /// <summary>
        /// 商品名称
        /// </summary>
        public string COMMODITY_NAME { get; set; }

        /// <summary>
        /// 商品单位
        /// </summary>
        public string COMMODITY_UNIT { get; set; }

        /// <summary>
        /// 商品规格
        /// </summary>
        public string COMMODITY_RULE { get; set; }

        /// <summary>
        /// 供应商
        /// </summary>
        public decimal SUPPLIER_ID { get; set; }

        /// <summary>
        /// 商品描叙
        /// </summary>
        public string COMMODITY_DESC { get; set; }

        /// <summary>
        /// 售价
        /// </summary>
        public decimal COSTTAXPRICE { get; set; }

        /// <summary>
        /// 类型名称
        /// </summary>
        public string TYPE_NAME { get; set; }

        /// <summary>
        /// 上下架状态 1正常0已下架
        /// </summary>
        public decimal UPPER_STATE { get; set; } = 1;

        /// <summary>
        /// 轮播图
        /// </summary>
        public List<List> List { get; set; }
    }

    /// <summary>
    /// The class is called List, so inside this namespace List&lt;List&gt; is a generic list of
    /// this image type; a using alias or full name is needed to tell them apart.
    /// </summary>
    public class List
    {
        /// <summary>
        /// 图片地址
        /// </summary>
        public string IMAGE_URL { get; set; }
        /// <summary>
        /// 主键
        /// </summary>
        public decimal IMAGE_ID { get; set; }
        /// <summary>
        /// 图片地址
        /// </summary>
        public string IMAGE_PATH { get; set; }

        /// <summary>
        /// 图片类型
        /// </summary>
        public string IMAGE_TYPE { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime IMAGE_DATE { get; set; }
    }
}
