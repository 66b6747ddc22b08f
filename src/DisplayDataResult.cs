/*
 * Holds one displayed reading for an item: its value, time, flag, measurement GUID, source and
 * pending action, together with a factor value and the K and B of a linear regression. Copy
 * duplicates all ten properties into a new object.
 */
using System;

namespace DBUtility
{
    /// <summary>
    /// 包含判定规则的数值
    /// </summary>
    public class DisplayDataResult
    {
        public int ItemID { get; set; }
        public float Data { get; set; }

        public DateTime DataTime { get; set; }
        public EN_DataFlag DataFlag { get; set; }

        /// <summary>
        /// 代表该数据属于某次测试的数据，与QulityData中的标识对应
        /// </summary>
        public string MeasureGuid { get; set; }

        /// <summary>
        ///该数据属于上一次测量的数据或是该测量正在进行中的实时性数据
        /// </summary>
        public OrderFromEn OrderFrom { get; set; }
        /// <summary>
        /// 该数据信息是否需要保存
        /// </summary>
        public ActionToDoEn ActionToDo { get; set; }
        public float FactorValue { get; set; }
        /// <summary>
        /// 线性回归K值
        /// </summary>
        public float LineK { get; set; }
        /// <summary>
        /// 线性回归B值
        /// </summary>
        public float LineB { get; set; }
        /// <summary>
        /// Member-wise copy: numbers, dates and enums are duplicated, and MeasureGuid points at the
        /// same immutable string, so a later change to either object never shows in the other.
        /// </summary>
        public DisplayDataResult Copy()
        {

            return new DisplayDataResult
           {
               ItemID=this.ItemID,
               Data = this.Data,
               DataTime = this.DataTime,
               DataFlag = this.DataFlag,
               MeasureGuid = this.MeasureGuid,
               OrderFrom = this.OrderFrom,
               ActionToDo = this.ActionToDo,
               FactorValue = this.FactorValue,
               LineK = this.LineK,
               LineB = this.LineB,
           };
        }
    }
}
