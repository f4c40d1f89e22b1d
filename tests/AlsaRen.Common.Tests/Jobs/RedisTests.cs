/*
 * Writes a dictionary and a list through the Redis wrapper's string and hash calls on database 0
 * and reads them back with their types. It also checks that a missing key or hash field reads as
 * null.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class RedisTests
    {
        [Fact]
        public void ValuesAreSetAndReadBackAndMissingOnesAreDefault()
        {
            // A fresh GUID key keeps each run apart from keys left by earlier runs.
            string key = "test:redis:" + Guid.NewGuid().ToString("N");
            try
            {
                Redis.StringSet(0, key, new Dictionary<string, int> { { "a", 1 } }, 1);
                Assert.Equal(1, Redis.StringGet<Dictionary<string, int>>(0, key)["a"]);
                Assert.Null(Redis.StringGet<string>(0, key + "x"));

                Assert.True(Redis.HashSet(0, key + "h", "f", new List<string> { "v" }));
                Assert.Equal("v", Redis.HashGet<List<string>>(0, key + "h", "f")[0]);
                Assert.Null(Redis.HashGet<List<string>>(0, key + "h", "g"));
            }
            finally
            {
                // Runs even when an assert fails, removing both keys.
                var redis = new RedisHelp.RedisHelper(0);
                redis.KeyDelete(key);
                redis.KeyDelete(key + "h");
            }
        }
    }
}
