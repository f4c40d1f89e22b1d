/*
 * Holds one insight-analysis record as a data contract, using private nullable fields behind
 * [DataMember] properties whose setters write only when the new value differs. Nothing is derived
 * between members. The numeric codes and their display names, the single ServerPart id and the
 * id-set string, and the parent id are each set independently by whoever fills the object.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
	/// <summary>
	/// 洞察分析数据实体类(ANALYSISINS)
	/// </summary>
	[DataContract]
	public class ANALYSISINSModel
	{
		/// <summary>
		/// The parent id refers to another record by value only. Nothing here stops a record from
		/// naming itself or a parent that does not exist.
		/// </summary>
		private int? _ANALYSISINS_ID;
		private int? _ANALYSISINS_PID;
		/// <summary>
		/// STATISTICS_DATE is an int rather than a DateTime. How a date is encoded as a number is
		/// decided where the value is set, and no date validation happens here.
		/// </summary>
		private int? _STATISTICS_DATE;
		private int? _ANALYSISINS_TYPE;
		private string _ANALYSISINS_TYPES;
		private int? _ANALYSISINS_FORMAT;
		private string _ANALYSISINS_FORMATS;
		private int? _PROVINCE_CODE;
		private int? _SPREGIONTYPE_ID;
		private int? _SERVERPART_ID;
		/// <summary>
		/// SERVERPART_IDS is neither parsed nor split here, and its contents are not checked
		/// against SERVERPART_ID.
		/// </summary>
		private string _SERVERPART_IDS;
		private string _ANALYSIS_CONTENT;
		private string _KEY_CONTENT;
		private double? _PELLUCIDITY;
		private int? _ANALYSISINS_INDEX;
		private short? _ANALYSISINS_STATE;
		private int? _STAFF_ID;
		private string _STAFF_NAME;
		private DateTime? _OPERATE_DATE;
        /// <summary>
        /// 洞察分析编号
        /// </summary>
		[DataMember]
		public int? ANALYSISINS_ID {
			get { return _ANALYSISINS_ID; }
			// The lifted != writes a value over null and skips null over null. After the set, the
			// field always equals value.
			set { if (_ANALYSISINS_ID!=value) {_ANALYSISINS_ID=value;}}
		}
        /// <summary>
        /// 父洞察编号
        /// </summary>
        [DataMember]
		public int? ANALYSISINS_PID {
			get { return _ANALYSISINS_PID; }
			set { if (_ANALYSISINS_PID!=value) {_ANALYSISINS_PID=value;}}
		}
        /// <summary>
        /// 统计时间
        /// </summary>
        [DataMember]
		public int? STATISTICS_DATE {
			get { return _STATISTICS_DATE; }
			set { if (_STATISTICS_DATE!=value) {_STATISTICS_DATE=value;}}
		}
        /// <summary>
        /// 分析维度(1:大区域;2:店铺业态;3:项目名称;4:商业体名称;5:产品质量等级;6:产品价格等级)
        /// </summary>
        [DataMember]
		public int? ANALYSISINS_TYPE {
			// Setting the code does not update ANALYSISINS_TYPES, so a code of 2 can sit beside
			// any name. The same holds for ANALYSISINS_FORMAT and ANALYSISINS_FORMATS.
			get { return _ANALYSISINS_TYPE; }
			set { if (_ANALYSISINS_TYPE!=value) {_ANALYSISINS_TYPE=value;}}
		}
        /// <summary>
        /// 分析维度名称
        /// </summary>
        [DataMember]
		public string ANALYSISINS_TYPES {
			get { return _ANALYSISINS_TYPES; }
			set { if (_ANALYSISINS_TYPES!=value) {_ANALYSISINS_TYPES=value;}}
		}
        /// <summary>
        /// 图形类型(1:标准图形1;2:表格图形2;3:饼图形3;4:折线图图形4;5:柱状图图形5)
        /// </summary>
        [DataMember]
		public int? ANALYSISINS_FORMAT {
			get { return _ANALYSISINS_FORMAT; }
			set { if (_ANALYSISINS_FORMAT!=value) {_ANALYSISINS_FORMAT=value;}}
		}
        /// <summary>
        /// 图形名称
        /// </summary>
        [DataMember]
		public string ANALYSISINS_FORMATS {
			get { return _ANALYSISINS_FORMATS; }
			set { if (_ANALYSISINS_FORMATS!=value) {_ANALYSISINS_FORMATS=value;}}
		}
        /// <summary>
        /// 省编号
        /// </summary>
        [DataMember]
		public int? PROVINCE_CODE {
			get { return _PROVINCE_CODE; }
			set { if (_PROVINCE_CODE!=value) {_PROVINCE_CODE=value;}}
		}
        /// <summary>
        /// 大区编号
        /// </summary>
        [DataMember]
		public int? SPREGIONTYPE_ID {
			get { return _SPREGIONTYPE_ID; }
			set { if (_SPREGIONTYPE_ID!=value) {_SPREGIONTYPE_ID=value;}}
		}
        /// <summary>
        /// 商业体编号
        /// </summary>
        [DataMember]
		public int? SERVERPART_ID {
			get { return _SERVERPART_ID; }
			set { if (_SERVERPART_ID!=value) {_SERVERPART_ID=value;}}
		}
        /// <summary>
        /// 商业体编号集
        /// </summary>
        [DataMember]
		public string SERVERPART_IDS {
			get { return _SERVERPART_IDS; }
			set { if (_SERVERPART_IDS!=value) {_SERVERPART_IDS=value;}}
		}
        /// <summary>
        /// 分析内容
        /// </summary>
        [DataMember]
		public string ANALYSIS_CONTENT {
			get { return _ANALYSIS_CONTENT; }
			set { if (_ANALYSIS_CONTENT!=value) {_ANALYSIS_CONTENT=value;}}
		}
        /// <summary>
        /// 预警和建议
        /// </summary>
        [DataMember]
		public string KEY_CONTENT {
			get { return _KEY_CONTENT; }
			set { if (_KEY_CONTENT!=value) {_KEY_CONTENT=value;}}
		}
        /// <summary>
        /// 透明度(-1全部)
        /// </summary>
        [DataMember]
		public double? PELLUCIDITY {
			// Any double is accepted, not only -1. Because NaN != NaN is true, NaN is always
			// written.
			get { return _PELLUCIDITY; }
			set { if (_PELLUCIDITY!=value) {_PELLUCIDITY=value;}}
		}
        /// <summary>
        /// 序列
        /// </summary>
        [DataMember]
		public int? ANALYSISINS_INDEX {
			get { return _ANALYSISINS_INDEX; }
			set { if (_ANALYSISINS_INDEX!=value) {_ANALYSISINS_INDEX=value;}}
		}
        /// <summary>
        /// 洞察状态
        /// </summary>
        [DataMember]
		public short? ANALYSISINS_STATE {
			// Any short is accepted; no set of states is enforced.
			get { return _ANALYSISINS_STATE; }
			set { if (_ANALYSISINS_STATE!=value) {_ANALYSISINS_STATE=value;}}
		}
        /// <summary>
        /// 分析人员编号
        /// </summary>
        [DataMember]
		public int? STAFF_ID {
			get { return _STAFF_ID; }
			set { if (_STAFF_ID!=value) {_STAFF_ID=value;}}
		}
        /// <summary>
        /// 分析人员名称
        /// </summary>
        [DataMember]
		public string STAFF_NAME {
			get { return _STAFF_NAME; }
			set { if (_STAFF_NAME!=value) {_STAFF_NAME=value;}}
		}
        /// <summary>
        /// 操作日期
        /// </summary>
        [DataMember]
		public DateTime? OPERATE_DATE {
			// DateTime equality compares ticks only and ignores Kind. Assigning the same instant
			// with Utc over Unspecified is therefore skipped, and the stored value keeps its old
			// Kind.
			get { return _OPERATE_DATE; }
			set { if (_OPERATE_DATE!=value) {_OPERATE_DATE=value;}}
		}
    }
}
