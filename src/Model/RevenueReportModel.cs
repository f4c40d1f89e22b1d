using System;
using System.Collections.Generic;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// Each total is stored as given. Nothing checks that Total_Revenue equals Revenue_AmountS plus
    /// Revenue_AmountN, or the inside amount plus the external amount.
    /// </summary>
    public class RevenueReportModel
    {
        /// <summary>
        /// 总营业收入
        /// </summary>
        public double Total_Revenue { get; set; }
        /// <summary>
        /// 市场分公司营业收入
        /// </summary>
        public double Revenue_AmountS { get; set; }
        /// <summary>
        /// 农业分公司营业收入
        /// </summary>
        public double Revenue_AmountN { get; set; }
        /// <summary>
        /// 省内数据
        /// </summary>
        public double Province_InsideAmount { get; set; }
        /// <summary>
        /// 省外数据
        /// </summary>
        public double Province_ExternalAmount { get; set; }
        /// <summary>
        /// 区域
        /// </summary>
        public List<RevenueRegionModel> revenueRegionModels { get; set; }
        /// <summary>
        /// 省内区域
        /// </summary>
        public List<RevenueRegionModel> revenueInsideRegionModels { get; set; }
    }

    /// <summary>
    /// The region total is not computed from revenueServerModels. Each one is filled independently.
    /// </summary>
    public class RevenueRegionModel
    {
        /// <summary>
        /// 区域
        /// </summary>
        public string Region_Name { get; set; }
        /// <summary>
        /// 区域总营业收入
        /// </summary>
        public double Total_Revenue { get; set; }
        
        /// <summary>
        /// 区域差值比
        /// </summary>
        public string Revenue_Proportion { get; set; }
        /// <summary>
        /// 地市
        /// </summary>
        public List<RevenueServerModel> revenueServerModels { get; set; }
    }

    /// <summary>
    /// The ID and province code are strings here, while other models hold numeric IDs. Convert them
    /// explicitly when joining.
    /// </summary>
    public class RevenueServerModel
    {
        /// <summary>
        /// 省代码
        /// </summary>
        public string Province_Code { get; set; }

        /// <summary>
        /// 片区Id
        /// </summary>
        public string Serverpart_Id { get; set; }

        /// <summary>
        /// 地市
        /// </summary>
        public string Serverpart_Name { get; set; }
        /// <summary>
        /// 地市总营业收入
        /// </summary>
        public double Total_Revenue { get; set; }

        /// <summary>
        /// 区域差值比
        /// </summary>
        public string Revenue_Proportion { get; set; }
    }

    /// <summary>
    /// Each branch has its own name and revenue. Nothing checks that they add up to
    /// Serverpart_Revenue.
    /// </summary>
    public class RevenueReportDetilsModel
    {
        /// <summary>
        /// 地市
        /// </summary>
        public string Serverpart_Name { get; set; }
        /// <summary>
        /// 地市总营业收入
        /// </summary>
        public double Serverpart_Revenue { get; set; }
        /// <summary>
        /// 市场分公司名称
        /// </summary>
        public string Serverpart_S { get; set; }
        /// <summary>
        /// 市场分公司收入
        /// </summary>
        public double Serverpart_RevenueS { get; set; }
        /// <summary>
        /// 农业分公司名称
        /// </summary>
        public string Serverpart_N { get; set; }
        /// <summary>
        /// 农业分公司收入
        /// </summary>
        public double Serverpart_RevenueN { get; set; }
        /// <summary>
        /// 不同日期统计
        /// </summary>
        public List<RevenueReportDetilsDate> revenueReportDetilsDates { get; set; }
    }


    public class RevenueReportDetilsDate
    {
        /// <summary>
        /// 统计时间
        /// </summary>
        public DateTime Statistics_Date { get; set; }
        /// <summary>
        /// 统计数据
        /// </summary>
        public List<RevenueReportDetils> revenueReportDetils { get; set; }
    }
}
