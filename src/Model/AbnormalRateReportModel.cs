namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 南京基层业务异常率统计
    /// </summary>
    public class AbnormalRateReportModel
    {
        /// <summary>
        /// 主键
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// 五行码
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 片区类型
        /// </summary>
        public string SpregiontypeName { get; set; }

        /// <summary>
        /// 营服ID
        /// </summary>
        public decimal? ServerpartId { get; set; }

        /// <summary>
        /// 营服名称
        /// </summary>
        public string ServerpartName { get; set; }

        /// <summary>
        /// 门店ID
        /// </summary>
        public string ShopId { get; set; }

        /// <summary>
        /// 门店名称
        /// </summary>
        public string ShopName { get; set; }

        /// <summary>
        /// 总笔数
        /// </summary>
        public decimal? TOTALCOUNT { get; set; }

        /// <summary>
        /// 业务笔数
        /// </summary>
        public decimal? TICKETCOUNT { get; set; }

        /// <summary>
        /// 合约异常笔数
        /// </summary>
        public decimal? EXCEPTIONCOUNT_1011 { get; set; }

        /// <summary>
        /// 合约异常率
        /// </summary>
        public decimal? EXCEPTIONCOUNT_1011Rate { get; set; }

        /// <summary>
        /// 宽带异常笔数
        /// </summary>
        public decimal? EXCEPTIONCOUNT_1050 { get; set; }

        /// <summary>
        /// 宽带异常率
        /// </summary>
        public decimal? EXCEPTIONCOUNT_1050Rate { get; set; }

        /// <summary>
        /// 预缴费异常笔数
        /// </summary>
        public decimal? EXCEPTIONCOUNT_1099 { get; set; }

        /// <summary>
        /// 预缴费异常率
        /// </summary>
        public decimal? EXCEPTIONCOUNT_1099Rate { get; set; }

        /// <summary>
        /// 原始异常笔数
        /// </summary>
        public decimal? EXCEPTIONCOUNT_1060 { get; set; }

        /// <summary>
        /// 原始异常率
        /// </summary>
        public decimal? EXCEPTIONCOUNT_1060Rate { get; set; }

        /// <summary>
        /// 二受理异常笔数
        /// </summary>
        public decimal? EXCEPTIONCOUNT_2010 { get; set; }

        /// <summary>
        /// 二受理异常率
        /// </summary>
        public decimal? EXCEPTIONCOUNT_2010Rate { get; set; }

        /// <summary>
        /// 普通机修费异常笔数
        /// </summary>
        public decimal? EXCEPTIONCOUNT_3030 { get; set; }

        /// <summary>
        /// 普通机修费异常率
        /// </summary>
        public decimal? EXCEPTIONCOUNT_3030Rate { get; set; }

        /// <summary>
        /// 其他手续费异常笔数
        /// </summary>
        public decimal? EXCEPTIONCOUNT_3050 { get; set; }

        /// <summary>
        /// 其他手续费异常率
        /// </summary>
        public decimal? EXCEPTIONCOUNT_3050Rate { get; set; }

        /// <summary>
        /// 营业厅系统费异常笔数
        /// </summary>
        public decimal? EXCEPTIONCOUNT_3010 { get; set; }

        /// <summary>
        /// 营业厅系统费异常率
        /// </summary>
        public decimal? EXCEPTIONCOUNT_3010Rate { get; set; }

        /// <summary>
        /// 资料费异常笔数
        /// </summary>
        public decimal? EXCEPTIONCOUNT_3020 { get; set; }

        /// <summary>
        /// 资料费异常率
        /// </summary>
        public decimal? EXCEPTIONCOUNT_3020Rate { get; set; }

        /// <summary>
        /// 押金异常笔数
        /// </summary>
        public decimal? EXCEPTIONCOUNT_3990 { get; set; }

        /// <summary>
        /// 押金异常率
        /// </summary>
        public decimal? EXCEPTIONCOUNT_3990Rate { get; set; }

        /// <summary>
        /// Unlike SALEDETAILModel, this class has no [DataContract]. Under DataContractSerializer
        /// it is handled as a plain type, and every public read/write property is written. The
        /// parameterless constructor leaves every property null.
        /// </summary>
        public AbnormalRateReportModel()
        {

        }
    }
}
