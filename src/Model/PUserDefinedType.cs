/*
 * Describes a parent type and its child types: the parent repeats every child field and adds a
 * list of UserDefinedType children, one level deep.
 */
using System.Collections.Generic;

namespace AlsaRen.Common.Model
{
    public class PUserDefinedType
    {
        public int? UserDefinedTypeId { get; set; }

        public int? UserDefinedTypePId { get; set; }

        public string UserDefinedTypeName { get; set; }

        public int? UserDefinedTypeIndex { get; set; }

        public string UserdefinedTypeICO { get; set; }

        public string UserDefinedTypeDesc { get; set; }

        /// <summary>
        /// Null until assigned; each child's UserDefinedTypePId is not checked against the parent's
        /// id.
        /// </summary>
        public List<UserDefinedType> UserDefinedTypes { get; set; }
    }
    public class UserDefinedType
    {
        public int? UserDefinedTypeId { get; set; }

        public int? UserDefinedTypePId { get; set; }

        public string UserDefinedTypeName { get; set; }

        public int? UserDefinedTypeIndex { get; set; }

        public string UserdefinedTypeICO { get; set; }

        public string UserDefinedTypeDesc { get; set; }
    }
}
