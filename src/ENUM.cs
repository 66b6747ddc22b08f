namespace DBUtility
{
    public enum EN_DataFlag
    {
        /// <summary>
        /// 水样
        /// </summary>
        N = 1,
        /// <summary>
        /// 零漂
        /// </summary>
        cz = 2,
        /// <summary>
        /// 跨度
        /// </summary>
        cs = 3,
        /// <summary>
        /// 标液核查
        /// </summary>
        sc = 4,
        /// <summary>
        /// 水样2
        /// </summary>
        M = 5,
        /// <summary>
        /// 加标回收
        /// </summary>
        MeRe = 6,
        /// <summary>
        /// 平行样2
        /// </summary>
        N2 = 7,
        /// <summary>
        /// 管道零点
        /// </summary>
        c0 = 8,//管道零点
        /// <summary>
        /// 管道跨度
        /// </summary>
        cn = 9
    }

    /// <summary>
    /// 正在执行的动作（自动测量和检查管水线）
    /// </summary>
    public enum ActionToDoEn
    { 
        Measure,
        CheckLine
    }

    /// <summary>
    /// 动作发起方式（系统自动，系统手动，控制单元自动，控制单元手动，远程控制单元）
    /// </summary>
    public enum OrderFromEn
    {
        SystemAuto = 0,
        SystemHand = 1,
        CtrlAuto = 2,
        CtrlHand = 3,
        Remote = 4
    }

    public enum EffentNextType
    {
        None = 0,
        WhenHaveContine = 1,
        WhenNoHaveContine = 2,
        ExcuteEffectRows = 3,
        SolicitationEvent = 4
    }

    /// <summary>
    /// Values run from 1: N=1, cz=2, cs=3, sc=4, N2=5, ReMe=6. These do not line up with
    /// EN_DataFlag, where N2 is 7 and 5 is M, so the two enums cannot be cast to each other for N2
    /// or ReMe.
    /// </summary>
    public enum MeasureChannelEn { N = 1, cz, cs, sc, N2, ReMe }

    public enum CycleTypeEn
    {
        /// <summary>
        /// 下发任务时使用，表示函数指定日期
        /// </summary>
        ParallelPlan=-2,
        /// <summary>
        /// Negative values mark a one-off run; repeat periods start at 0, so a value of 0 or more
        /// means the task repeats.
        /// </summary>
        NotCycle=-1,
        /// <summary>
        /// 每天
        /// </summary>
        PerDay=0,
        /// <summary>
        /// 每周
        /// </summary>
        PerWeek=1,
        /// <summary>
        /// 每月
        /// </summary>
        PerMonth=2,
        /// <summary>
        /// 每季度
        /// </summary>
        PerSeason=3,
        /// <summary>
        /// 每半年
        /// </summary>
        PerHalfYear=4,
        /// <summary>
        /// 每年
        /// </summary>
        PerYear=5
    }

    public enum EletricCtrlActionEn
    {
        /// <summary>
        /// 关闭
        /// </summary>
        CloseOrStop =0,
        /// <summary>
        /// 打开/正转
        /// </summary>
        OpenOrPumpRight=1,
        /// <summary>
        /// 反转
        /// </summary>
        PumpLeft=2
    }

    public enum EletricCtrlTargetEn
    {
        /// <summary>
        /// 蠕动泵
        /// </summary>
        Pump = 38,
        /// <summary>
        /// 阀
        /// </summary>
        Valve = 37,
        /// <summary>
        /// 马达泵
        /// </summary>
        MotoPump = 41
    }

    public enum En_ActionState
    {
        未处理 = 0,
        已响应处理 = 1,
        已回复处理结果 = 2
    }

    public enum En_ActionResult
    {
        /// <summary>
        /// Members after the first take 1, 2, 3 and so on in order, so inserting a member shifts
        /// every later code.
        /// </summary>
        初始化状态=0,
        执行成功,
        未知原因执行失败,
        命令条件错误,
        通讯超时,
        系统繁忙不能执行,
        系统故障,
        没有数据
    }

    public enum QulityDataType
    {
        /// <summary>
        /// No explicit values: codes run 0 to 3 in declared order, so reordering changes stored
        /// values.
        /// </summary>
        零点校验,
        标液核查数据,
        跨度数据,
        平行样测试
    }

    public enum SystemState
    {
        Normal,
        RestartByHand,
        RestatByPowerOff,
        Init
    }
}
