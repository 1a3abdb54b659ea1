/*
 * A named connection string with its schema, table names, timeout and retry options, bound from
 * the ConnectionStrings section. Type infers the database kind from substrings of Value.
 */
using System.Collections.Generic;
using System.Linq;
using Evmeria.Core.Configuration.Enumerations;

namespace Evmeria.Core.Configuration.Settings
{
    public class ConnectionString
    {
        /// <summary>
        /// Each of these markers must occur in Value, matched case-sensitively, for the string to
        /// count as PostgreSQL.
        /// </summary>
        private readonly string[] POSTGRESQLKEY = { "Server=", "Database=", "Port=", "Username=", "Password=" };
        private readonly string[] REDISKEY = { "redis.cache.windows", "password=", "ssl=", "abortConnect=" };

        public string Name { get; set; }
        public string Value { get; set; }
        public string Schema { get; set; }
        public string TableName { get; set; }
        /// <summary>
        /// A connection stays off unless the configuration enables it.
        /// </summary>
        public bool Enabled { get; set; } = false;

        public int? CommandTimeout { get; set; }

        public ConnectionStringRetryOnFailure RetryOnFailure { get; set; }

        public TableNameCollection TableNames { get; set; } = new TableNameCollection();

        /// <summary>
        /// PostgreSQL is tested first, then Redis, and anything else falls back to SqlServer. For
        /// example, "Server=a;Database=b;Port=5432;Username=u;Password=p" is PostgreSQL, while a
        /// lowercase "server=" fails that test and ends as SqlServer. Value must be non-null, since
        /// Contains is called on it.
        /// </summary>
        public ConnectionStringType Type
        {
            get
            {
                if (IsPostgreSql()) return ConnectionStringType.PostgreSql;
                if (IsRedis()) return ConnectionStringType.Redis;

                return ConnectionStringType.SqlServer;
            }
        }

        /// <summary>
        /// Returns false at the first marker that is missing.
        /// </summary>
        private bool IsPostgreSql()
        {
            foreach (var key in POSTGRESQLKEY)
                if (!Value.Contains(key))
                    return false;

            return true;
        }

        private bool IsRedis()
        {
            foreach (var key in REDISKEY)
                if (!Value.Contains(key))
                    return false;

            return true;
        }
    }

    public class ConnectionStringCollection : List<ConnectionString>
    {
        /// <summary>
        /// Returns the first entry whose Name equals the key case-sensitively, or null when none
        /// matches.
        /// </summary>
        public ConnectionString this[string key]
        {
            get { return this.FirstOrDefault(T => T.Name.Equals(key)); }
        }
    }

    public class ConnectionStringRetryOnFailure
    {
        public int MaxRetryCount { get; set; }
        public int MaxRetryDelayInSecounds { get; set; }
        public List<string> ErrorNumbersToAdd { get; set; }
    }
}
