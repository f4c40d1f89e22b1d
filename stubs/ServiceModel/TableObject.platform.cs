// Stand-in for members of the data-access framework's table base that many table classes share:
// PropertyObject (the row an object holds), keys in encrypted form (EncryptKey/DecryptKey, the
// tokens of ToEncrypt; X_ID_Encrypt), Select by a key value and FillDataTable of every row.
using System;
using System.Data;

namespace SuperMap.RealEstate.ServiceModel
{
    public abstract partial class TableObject
    {
        /// <summary>The key that the last Select or Search found no row for (null once a row is loaded or inserted).</summary>
        internal string NotFoundKey;

        /// <summary>The encrypted form of a key value (the token of ToEncrypt); "" for null.</summary>
        public static string EncryptKey(object value)
        {
            return value == null ? "" : HZQR.Common.EncryptExtensions.ToEncrypt(value);
        }

        /// <summary>The key value (as text) of a token of EncryptKey; null when the text is not such a token.</summary>
        public static string DecryptKey(string encrypted)
        {
            string value = string.IsNullOrEmpty(encrypted) ? "" : HZQR.Common.EncryptExtensions.ToDecrypt(encrypted);
            return value == "" ? null : value;
        }

        /// <summary>Every row of this table.</summary>
        public DataTable FillDataTable()
        {
            return FillDataTable("");
        }

        /// <summary>Loads the row with this key value.</summary>
        public bool Select(object keyValue)
        {
            var key = KeyProperty;
            if (key == null || keyValue == null) return false;
            key.SetValue(this, ConvertTo(keyValue, key.PropertyType));
            return Select();
        }

        /// <summary>Sets the key from its encrypted form (the setter of a table class's X_ID_Encrypt).</summary>
        protected void SetEncryptedKey(string encrypted)
        {
            var key = KeyProperty;
            if (key == null) return;
            string value = DecryptKey(encrypted);
            key.SetValue(this, value == null ? null : ConvertTo(value, key.PropertyType));
        }
    }

    public abstract partial class TableObject<T>
    {
        /// <summary>The object itself once it holds a row (its key is set and was not just looked up in vain), else null.</summary>
        public T PropertyObject
        {
            get { return KeyID == "" || KeyID == NotFoundKey ? null : (T)this; }
        }
    }
}
