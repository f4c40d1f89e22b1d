using System;
using System.Collections.Generic;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// Top of the revenue tree, running from rest stop to business types, brands and then shops.
    /// listCurBusinessModel is a separate flat list of type totals.
    /// </summary>
    public class ServerpartModel
    {
        /// <summary>
        /// 服务区Id
        /// </summary>
        public Nullable<int> Serverpart_Id { get; set; }
        /// <summary>
        /// 服务区名称
        /// </summary>
        public string Serverpart_Name { get; set; }
        /// <summary>
        /// 服务区营业额
        /// </summary>
        public Nullable<double> Revenue_Amount { get; set; }
        /// <summary>
        /// 查询行业当前总金额
        /// </summary>
        public List<CurBusinessModel> listCurBusinessModel { get; set; }
        /// <summary>
        /// 行业集合
        /// </summary>
        public List<BusinessModel> listBusinessModel { get; set; }

    }
}
