/*
 * Plain, attribute-free record like USERDEFINEDTYPEModel but with DateTime? dates and without
 * SERVERPARTCODES, SERVERPARTSHOP_ID, SCANCODE_ORDER or ShopNames.
 */
namespace AlsaRen.Common.Model
{
    using System;

    public class UserdefindTypeModel
    {
        public int? UserDefinedType_Id { get; set; }

        public int? UserDefinedType_Pid { get; set; }

        public string UserDefinedType_Name { get; set; }

        public int? Serverpart_Id { get; set; }

        public string ServerpartCode { get; set; }

        public int? BusinessType { get; set; }

        /// <summary>
        /// Typed date, so a string from USERDEFINEDTYPEModel.USERDEFINEDTYPE_DATE must be parsed
        /// before assignment.
        /// </summary>
        public DateTime? UserDefinedType_Date { get; set; }

        public int? UserDefinedType_Index { get; set; }

        public short? UserDefinedType_State { get; set; }

        public int? Staff_Id { get; set; }

        public string Staff_Name { get; set; }

        public DateTime? Operate_Date { get; set; }

        public string UserDefinedType_Desc { get; set; }
    }
}
