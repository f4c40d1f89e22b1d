using System;
using System.Collections.Generic;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 发票开具请求入参
    /// </summary>
    public class HXInvoiceModel
    {
        /// <summary>
        /// 关联交易编码
        /// </summary>
        public String DJH { get; set; }

        /// <summary>
        /// 发票种类
        /// </summary>
        public String FPZL { get; set; }

        /// <summary>
        /// 单据日期
        /// </summary>
        public String DJRQ { get; set; }

        /// <summary>
        /// 开票类型
        /// </summary>
        public String KPLX { get; set; }

        /// <summary>
        ///清单标志
        /// </summary>
        public String QDBZ { get; set; }

        /// <summary>
        /// 购买方纳税人识别号
        /// </summary>
        public String GMF_NSRSBH { get; set; }

        /// <summary>
        /// 购买方名称
        /// </summary>
        public String GMF_MC { get; set; }

        /// <summary>
        /// 购买方地址电话
        /// </summary>
        public String GMF_DZDH { get; set; }

        /// <summary>
        /// 购买方银行账户
        /// </summary>
        public String GMF_YHZH { get; set; }

        /// <summary>
        /// 购买方手机
        /// </summary>
        public String GMF_SJ { get; set; }

        /// <summary>
        /// 购买方邮箱
        /// </summary>
        public String GMF_EMAIL { get; set; }

        /// <summary>
        /// 销方银行账户
        /// </summary>
        public String XF_YHZH { get; set; }

        /// <summary>
        /// 开票人
        /// </summary>
        public String KPR { get; set; }

        /// <summary>
        /// 收款人
        /// </summary>
        public String SKR { get; set; }

        /// <summary>
        /// 复核人
        /// </summary>
        public String FHR { get; set; }

        /// <summary>
        /// 含税标志：0：不含税（默认），1：含税项目金额
        /// </summary>
        public String HSBZ { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public String BZ { get; set; }


        /// <summary>
        /// 被红冲的蓝票，发票代码
        /// </summary>
        public String LZFPDM { get; set; }

        /// <summary>
        /// 被红冲的蓝票，发票号码
        /// </summary>
        public String LZFPHM { get; set; }

        /// <summary>
        /// 红冲原因：01 表示开票有误，02表示发生销售折让
        /// </summary>
        public String BLUEINVCHYY { get; set; }

        /// <summary>
        /// 蓝票类型：04表示蓝色普通发票，10表示蓝色电子发票,08表示蓝色专票，26表示蓝色纸质增值税普通发票（卷票）
        /// </summary>
        public String BLUEINVFPZL { get; set; }

        /// <summary>
        /// 红冲日期
        /// </summary>
        public String BLUEINVKJRQ { get; set; }

        /// <summary>
        /// 红字确认单号，只有发票种类是08或26的红字发票需要
        /// </summary>
        public String HZTZDH { get; set; }

        /// <summary>
        /// 特殊票重要因素标识：00:跨境服务1：招待用车2：船舶监造服务3：房地产服务4：农产品收购5：建筑服务6：农产品销售7：二手车销售88：其他
        /// </summary>
        public String SPECIFIC_FACTOR { get; set; }

        /// <summary>
        /// 特殊票重要因素内容
        /// </summary>
        public String SPECIFIC_FACTOR_CONTENT { get; set; }

        /// <summary>
        /// 业务系统
        /// </summary>
        public String YWXT { get; set; }

        /// <summary>
        /// 费用类型:0-供电费；1-供水费；2-停车费
        /// </summary>
        public String FYLX { get; set; }

        /// <summary>
        /// 开票信息详情
        /// </summary>
        public List<HXInvoiceDetailModel> COMMON_DJLR_XMXXS { get; set; }

    }


    /// <summary>
    /// 发票开具请求明细
    /// </summary>
    public class HXInvoiceDetailModel
    {
        /// <summary>
        /// 序号
        /// </summary>
        public String XH { get; set; }

        /// <summary>
        /// 项目名称
        /// </summary>
        public String XMMC { get; set; }

        /// <summary>
        /// 规格型号
        /// </summary>
        public String GGXH { get; set; }


        /// <summary>
        /// 单位
        /// </summary>
        public String DW { get; set; }

        /// <summary>
        /// 项目数量
        /// </summary>
        public Decimal? XMSL { get; set; }

        /// <summary>
        /// 项目单价，精确到小数点后8位
        /// </summary>
        public Decimal? XMDJ { get; set; }

        /// <summary>
        ///项目金额
        /// </summary>
        public Decimal XMJE { get; set; }

        /// <summary>
        /// 增值税税率或征收率
        /// </summary>
        public Decimal SL { get; set; }

        /// <summary>
        /// 增值税税额
        /// </summary>
        public Decimal? SE { get; set; }

        /// <summary>
        /// 折扣金额
        /// </summary>
        public Decimal? ZKJE { get; set; }

        /// <summary>
        /// 折扣税额
        /// </summary>
        public Decimal? ZKSE { get; set; }

        /// <summary>
        /// 项目价税合计
        /// </summary>
        public Decimal? XMJSHJ { get; set; }

        /// <summary>
        /// 扣除额
        /// </summary>
        public Decimal? KCE { get; set; }
    }
}
