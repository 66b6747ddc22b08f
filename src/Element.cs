/*
 * Loads a measurement item's name from the Item table by ID in the constructor, one query per
 * object. A missing ID or a NULL name leaves ElementName null, while EleID keeps the given value.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace DBUtility
{
    /// <summary>
    /// 测量因子(Item表)
    /// </summary>
    public class Element
    {
        /// <summary>
        /// 从Item表得到一个因子；没有该ID时ElementName为null
        /// </summary>
        public Element(int EleID)
        {
            this.EleID = EleID;
            SqlParameter[] parameters = {
                    new SqlParameter("@Item_ID", SqlDbType.Int,4)};
            parameters[0].Value = EleID;
            // Needs DbHelperSQL.connectionString to be set already.
            object obj = DbHelperSQL.GetSingle("select item_name from [Item] where item_id=@Item_ID", parameters);
            if (obj != null)
            {
                this.ElementName = obj.ToString();
            }
        }

        /// <summary>
        /// 因子ID
        /// </summary>
        public int EleID { get; set; }
        /// <summary>
        /// 因子名称
        /// </summary>
        public string ElementName { get; set; }
    }
}
