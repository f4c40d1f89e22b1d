using System.Collections.Generic;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// OA收入传单
    /// </summary>
    public class IncomeModel{
        /// <summary>
        /// 收入头
        /// </summary>
        public boeHeaderModel boeHeader { get; set; }
        /// <summary>
        /// 收入行
        /// </summary>
        public List<zfsBoeLinesModel> zfsBoeLines { get; set; }
        /// <summary>
        /// 附件
        /// </summary>
        public List<sysAttachmentModel> sysAttachment { get; set; }
    }
    /// <summary>
    /// 收入头模型
    /// </summary>
    public class boeHeaderModel{
        /// <summary>
        /// 工号
        /// </summary>
        public string employeeCode { get; set; }
        /// <summary>
        /// 业务方向编码; 暂固定为211
        /// </summary>
        public string operationTypeCode { get; set; }
        /// <summary>
        /// 单证日期 精确到日 : yyyyMMdd
        /// </summary>
        public string dataDate { get; set; }
        /// <summary>
        /// 摘要
        /// </summary>
        public string boeAbstract { get; set; }
        /// <summary>
        /// 附件张数
        /// </summary>
        public string paperAccessories { get; set; }
        /// <summary>
        /// 大写金额
        /// </summary>
        public string bpCount { get; set; }
        /// <summary>
        /// 单证类型
        /// </summary>
        public string boeTypeCode { get; set; }
        /// <summary>
        ///             01 未提交  03提交 04退回  05 违规退回 06完结
        /// </summary>
        public string boeStatus { get; set; }
        /// <summary>
        ///  来源业务系统 ldap 账号
        /// </summary>
        public string sourceSysCode { get; set; }
        /// <summary>
        ///集团归集OA功能使用的平台账号
        /// </summary>
        public string groupCode { get; set; }
        /// <summary>
        /// 唯一键(业务系统中唯一) 1.“线路 年月+制单人工号+序号”; 2. “月报 年月+制单人工号+序号”; 3.“错账记录 年月+制单人工号+序号”
        /// </summary>
        public string foreignUniqueKey { get; set; }
        /// <summary>
        ///         拓展字段1    线路类型  1. “线路”; 2. “月报”; 3.“错账记录”
        /// </summary>
        public string extendS1 { get; set; }
    }
    /// <summary>
    /// 收入行模型
    /// </summary>
    public class zfsBoeLinesModel
    {
        /// <summary>
        /// 行类型 暂固定为DETAIL
        /// </summary>
        public string lineType { get; set; }
        /// <summary>
        /// 经济事项 暂固定为BGKJC1
        /// </summary>
        public string operationSubTypeCode { get; set; }
        /// <summary>
        /// 供应商类型 暂固定为C
        /// </summary>
        public string vendorType { get; set; }
        /// <summary>
        /// 供应商编码 暂固定为 0000000000
        /// </summary>
        public string vendorCode { get; set; }
        /// <summary>
        /// 行金额
        /// </summary>
        public double amount { get;set; }
        /// <summary>
        /// 税率代码 暂固定为 OUTPUT
        /// </summary>
        public string taxRateCode { get; set; }
        /// <summary>
        /// 人员编码 暂固定为 666666666
        /// </summary>
        public string picCode { get; set; }
        /// <summary>
        /// 成本中心代码
        /// </summary>
        public string ccCode { get; set; }
        /// <summary>
        /// 行摘要
        /// </summary>
        public string lineAbtract { get;set; }

    }
    /// <summary>
    /// 附件模型
    /// </summary>
    public class sysAttachmentModel
    {
        /// <summary>
        /// 文件名
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// 文件流
        /// </summary>
        public string fileStr { get; set; }
    }
}
