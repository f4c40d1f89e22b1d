using System;
using System.Runtime.Serialization;

// The members of ASSETSPROFITSDetailExtendModel that the asset loss statistics
// (ASSETSPROFITSHelper.GetAssetsLossProfitList) read; a day item of DETAIL_DATA carries them.
namespace AlsaRen.Common.Model
{
    public partial class ASSETSPROFITSDetailExtendModel
    {
        /// <summary>营业额</summary>
        [DataMember()]
        public Double REVENUE { get; set; }
        /// <summary>日期类型（2：节假日）</summary>
        [DataMember()]
        public int? DATE_TYPE { get; set; }
        /// <summary>节假日名称</summary>
        [DataMember()]
        public String HOLIDAY_NAME { get; set; }
    }
}
