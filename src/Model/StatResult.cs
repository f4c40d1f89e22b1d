/*
 * Declares plain response and row shapes for statistics data: a paged envelope whose data is a
 * Content<T> carrying a list plus size and page totals, an unpaged envelope whose data is the list
 * itself, and row models for inspection summaries, inspection details with images, site check
 * records and meeting minutes. None of these classes computes anything; counts, totals and scores
 * are stored as supplied. Most members are auto-properties, while selCheckDetailChildModel uses
 * explicit backing fields with guarded setters. Reference-type members default to null, so callers
 * reading data, content or images must expect null when nothing was filled.
 */
using System.Collections.Generic;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 统计基础模型
    /// </summary>
    public class StatResult<T>
    {
        /// <summary>
        /// success, code and msg are independent; nothing here keeps success consistent with code.
        /// </summary>
        public bool success
        {
            get;
            set;
        }

        public int code
        {
            get;
            set;
        }

        public string msg
        {
            get;
            set;
        }

        /// <summary>
        /// Null until assigned, so reading data.content on an empty result throws unless data is
        /// checked first.
        /// </summary>
        public Content<T> data
        {
            get;
            set;
        }
    }

    /// <summary>
    /// 内容模型
    /// </summary>
    public class Content<T>
    {
        /// <summary>
        /// 数组
        /// </summary>
        public List<T> content
        {
            // The list is never created by this class; it stays null unless a caller assigns one.
            get;
            set;
        }

        /// <summary>
        /// 数组长度
        /// </summary>
        public int size
        {
            // Set separately from the list, so size need not equal content.Count.
            get;
            set;
        }

        /// <summary>
        /// 总页面
        /// </summary>
        public int totalPages
        {
            // Page count and total count are stored values, not derived from size or from each
            // other.
            get;
            set;
        }

        /// <summary>
        /// 总记录数
        /// </summary>
        public int totalElements
        {
            get;
            set;
        }
    }

    /// <summary>
    /// 获取场地巡检情况统计
    /// </summary>
    public class selAssessInfoModel
    {
        /// <summary>
        /// 巡检次数ID
        /// </summary>
        public string Id
        {
            // Ids in these row models are strings, so numeric ids arrive and compare as text.
            get; 
            set;
        }
        /// <summary>
        /// 项目名称
        /// </summary>
        public string pname
        {
            get; 
            set;
        }
        /// <summary>
        /// 场地名称
        /// </summary>
        public string sname
        {
            get; 
            set;
        }
        /// <summary>
        /// 场地布局
        /// </summary>
        public string loc
        {
            // Typed as string here but as int in selCheckInfoModel, so the two cannot be assigned
            // to each other without conversion.
            get; 
            set;
        }
        /// <summary>
        /// 年
        /// </summary>
        public string myear
        {
            get; 
            set;
        }
        /// <summary>
        /// 月
        /// </summary>
        public string mmonth
        {
            get; 
            set;
        }
        /// <summary>
        /// 检查周期(例：年检、月检、季检)
        /// </summary>
        public string mquarter
        {
            get; 
            set;
        }
        /// <summary>
        /// 巡检条数
        /// </summary>
        public int lineNum
        {
            // Spelled lineNum here and linenum in selCheckInfoModel; any name-based mapping treats
            // them as different members.
            get; 
            set;
        }
        /// <summary>
        /// 总的扣分数
        /// </summary>
        public float sumScore
        {
            // A float total stored as given; it is not summed from selAssessInfoDetailModel.score
            // values in this code.
            get; 
            set;
        }
        /// <summary>
        /// 相关人名(用逗号隔开)
        /// </summary>
        public string names
        {
            get; 
            set;
        }
        /// <summary>
        /// 巡检时间
        /// </summary>
        public string writeDate
        {
            get; 
            set;
        }

        /// <summary>
        /// 巡检类型：0-年度考核，1-月度巡检，2-周度巡检
        /// </summary>
        public int type
        {
            // A plain int, so an unset value reads 0, which the documented codes treat as a
            // meaningful type.
            get; 
            set;
        }
    }

    /// <summary>
    /// 接口通用返回，没有分页信息data不再是content内容
    /// </summary>
    public class StatDetailResult<T>
    {
        public bool success
        {
            get;
            set;
        }

        public int code
        {
            get;
            set;
        }

        public string msg
        {
            get;
            set;
        }

        /// <summary>
        /// Unlike StatResult&lt;T&gt;, the rows sit directly in data with no size or page totals.
        /// </summary>
        public List<T> data
        {
            get;
            set;
        }
    }

    /// <summary>
    /// 获取场地巡检情况详情 - 基础
    /// </summary>
    public class selAssessInfoDetailModel
    {
        /// <summary>
        /// 检查明细ID
        /// </summary>
        public string Id
        {
            get; 
            set;
        }
        /// <summary>
        /// 检查项名称
        /// </summary>
        public string name
        {
            get; 
            set;
        }
        /// <summary>
        /// 规则名称
        /// </summary>
        public string rulename
        {
            get; 
            set;
        }
        /// <summary>
        /// 规则描述
        /// </summary>
        public string description
        {
            get; 
            set;
        }
        /// <summary>
        /// 备注
        /// </summary>
        public string remark
        {
            get; 
            set;
        }
        /// <summary>
        /// 扣分系数
        /// </summary>
        public int num
        {
            // Coefficient and score are separate stored values; nothing here multiplies or checks
            // one against the other.
            get; 
            set;
        }
        /// <summary>
        /// 扣分
        /// </summary>
        public float score
        {
            get; 
            set;
        }

        /// <summary>
        /// 图片列表
        /// </summary>
        public List<examineImgModel> images
        {
            // Null by default; an item with no images may carry null rather than an empty list.
            get; 
            set;
        }
    }

    /// <summary>
    /// 获取场地巡检情况详情 - 图片
    /// </summary>
    public class examineImgModel
    {
        /// <summary>
        /// 编号
        /// </summary>
        public string id
        {
            get; 
            set;
        }

        /// <summary>
        /// 路径
        /// </summary>
        public string path
        {
            get; 
            set;
        }

        /// <summary>
        /// 图片分组，100-现场问题图片；200-整改完成图片；3-检查结果图片
        /// </summary>
        public int? mtype
        {
            // Nullable so a missing group reads null instead of 0, keeping it apart from any real
            // group code.
            get; 
            set;
        }
    }

    /// <summary>
    /// 2.1	获取客服内勤或督导站场地巡检情况
    /// </summary>
    public class selCheckInfoModel
    {
        /// <summary>
        /// 巡检明细ID
        /// </summary>
        public string Id
        {
            get; 
            set;
        }
        /// <summary>
        /// 项目名称
        /// </summary>
        public string pname
        {
            get; 
            set;
        }
        /// <summary>
        /// 场地名称
        /// </summary>
        public string sname
        {
            get; 
            set;
        }
        /// <summary>
        /// 场地布局
        /// </summary>
        public int loc
        {
            // An int here, unlike the string loc in selAssessInfoModel.
            get; 
            set;
        }
        /// <summary>
        /// 巡检条数
        /// </summary>
        public int linenum
        {
            get; 
            set;
        }
        /// <summary>
        /// 巡检负责人
        /// </summary>
        public string checker
        {
            get; 
            set;
        }
        /// <summary>
        /// 巡检时间
        /// </summary>
        public string checkTime
        {
            get; 
            set;
        }
        /// <summary>
        ///  丢盘名称
        /// </summary>
        public string LostNames
        {
            get; 
            set;
        }
    }

    /// <summary>
    /// 2.3	根据巡场ID获取场地巡检情况详情
    /// </summary>
    public class selCheckInfoDetailModel
    {
        /// <summary>
        /// 巡检ID
        /// </summary>
        public string fid
        {
            get; 
            set;
        }
        /// <summary>
        /// 巡检名称
        /// </summary>
        public string fname
        {
            get; 
            set;
        }
        /// <summary>
        /// 场地巡检情况详情列表
        /// </summary>
        public List<selCheckDetailChildModel> child
        {
            // Null until assigned; callers iterating child should check for null first.
            get; 
            set;
        }
    }
    /// <summary>
    /// 2.3	场地巡检情况详情
    /// </summary>
    public class selCheckDetailChildModel
    {
        /// <summary>
        /// Explicit backing fields, unlike the auto-properties elsewhere in this file; each has a
        /// public property over it with an equality-guarded setter.
        /// </summary>
        private string _rulename;

        private string _resultType;

        /// <summary>
        /// Backs the images property; the field name differs from the property name, so any
        /// reflection over fields sees ImageList.
        /// </summary>
        private List<examineImgModel> ImageList;

        /// <summary>
        /// 条目名称
        /// </summary>
        public string rulename
        {
            get
            {
                return this._rulename;
            }
            set
            {
                // Reference comparison: the same text in a new instance is still assigned, leaving
                // the visible value unchanged.
                if ((object.ReferenceEquals(this._rulename, value) != true))
                {
                    this._rulename = value;

                }
            }
        }

        /// <summary>
        /// 明细类型,Defect-缺陷;Enough-合格
        /// </summary>
        public string resultType
        {
            get
            {
                return this._resultType;
            }
            set
            {
                // No check that the value is one of the documented types; any string, including
                // null, is accepted.
                if ((object.ReferenceEquals(this._resultType, value) != true))
                {
                    this._resultType = value;

                }
            }
        }

        /// <summary>
        /// 详情图片
        /// </summary>
        public List<examineImgModel> images
        {
            get
            {
                return this.ImageList;
            }
            set
            {
                // The list reference itself is stored, not a copy, so later changes to the
                // caller's list show through images.
                if ((object.ReferenceEquals(this.ImageList, value) != true))
                {
                    this.ImageList = value;

                }
            }
        }
    }
    /// <summary>
    /// 41.8	查询商户会议纪要数据
    /// </summary>
    public class selMeetInfoModel
    {
        /// <summary>
        /// 会议主键ID
        /// </summary>
        public string Id
        {
            // The meeting model, like the other row models here, holds only text values with no
            // parsing of date or time.
            get; 
            set;
        }
        /// <summary>
        /// 项目名称
        /// </summary>
        public string pname
        {
            get; 
            set;
        }
        /// <summary>
        /// 场地名称
        /// </summary>
        public string sname
        {
            get; 
            set;
        }
        /// <summary>
        /// 会议日期
        /// </summary>
        public string mdate
        {
            get; 
            set;
        }
        /// <summary>
        /// 会议时间
        /// </summary>
        public string mtime
        {
            get; 
            set;
        }
        /// <summary>
        /// 会议地点
        /// </summary>
        public string mplace
        {
            get; 
            set;
        }
        /// <summary>
        /// 参会人员
        /// </summary>
        public string persons
        {
            get; 
            set;
        }
        /// <summary>
        /// 会议纪要内容
        /// </summary>
        public string content
        {
            // A string here, unrelated to the generic list of the same name in Content<T>.
            get; 
            set;
        }
    }
}
