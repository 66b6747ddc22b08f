-- 水质监测站数据库表结构(SQL Server)
create table Configs (
    ConfigItem nvarchar(50),
    ConfigValue nvarchar(200),
    Tag nvarchar(50)
);
create table SystemConfigItem (
    ItemName nvarchar(50),
    ItemValue nvarchar(200)
);
create table SystemLog (
    LogTime datetime,
    LogMessage nvarchar(500)
);
create table EquipProtocol (
    Ep_ID int identity(1,1) primary key,
    Ep_Name nvarchar(50),
    Ep_Code varchar(50)
);
create table Equipment (
    Eq_ID int identity(1,1) primary key,
    Eq_Name nvarchar(100),
    Eq_ProtocolID int,
    Eq_ChannelID int,
    Eq_ComName varchar(50),
    Eq_ComBaudRate varchar(50),
    Eq_Remark nvarchar(100),
    Eq_Visible bit
);
create table EquipItem (
    Ei_EqID int,
    Ei_addr nvarchar(50),
    Ei_ItemID int,
    Ei_IuID int,
    Ei_Number int,
    Ei_MinValue float,
    Ei_MaxValue float,
    Ei_RegisterUp varchar(50),
    Ei_RegisterLength varchar(50),
    Ei_ProtocalVersion int
);
create table Item (
    Item_ID int primary key,
    Item_Name nvarchar(50)
);
create table ItemUnit (
    Iu_ID int primary key,
    Iu_Name nvarchar(50)
);
create table DimItemUnit (
    Diu_ItemID int,
    Diu_IuID int
);
create table MonitorItem (
    MI_ID int identity(1,1) primary key,
    MI_ItemID int,
    MI_IuID int,
    MI_Addr int,
    MI_MinArea float,
    MI_MaxArea float,
    MI_MinValue float,
    MI_MaxValue float,
    MI_SampleFrom nvarchar(50)
);
create table EquipInfoData (
    Ed_ID int identity(1,1) primary key,
    Ed_ItemID int,
    Ed_DateTime datetime,
    Ed_Data float,
    Ed_Upload int
);
create table RealTimeData (
    Rd_ID int identity(1,1) primary key,
    Rd_ItemID int,
    Rd_DateTime datetime,
    Rd_Data float,
    Rd_Flag varchar(2),
    Rd_Upload int,
    Rd_Channel varchar(2),
    MeasureGuid varchar(32),
    OrderFrom int,
    ActionToDo int
);
create table RealTimeData_Min (
    Rd_ID int identity(1,1) primary key,
    Rd_ItemID int,
    Rd_DateTime datetime,
    Rd_Data float,
    Rd_Flag varchar(2),
    Rd_Upload int,
    Rd_Channel varchar(2)
);
create table QualityData (
    Rd_ID int identity(1,1) primary key,
    Rd_ItemID int,
    Rd_DateTime datetime,
    Rd_Data float,
    Rd_Standard float,
    Rd_Type int,
    UploadFlag int,
    MeasureGuid nvarchar(50),
    OrderFrom int,
    ActionToDo int
);
create table QualityData_HD (
    Rd_ID int identity(1,1) primary key,
    Rd_ItemID int,
    Rd_DateTime datetime,
    Rd_Data float,
    Rd_Standard float,
    Rd_Type int,
    UploadFlag int,
    MeasureGuid nvarchar(50),
    OrderFrom int,
    ActionToDo int
);
create table RemoteActionLog (
    AutoID int identity(1,1) primary key,
    ActionTime datetime,
    ActionCode nvarchar(50),
    ActionDevice nvarchar(50),
    ActionParams nvarchar(500),
    ActionState int,
    ResponseTime datetime,
    ActionResult int
);
create table MeasurePlan (
    AutoID int identity(1,1) primary key,
    CycleType int default -1,
    CycleDay int,
    StartHour int,
    StartMinute int,
    StartDate datetime default (getdate()),
    MeasureChannel int,
    MeaItems nvarchar(200)
);
