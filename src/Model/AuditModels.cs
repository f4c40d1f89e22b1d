using System;
using System.Collections.Generic;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// Full view of one cashier reconciliation audit. It has no CheckAccount_ID, unlike
    /// AuditListModels, so the statement it belongs to must be tracked by the caller. Money fields
    /// are double here but decimal in AuditInfo and AuditInfoModel, so copying values between them
    /// converts between binary and decimal amounts.
    /// </summary>
    public class AuditModels
    {
        /// <summary>
        /// 提供方名称
        /// </summary>
        public string Shop_Name { get; set; }
        /// <summary>
        /// 服务方名称
        /// </summary>
        public string Serverpart_Name { get; set; }
        /// <summary>
        /// 审核状态
        /// </summary>
        public int Audit_State { get; set; }
        /// <summary>
        /// 误差率
        /// </summary>
        public string Audit_ErrorRate { get; set; }
        /// <summary>
        /// 审核类型
        /// </summary>
        public string Audit_Type { get; set; }
        /// <summary>
        /// 对账单描述
        /// </summary>
        public string CheckAccount_Desc { get; set; }
        /// <summary>
        /// 审核时间
        /// </summary>
        public DateTime? Audit_Time { get; set; }
        /// <summary>
        /// 差异金额
        /// </summary>
        public double Different_Price { get; set; }
        /// <summary>
        /// 操作人
        /// </summary>
        public string Cashier_Name { get; set; }
        /// <summary>
        /// 对账开始时间
        /// </summary>
        public DateTime? Check_StartDate { get; set; }
        /// <summary>
        /// 对账截止时间
        /// </summary>
        public DateTime? Check_EndDate { get; set; }
        /// <summary>
        /// 累计销售金额
        /// </summary>
        public double TotalSell_Amount { get; set; }
        /// <summary>
        /// 现金支付金额
        /// </summary>
        public double Cash_Pay { get; set; }
        /// <summary>
        /// 现金金额
        /// </summary> 
        public double Cash { get; set; }
        /// <summary>
        /// 补充金额
        /// </summary> 
        public double? Add_Amount { get; set; }
        /// <summary>
        /// 权限 1>提交审核，2>审核，3>查看审核记录，4>查看审核流水
        /// </summary>
        public int AuditIurisdiction { get; set; }
        /// <summary>
        /// 处理人名称
        /// </summary>
        public string Worker_Name { get; set; }
        /// <summary>
        /// 校准人名称
        /// </summary>
        public string Calibrator_Name { get; set; }
        /// <summary>
        /// 校准标识 1>已经校准，0>没有校准
        /// </summary>
        public int Calibrator_Mark { get; set; }
        /// <summary>
        /// 是否有审核记录 0>没有，1>有
        /// </summary>
        public int Check_State { get; set; }
        /// <summary>
        /// 录像回看显示标识 1>显示，其他隐藏
        /// </summary>
        public int ShowView { get; set; }

        /// <summary>
        /// 图片列表
        /// </summary>
        public List<ImageList> ImageList { get; set; }
        /// <summary>
        /// 录像实体模型
        /// </summary>
        public VideoModel videoModel { get; set; }

        /// <summary>
        /// Like ImageList and videoModel, this has no initializer and stays null until assigned, so
        /// check it before iterating.
        /// </summary>
        public List<VIDEOLOGModel> VideoLogList { get; set; }
    }

    /// <summary>
    /// 录像实体类
    /// </summary>
    public class VideoModel
    {
        /// <summary>
        /// 视频token
        /// </summary>
        public string token { get; set; }
        /// <summary>
        /// 录像序列号
        /// </summary>
        public string VideoSerno { get; set; }
        /// <summary>
        /// 视频通道号
        /// </summary>
        public int ChannelID { get; set; }
    }

    /// <summary>
    /// 列表审核列表模型
    /// </summary>
    public class ListAuditListModels
    {

        /// <summary>
        /// 当前
        /// </summary>
        public int PageIndex { get; set; }

        /// <summary>
        /// 末尾
        /// </summary>
        public int PageSize { get; set; }

        /// <summary>
        /// 总条数
        /// </summary>
        public int TotalCount { get; set; }
        /// <summary>
        /// 列表
        /// </summary>
        public List<AuditListModels> List { get; set; }

    }

    /// <summary>
    /// 审核列表模型
    /// </summary>
    public class AuditListModels
    {
        /// <summary>
        /// 提供方名称
        /// </summary>
        public string Shop_Name { get; set; }
        /// <summary>
        /// 服务方名称
        /// </summary>
        public string Serverpart_Name { get; set; }
        /// <summary>
        /// 审核状态
        /// </summary>
        public int Audit_State { get; set; }
        /// <summary>
        /// 误差率
        /// </summary>
        public string Audit_ErrorRate { get; set; }
        /// <summary>
        /// 审核类型
        /// </summary>
        public string Audit_Type { get; set; }
        /// <summary>
        /// 对账单Id
        /// </summary>
        public int CheckAccount_ID { get; set; }
        /// <summary>
        /// 审核时间
        /// </summary>
        public DateTime? Audit_Time { get; set; }
        /// <summary>
        /// 差异金额
        /// </summary>
        public double Different_Price { get; set; }
        /// <summary>
        /// 操作人
        /// </summary>
        public string Cashier_Name { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int SORTNUM { get; set; }
    }



    /// <summary>
    /// 图片类
    /// </summary>
    public class ImageList
    {
        /// <summary>
        /// 图片id
        /// </summary>
        public int ImageId { get; set; }
        /// <summary>
        /// 图片名字
        /// </summary>
        public string ImageName { get; set; }
        /// <summary>
        /// 图片的数据库路径
        /// </summary>
        public string ImagePath { get; set; }

        /// <summary>
        /// 图片的实际路径
        /// </summary>
        public string ImageUrl { get; set; }
    }
    /// <summary>
    /// 审核上传
    /// </summary>
    public class AuditUploadModels
    {
        /// <summary>
        /// Spelled CheckAccount_Id here but CheckAccount_ID in AuditListModels. Name-based mapping
        /// that is case-sensitive will not pair the two.
        /// </summary>
        public int CheckAccount_Id { get; set; }
        /// <summary>
        /// The lower-case member names in this class differ from the other models. Serializers that
        /// bind by name must use exactly these spellings.
        /// </summary>
        public string auditExplain { get; set; }
        /// <summary>
        /// Carried as text rather than bool, so any parsing of this flag is done by the code that
        /// reads it.
        /// </summary>
        public string isAddIn { get; set; }


        /// <summary>
        /// A single string rather than the ImageList list used by AuditModels. Image details must
        /// be packed into this one value and unpacked from it.
        /// </summary>
        public string imageInfo { get; set; }

        /// <summary>
        /// Nullable, so null means no member was given. The default is null, not 0.
        /// </summary>
        public int? memberShipId { get; set; }
        /// <summary>
        /// A string here, while BusinessShopCode.Province_Code is an int. Converting between them
        /// needs a parse.
        /// </summary>
        public string provinceCode { get; set; }
        /// <summary>
        /// Not nullable, unlike AuditModels.Add_Amount. An omitted amount arrives as 0 and cannot
        /// be told apart from a supplement of zero.
        /// </summary>
        public double addAmout { get; set; }
    }

    /// <summary>
    /// 审核领域对象
    /// </summary>
    public class CheckAuditModel
    {
        /// <summary>
        /// 补充金额
        /// </summary>
        public double Replenish_Amount { get; set; }
    }

    /// <summary>
    /// 审核信息
    /// </summary>
    public class AuditInfo
    {
        /// <summary>
        /// 对账单ID
        /// </summary>
        public int CheckAccount_Id { get; set; }
        /// <summary>
        /// 服务方编码
        /// </summary>
        public string ServerpartCode { get; set; }
        /// <summary>
        /// 门店编码
        /// </summary>
        public string ShopCode { get; set; }
        /// <summary>
        /// 机器编码
        /// </summary>
        public string MachineCode { get; set; }
        /// <summary>
        /// 导购员编码
        /// </summary>
        public string PersonCode { get; set; }
        /// <summary>
        /// 导购员名称
        /// </summary>
        public string PersonName { get; set; }
        /// <summary>
        /// 业务类型编码
        /// </summary>
        public int AuditTypeCode { get; set; }
        /// <summary>
        /// 业务类型
        /// </summary>
        public string AuditType { get; set; }
        /// <summary>
        /// 开始日期
        /// </summary>
        public DateTime StartDate { get; set; }
        /// <summary>
        /// 结束日期
        /// </summary>
        public DateTime EndDate { get; set; }
        /// <summary>
        /// 累计小票数
        /// </summary>
        public decimal TicketCount { get; set; }
        /// <summary>
        /// 累计销售件数
        /// </summary>
        public decimal TotalCount { get; set; }
        /// <summary>
        /// 累计销售金额
        /// </summary>
        public decimal TotalAmount { get; set; }
        /// <summary>
        /// 删减金额
        /// </summary>
        public decimal TotalOffAmount { get; set; }
        /// <summary>
        /// 现金支付金额
        /// </summary>
        public decimal CashPay { get; set; }
        /// <summary>
        /// 刷卡支付金额
        /// </summary>
        public decimal BankPay { get; set; }
        /// <summary>
        /// 会员支付金额
        /// </summary>
        public decimal MemberPay { get; set; }
        /// <summary>
        /// 抵金券支付金额
        /// </summary>
        public decimal CouponPay { get; set; }

        /// <summary>
        /// 移动支付金额
        /// </summary>
        public decimal MobilePay { get; set; }

        /// <summary>
        /// 贡献金额
        /// </summary>
        public decimal ContributionAmount { get; set; }
    }

    /// <summary>
    /// 审核信息
    /// </summary>
    public class AuditInfoModel
    {
        /// <summary>
        /// 审核Id
        /// </summary>
        public int Audit_Id { get; set; }
        /// <summary>
        /// 审核日期
        /// </summary>
        public string Audit_Date { get; set; }
        /// <summary>
        /// 审核类型
        /// </summary>
        public string Audit_Type { get; set; }
        /// <summary>
        /// 差异金额
        /// </summary>
        public decimal Difference_Amount { get; set; }
        /// <summary>
        /// 误差率
        /// </summary>
        public decimal Error_Rate { get; set; }
        /// <summary>
        /// 补充金额
        /// </summary>
        public decimal Supplement_Amount { get; set; }
        /// <summary>
        /// 处理人员
        /// </summary>
        public string Check_Staff { get; set; }
        /// <summary>
        /// 处理日期
        /// </summary>
        public string Check_Date { get; set; }
        /// <summary>
        /// 处理说明
        /// </summary>
        public string Check_Info { get; set; }

        /// <summary>
        /// 审核状态 1.待审核 2.审核成功 3.审核失败 4.已补充
        /// </summary>
        public int? Check_State { get; set; }
    }
}
