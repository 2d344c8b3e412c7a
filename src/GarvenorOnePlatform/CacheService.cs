using Newtonsoft.Json;
using StackExchange.Redis;

namespace GarvenorOnePlatform
{
    /// <summary>
    /// Keeps the program's lists in Redis, each value stored as JSON under its key.
    /// </summary>
    public class CacheService
    {
        private static readonly Dictionary<string, ConnectionMultiplexer> Connections = new Dictionary<string, ConnectionMultiplexer>();
        private readonly IDatabase _db;

        public CacheService(string redisCacheURL)
        {
            lock (Connections)
            {
                if (!Connections.TryGetValue(redisCacheURL, out ConnectionMultiplexer connection))
                {
                    connection = ConnectionMultiplexer.Connect(redisCacheURL);
                    Connections[redisCacheURL] = connection;
                }
                _db = connection.GetDatabase();
            }
        }

        public T GetData<T>(string key)
        {
            RedisValue value = _db.StringGet(key);
            return value.IsNullOrEmpty ? default : JsonConvert.DeserializeObject<T>(value.ToString());
        }

        public bool SetData<T>(string key, T value, DateTimeOffset expirationTime)
        {
            // An expiry that lies ahead is applied; one that lies behind (AppCache passes a date in year 1) keeps the value without one.
            string json = JsonConvert.SerializeObject(value);
            TimeSpan expiry = expirationTime - DateTimeOffset.Now;
            return expiry > TimeSpan.Zero ? _db.StringSet(key, json, expiry) : _db.StringSet(key, json);
        }

        public string Clear(string key)
        {
            return _db.KeyDelete(key) ? key : string.Empty;
        }
    }
}
