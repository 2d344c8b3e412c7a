/*
 * Builds the data access objects for MariaDB or MySQL. Connections and commands are returned as
 * ADO.NET interfaces but are MySqlConnector types underneath, and every setting comes from one
 * configuration that is built lazily.
 */
using System.Data;
using Microsoft.Extensions.Configuration;
using MySqlConnector;

namespace PlatformBaseLibrary
{
    /// <summary>
    /// Creates the connections, commands and parameters of the data access classes (MariaDB through MySqlConnector)
    /// and reads the program's settings from appsettings.json.
    /// </summary>
    public static class DataFactory
    {
        private static IConfiguration _configuration;

        public static IConfiguration GetConfiguration()
        {
            if (_configuration == null)
            {
                // Environment variables are added after the JSON file, so they override it, and
                // the file may be absent.
                _configuration = new ConfigurationBuilder()
                    .SetBasePath(AppContext.BaseDirectory)
                    .AddJsonFile("appsettings.json", optional: true)
                    .AddEnvironmentVariables()
                    .Build();
            }
            return _configuration;
        }

        public static string GetCacheConnectionstring()
        {
            return GetConfiguration()["ConnectionStrings:RedisCache"];
        }

        public static IDbConnection CreateConnection()
        {
            return new MySqlConnection(GetConfiguration()["ConnectionStrings:Database"]);
        }

        public static IDbCommand CreateCommand(string commandText, IDbConnection connection)
        {
            // The cast needs a connection made by CreateConnection, and any other IDbConnection
            // throws InvalidCastException.
            return new MySqlCommand(commandText, (MySqlConnection)connection);
        }

        public static IDbDataParameter CreateParameter(string name, object value)
        {
            // A null value becomes DBNull, so the parameter sends SQL NULL.
            return new MySqlParameter(name, value ?? DBNull.Value);
        }
    }
}
