/*
 * Reads and writes string settings in the Configs table, each keyed by a ConfigItem and Tag pair;
 * SetConfig looks the pair up first and then either inserts a new row or updates the existing one.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
namespace DBUtility
{
    public class Configs
    {
        static Configs()
        { 
        }

        /// <summary>
        /// Null arguments are sent as empty strings, so a null tag matches rows whose Tag is empty.
        /// </summary>
        public static string GetConfig(string configItem,string tag)
        {
            SqlParameter[] parameters = {
                new SqlParameter("@ConfigItem", configItem ?? string.Empty),
                new SqlParameter("@Tag", tag ?? string.Empty)};
            object result = DbHelperSQL.GetSingle("Select ConfigValue from Configs where ConfigItem=@ConfigItem and tag = @Tag", parameters);
            // A missing row and a NULL ConfigValue both come back as an empty string, so callers
            // cannot tell them apart.
            if (result == null || System.DBNull.Value.Equals(result))
            {
                return string.Empty;
            }
            else
            {
                return result.ToString();
            }
        }

        public static bool SetConfig(string configItem, string tag, string configValue)
        {
            SqlParameter[] selectParameters = {
                new SqlParameter("@ConfigItem", configItem ?? string.Empty),
                new SqlParameter("@Tag", tag ?? string.Empty)};
            object result = DbHelperSQL.GetSingle("Select ConfigValue from Configs where ConfigItem=@ConfigItem and Tag = @Tag", selectParameters);
            SqlParameter[] parameters = {
                new SqlParameter("@ConfigItem", configItem ?? string.Empty),
                new SqlParameter("@ConfigValue", configValue ?? string.Empty),
                new SqlParameter("@Tag", tag ?? string.Empty)};
            // A row whose ConfigValue is NULL counts as missing here, so the insert branch runs
            // for it too.
            if (result == null || System.DBNull.Value.Equals(result))
            {
                // Either statement counts as success only when exactly one row is affected; if the
                // item and tag pair occurs in several rows, the update changes them all and still
                // returns false.
                return 1 == DbHelperSQL.ExecuteSql("Insert into Configs(ConfigItem,ConfigValue, tag) values (@ConfigItem,@ConfigValue,@Tag);", parameters);
            }
            else
            {
                return 1 == DbHelperSQL.ExecuteSql("update Configs Set ConfigValue=@ConfigValue Where  ConfigItem=@ConfigItem and tag=@Tag;", parameters);
            }
        }
    }
}
