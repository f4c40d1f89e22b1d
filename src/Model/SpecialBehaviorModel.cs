namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 单人多笔，未按标准流程操作
    /// </summary>
    public class SpecialBehaviorModel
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
        /// 转入确认特殊业务笔数
        /// </summary>
        public decimal? EXCEPTIONCOUNT_1019 { get; set; }

        /// <summary>
        /// 转入确认总笔数
        /// </summary>
        public decimal? TOTALCOUNT_1019 { get; set; }

        /// <summary>
        /// 转入确认异常率
        /// </summary>
        public decimal? EXCEPTION_1019 { get; set; }

        /// <summary>
        /// 转出确认特殊业务笔数
        /// </summary>
        public decimal? EXCEPTIONCOUNT_1029 { get; set; }

        /// <summary>
        /// 转出确认总笔数
        /// </summary>
        public decimal? TOTALCOUNT_1029 { get; set; }

        /// <summary>
        /// 转出确认异常率
        /// </summary>
        public decimal? EXCEPTION_1029 { get; set; }

        /// <summary>
        /// 客户查询特殊业务笔数
        /// </summary>
        public decimal? EXCEPTIONCOUNT_2029 { get; set; }

        /// <summary>
        /// 客户查询总笔数
        /// </summary>
        public decimal? TOTALCOUNT_2029 { get; set; }

        /// <summary>
        /// 客户查询异常率
        /// </summary>
        public decimal? EXCEPTION_2029 { get; set; }

        /// <summary>
        /// Every property starts null. Each suffix has three fields, EXCEPTIONCOUNT_n, TOTALCOUNT_n
        /// and EXCEPTION_n, which their summaries name as special count, total and rate. The class
        /// does not derive the rate. If the rate is count over total, 3 of 60 gives 0.05, and a
        /// TOTALCOUNT of 0 leaves no ratio.
        /// </summary>
        public SpecialBehaviorModel()
        {

        }
    }
}
