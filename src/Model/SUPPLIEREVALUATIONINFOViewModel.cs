/*
 * Extends the supplier evaluation line with USER_ID, the supplier archive record the line belongs
 * to, using the same compare-then-assign setter. Because both classes are data contracts, every
 * base member serializes along with USER_ID, and the base members come first.
 */
namespace AlsaRen.Common.Model
{
    using System;
    using System.Runtime.Serialization;

    [DataContractAttribute()]
    public class SUPPLIEREVALUATIONINFOViewModel : SUPPLIEREVALUATIONINFOModel
    {
        #region 私有成员属性
        private Nullable<int> _USER_ID;
        #endregion

        #region 公共属性
        /// <summary>
        /// 对应分供方档案ID
        /// </summary>
        [DataMemberAttribute()]
        public Nullable<int> USER_ID
        {
            get
            {
                return _USER_ID;
            }
            set
            {
                if ((_USER_ID != value))
                {
                    _USER_ID = value;
                }
            }
        }
        #endregion

        public SUPPLIEREVALUATIONINFOViewModel()
        {
        }
    }




}
