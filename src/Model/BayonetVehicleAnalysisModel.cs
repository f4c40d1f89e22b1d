using System.Collections.Generic;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 服务区车流分析模型
    /// </summary>
    public class BayonetVehicleAnalysisModel
    {
        #region 服务区车流分析
        /// <summary>
        /// 服务区ID
        /// </summary>
        public decimal? SERVERPART_ID { get; set; } = null;
        /// <summary>
        /// 服务区名称
        /// </summary>
        public string SERVERPART_NAME { get; set; }

        /// <summary>
        /// 服务区类型
        /// </summary>
        public decimal? SERVERPART_TYPE { get; set; }

        /// <summary>
        /// 断面总流量
        /// </summary>
        public decimal? SECTIONFLOW_NUM { get; set; }

        /// <summary>
        /// 服务区车流量
        /// </summary>
        public decimal? SERVERPART_FLOW { get; set; }
        /// <summary>
        /// 小型车数量
        /// </summary>
        public decimal? MINVEHICLE_COUNT { get; set; }
        /// <summary>
        /// 小型车占比
        /// </summary>
        public decimal? MINVEHICLE_Rate { get; set; }
        /// <summary>
        /// 车流量同类型排名
        /// </summary>
        public decimal? SERVERPART_TYPERANK { get; set; }
        /// <summary>
        /// 小型车同类型排名
        /// </summary>
        public decimal? MINVEHICLE_TYPERANK { get; set; }
        /// <summary>
        /// 车流量排名
        /// </summary>
        public decimal? SERVERPART_RANK { get; set; }
        /// <summary>
        /// 小型车排名
        /// </summary>
        public decimal? MINVEHICLE_RANK { get; set; }
        /// <summary>
        /// 假日车流增长率
        /// </summary>
        public decimal? HOLIDAY_FLOWRATE { get; set; }
        /// <summary>
        /// 假日车流排名
        /// </summary>
        public decimal? HOLIDAY_RANK { get; set; }

        /// <summary>
        /// 各省份车辆
        /// </summary>
        public List<CommonModel> ProvinceVehicle { get; set; }
        /// <summary>
        /// 主城区小型车
        /// </summary>
        public List<CommonModel> MainCityMinVehicle { get; set; }

        /// <summary>
        /// 车辆增长情况
        /// </summary>
        public List<CommonModel> IncreaseVehicle { get; set; }
        /// <summary>
        /// 假日车流总量
        /// </summary>
        public decimal? HOLIDAY_TOTALFLOW { get; set; }
        /// <summary>
        /// 服务区车流总量
        /// </summary>
        public decimal? SERVERPART_TOTALFLOW { get; set; }
        /// <summary>
        /// 假日车流增幅
        /// </summary>
        public decimal? HOLIDAY_INCREASE { get; set; }
        #endregion
    }
}
