// Stand-in for the maker's Redis helper library RedisHelp (no registry serves it), over
// StackExchange.Redis. The server is the caller's connection string, else the setting
// "redisConnectionstring" (StackExchange.Redis form, e.g. "127.0.0.1:6379"). Values are kept as
// JSON (Newtonsoft.Json); a string value is kept as it is.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using Newtonsoft.Json;
using StackExchange.Redis;

namespace RedisHelp
{
    public class RedisHelper
    {
        private static readonly ConcurrentDictionary<string, Lazy<ConnectionMultiplexer>> Connections =
            new ConcurrentDictionary<string, Lazy<ConnectionMultiplexer>>();

        private readonly IDatabase _db;

        /// <summary>Database dbNum of the server that connectionString names (empty: the setting redisConnectionstring).</summary>
        public RedisHelper(int dbNum = 0, string connectionString = null)
        {
            if (string.IsNullOrWhiteSpace(connectionString))
                connectionString = ConfigurationManager.AppSettings["redisConnectionstring"];
            if (string.IsNullOrWhiteSpace(connectionString))
                throw new ConfigurationErrorsException("The setting 'redisConnectionstring' (the Redis server) is not set.");
            var connection = Connections.GetOrAdd(connectionString.Trim(),
                s => new Lazy<ConnectionMultiplexer>(() => ConnectionMultiplexer.Connect(s))).Value;
            _db = connection.GetDatabase(dbNum);
        }

        internal static string Serialize<T>(T value)
        {
            object boxed = value;
            return boxed as string ?? JsonConvert.SerializeObject(value);
        }

        internal static T Deserialize<T>(RedisValue value)
        {
            if (value.IsNullOrEmpty) return default(T);
            if (typeof(T) == typeof(string)) return (T)(object)(string)value;
            return JsonConvert.DeserializeObject<T>(value);
        }

        public bool KeyExists(string key) { return _db.KeyExists(key); }

        public bool KeyDelete(string key) { return _db.KeyDelete(key); }

        public bool KeyExpire(string key, TimeSpan? expiry) { return _db.KeyExpire(key, expiry); }

        /// <summary>The string at the key; null when there is none.</summary>
        public string StringGet(string key) { return _db.StringGet(key); }

        public T StringGet<T>(string key) { return Deserialize<T>(_db.StringGet(key)); }

        public bool StringSet(string key, string value, TimeSpan? expiry = null) { return _db.StringSet(key, value, expiry); }

        public bool StringSet<T>(string key, T value, TimeSpan? expiry = null) { return _db.StringSet(key, Serialize(value), expiry); }

        public bool HashExists(string key, string field) { return _db.HashExists(key, field); }

        /// <summary>The hash field's value; null when there is none.</summary>
        public string HashGet(string key, string field) { return _db.HashGet(key, field); }

        public T HashGet<T>(string key, string field) { return Deserialize<T>(_db.HashGet(key, field)); }

        /// <summary>Sets the field (replacing its value, or only when absent with onlyIfAbsent); true when it was written.</summary>
        public bool HashSet<T>(string key, string field, T value, bool onlyIfAbsent = false)
        {
            bool created = _db.HashSet(key, field, Serialize(value), onlyIfAbsent ? When.NotExists : When.Always);
            return created || !onlyIfAbsent;
        }

        public bool HashDelete(string key, string field) { return _db.HashDelete(key, field); }

        /// <summary>Every value of the hash.</summary>
        public List<T> HashGetList<T>(string key)
        {
            return _db.HashValues(key).Select(Deserialize<T>).ToList();
        }
    }

    /// <summary>Models kept in a Redis hash, one field a model.</summary>
    public static class DataHelper
    {
        /// <summary>
        /// Keeps the model (JSON) in the hash under the value of its property fieldProperty, or under
        /// fieldName when one is given. With replace unset a field that is already there is kept, and
        /// false is returned.
        /// </summary>
        public static bool RecordToRedis<T>(T model, string hashKey, string fieldProperty, RedisHelper redisHelper, bool replace = false, string fieldName = "")
        {
            if (model == null) return false;
            string field = fieldName;
            if (string.IsNullOrEmpty(field))
            {
                var property = typeof(T).GetProperty(fieldProperty);
                object value = property == null ? null : property.GetValue(model, null);
                if (value == null) return false;
                field = value.ToString();
            }
            return redisHelper.HashSet(hashKey, field, model, !replace);
        }

        /// <summary>The models kept in the hash.</summary>
        public static List<T> GetListData<T>(string hashKey, RedisHelper redisHelper)
        {
            return redisHelper.HashGetList<T>(hashKey);
        }
    }
}
