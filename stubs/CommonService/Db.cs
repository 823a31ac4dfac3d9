// Stand-in for the host's CommonService library: queries run on PostgreSQL through Npgsql.
using CommonService.Utils.Common;
using Npgsql;
using System;
using System.Data;
using System.Reflection;

namespace CommonService.Utils.Db
{
    public class DbHelper
    {
        /// <summary>
        /// Runs the SQL as given; each public property of param becomes a parameter of that name.
        /// The connection string is the setting DB_CONNECTION, else the database of stubs/db-up.sh.
        /// </summary>
        public static DataTable SelectAll(string sql, object param)
        {
            string connString = ConfigUtils.GetConfigValue("DB_CONNECTION");
            if (connString == "")
            {
                connString = "Host=127.0.0.1;Port=5432;Database=pos;Username=pos;Password=pos";
            }
            using (NpgsqlConnection conn = new NpgsqlConnection(connString))
            using (NpgsqlCommand cmd = new NpgsqlCommand(sql, conn))
            {
                foreach (PropertyInfo p in param.GetType().GetProperties())
                {
                    cmd.Parameters.AddWithValue(p.Name, p.GetValue(param) ?? DBNull.Value);
                }
                DataTable dt = new DataTable();
                new NpgsqlDataAdapter(cmd).Fill(dt);
                return dt;
            }
        }
    }

    public class DbUtils
    {
        public static string GetString(object value)
        {
            return value == null || value == DBNull.Value ? "" : value.ToString();
        }
    }
}
