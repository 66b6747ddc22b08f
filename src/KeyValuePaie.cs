/*
 * Supplies display-text and value pairs for list binding, and turns measure-channel and cycle-type
 * enum values into their display names. KeyValuePaire is a plain holder whose ValueMember carries
 * the boxed enum value. CommonDataSource builds fresh lists of these pairs, or maps a single enum
 * value to its text.
 */
using System.Collections.Generic;

namespace DBUtility
{
    /// <summary>
    /// ValueMember is typed object, so a bound control's selected value must be cast back to the
    /// enum it came from, for example to MeasureChannelEn for a value from MeasureChannelSource.
    /// </summary>
    public class KeyValuePaire
    {
        public string DisplayMember { get; set; }

        public object ValueMember { get; set; }
    }

    public class CommonDataSource
    {
        public static List<KeyValuePaire> MeasureChannelSource
        {
            get
            {
                // A new list is built on every get, so a caller can change the returned list
                // without affecting later reads.
                List<KeyValuePaire> kpl = new List<KeyValuePaire>();
                kpl.Add(new KeyValuePaire() { DisplayMember = "水样通道", ValueMember = MeasureChannelEn.N});
                kpl.Add( new KeyValuePaire() { DisplayMember = "零漂通道", ValueMember = MeasureChannelEn.cz});
                kpl.Add( new KeyValuePaire() { DisplayMember = "跨度通道", ValueMember = MeasureChannelEn.cs});
                kpl.Add( new KeyValuePaire() { DisplayMember = "标液核查",ValueMember= MeasureChannelEn.sc });
                // ReMe is listed before N2 although its enum value is 6 and N2's is 5, so a
                // position in the list does not follow enum order.
                kpl.Add( new KeyValuePaire() { DisplayMember = "加标回收", ValueMember = MeasureChannelEn.ReMe});
                kpl.Add( new KeyValuePaire() { DisplayMember = "平行样测试",ValueMember= MeasureChannelEn.N2});
                return kpl;
            }
        }

        public static List<KeyValuePaire> CycleTypeSource {
            get {
                // Only the six repeating periods are offered; ParallelPlan and NotCycle have no
                // entry, so neither can be chosen from this list.
                List<KeyValuePaire> kpl = new List<KeyValuePaire>();
                kpl.Add(new KeyValuePaire() { DisplayMember = "每天", ValueMember = CycleTypeEn.PerDay });
                kpl.Add(new KeyValuePaire() { DisplayMember = "每周", ValueMember = CycleTypeEn.PerWeek });
                kpl.Add(new KeyValuePaire() { DisplayMember = "每月", ValueMember = CycleTypeEn.PerMonth });
                kpl.Add(new KeyValuePaire() { DisplayMember = "每季度", ValueMember = CycleTypeEn.PerSeason });
                kpl.Add(new KeyValuePaire() { DisplayMember = "每半年", ValueMember = CycleTypeEn.PerHalfYear });
                kpl.Add(new KeyValuePaire() { DisplayMember = "每年", ValueMember = CycleTypeEn.PerYear });
                return kpl;
            }
        }

        public static string GetCycleTypeName(CycleTypeEn ct)
        {
            string result = string.Empty;
            // NotCycle gets its own text here even though CycleTypeSource omits it; ParallelPlan
            // and any undefined value fall through and return an empty string.
            switch (ct)
            {
                case CycleTypeEn.NotCycle:
                    result = "定时";
                    break;
                case CycleTypeEn.PerDay:
                    result = "每天";
                    break;
                case CycleTypeEn.PerWeek:
                    result = "每周";
                    break;
                case CycleTypeEn.PerMonth:
                    result = "每月";
                    break;
                case CycleTypeEn.PerSeason:
                    result = "每季度";
                    break;
                case CycleTypeEn.PerHalfYear:
                    result = "每半年";
                    break;
                case CycleTypeEn.PerYear:
                    result = "每年";
                    break;
            }
            return result;
        }

        public static string GetMeaChannelName(MeasureChannelEn mc)
        {
            string result = string.Empty;
            // Every defined channel has a case, with the same texts as MeasureChannelSource; a
            // value outside the enum, such as (MeasureChannelEn)0, returns an empty string.
            switch (mc)
            {
                case MeasureChannelEn.N:
                    result = "水样通道";
                    break;
                case MeasureChannelEn.cz:
                    result = "零漂通道";
                    break;
                case MeasureChannelEn.cs:
                    result = "跨度通道";
                    break;
                case MeasureChannelEn.sc:
                    result = "标液核查";
                    break;
                case MeasureChannelEn.ReMe:
                    result = "加标回收";
                    break;
                case MeasureChannelEn.N2:
                    result = "平行样测试";
                    break;
            }
            return result;
        }
    }
}
