-- Definitions database of the relay model SIAF (SIAF.db, made by the build with the sqlite3 tool):
-- its production equipment versions, the definition set version with measures, states, counters,
-- events, settings, configurations, protocol settings, HMI buttons, maneuvers, inputs, channels,
-- demand channels, curve information, features and firmware, and the Modbus map commands that the
-- engine sends for them. Model: Context/EquipmentContext.csdl/.ssdl/.msl.
-- One table per entity, named as the entity; a reference is a <Navigation>_Id column; a
-- many-to-many link is a table of two key columns. Guids are stored as text (the connection
-- string sets BinaryGUID=False).


CREATE TABLE "ProductionEquipment" (
    "Id" INTEGER PRIMARY KEY,
    "Name" nvarchar(255),
    "Description" nvarchar(255),
    "Alias" nvarchar(255),
    "AllowGeneric" bit NOT NULL DEFAULT 0
);

CREATE TABLE "ProductionEquipmentVersion" (
    "Id" INTEGER PRIMARY KEY,
    "LargerVersion" int NOT NULL DEFAULT 0,
    "SmallVersion" int NOT NULL DEFAULT 0,
    "FixVersion" int NOT NULL DEFAULT 0,
    "CreationDate" datetime NOT NULL DEFAULT '2000-01-01 00:00:00',
    "MeasuresType" int NOT NULL DEFAULT 0,
    "StatesType" int NOT NULL DEFAULT 0,
    "EventsType" int NOT NULL DEFAULT 0,
    "SettingsType" int NOT NULL DEFAULT 0,
    "ConfigurationType" int NOT NULL DEFAULT 0,
    "TimeRequest" int NOT NULL DEFAULT 0,
    "FaultReports" int NOT NULL DEFAULT 0,
    "FaultReportType" int NOT NULL DEFAULT 0,
    "AnalogChannels" int NOT NULL DEFAULT 0,
    "DigitalChannels" int NOT NULL DEFAULT 0,
    "FaultCycles" int NOT NULL DEFAULT 0,
    "SamplesCycles" int NOT NULL DEFAULT 0,
    "FaultEvents" int NOT NULL DEFAULT 0,
    "ManeuverType" int NOT NULL DEFAULT 0,
    "ChangeNameType" int NOT NULL DEFAULT 0,
    "ChangeAccessType" int NOT NULL DEFAULT 0,
    "DemandType" int NOT NULL DEFAULT 0,
    "Demands" int NOT NULL DEFAULT 0,
    "SettingGuid" uniqueidentifier,
    "Oscillos" int NOT NULL DEFAULT 0,
    "OscilloType" int NOT NULL DEFAULT 0,
    "CounterType" int NOT NULL DEFAULT 0,
    "Events" int NOT NULL DEFAULT 0,
    "ResetType" int NOT NULL DEFAULT 0,
    "CurveHelpType" int NOT NULL DEFAULT 0,
    "MaxLevelAccessImplemented" int,
    "PasswordIndex" int,
    "DNP3Iterations" int,
    "EventsInGroup" int,
    "DemandsInGroup" int,
    "HMISetupType" int,
    "DNP3AnalogIterations" int,
    "DNP3Binarys" int,
    "DNP3Analogs" int,
    "IEC103Iterarions" int,
    "IEC103Binarys" int,
    "SetupEventsType" int,
    "SetupInputsType" int,
    "SetupChannelsDFRType" int,
    "SetupButtonsType" int,
    "SetupLogicsType" int,
    "SetupManeuversTimeType" int,
    "SetupProtocolDeadbandsType" int,
    "SetupProtocolDNP3Type" int,
    "SetupProtocol103Type" int,
    "SetupProtocol104Type" int,
    "SetupOperationTestType" int,
    "SimulationMeasureType" int,
    "SimulationStateType" int,
    "SimulationOutputType" int,
    "SimulationLedType" int,
    "Name" nvarchar(255),
    "Equipment" nvarchar(255),
    "ProductionEquipment_Id" int,
    "FeatureSetVersion_Id" int
);

CREATE TABLE "ModbusMap" (
    "Id" INTEGER PRIMARY KEY,
    "Name" nvarchar(255),
    "Description" nvarchar(255)
);

CREATE TABLE "ModbusMapVersion" (
    "Id" INTEGER PRIMARY KEY,
    "LargerVersion" int NOT NULL DEFAULT 0,
    "SmallVersion" int NOT NULL DEFAULT 0,
    "FixVersion" int NOT NULL DEFAULT 0,
    "CreationDate" datetime NOT NULL DEFAULT '2000-01-01 00:00:00',
    "ModbusMap_Id" int
);

CREATE TABLE "Language" (
    "Id" INTEGER PRIMARY KEY,
    "Name" nvarchar(255),
    "Culture" nvarchar(255)
);

CREATE TABLE "FeatureSet" (
    "Id" INTEGER PRIMARY KEY,
    "Name" nvarchar(255),
    "Description" nvarchar(255)
);

CREATE TABLE "FeatureSetVersion" (
    "Id" INTEGER PRIMARY KEY,
    "LargerVersion" int NOT NULL DEFAULT 0,
    "SmallVersion" int NOT NULL DEFAULT 0,
    "FixVersion" int NOT NULL DEFAULT 0,
    "CreationDate" datetime NOT NULL DEFAULT '2000-01-01 00:00:00',
    "FeatureSet_Id" int
);

CREATE TABLE "Feature" (
    "Id" INTEGER PRIMARY KEY,
    "Name" nvarchar(255),
    "Position" int NOT NULL DEFAULT 0,
    "Lang_01_Es_es" nvarchar(255),
    "Lang_02_EN_us" nvarchar(255),
    "Lang_03_TR_tr" nvarchar(255),
    "Lang_04_FR_fr" nvarchar(255),
    "Lang_05_DE_de" nvarchar(255),
    "Lang_06_PT_pt" nvarchar(255),
    "Lang_07_Reserved" nvarchar(255),
    "Lang_08_Reserved" nvarchar(255),
    "FeatureSetVersion_Id" int
);

CREATE TABLE "FeatureValue" (
    "Id" INTEGER PRIMARY KEY,
    "Value" nvarchar(255),
    "Description" nvarchar(255),
    "IsHidden" bit NOT NULL DEFAULT 0,
    "CurveHelpOne" decimal,
    "Lang_01_Es_es" nvarchar(255),
    "Lang_02_EN_us" nvarchar(255),
    "Lang_03_TR_tr" nvarchar(255),
    "Lang_04_FR_fr" nvarchar(255),
    "Lang_05_DE_de" nvarchar(255),
    "Lang_06_PT_pt" nvarchar(255),
    "Lang_07_Reserved" nvarchar(255),
    "Lang_08_Reserved" nvarchar(255),
    "Feature_Id" int
);

CREATE TABLE "Translation" (
    "Id" INTEGER PRIMARY KEY,
    "Original" nvarchar(255),
    "Translated" nvarchar(255),
    "Language_Id" int
);

CREATE TABLE "ModbusMapCommand" (
    "Id" INTEGER PRIMARY KEY,
    "Name" nvarchar(255),
    "Description" nvarchar(255),
    "AddrHigh" tinyint,
    "AddrLow" tinyint,
    "NumHigh" tinyint,
    "NumLow" tinyint,
    "NumBytes" int,
    "Timeout" int,
    "SleepPostRTU" int,
    "SleepPostTCP" int,
    "ModbusMapFunction_Id" int,
    "ModbusMapOperation_Id" int,
    "ModbusMapVersion_Id" int
);

CREATE TABLE "ModbusMapCommandReadStream" (
    "Id" INTEGER PRIMARY KEY,
    "Name" nvarchar(255),
    "Description" nvarchar(255),
    "FirstBytePosition" int NOT NULL DEFAULT 0,
    "LastBytePosition" int,
    "ModbusMapCommand_Id" int,
    "ModbusMapOperation_Id" int
);

CREATE TABLE "ModbusMapFunction" (
    "Id" INTEGER PRIMARY KEY,
    "Name" nvarchar(255),
    "Description" nvarchar(255),
    "Function" int NOT NULL DEFAULT 0
);

CREATE TABLE "ModbusMapOperation" (
    "Id" INTEGER PRIMARY KEY,
    "Name" nvarchar(255),
    "Description" nvarchar(255),
    "Operation" int NOT NULL DEFAULT 0,
    "Read" bit NOT NULL DEFAULT 0
);

CREATE TABLE "Structure" (
    "Id" INTEGER PRIMARY KEY,
    "Name" nvarchar(255),
    "Description" nvarchar(255),
    "Integrity" nvarchar(255),
    "IsBase" bit NOT NULL DEFAULT 0,
    "IsAllowGenName" bit NOT NULL DEFAULT 0,
    "DefinitionSetVersion_Id" int,
    "ProductionEquipmentVersion_Id" int,
    "FirmwareSetVersion_Id" int
);

CREATE TABLE "FeatureValueInStructure" (
    "Id" INTEGER PRIMARY KEY,
    "Structure_Id" int,
    "FeatureValue_Id" int
);

CREATE TABLE "ProductionEquipmentGroup" (
    "Id" INTEGER PRIMARY KEY
);

CREATE TABLE "DefinitionSetVersion" (
    "Id" INTEGER PRIMARY KEY,
    "LargerVersion" int NOT NULL DEFAULT 0,
    "SmallVersion" int NOT NULL DEFAULT 0,
    "FixVersion" int NOT NULL DEFAULT 0,
    "DefinitionSet_Id" int
);

CREATE TABLE "DefinitionSet" (
    "Id" INTEGER PRIMARY KEY,
    "Name" nvarchar(255),
    "Description" nvarchar(255)
);

CREATE TABLE "Measure" (
    "Id" INTEGER PRIMARY KEY,
    "Name" nvarchar(255),
    "Description" nvarchar(255),
    "Position" int NOT NULL DEFAULT 0,
    "Criterion" int NOT NULL DEFAULT 0,
    "ModbusAdress" smallint NOT NULL DEFAULT 0,
    "CommandName" nvarchar(255),
    "Decimal" int,
    "Index" smallint,
    "Lang_01_Es_es" nvarchar(255),
    "Lang_02_EN_us" nvarchar(255),
    "Lang_03_TR_tr" nvarchar(255),
    "Lang_04_FR_fr" nvarchar(255),
    "Lang_05_DE_de" nvarchar(255),
    "Lang_06_PT_pt" nvarchar(255),
    "Lang_07_Reserved" nvarchar(255),
    "Lang_08_Reserved" nvarchar(255),
    "GuidMaster" uniqueidentifier,
    "ProfileId" nvarchar(255),
    "CommandIndexName" nvarchar(255),
    "CommandReadConfigName" nvarchar(255),
    "CommandWriteConfigName" nvarchar(255),
    "CommandConfirmConfigName" nvarchar(255),
    "ModbusAddressConfig" int,
    "DefaultDeadBand" decimal,
    "DeadBanMin" decimal,
    "DeadBanMax" decimal,
    "DeadBandDecimal" int,
    "DeadBandUnity" nvarchar(255),
    "Guid" uniqueidentifier,
    "DFR" bit,
    "ModbusAdressSimulation" int,
    "CommandWriteSimulation" nvarchar(255),
    "DefinitionSetVersion_Id" int,
    "MeasureUnit_Id" int,
    "MeasureGroup_Id" int,
    "MeasureConfigurationGroup_Id" int
);

CREATE TABLE "FirmwareSetVersion" (
    "Id" INTEGER PRIMARY KEY,
    "LargerVersion" int NOT NULL DEFAULT 0,
    "SmallVersion" int NOT NULL DEFAULT 0,
    "FixVersion" int NOT NULL DEFAULT 0,
    "CreationDate" datetime NOT NULL DEFAULT '2000-01-01 00:00:00',
    "FirmwareSet_Id" int
);

CREATE TABLE "FirmwareSet" (
    "Id" INTEGER PRIMARY KEY,
    "Name" nvarchar(255),
    "Description" nvarchar(255)
);

CREATE TABLE "Firmware" (
    "Id" INTEGER PRIMARY KEY,
    "Name" nvarchar(255),
    "Description" nvarchar(255),
    "Position" int NOT NULL DEFAULT 0,
    "InternalVersion" nvarchar(255),
    "IsVector" bit NOT NULL DEFAULT 0
);

CREATE TABLE "State" (
    "Id" INTEGER PRIMARY KEY,
    "Name" nvarchar(255),
    "Description" nvarchar(255),
    "Criterion" int NOT NULL DEFAULT 0,
    "ModbusAdress" smallint NOT NULL DEFAULT 0,
    "CommandName" nvarchar(255),
    "Position" int NOT NULL DEFAULT 0,
    "Type" int NOT NULL DEFAULT 0,
    "RamAddressHigh" int NOT NULL DEFAULT 0,
    "RamAddressLow" int NOT NULL DEFAULT 0,
    "ModbusRamAddress" int,
    "Visible" bit NOT NULL DEFAULT 0,
    "OffSet" int,
    "Size" int,
    "IsEventId" bit NOT NULL DEFAULT 0,
    "PositionRamAdress" int,
    "SizeRamAdress" int,
    "Guid" uniqueidentifier,
    "Lang_01_Es_es" nvarchar(255),
    "Lang_02_EN_us" nvarchar(255),
    "Lang_03_TR_tr" nvarchar(255),
    "Lang_04_FR_fr" nvarchar(255),
    "Lang_05_DE_de" nvarchar(255),
    "Lang_06_PT_pt" nvarchar(255),
    "Lang_07_Reserved" nvarchar(255),
    "Lang_08_Reserved" nvarchar(255),
    "GuidMaster" uniqueidentifier,
    "ProfileId" nvarchar(255),
    "CommandReadConfigName" nvarchar(255),
    "CommandWriteConfigName" nvarchar(255),
    "ModbusAdressConfig" int,
    "CommandConfirmConfigName" nvarchar(255),
    "ConfigType_1" nvarchar(255),
    "AdressType_1" int,
    "ConfigType_2" nvarchar(255),
    "AdressType_2" int,
    "ModbusAdressSimulation" int,
    "CommandWriteSimulation" nvarchar(255),
    "DefinitionSetVersion_Id" int,
    "StateGroup_Id" int,
    "StateConfigurationGroup_Id" int
);

CREATE TABLE "StateItem" (
    "Id" INTEGER PRIMARY KEY,
    "Name" nvarchar(255),
    "Description" nvarchar(255),
    "Position" int NOT NULL DEFAULT 0,
    "Bit" int,
    "DefaultFlagUp" bit,
    "DefaultFlagDown" bit,
    "Guid" uniqueidentifier,
    "GuidMaster" uniqueidentifier,
    "Lang_01_Es_es" nvarchar(255),
    "Lang_02_EN_us" nvarchar(255),
    "Lang_03_TR_tr" nvarchar(255),
    "Lang_04_FR_fr" nvarchar(255),
    "Lang_05_DE_de" nvarchar(255),
    "Lang_06_PT_pt" nvarchar(255),
    "Lang_07_Reserved" nvarchar(255),
    "Lang_08_Reserved" nvarchar(255),
    "State_Id" int
);

CREATE TABLE "EquipmentEvent" (
    "Id" INTEGER PRIMARY KEY,
    "Name" nvarchar(255),
    "Description" nvarchar(255),
    "EventId" smallint NOT NULL DEFAULT 0,
    "Lang_01_Es_es" nvarchar(255),
    "Lang_02_EN_us" nvarchar(255),
    "Lang_03_TR_tr" nvarchar(255),
    "Lang_04_FR_fr" nvarchar(255),
    "Lang_05_DE_de" nvarchar(255),
    "Lang_06_PT_pt" nvarchar(255),
    "Lang_07_Reserved" nvarchar(255),
    "Lang_08_Reserved" nvarchar(255),
    "GuidMaster" uniqueidentifier,
    "ProfileId" nvarchar(255),
    "DefinitionSetVersion_Id" int,
    "EquipmentEventUnit_Id" int,
    "EquipmentEventAssociation_Id" int,
    "State_Id" int
);

CREATE TABLE "EquipmentEventUnit" (
    "Id" INTEGER PRIMARY KEY,
    "Name" nvarchar(255),
    "Description" nvarchar(255),
    "Lang_01_Es_es" nvarchar(255),
    "Lang_02_EN_us" nvarchar(255),
    "Lang_03_TR_tr" nvarchar(255),
    "Lang_04_FR_fr" nvarchar(255),
    "Lang_05_DE_de" nvarchar(255),
    "Lang_06_PT_pt" nvarchar(255),
    "Lang_07_Reserved" nvarchar(255),
    "Lang_08_Reserved" nvarchar(255)
);

CREATE TABLE "EquipmentEventAssociation" (
    "Id" INTEGER PRIMARY KEY,
    "Name" nvarchar(255),
    "Description" nvarchar(255),
    "Decimals" int,
    "Divider" int,
    "Lang_01_Es_es" nvarchar(255),
    "Lang_02_EN_us" nvarchar(255),
    "Lang_03_TR_tr" nvarchar(255),
    "Lang_04_FR_fr" nvarchar(255),
    "Lang_05_DE_de" nvarchar(255),
    "Lang_06_PT_pt" nvarchar(255),
    "Lang_07_Reserved" nvarchar(255),
    "Lang_08_Reserved" nvarchar(255)
);

CREATE TABLE "Setting" (
    "Id" INTEGER PRIMARY KEY,
    "Name" nvarchar(255),
    "Description" nvarchar(255),
    "Position" int NOT NULL DEFAULT 0,
    "Criterion" int NOT NULL DEFAULT 0,
    "Main" bit NOT NULL DEFAULT 0,
    "General" bit NOT NULL DEFAULT 0,
    "Guid" uniqueidentifier,
    "Helper" int NOT NULL DEFAULT 0,
    "FeaturePosition" int,
    "ModbusAdress" smallint,
    "ModbusMapCommandNameRead" nvarchar(255),
    "Lang_01_Es_es" nvarchar(255),
    "Lang_02_EN_us" nvarchar(255),
    "Lang_03_TR_tr" nvarchar(255),
    "Lang_04_FR_fr" nvarchar(255),
    "Lang_05_DE_de" nvarchar(255),
    "Lang_06_PT_pt" nvarchar(255),
    "Lang_07_Reserved" nvarchar(255),
    "Lang_08_Reserved" nvarchar(255),
    "GuidMaster" uniqueidentifier,
    "ProfileId" nvarchar(255),
    "Type" int,
    "IsReadAlone" bit,
    "DefinitionSetVersion_Id" int,
    "SettingGroup_Id" int
);

CREATE TABLE "SettingItem" (
    "Id" INTEGER PRIMARY KEY,
    "Name" nvarchar(255),
    "Description" nvarchar(255),
    "Position" int NOT NULL DEFAULT 0,
    "CommandNameRead" nvarchar(255),
    "CommandNameConfirmation" nvarchar(255),
    "ModbusAdress" smallint,
    "ModbusAdressConfirmation" smallint,
    "CommandNameWrite" nvarchar(255),
    "Guid" uniqueidentifier,
    "CurveToken" int,
    "CurveUsed" bit NOT NULL DEFAULT 0,
    "Lang_01_Es_es" nvarchar(255),
    "Lang_02_EN_us" nvarchar(255),
    "Lang_03_TR_tr" nvarchar(255),
    "Lang_04_FR_fr" nvarchar(255),
    "Lang_05_DE_de" nvarchar(255),
    "Lang_06_PT_pt" nvarchar(255),
    "Lang_07_Reserved" nvarchar(255),
    "Lang_08_Reserved" nvarchar(255),
    "GuidMaster" uniqueidentifier,
    "ProfileId" nvarchar(255),
    "IsReadAlone" bit,
    "IsLocked" bit,
    "InfoType" int,
    "DefinitionSetVersion_Id" int,
    "Setting_Id" int,
    "SettingItemRangeInt_Id" int,
    "SettingItemRangeDecimal_Id" int,
    "SettingItemText_Id" int,
    "SettingItemRangeIp_Id" int,
    "SettingItemEnum_Id" int
);

CREATE TABLE "SettingItemRangeInt" (
    "Id" INTEGER PRIMARY KEY,
    "Min" int,
    "Max" int,
    "Default" int,
    "Unit" nvarchar(255),
    "Lang_01_Es_es" nvarchar(255),
    "Lang_02_EN_us" nvarchar(255),
    "Lang_03_TR_tr" nvarchar(255),
    "Lang_04_FR_fr" nvarchar(255),
    "Lang_05_DE_de" nvarchar(255),
    "Lang_06_PT_pt" nvarchar(255),
    "Lang_07_Reserved" nvarchar(255),
    "Lang_08_Reserved" nvarchar(255)
);

CREATE TABLE "SettingItemRangeDecimal" (
    "Id" INTEGER PRIMARY KEY,
    "Min" decimal,
    "Max" decimal,
    "Default" decimal,
    "Step" decimal NOT NULL DEFAULT 0,
    "Decimal" int NOT NULL DEFAULT 0,
    "Unit" nvarchar(255),
    "Lang_01_Es_es" nvarchar(255),
    "Lang_02_EN_us" nvarchar(255),
    "Lang_03_TR_tr" nvarchar(255),
    "Lang_04_FR_fr" nvarchar(255),
    "Lang_05_DE_de" nvarchar(255),
    "Lang_06_PT_pt" nvarchar(255),
    "Lang_07_Reserved" nvarchar(255),
    "Lang_08_Reserved" nvarchar(255)
);

CREATE TABLE "SettingItemEnum" (
    "Id" INTEGER PRIMARY KEY,
    "Unit" nvarchar(255),
    "Lang_01_Es_es" nvarchar(255),
    "Lang_02_EN_us" nvarchar(255),
    "Lang_03_TR_tr" nvarchar(255),
    "Lang_04_FR_fr" nvarchar(255),
    "Lang_05_DE_de" nvarchar(255),
    "Lang_06_PT_pt" nvarchar(255),
    "Lang_07_Reserved" nvarchar(255),
    "Lang_08_Reserved" nvarchar(255),
    "IdSettingEnum" int NOT NULL DEFAULT 0,
    "IdSettingEnumItem" int,
    "DefinitionSetVersion_Id" int,
    "SettingEnum_Id" int,
    "SettingEnumItem_Id" int
);

CREATE TABLE "SettingEnum" (
    "Id" INTEGER PRIMARY KEY,
    "Name" nvarchar(255),
    "ProductionEquipmentVersion_Id" int
);

CREATE TABLE "SettingEnumItem" (
    "Id" INTEGER PRIMARY KEY,
    "Name" nvarchar(255),
    "Value" int,
    "Position" int NOT NULL DEFAULT 0,
    "CurveItemToken" int,
    "ItemValue" decimal,
    "Lang_01_Es_es" nvarchar(255),
    "Lang_02_EN_us" nvarchar(255),
    "Lang_03_TR_tr" nvarchar(255),
    "Lang_04_FR_fr" nvarchar(255),
    "Lang_05_DE_de" nvarchar(255),
    "Lang_06_PT_pt" nvarchar(255),
    "Lang_07_Reserved" nvarchar(255),
    "Lang_08_Reserved" nvarchar(255),
    "GuidMaster" uniqueidentifier,
    "SettingEnum_Id" int
);

CREATE TABLE "SettingItemText" (
    "Id" INTEGER PRIMARY KEY,
    "Max" int NOT NULL DEFAULT 0,
    "Default" nvarchar(255),
    "IsHidden" bit NOT NULL DEFAULT 0,
    "Lang_01_Es_es" nvarchar(255),
    "Lang_02_EN_us" nvarchar(255),
    "Lang_03_TR_tr" nvarchar(255),
    "Lang_04_FR_fr" nvarchar(255),
    "Lang_05_DE_de" nvarchar(255),
    "Lang_06_PT_pt" nvarchar(255),
    "Lang_07_Reserved" nvarchar(255),
    "Lang_08_Reserved" nvarchar(255)
);

CREATE TABLE "Configuration" (
    "Id" INTEGER PRIMARY KEY,
    "Name" nvarchar(255),
    "Description" nvarchar(255),
    "Position" int NOT NULL DEFAULT 0,
    "Criterion" int NOT NULL DEFAULT 0,
    "Main" bit NOT NULL DEFAULT 0,
    "Visibility" bit NOT NULL DEFAULT 0,
    "Type" int,
    "LevelAcces" int,
    "Lang_01_Es_es" nvarchar(255),
    "Lang_02_EN_us" nvarchar(255),
    "Lang_03_TR_tr" nvarchar(255),
    "Lang_04_FR_fr" nvarchar(255),
    "Lang_05_DE_de" nvarchar(255),
    "Lang_06_PT_pt" nvarchar(255),
    "Lang_07_Reserved" nvarchar(255),
    "Lang_08_Reserved" nvarchar(255),
    "DefinitionSetVersion_Id" int
);

CREATE TABLE "ConfigurationItem" (
    "Id" INTEGER PRIMARY KEY,
    "Name" nvarchar(255),
    "Description" nvarchar(255),
    "Position" int NOT NULL DEFAULT 0,
    "ItemType" int NOT NULL DEFAULT 0,
    "Visibility" bit NOT NULL DEFAULT 0,
    "DisableSecondGate" bit,
    "Guid" uniqueidentifier,
    "GuidMaster" uniqueidentifier,
    "Lang_01_Es_es" nvarchar(255),
    "Lang_02_EN_us" nvarchar(255),
    "Lang_03_TR_tr" nvarchar(255),
    "Lang_04_FR_fr" nvarchar(255),
    "Lang_05_DE_de" nvarchar(255),
    "Lang_06_PT_pt" nvarchar(255),
    "Lang_07_Reserved" nvarchar(255),
    "Lang_08_Reserved" nvarchar(255),
    "Configuration_Id" int,
    "ConfigurationItemOutput_Id" int
);

CREATE TABLE "ConfigurationItemOutput" (
    "Id" INTEGER PRIMARY KEY,
    "OutputType" int NOT NULL DEFAULT 0,
    "Lang_01_Es_es" nvarchar(255),
    "Lang_02_EN_us" nvarchar(255),
    "Lang_03_TR_tr" nvarchar(255),
    "Lang_04_FR_fr" nvarchar(255),
    "Lang_05_DE_de" nvarchar(255),
    "Lang_06_PT_pt" nvarchar(255),
    "Lang_07_Reserved" nvarchar(255),
    "Lang_08_Reserved" nvarchar(255)
);

CREATE TABLE "LogicGate" (
    "Id" INTEGER PRIMARY KEY,
    "Name" nvarchar(255),
    "Description" nvarchar(255),
    "Position" int NOT NULL DEFAULT 0,
    "Value" int NOT NULL DEFAULT 0,
    "Image" nvarchar(255),
    "Time" bit NOT NULL DEFAULT 0,
    "Period" bit NOT NULL DEFAULT 0,
    "SubOperation" bit NOT NULL DEFAULT 0,
    "NotEnable" bit NOT NULL DEFAULT 0,
    "NotVolatile" bit NOT NULL DEFAULT 0,
    "Signal1" bit,
    "Signal2" bit,
    "Signal3" bit,
    "Signal4" bit,
    "Guid" uniqueidentifier,
    "GuidMaster" uniqueidentifier,
    "Lang_01_Es_es" nvarchar(255),
    "Lang_02_EN_us" nvarchar(255),
    "Lang_03_TR_tr" nvarchar(255),
    "Lang_04_FR_fr" nvarchar(255),
    "Lang_05_DE_de" nvarchar(255),
    "Lang_06_PT_pt" nvarchar(255),
    "Lang_07_Reserved" nvarchar(255),
    "Lang_08_Reserved" nvarchar(255),
    "DefinitionSetVersion_Id" int
);

CREATE TABLE "MeasureUnit" (
    "Id" INTEGER PRIMARY KEY,
    "Unit" nvarchar(255),
    "Lang_01_Es_es" nvarchar(255),
    "Lang_02_EN_us" nvarchar(255),
    "Lang_03_TR_tr" nvarchar(255),
    "Lang_04_FR_fr" nvarchar(255),
    "Lang_05_DE_de" nvarchar(255),
    "Lang_06_PT_pt" nvarchar(255),
    "Lang_07_Reserved" nvarchar(255),
    "Lang_08_Reserved" nvarchar(255)
);

CREATE TABLE "Maneuver" (
    "Id" INTEGER PRIMARY KEY,
    "Name" nvarchar(255),
    "Description" nvarchar(255),
    "Position" int NOT NULL DEFAULT 0,
    "Key" int NOT NULL DEFAULT 0,
    "Guid" uniqueidentifier,
    "ProfileId" nvarchar(255),
    "IsTimeConfigurable" bit NOT NULL DEFAULT 0,
    "DefautlTime" int,
    "ModbusAddressConfig" int,
    "CommandReadConfigName" nvarchar(255),
    "CommandWriteConfigName" nvarchar(255),
    "CommandConfirmConfigName" nvarchar(255),
    "Lang_01_Es_es" nvarchar(255),
    "Lang_02_EN_us" nvarchar(255),
    "Lang_03_TR_tr" nvarchar(255),
    "Lang_04_FR_fr" nvarchar(255),
    "Lang_05_DE_de" nvarchar(255),
    "Lang_06_PT_pt" nvarchar(255),
    "Lang_07_Reserved" nvarchar(255),
    "Lang_08_Reserved" nvarchar(255),
    "DefinitionSetVersion_Id" int
);

CREATE TABLE "ConfigurationItemVisibility" (
    "Id" INTEGER PRIMARY KEY,
    "Name" nvarchar(255),
    "Description" nvarchar(255),
    "Lang_01_Es_es" nvarchar(255),
    "Lang_02_EN_us" nvarchar(255),
    "Lang_03_TR_tr" nvarchar(255),
    "Lang_04_FR_fr" nvarchar(255),
    "Lang_05_DE_de" nvarchar(255),
    "Lang_06_PT_pt" nvarchar(255),
    "Lang_07_Reserved" nvarchar(255),
    "Lang_08_Reserved" nvarchar(255),
    "DefinitionSetVersion_Id" int,
    "ConfigurationItem_Id" int
);

CREATE TABLE "DataBase" (
    "Id" INTEGER PRIMARY KEY,
    "LastGeneration" datetime,
    "Status" nvarchar(255),
    "Version" nvarchar(255)
);

CREATE TABLE "FirmwareCombination" (
    "Id" INTEGER PRIMARY KEY,
    "Name" nvarchar(255),
    "CheckVsRelay" bit NOT NULL DEFAULT 0,
    "FirmwareSetVersion_Id" int
);

CREATE TABLE "ConfigurationInformation" (
    "Id" INTEGER PRIMARY KEY,
    "BusinessType" int,
    "FirstCriterionPosition" int,
    "InitPosition" int,
    "Size" int,
    "DefinitionSetVersion_Id" int
);

CREATE TABLE "Input" (
    "Id" INTEGER PRIMARY KEY,
    "Name" nvarchar(255),
    "Description" nvarchar(255),
    "Position" int NOT NULL DEFAULT 0,
    "Guid" uniqueidentifier,
    "Lang_01_Es_es" nvarchar(255),
    "Lang_02_EN_us" nvarchar(255),
    "Lang_03_TR_tr" nvarchar(255),
    "Lang_04_FR_fr" nvarchar(255),
    "Lang_05_DE_de" nvarchar(255),
    "Lang_06_PT_pt" nvarchar(255),
    "Lang_07_Reserved" nvarchar(255),
    "Lang_08_Reserved" nvarchar(255),
    "CommandIndexName" nvarchar(255),
    "CommandReadConfigName" nvarchar(255),
    "CommandWriteConfigName" nvarchar(255),
    "CommandConfirmConfigName" nvarchar(255),
    "ModbusAddressConfig" int,
    "DefaultName" nvarchar(255),
    "DefinitionSetVersion_Id" int
);

CREATE TABLE "Channel" (
    "Id" INTEGER PRIMARY KEY,
    "Name" nvarchar(255),
    "Position" int NOT NULL DEFAULT 0,
    "ColorA" tinyint NOT NULL DEFAULT 0,
    "ColorR" tinyint NOT NULL DEFAULT 0,
    "ColorG" tinyint NOT NULL DEFAULT 0,
    "ColorB" tinyint NOT NULL DEFAULT 0,
    "Type" nvarchar(255),
    "Lang_01_Es_es" nvarchar(255),
    "Lang_02_EN_us" nvarchar(255),
    "Lang_03_TR_tr" nvarchar(255),
    "Lang_04_FR_fr" nvarchar(255),
    "Lang_05_DE_de" nvarchar(255),
    "Lang_06_PT_pt" nvarchar(255),
    "Lang_07_Reserved" nvarchar(255),
    "Lang_08_Reserved" nvarchar(255),
    "CommandIndexName" nvarchar(255),
    "CommandReadConfigName" nvarchar(255),
    "CommandWriteConfigName" nvarchar(255),
    "CommandConfirmConfigName" nvarchar(255),
    "ModbusAddressConfig" int,
    "DefaultState" uniqueidentifier,
    "DefaultStateBit" uniqueidentifier,
    "Guid" uniqueidentifier,
    "Index" int,
    "DefinitionSetVersion_Id" int
);

CREATE TABLE "DemandChannel" (
    "Id" INTEGER PRIMARY KEY,
    "Name" nvarchar(255),
    "Position" int NOT NULL DEFAULT 0,
    "ColorA" tinyint NOT NULL DEFAULT 0,
    "ColorR" tinyint NOT NULL DEFAULT 0,
    "ColorG" tinyint NOT NULL DEFAULT 0,
    "ColorB" tinyint NOT NULL DEFAULT 0,
    "Unity" nvarchar(255),
    "Lang_01_Es_es" nvarchar(255),
    "Lang_02_EN_us" nvarchar(255),
    "Lang_03_TR_tr" nvarchar(255),
    "Lang_04_FR_fr" nvarchar(255),
    "Lang_05_DE_de" nvarchar(255),
    "Lang_06_PT_pt" nvarchar(255),
    "Lang_07_Reserved" nvarchar(255),
    "Lang_08_Reserved" nvarchar(255),
    "DefinitionSetVersion_Id" int
);

CREATE TABLE "Counter" (
    "Id" INTEGER PRIMARY KEY,
    "Name" nvarchar(255),
    "Description" nvarchar(255),
    "Position" int NOT NULL DEFAULT 0,
    "Key" nvarchar(255),
    "ModbusAdress" smallint,
    "SizeType" int NOT NULL DEFAULT 0,
    "CommandReadName" nvarchar(255),
    "CommandWriteName" nvarchar(255),
    "Decimal" int,
    "Lang_01_Es_es" nvarchar(255),
    "Lang_02_EN_us" nvarchar(255),
    "Lang_03_TR_tr" nvarchar(255),
    "Lang_04_FR_fr" nvarchar(255),
    "Lang_05_DE_de" nvarchar(255),
    "Lang_06_PT_pt" nvarchar(255),
    "Lang_07_Reserved" nvarchar(255),
    "Lang_08_Reserved" nvarchar(255),
    "GuidMaster" uniqueidentifier,
    "ProfileId" nvarchar(255),
    "Guid" uniqueidentifier,
    "DefinitionSetVersion_Id" int,
    "CounterUnit_Id" int,
    "CounterGroup_Id" int
);

CREATE TABLE "CounterUnit" (
    "Id" INTEGER PRIMARY KEY,
    "Unit" nvarchar(255),
    "Lang_01_Es_es" nvarchar(255),
    "Lang_02_EN_us" nvarchar(255),
    "Lang_03_TR_tr" nvarchar(255),
    "Lang_04_FR_fr" nvarchar(255),
    "Lang_05_DE_de" nvarchar(255),
    "Lang_06_PT_pt" nvarchar(255),
    "Lang_07_Reserved" nvarchar(255),
    "Lang_08_Reserved" nvarchar(255)
);

CREATE TABLE "TableInformation" (
    "Id" INTEGER PRIMARY KEY,
    "Tables" int NOT NULL DEFAULT 0,
    "DefinitionSetVersion_Id" int
);

CREATE TABLE "SettingItemEnumRule" (
    "Id" INTEGER PRIMARY KEY,
    "Enabled" bit NOT NULL DEFAULT 0,
    "DefinitionSetVersion_Id" int,
    "SettingItemEnum_Id" int,
    "SettingItem_Id" int,
    "SettingEnumItem_Id" int
);

CREATE TABLE "CurveInformation" (
    "Id" INTEGER PRIMARY KEY,
    "CurveType" int NOT NULL DEFAULT 0,
    "DefinitionSetVersion_Id" int
);

CREATE TABLE "MeasureGroup" (
    "Id" INTEGER PRIMARY KEY,
    "Name" nvarchar(255),
    "Description" nvarchar(255),
    "Position" int NOT NULL DEFAULT 0,
    "CommandName" nvarchar(255),
    "ModbusAddres" int NOT NULL DEFAULT 0,
    "ProductionEquipmentVersion_Id" int
);

CREATE TABLE "StateGroup" (
    "Id" INTEGER PRIMARY KEY,
    "Name" nvarchar(255),
    "Description" nvarchar(255),
    "Position" int NOT NULL DEFAULT 0,
    "CommandName" nvarchar(255),
    "ModbusAddres" int NOT NULL DEFAULT 0,
    "ProductionEquipmentVersion_Id" int
);

CREATE TABLE "CounterGroup" (
    "Id" INTEGER PRIMARY KEY,
    "Name" nvarchar(255),
    "Description" nvarchar(255),
    "Position" int NOT NULL DEFAULT 0,
    "CommandName" nvarchar(255),
    "ModbusAddress" int NOT NULL DEFAULT 0,
    "ProductionEquipmentVersion_Id" int
);

CREATE TABLE "SettingItemRangeIp" (
    "Id" INTEGER PRIMARY KEY,
    "Min" integer,
    "Max" integer,
    "Default" integer
);

CREATE TABLE "ConfigurationAtom" (
    "Id" INTEGER PRIMARY KEY,
    "Name" nvarchar(255),
    "Description" nvarchar(255),
    "Position" int NOT NULL DEFAULT 0,
    "Criterion" int NOT NULL DEFAULT 0,
    "IsHidden" bit NOT NULL DEFAULT 0,
    "Visibility" bit NOT NULL DEFAULT 0,
    "Type" int NOT NULL DEFAULT 0,
    "LevelAcces" int,
    "Lang_01_ES_es" nvarchar(255),
    "Lang_02_EN_us" nvarchar(255),
    "Lang_03_TR_tr" nvarchar(255),
    "Lang_04_FR_fr" nvarchar(255),
    "Lang_05_DE_de" nvarchar(255),
    "Lang_06_PT_pt" nvarchar(255),
    "Lang_07_Reserved" nvarchar(255),
    "Lang_08_Reserved" nvarchar(255),
    "DefinitionSetVersion_Id" int
);

CREATE TABLE "ConfigurationAtomItem" (
    "Id" INTEGER PRIMARY KEY,
    "Name" nvarchar(255),
    "Description" nvarchar(255),
    "Position" int NOT NULL DEFAULT 0,
    "Visibility" bit NOT NULL DEFAULT 0,
    "Guid" uniqueidentifier,
    "CommandNameRead" nvarchar(255),
    "Address" int NOT NULL DEFAULT 0,
    "CommandNameWrite" nvarchar(255),
    "Lang_01_ES_es" nvarchar(255),
    "Lang_02_EN_us" nvarchar(255),
    "Lang_03_TR_tr" nvarchar(255),
    "Lang_04_FR_fr" nvarchar(255),
    "IsHidden" bit NOT NULL DEFAULT 0,
    "Type" int NOT NULL DEFAULT 0,
    "DefaultCustomName" nvarchar(255),
    "DefaultStateOne" int,
    "DefaultStateTwo" int,
    "DefaultStateThree" int,
    "DefaultStateFour" int,
    "DefaultBitOne" int,
    "DefaultBitTwo" int,
    "DefaultBitThree" int,
    "DefaultBitFour" int,
    "DefaultLogicGate" int,
    "DefaultOperation" int,
    "DefaultPeriod" integer,
    "DefaultTimeUp" integer,
    "IndexPosition" int,
    "DefaultLDPCurentLevel" int,
    "DefaultLDPInterval" int,
    "Lang_05_DE_de" nvarchar(255),
    "Lang_06_PT_pt" nvarchar(255),
    "Lang_07_Reserved" nvarchar(255),
    "Lang_08_Reserved" nvarchar(255),
    "DefaultNotValueInputLogic1" bit,
    "DefaultNotValueInputLogic2" bit,
    "DefaultNotValueInputLogic3" bit,
    "DefaultNotValueInputLogic4" bit,
    "GuidMaster" uniqueidentifier,
    "CommandNameConfirm" nvarchar(255),
    "CustomName" bit,
    "IsLockOperation" bit,
    "ConfigurationAtom_Id" int,
    "State_Id" int
);

CREATE TABLE "ConfigurationAtomSubItem" (
    "Id" INTEGER PRIMARY KEY,
    "Name" nvarchar(255),
    "Description" nvarchar(255),
    "Length" int NOT NULL DEFAULT 0,
    "Min" decimal,
    "Max" decimal,
    "Decimals" decimal,
    "Default" decimal,
    "ScreenType" int NOT NULL DEFAULT 0,
    "Lang_01_ES_es" nvarchar(255),
    "Lang_02_EN_us" nvarchar(255),
    "Lang_03_TR_tr" nvarchar(255),
    "Lang_04_FR_fr" nvarchar(255),
    "IsHidden" bit NOT NULL DEFAULT 0,
    "Position" int,
    "StreamPosition" int,
    "PermissionLevel" int,
    "DefaultText" nvarchar(255),
    "DefaultLong" int,
    "Guid" uniqueidentifier,
    "Lang_05_DE_de" nvarchar(255),
    "Lang_06_PT_pt" nvarchar(255),
    "Lang_07_Reserved" nvarchar(255),
    "Lang_08_Reserved" nvarchar(255),
    "SubGroupName" nvarchar(255),
    "GuidMaster" uniqueidentifier,
    "Type" int,
    "DefinitionSetVersion_Id" int,
    "ConfigurationAtomItem_Id" int,
    "SettingEnumItem_Id" int,
    "SettingEnum_Id" int,
    "ConfigurationAtomSubItemUnit_Id" int
);

CREATE TABLE "ConfigurationAtomSubItemUnit" (
    "Id" INTEGER PRIMARY KEY,
    "Unit" nvarchar(255),
    "Lang_01_ES_es" nvarchar(255),
    "Lang_02_EN_us" nvarchar(255),
    "Lang_03_TR_tr" nvarchar(255),
    "Lang_04_FR_fr" nvarchar(255),
    "Lang_05_DE_de" nvarchar(255),
    "Lang_06_PT_pt" nvarchar(255),
    "Lang_07_Reserved" nvarchar(255),
    "Lang_08_Reserved" nvarchar(255)
);


CREATE TABLE "LogicGateMistached" (
    "Id" INTEGER PRIMARY KEY,
    "LogicGate_Id" int,
    "SubOperation_Id" int
);

CREATE TABLE "SettingGuidCorresp" (
    "Id" INTEGER PRIMARY KEY,
    "Guid" uniqueidentifier NOT NULL,
    "GuidMaster" uniqueidentifier NOT NULL
);

CREATE TABLE "SettingItemGuidCorresp" (
    "Id" INTEGER PRIMARY KEY,
    "Guid" uniqueidentifier NOT NULL,
    "GuidMaster" uniqueidentifier NOT NULL
);

CREATE TABLE "ProtocolSetting" (
    "Id" INTEGER PRIMARY KEY,
    "Name" nvarchar(255),
    "Description" nvarchar(255),
    "Position" int NOT NULL DEFAULT 0,
    "Visible" bit NOT NULL DEFAULT 0,
    "Guid" uniqueidentifier NOT NULL,
    "Type" int,
    "SubType" nvarchar(255),
    "Protocol" nvarchar(255),
    "Rows" int NOT NULL DEFAULT 0,
    "RowsPerRequest" int,
    "PositionOffset" int,
    "ModbusAdress" int,
    "CommandIndexName" nvarchar(255),
    "CommandNameRead" nvarchar(255),
    "CommandNameWrite" nvarchar(255),
    "CommandConfirmConfigName" nvarchar(255),
    "Lang_01_Es_es" nvarchar(255),
    "Lang_02_EN_us" nvarchar(255),
    "Lang_03_TR_tr" nvarchar(255),
    "Lang_04_FR_fr" nvarchar(255),
    "Lang_05_DE_de" nvarchar(255),
    "Lang_06_PT_pt" nvarchar(255),
    "Lang_07_Reserved" nvarchar(255),
    "Lang_08_Reserved" nvarchar(255),
    "DefinitionSetVersion_Id" int
);

CREATE TABLE "ProtocolSettingItem" (
    "Id" INTEGER PRIMARY KEY,
    "Name" nvarchar(255),
    "Visible" bit NOT NULL DEFAULT 0,
    "Guid" uniqueidentifier NOT NULL,
    "Description" nvarchar(255),
    "Position" int NOT NULL DEFAULT 0,
    "PositionStream" int NOT NULL DEFAULT 0,
    "Type" int NOT NULL DEFAULT 0,
    "MaxIntSigned" integer,
    "MinIntSigned" integer,
    "MaxIntUnSigned" integer,
    "MinIntUnSigned" integer,
    "IntBytes" int,
    "EnumChild" bit NOT NULL DEFAULT 0,
    "EnumNullable" bit NOT NULL DEFAULT 0,
    "EnumEntity" nvarchar(255),
    "IsEnumRel" bit NOT NULL DEFAULT 0,
    "EnumEntityRelation" nvarchar(255),
    "EnumEntityRelationPositions" nvarchar(255),
    "EntityKeyField" nvarchar(255),
    "ProtocolSetting_Id" int,
    "ProtocolSettingEnum_Id" int
);

CREATE TABLE "ProtocolSettingEnum" (
    "Id" INTEGER PRIMARY KEY,
    "Name" nvarchar(255),
    "Guid" uniqueidentifier NOT NULL
);

CREATE TABLE "ProtocolSettingEnumItem" (
    "Id" INTEGER PRIMARY KEY,
    "Name" nvarchar(255),
    "Position" int NOT NULL DEFAULT 0,
    "Value" int NOT NULL DEFAULT 0,
    "Visible" bit NOT NULL DEFAULT 0,
    "Guid" uniqueidentifier NOT NULL,
    "EnumChild" uniqueidentifier,
    "EnumChildDefault" uniqueidentifier,
    "Lang_01_Es_es" nvarchar(255),
    "Lang_02_EN_us" nvarchar(255),
    "Lang_03_TR_tr" nvarchar(255),
    "Lang_04_FR_fr" nvarchar(255),
    "Lang_05_DE_de" nvarchar(255),
    "Lang_06_PT_pt" nvarchar(255),
    "Lang_07_Reserved" nvarchar(255),
    "Lang_08_Reserved" nvarchar(255),
    "ProtocolSettingEnum_Id" int
);

CREATE TABLE "StateConfigurationGroup" (
    "Id" INTEGER PRIMARY KEY,
    "Name" nvarchar(255),
    "Description" nvarchar(255),
    "Position" int NOT NULL DEFAULT 0,
    "Guid" uniqueidentifier,
    "Lang_01_ES_es" nvarchar(255),
    "Lang_02_EN_us" nvarchar(255),
    "Lang_03_TR_tr" nvarchar(255),
    "Lang_04_FR_fr" nvarchar(255),
    "Lang_05_DE_de" nvarchar(255),
    "Lang_06_PT_pt" nvarchar(255),
    "Lang_07_Reserved" nvarchar(255),
    "Lang_08_Reserved" nvarchar(255),
    "ProductionEquipmentVersion_Id" int
);

CREATE TABLE "ProtocolSettingItemDefault" (
    "Id" INTEGER PRIMARY KEY,
    "Position" int NOT NULL DEFAULT 0,
    "DefaultIntSigned" integer,
    "DefaultIntUnsigned" integer,
    "DefaultEntity" uniqueidentifier,
    "DefaultEntityChild" uniqueidentifier,
    "DefaultFloat" decimal,
    "DefaultProtocolSettingEnum" uniqueidentifier,
    "DefaultProtocolSettingEnumItem" uniqueidentifier,
    "FieldPosition" int,
    "ProtocolSettingItem_Id" int
);

CREATE TABLE "SettingGroup" (
    "Id" INTEGER PRIMARY KEY,
    "Name" nvarchar(255),
    "Description" nvarchar(255),
    "Position" int NOT NULL DEFAULT 0,
    "Lang_01_Es_es" nvarchar(255),
    "Lang_02_EN_us" nvarchar(255),
    "Lang_03_TR_tr" nvarchar(255),
    "Lang_04_FR_fr" nvarchar(255),
    "Lang_05_DE_de" nvarchar(255),
    "Lang_06_PT_pt" nvarchar(255),
    "Lang_07_Reserved" nvarchar(255),
    "Lang_08_Reserved" nvarchar(255),
    "ProductionEquipmentVersion_Id" int
);

CREATE TABLE "HMIButton" (
    "Id" INTEGER PRIMARY KEY,
    "Guid" uniqueidentifier NOT NULL,
    "Visible" bit NOT NULL DEFAULT 0,
    "Name" nvarchar(255),
    "Description" nvarchar(255),
    "Position" int NOT NULL DEFAULT 0,
    "Image" nvarchar(255),
    "Lang_01_Es_es" nvarchar(255),
    "Lang_02_EN_us" nvarchar(255),
    "Lang_03_TR_tr" nvarchar(255),
    "Lang_04_FR_fr" nvarchar(255),
    "Lang_05_DE_de" nvarchar(255),
    "Lang_06_PT_pt" nvarchar(255),
    "Lang_07_Reserved" nvarchar(255),
    "Lang_08_Reserved" nvarchar(255),
    "CommandIndexName" nvarchar(255),
    "CommandReadConfigName" nvarchar(255),
    "CommandWriteConfigName" nvarchar(255),
    "CommandConfirmConfigName" nvarchar(255),
    "ModbusAddressConfig" int,
    "DefaultManeuver" uniqueidentifier,
    "DefinitionSetVersion_Id" int,
    "HMIButtonGroup_Id" int
);

CREATE TABLE "HMIButtonGroup" (
    "Id" INTEGER PRIMARY KEY,
    "Name" nvarchar(255),
    "Position" int NOT NULL DEFAULT 0,
    "Guid" uniqueidentifier NOT NULL,
    "Description" nvarchar(255),
    "Visible" bit NOT NULL DEFAULT 0,
    "Lang_01_Es_es" nvarchar(255),
    "Lang_02_EN_us" nvarchar(255),
    "Lang_03_TR_tr" nvarchar(255),
    "Lang_04_FR_fr" nvarchar(255),
    "Lang_05_DE_de" nvarchar(255),
    "Lang_06_PT_pt" nvarchar(255),
    "Lang_07_Reserved" nvarchar(255),
    "Lang_08_Reserved" nvarchar(255),
    "ProductionEquipmentVersion_Id" int
);

CREATE TABLE "MeasureConfigurationGroup" (
    "Id" INTEGER PRIMARY KEY,
    "Name" nvarchar(255),
    "Description" nvarchar(255),
    "Position" int NOT NULL DEFAULT 0,
    "Guid" uniqueidentifier,
    "Lang_01_ES_es" nvarchar(255),
    "Lang_02_EN_us" nvarchar(255),
    "Lang_03_TR_tr" nvarchar(255),
    "Lang_04_FR_fr" nvarchar(255),
    "Lang_05_DE_de" nvarchar(255),
    "Lang_06_PT_pt" nvarchar(255),
    "Lang_07_Reserved" nvarchar(255),
    "Lang_08_Reserved" nvarchar(255),
    "ProductionEquipmentVersion_Id" int
);

CREATE TABLE "ProductionEquipmentVersionLanguages" (
    "ProductionEquipmentVersion_Id" int NOT NULL,
    "Language_Id" int NOT NULL,
    PRIMARY KEY ("ProductionEquipmentVersion_Id", "Language_Id")
);

CREATE TABLE "FirmwareSetVersionFirmwares" (
    "FirmwareSetVersion_Id" int NOT NULL,
    "Firmware_Id" int NOT NULL,
    PRIMARY KEY ("FirmwareSetVersion_Id", "Firmware_Id")
);

CREATE TABLE "StructureModbusMapVersions" (
    "Structure_Id" int NOT NULL,
    "ModbusMapVersion_Id" int NOT NULL,
    PRIMARY KEY ("Structure_Id", "ModbusMapVersion_Id")
);

CREATE TABLE "ChannelTranslations" (
    "Channel_Id" int NOT NULL,
    "Translation_Id" int NOT NULL,
    PRIMARY KEY ("Channel_Id", "Translation_Id")
);

CREATE TABLE "CounterTranslations" (
    "Counter_Id" int NOT NULL,
    "Translation_Id" int NOT NULL,
    PRIMARY KEY ("Counter_Id", "Translation_Id")
);

CREATE TABLE "DemandChannelTranslations" (
    "DemandChannel_Id" int NOT NULL,
    "Translation_Id" int NOT NULL,
    PRIMARY KEY ("DemandChannel_Id", "Translation_Id")
);

CREATE TABLE "InputTranslations" (
    "Input_Id" int NOT NULL,
    "Translation_Id" int NOT NULL,
    PRIMARY KEY ("Input_Id", "Translation_Id")
);

CREATE TABLE "EquipmentEventTranslations" (
    "EquipmentEvent_Id" int NOT NULL,
    "Translation_Id" int NOT NULL,
    PRIMARY KEY ("EquipmentEvent_Id", "Translation_Id")
);

CREATE TABLE "MeasureTranslations" (
    "Measure_Id" int NOT NULL,
    "Translation_Id" int NOT NULL,
    PRIMARY KEY ("Measure_Id", "Translation_Id")
);

CREATE TABLE "SettingEnumItemTranslations" (
    "SettingEnumItem_Id" int NOT NULL,
    "Translation_Id" int NOT NULL,
    PRIMARY KEY ("SettingEnumItem_Id", "Translation_Id")
);

CREATE TABLE "SettingItemEnumTranslations" (
    "SettingItemEnum_Id" int NOT NULL,
    "Translation_Id" int NOT NULL,
    PRIMARY KEY ("SettingItemEnum_Id", "Translation_Id")
);

CREATE TABLE "SettingItemTranslations" (
    "SettingItem_Id" int NOT NULL,
    "Translation_Id" int NOT NULL,
    PRIMARY KEY ("SettingItem_Id", "Translation_Id")
);

CREATE TABLE "SettingTranslations" (
    "Setting_Id" int NOT NULL,
    "Translation_Id" int NOT NULL,
    PRIMARY KEY ("Setting_Id", "Translation_Id")
);

CREATE TABLE "StateTranslations" (
    "State_Id" int NOT NULL,
    "Translation_Id" int NOT NULL,
    PRIMARY KEY ("State_Id", "Translation_Id")
);

CREATE TABLE "ConfigurationTranslations" (
    "Configuration_Id" int NOT NULL,
    "Translation_Id" int NOT NULL,
    PRIMARY KEY ("Configuration_Id", "Translation_Id")
);

CREATE TABLE "ConfigurationItemTranslations" (
    "ConfigurationItem_Id" int NOT NULL,
    "Translation_Id" int NOT NULL,
    PRIMARY KEY ("ConfigurationItem_Id", "Translation_Id")
);

CREATE TABLE "CounterUnitTranslations" (
    "CounterUnit_Id" int NOT NULL,
    "Translation_Id" int NOT NULL,
    PRIMARY KEY ("CounterUnit_Id", "Translation_Id")
);

CREATE TABLE "EquipmentEventAssociationTranslations" (
    "EquipmentEventAssociation_Id" int NOT NULL,
    "Translation_Id" int NOT NULL,
    PRIMARY KEY ("EquipmentEventAssociation_Id", "Translation_Id")
);

CREATE TABLE "EquipmentEventUnitTranslations" (
    "EquipmentEventUnit_Id" int NOT NULL,
    "Translation_Id" int NOT NULL,
    PRIMARY KEY ("EquipmentEventUnit_Id", "Translation_Id")
);

CREATE TABLE "FeatureTranslations" (
    "Feature_Id" int NOT NULL,
    "Translation_Id" int NOT NULL,
    PRIMARY KEY ("Feature_Id", "Translation_Id")
);

CREATE TABLE "FeatureValueTranslations" (
    "FeatureValue_Id" int NOT NULL,
    "Translation_Id" int NOT NULL,
    PRIMARY KEY ("FeatureValue_Id", "Translation_Id")
);

CREATE TABLE "LogicGateTranslations" (
    "LogicGate_Id" int NOT NULL,
    "Translation_Id" int NOT NULL,
    PRIMARY KEY ("LogicGate_Id", "Translation_Id")
);

CREATE TABLE "ManeuverTranslations" (
    "Maneuver_Id" int NOT NULL,
    "Translation_Id" int NOT NULL,
    PRIMARY KEY ("Maneuver_Id", "Translation_Id")
);

CREATE TABLE "MeasureUnitTranslations" (
    "MeasureUnit_Id" int NOT NULL,
    "Translation_Id" int NOT NULL,
    PRIMARY KEY ("MeasureUnit_Id", "Translation_Id")
);

CREATE TABLE "StateItemTranslations" (
    "StateItem_Id" int NOT NULL,
    "Translation_Id" int NOT NULL,
    PRIMARY KEY ("StateItem_Id", "Translation_Id")
);

-- SettingItemEnumRule1 holds the same rules as SettingItemEnumRule, by raw ids.
CREATE VIEW "SettingItemEnumRule1" AS
    SELECT "Id", "Enabled", "SettingItemEnum_Id" AS "SettingItemEnum", "SettingItem_Id" AS "SettingItem",
           "SettingEnumItem_Id" AS "SettingEnumItem", "DefinitionSetVersion_Id" AS "DefinitionSetVersion"
    FROM "SettingItemEnumRule";


-- Version of this database (the options window shows it).

INSERT INTO "DataBase" ("Id", "LastGeneration", "Status", "Version") VALUES (1, '2020-01-01 00:00:00', 'Released', '1.0');

-- Languages of the translations.

INSERT INTO "Language" ("Id", "Name", "Culture") VALUES (1, 'Spanish', 'es-ES');
INSERT INTO "Language" ("Id", "Name", "Culture") VALUES (2, 'English', 'en-US');
INSERT INTO "Language" ("Id", "Name", "Culture") VALUES (3, 'Turkish', 'tr-TR');

-- The relay model, its feature set (ordering code), firmware and Modbus map.

INSERT INTO "ProductionEquipment" ("Id", "Name", "Description", "Alias", "AllowGeneric") VALUES (1, 'SIAF', 'Overcurrent protection relay', 'SIAF', 0);
INSERT INTO "FeatureSet" ("Id", "Name", "Description") VALUES (1, 'SIAF', 'Ordering code of SIAF');
INSERT INTO "FeatureSetVersion" ("Id", "LargerVersion", "SmallVersion", "FixVersion", "CreationDate", "FeatureSet_Id") VALUES (1, 1, 0, 0, '2020-01-01 00:00:00', 1);
INSERT INTO "Feature" ("Id", "Name", "Position", "FeatureSetVersion_Id") VALUES (1, 'Model', 1, 1);
INSERT INTO "Feature" ("Id", "Name", "Position", "FeatureSetVersion_Id") VALUES (2, 'Frequency', 2, 1);
INSERT INTO "FeatureValue" ("Id", "Value", "Description", "IsHidden", "CurveHelpOne", "Feature_Id") VALUES (1, '1', 'Overcurrent', 0, 1, 1);
INSERT INTO "FeatureValue" ("Id", "Value", "Description", "IsHidden", "CurveHelpOne", "Feature_Id") VALUES (2, '2', 'Overcurrent and earth fault', 0, 2, 1);
INSERT INTO "FeatureValue" ("Id", "Value", "Description", "IsHidden", "Feature_Id") VALUES (3, '5', '50 Hz', 0, 2);
INSERT INTO "FeatureValue" ("Id", "Value", "Description", "IsHidden", "Feature_Id") VALUES (4, '6', '60 Hz', 0, 2);
INSERT INTO "FirmwareSet" ("Id", "Name", "Description") VALUES (1, 'SIAF', 'Firmware of SIAF');
INSERT INTO "FirmwareSetVersion" ("Id", "LargerVersion", "SmallVersion", "FixVersion", "CreationDate", "FirmwareSet_Id") VALUES (1, 1, 0, 0, '2020-01-01 00:00:00', 1);
INSERT INTO "Firmware" ("Id", "Name", "Description", "Position", "InternalVersion", "IsVector") VALUES (1, '1.00', 'Protection', 1, '1.00', 0);
INSERT INTO "Firmware" ("Id", "Name", "Description", "Position", "InternalVersion", "IsVector") VALUES (2, '1.00', 'Communication', 2, '1.00', 0);
INSERT INTO "FirmwareSetVersionFirmwares" ("FirmwareSetVersion_Id", "Firmware_Id") VALUES (1, 1);
INSERT INTO "FirmwareSetVersionFirmwares" ("FirmwareSetVersion_Id", "Firmware_Id") VALUES (1, 2);
INSERT INTO "FirmwareCombination" ("Id", "Name", "CheckVsRelay", "FirmwareSetVersion_Id") VALUES (1, '1.00 - 1.00', 1, 1);
INSERT INTO "ModbusMap" ("Id", "Name", "Description") VALUES (1, 'SIAF', 'Modbus map of SIAF');
INSERT INTO "ModbusMapVersion" ("Id", "LargerVersion", "SmallVersion", "FixVersion", "CreationDate", "ModbusMap_Id") VALUES (1, 1, 0, 0, '2020-01-01 00:00:00', 1);
INSERT INTO "ModbusMapFunction" ("Id", "Name", "Description", "Function") VALUES (1, 'Read', 'Read holding registers', 3);
INSERT INTO "ModbusMapFunction" ("Id", "Name", "Description", "Function") VALUES (2, 'Write', 'Write multiple registers', 16);
INSERT INTO "ModbusMapOperation" ("Id", "Name", "Description", "Operation", "Read") VALUES (1, 'String', 'String', 0, 1);
INSERT INTO "ModbusMapOperation" ("Id", "Name", "Description", "Operation", "Read") VALUES (2, 'Int32', 'Int32', 1, 1);
INSERT INTO "ModbusMapOperation" ("Id", "Name", "Description", "Operation", "Read") VALUES (3, 'ASCII/Float', 'ASCII/Float', 2, 0);
INSERT INTO "ModbusMapOperation" ("Id", "Name", "Description", "Operation", "Read") VALUES (4, 'Int16', 'Int16', 3, 1);
INSERT INTO "ModbusMapOperation" ("Id", "Name", "Description", "Operation", "Read") VALUES (5, 'Bytes/UShort', 'Bytes/UShort', 4, 1);
INSERT INTO "ModbusMapOperation" ("Id", "Name", "Description", "Operation", "Read") VALUES (6, 'Byte', 'Byte', 5, 1);
INSERT INTO "ModbusMapOperation" ("Id", "Name", "Description", "Operation", "Read") VALUES (7, '6', '6', 6, 1);
INSERT INTO "ModbusMapOperation" ("Id", "Name", "Description", "Operation", "Read") VALUES (8, '7', '7', 7, 1);
INSERT INTO "ModbusMapOperation" ("Id", "Name", "Description", "Operation", "Read") VALUES (9, 'UInt32', 'UInt32', 8, 1);
INSERT INTO "ModbusMapOperation" ("Id", "Name", "Description", "Operation", "Read") VALUES (10, 'UInt16', 'UInt16', 9, 1);
INSERT INTO "ModbusMapOperation" ("Id", "Name", "Description", "Operation", "Read") VALUES (11, 'UInt16Reverse', 'UInt16Reverse', 10, 1);
INSERT INTO "ModbusMapOperation" ("Id", "Name", "Description", "Operation", "Read") VALUES (12, 'Int16Reverse', 'Int16Reverse', 11, 1);
INSERT INTO "ModbusMapOperation" ("Id", "Name", "Description", "Operation", "Read") VALUES (13, '12', '12', 12, 1);
INSERT INTO "ModbusMapOperation" ("Id", "Name", "Description", "Operation", "Read") VALUES (14, 'Int32Chop', 'Int32Chop', 13, 1);
INSERT INTO "ModbusMapOperation" ("Id", "Name", "Description", "Operation", "Read") VALUES (15, 'Int64', 'Int64', 14, 1);
INSERT INTO "ModbusMapOperation" ("Id", "Name", "Description", "Operation", "Read") VALUES (16, 'DateTime', 'DateTime', 15, 1);

-- Modbus map commands: the identification block 0x0000-0x004F as in the main database, the others in 16-register blocks from 0x0100 (see the relay register image).

INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (1, 'CommandIdentify', 'Identify', 0, 0, 0, 28, 56, 1000, 0, 0, 1, 1, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (2, 'CommandEquipmentAlias', 'EquipmentAlias', 0, 32, 0, 8, 16, 1000, 0, 0, 1, 1, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (3, 'CommandEquipmentName', 'EquipmentName', 0, 0, 0, 28, 56, 1000, 0, 0, 1, 1, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (4, 'CommandSerialNumber', 'SerialNumber', 0, 8, 0, 8, 16, 1000, 0, 0, 1, 1, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (5, 'CommandIdentifyWifiProtocol', 'IdentifyWifiProtocol', 0, 48, 0, 1, 2, 1000, 0, 0, 1, 10, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (6, 'CommandInitSesion', 'InitSesion', 0, 64, 0, 2, 4, 1000, 0, 0, 2, 2, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (7, 'CommandInitSesionEncrypt', 'InitSesionEncrypt', 0, 66, 0, 4, 8, 1000, 0, 0, 2, 2, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (8, 'CommandLevelAccess', 'LevelAccess', 1, 0, 0, 1, 2, 1000, 0, 0, 1, 10, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (9, 'CommandPermissions', 'Permissions', 1, 16, 0, 1, 2, 1000, 0, 0, 1, 10, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (10, 'CommandReset', 'Reset', 1, 32, 0, 1, 2, 1000, 0, 0, 2, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (11, 'CommandStopSimulation', 'StopSimulation', 1, 48, 0, 1, 2, 1000, 0, 0, 2, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (12, 'CommandDateTimeRead', 'DateTimeRead', 1, 64, 0, 5, 10, 1000, 0, 0, 1, 16, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (13, 'CommandDateTimeWrite', 'DateTimeWrite', 1, 64, 0, 5, 10, 1000, 0, 0, 2, 7, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (14, 'CommandMeasures', 'Measures', 1, 96, 0, 4, 8, 1000, 0, 0, 1, 2, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (15, 'CommandStates', 'States', 1, 112, 0, 1, 2, 1000, 0, 0, 1, 10, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (16, 'CommandCounterRead', 'CounterRead', 1, 128, 0, 2, 4, 1000, 0, 0, 1, 2, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (17, 'CommandCounterWrite', 'CounterWrite', 1, 144, 0, 2, 4, 1000, 0, 0, 2, 1, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (18, 'CommandCounterIndex', 'CounterIndex', 1, 160, 0, 1, 2, 1000, 0, 0, 2, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (19, 'CommandTotalEvents', 'TotalEvents', 1, 176, 0, 2, 4, 1000, 0, 0, 1, 10, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (20, 'CommandEventIndex', 'EventIndex', 1, 192, 0, 1, 2, 1000, 0, 0, 2, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (21, 'CommandEvent', 'Event', 1, 208, 0, 10, 20, 1000, 0, 0, 1, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (22, 'CommandEventG', 'EventG', 16, 0, 0, 20, 40, 1000, 0, 0, 1, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (23, 'CommandDeleteEvents', 'DeleteEvents', 1, 240, 0, 1, 2, 1000, 0, 0, 2, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (24, 'CommandFaultEvent', 'FaultEvent', 2, 0, 0, 11, 22, 1000, 0, 0, 1, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (25, 'CommandDeleteFaults', 'DeleteFaults', 2, 16, 0, 1, 2, 1000, 0, 0, 2, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (26, 'CommandNumberDFR', 'NumberDFR', 2, 32, 0, 2, 4, 1000, 0, 0, 1, 10, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (27, 'CommandOscilloIndex', 'OscilloIndex', 2, 48, 0, 1, 2, 1000, 0, 0, 2, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (28, 'CommandOscilloReport', 'OscilloReport', 16, 32, 0, 17, 34, 1000, 0, 0, 1, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (29, 'CommandOscilloReportExtend', 'OscilloReportExtend', 16, 64, 0, 43, 86, 1000, 0, 0, 1, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (30, 'CommandOscilloReportExtendFL', 'OscilloReportExtendFL', 2, 96, 0, 8, 16, 1000, 0, 0, 1, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (31, 'CommandOscilloEventIndex', 'OscilloEventIndex', 2, 112, 0, 1, 2, 1000, 0, 0, 2, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (32, 'CommandOscilloFeatureIndex', 'OscilloFeatureIndex', 2, 128, 0, 1, 2, 1000, 0, 0, 2, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (33, 'CommandOscilloFeature', 'OscilloFeature', 2, 144, 0, 9, 18, 1000, 0, 0, 1, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (34, 'CommandOscilloDataRowIndex', 'OscilloDataRowIndex', 2, 160, 0, 1, 2, 1000, 0, 0, 2, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (35, 'CommandOscilloDataRowA', 'OscilloDataRowA', 2, 176, 0, 10, 20, 1000, 0, 0, 1, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (36, 'CommandOscilloDataRowB', 'OscilloDataRowB', 16, 128, 0, 17, 34, 1000, 0, 0, 1, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (37, 'CommandOscilloDataRowC', 'OscilloDataRowC', 2, 208, 0, 7, 14, 1000, 0, 0, 1, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (38, 'CommandOscilloDataRowD', 'OscilloDataRowD', 2, 224, 0, 8, 16, 1000, 0, 0, 1, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (39, 'CommandOscilloDataRowE', 'OscilloDataRowE', 2, 240, 0, 9, 18, 1000, 0, 0, 1, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (40, 'CommandOscilloDataRowF', 'OscilloDataRowF', 16, 160, 0, 17, 34, 1000, 0, 0, 1, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (41, 'CommandOscilloDataRowG', 'OscilloDataRowG', 16, 192, 0, 34, 68, 1000, 0, 0, 1, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (42, 'CommandDeleteOscillos', 'DeleteOscillos', 3, 32, 0, 1, 2, 1000, 0, 0, 2, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (43, 'CommandDemandIndex', 'DemandIndex', 3, 48, 0, 1, 2, 1000, 0, 0, 2, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (44, 'CommandDemmand', 'Demmand', 3, 64, 0, 16, 32, 1000, 0, 0, 1, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (45, 'CommandDemmandG', 'DemmandG', 17, 0, 0, 32, 64, 1000, 0, 0, 1, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (46, 'CommandDeleteDemands', 'DeleteDemands', 3, 96, 0, 1, 2, 1000, 0, 0, 2, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (47, 'CommandSettingTableIndex', 'SettingTableIndex', 3, 112, 0, 1, 2, 1000, 0, 0, 2, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (48, 'CommandSettingRead', 'SettingRead', 3, 128, 0, 8, 16, 1000, 0, 0, 1, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (49, 'CommandSettingItemRead', 'SettingItemRead', 3, 144, 0, 2, 4, 1000, 0, 0, 1, 2, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (50, 'CommandSettingItemWrite', 'SettingItemWrite', 3, 160, 0, 2, 4, 1000, 0, 0, 2, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (51, 'CommandSettingItemConfirm', 'SettingItemConfirm', 3, 176, 0, 1, 2, 1000, 0, 0, 2, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (52, 'CommandSelectManeuver', 'SelectManeuver', 3, 192, 0, 1, 2, 1000, 0, 0, 2, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (53, 'CommandConfirmManeuver', 'ConfirmManeuver', 3, 208, 0, 1, 2, 1000, 0, 0, 2, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (54, 'CommandConfiguration', 'Configuration', 3, 224, 0, 8, 16, 1000, 0, 0, 1, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (55, 'CommandConfigurationInit', 'ConfigurationInit', 3, 240, 0, 1, 2, 1000, 0, 0, 2, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (56, 'CommandConfigurationEnd', 'ConfigurationEnd', 4, 0, 0, 1, 2, 1000, 0, 0, 2, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (57, 'CommandConfigurationSave', 'ConfigurationSave', 4, 16, 0, 1, 2, 1000, 0, 0, 2, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (58, 'CommandConfigurationWrite', 'ConfigurationWrite', 4, 32, 0, 8, 16, 1000, 0, 0, 2, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (59, 'CommandConfigurationWriteConfirm', 'ConfigurationWriteConfirm', 4, 48, 0, 1, 2, 1000, 0, 0, 2, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (60, 'CommandConfigurationMemory', 'ConfigurationMemory', 4, 64, 0, 8, 16, 1000, 0, 0, 1, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (61, 'CommandConfigurationDescription', 'ConfigurationDescription', 4, 80, 0, 8, 16, 1000, 0, 0, 1, 1, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (62, 'CommandConfigurationMeasures', 'ConfigurationMeasures', 4, 96, 0, 8, 16, 1000, 0, 0, 1, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (63, 'CommandConfigurationMeasuresInit', 'ConfigurationMeasuresInit', 4, 112, 0, 1, 2, 1000, 0, 0, 2, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (64, 'CommandConfigurationOsciloInit', 'ConfigurationOsciloInit', 4, 128, 0, 1, 2, 1000, 0, 0, 2, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (65, 'CommandConfigurationDNP3Init', 'ConfigurationDNP3Init', 4, 144, 0, 1, 2, 1000, 0, 0, 2, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (66, 'CommandConfigurationDNP3AnalogInit', 'ConfigurationDNP3AnalogInit', 4, 160, 0, 1, 2, 1000, 0, 0, 2, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (67, 'CommandConfiguration103Init', 'Configuration103Init', 4, 176, 0, 1, 2, 1000, 0, 0, 2, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (68, 'CommandConfiguration104Init', 'Configuration104Init', 4, 192, 0, 1, 2, 1000, 0, 0, 2, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (69, 'CommandConfigurationReadGeneral', 'ConfigurationReadGeneral', 4, 208, 0, 8, 16, 1000, 0, 0, 1, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (70, 'CommandConfigurationReadCommunication', 'ConfigurationReadCommunication', 4, 224, 0, 8, 16, 1000, 0, 0, 1, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (71, 'CommandConfigurationReadCommunicationHMI', 'ConfigurationReadCommunicationHMI', 4, 240, 0, 8, 16, 1000, 0, 0, 1, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (72, 'CommandConfigurationReadCommunicationWifi', 'ConfigurationReadCommunicationWifi', 5, 0, 0, 8, 16, 1000, 0, 0, 1, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (73, 'CommandConfigurationReadConfiguracionChannel', 'ConfigurationReadConfiguracionChannel', 5, 16, 0, 8, 16, 1000, 0, 0, 1, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (74, 'CommandConfigurationReadDNP3', 'ConfigurationReadDNP3', 5, 32, 0, 8, 16, 1000, 0, 0, 1, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (75, 'CommandConfigurationReadDNP3TCP', 'ConfigurationReadDNP3TCP', 5, 48, 0, 8, 16, 1000, 0, 0, 1, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (76, 'CommandConfigurationReadDNP3Analog', 'ConfigurationReadDNP3Analog', 5, 64, 0, 8, 16, 1000, 0, 0, 1, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (77, 'CommandConfigurationReadDNP3AnalogTCP', 'ConfigurationReadDNP3AnalogTCP', 5, 80, 0, 8, 16, 1000, 0, 0, 1, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (78, 'CommandConfigurationReadDNP3AnalogExtend', 'ConfigurationReadDNP3AnalogExtend', 5, 96, 0, 8, 16, 1000, 0, 0, 1, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (79, 'CommandConfigurationReadDNP3AnalogExtendTCP', 'ConfigurationReadDNP3AnalogExtendTCP', 5, 112, 0, 8, 16, 1000, 0, 0, 1, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (80, 'CommandConfigurationReadDemand', 'ConfigurationReadDemand', 5, 128, 0, 8, 16, 1000, 0, 0, 1, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (81, 'CommandConfigurationReadINPUT', 'ConfigurationReadINPUT', 5, 144, 0, 8, 16, 1000, 0, 0, 1, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (82, 'CommandConfigurationReadMaskEvents', 'ConfigurationReadMaskEvents', 5, 160, 0, 8, 16, 1000, 0, 0, 1, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (83, 'CommandConfigurationReadOscillo', 'ConfigurationReadOscillo', 5, 176, 0, 8, 16, 1000, 0, 0, 1, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (84, 'CommandConfigurationReadOutput', 'ConfigurationReadOutput', 5, 192, 0, 8, 16, 1000, 0, 0, 1, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (85, 'CommandConfigurationReadRelayModel', 'ConfigurationReadRelayModel', 5, 208, 0, 8, 16, 1000, 0, 0, 1, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (86, 'CommandConfigurationReadSNTP', 'ConfigurationReadSNTP', 5, 224, 0, 8, 16, 1000, 0, 0, 1, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (87, 'CommandConfigurationRead103', 'ConfigurationRead103', 5, 240, 0, 8, 16, 1000, 0, 0, 1, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (88, 'CommandConfigurationRead104Binary', 'ConfigurationRead104Binary', 6, 0, 0, 8, 16, 1000, 0, 0, 1, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (89, 'CommandConfigurationRead104Counter', 'ConfigurationRead104Counter', 6, 16, 0, 8, 16, 1000, 0, 0, 1, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (90, 'CommandConfigurationRead104Maneuver', 'ConfigurationRead104Maneuver', 6, 32, 0, 8, 16, 1000, 0, 0, 1, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (91, 'CommandConfigurationRead104Measurement', 'ConfigurationRead104Measurement', 6, 48, 0, 8, 16, 1000, 0, 0, 1, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (92, 'CommandAtomRead', 'AtomRead', 6, 64, 0, 8, 16, 1000, 0, 0, 1, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (93, 'CommandAtomWrite', 'AtomWrite', 6, 80, 0, 8, 16, 1000, 0, 0, 2, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (94, 'CommandIndex', 'Index', 6, 96, 0, 1, 2, 1000, 0, 0, 2, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (95, 'CommandItemRead', 'ItemRead', 6, 112, 0, 8, 16, 1000, 0, 0, 1, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (96, 'CommandItemWrite', 'ItemWrite', 6, 128, 0, 8, 16, 1000, 0, 0, 2, 5, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (97, 'CommandItemConfirm', 'ItemConfirm', 6, 144, 0, 1, 2, 1000, 0, 0, 2, 5, 1);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1, 'Model', 0, 15, 1, 1);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (2, 'SerialNumber', 16, 31, 1, 1);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (3, 'FirstVersion', 32, 39, 1, 1);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (4, 'SecondVersion', 40, 47, 1, 1);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (5, 'ThirdVersion', 48, 55, 1, 1);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (6, 'Alias', 0, 15, 2, 1);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (7, 'Name', 0, 15, 3, 1);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (16, 'SerialNumber', 16, 31, 3, 1);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (17, 'FirstVersion', 32, 39, 3, 1);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (18, 'SecondVersion', 40, 47, 3, 1);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (19, 'ThirdVersion', 48, 55, 3, 1);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (8, 'SerialNumber', 0, 15, 4, 1);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (9, 'WifiProtocol', 0, 1, 5, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (10, 'LevelAccess', 0, 1, 8, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (11, 'Permissions', 0, 1, 9, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (12, 'DateTime', 0, 9, 12, 16);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (13, 'Value', 0, 3, 14, 2);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (14, 'Value', 0, 1, 15, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (15, 'Value', 0, 3, 16, 9);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (35, 'DateTime', 0, 9, 30, 16);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (36, 'Samples', 10, 11, 30, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (37, 'Cycles', 12, 13, 30, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (38, 'Channels', 14, 15, 30, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (53, 'Data', 0, 15, 48, 5);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (54, 'Value', 0, 3, 49, 2);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (55, 'Data', 0, 15, 54, 5);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (56, 'Data', 0, 15, 60, 5);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (57, 'Description', 0, 15, 61, 1);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (58, 'Data', 0, 15, 62, 5);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (59, 'Data', 0, 15, 69, 5);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (60, 'Data', 0, 15, 70, 5);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (61, 'Data', 0, 15, 71, 5);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (62, 'Data', 0, 15, 72, 5);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (63, 'Data', 0, 15, 73, 5);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (64, 'Data', 0, 15, 74, 5);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (65, 'Data', 0, 15, 75, 5);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (66, 'Data', 0, 15, 76, 5);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (67, 'Data', 0, 15, 77, 5);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (68, 'Data', 0, 15, 78, 5);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (69, 'Data', 0, 15, 79, 5);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (70, 'Data', 0, 15, 80, 5);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (71, 'Data', 0, 15, 81, 5);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (72, 'Data', 0, 15, 82, 5);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (73, 'Data', 0, 15, 83, 5);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (74, 'Data', 0, 15, 84, 5);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (75, 'Data', 0, 15, 85, 5);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (76, 'Data', 0, 15, 86, 5);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (77, 'Data', 0, 15, 87, 5);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (78, 'Data', 0, 15, 88, 5);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (79, 'Data', 0, 15, 89, 5);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (80, 'Data', 0, 15, 90, 5);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (81, 'Data', 0, 15, 91, 5);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (82, 'Name', 0, 7, 92, 1);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (83, 'Value', 8, 11, 92, 2);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (84, 'Quality', 12, 12, 92, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (85, 'Option', 13, 13, 92, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (86, 'Extra', 14, 15, 92, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (87, 'Data', 0, 15, 95, 5);

-- Read streams of the event, fault report, oscillography and demand commands, laid out as the App.Engine
-- project's CommandResponses decoders read them (one value per stream, in byte order).
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1001, 'TotalReadEvents', 0, 1, 19, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1002, 'TotalEvents', 2, 3, 19, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1003, 'Antique', 0, 1, 21, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1004, 'Criterion', 2, 3, 21, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1005, 'EventId', 4, 5, 21, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1006, 'EventValue', 6, 7, 21, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1007, 'Data', 8, 9, 21, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1008, 'Year', 10, 11, 21, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1009, 'Month', 12, 12, 21, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1010, 'Day', 13, 13, 21, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1011, 'Hour', 14, 14, 21, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1012, 'Minute', 15, 15, 21, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1013, 'Second', 16, 16, 21, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1014, 'Spare', 17, 17, 21, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1015, 'Millisecond', 18, 19, 21, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1016, 'Antique 1', 0, 1, 22, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1017, 'Criterion 1', 2, 3, 22, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1018, 'EventId 1', 4, 5, 22, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1019, 'EventValue 1', 6, 7, 22, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1020, 'Data 1', 8, 9, 22, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1021, 'Year 1', 10, 11, 22, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1022, 'Month 1', 12, 12, 22, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1023, 'Day 1', 13, 13, 22, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1024, 'Hour 1', 14, 14, 22, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1025, 'Minute 1', 15, 15, 22, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1026, 'Second 1', 16, 16, 22, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1027, 'Spare 1', 17, 17, 22, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1028, 'Millisecond 1', 18, 19, 22, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1029, 'Antique 2', 20, 21, 22, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1030, 'Criterion 2', 22, 23, 22, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1031, 'EventId 2', 24, 25, 22, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1032, 'EventValue 2', 26, 27, 22, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1033, 'Data 2', 28, 29, 22, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1034, 'Year 2', 30, 31, 22, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1035, 'Month 2', 32, 32, 22, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1036, 'Day 2', 33, 33, 22, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1037, 'Hour 2', 34, 34, 22, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1038, 'Minute 2', 35, 35, 22, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1039, 'Second 2', 36, 36, 22, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1040, 'Spare 2', 37, 37, 22, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1041, 'Millisecond 2', 38, 39, 22, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1042, 'Antique', 0, 1, 24, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1043, 'Criterion', 2, 3, 24, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1044, 'EventId', 4, 5, 24, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1045, 'EventValue', 6, 7, 24, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1046, 'Data', 8, 11, 24, 3);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1047, 'Year', 12, 13, 24, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1048, 'Month', 14, 14, 24, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1049, 'Day', 15, 15, 24, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1050, 'Hour', 16, 16, 24, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1051, 'Minute', 17, 17, 24, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1052, 'Second', 18, 18, 24, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1053, 'Spare', 19, 19, 24, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1054, 'Millisecond', 20, 21, 24, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1055, 'NumberDFR', 0, 1, 26, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1056, 'TotalDFR', 2, 3, 26, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1057, 'AnalogChannels', 0, 0, 28, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1058, 'DigitalChannels', 1, 1, 28, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1059, 'FaultCycles', 2, 2, 28, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1060, 'TotalCycles', 3, 3, 28, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1061, 'SamplesCycles', 4, 4, 28, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1062, 'FaultRow', 5, 5, 28, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1063, 'Fault', 6, 6, 28, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1064, 'Frequency', 7, 7, 28, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1065, 'Year', 8, 9, 28, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1066, 'Month', 10, 10, 28, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1067, 'Day', 11, 11, 28, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1068, 'Hour', 12, 12, 28, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1069, 'Minute', 13, 13, 28, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1070, 'Second', 14, 14, 28, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1071, 'Spare', 15, 15, 28, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1072, 'Millisecond', 16, 17, 28, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1073, 'Reserved', 18, 19, 28, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1074, 'EquipmentIdentifier', 20, 27, 28, 1);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1075, 'Skew', 28, 31, 28, 2);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1076, 'FrequencyBis', 32, 33, 28, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1077, 'AnalogChannels', 0, 1, 29, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1078, 'DigitalChannels', 2, 3, 29, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1079, 'FaultCycles', 4, 5, 29, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1080, 'TotalCycles', 6, 7, 29, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1081, 'SamplesCycles', 8, 9, 29, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1082, 'FaultRow', 10, 11, 29, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1083, 'Fault', 12, 13, 29, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1084, 'Frequency', 14, 15, 29, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1085, 'Year', 16, 17, 29, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1086, 'Month', 18, 18, 29, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1087, 'Day', 19, 19, 29, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1088, 'Hour', 20, 20, 29, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1089, 'Minute', 21, 21, 29, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1090, 'Second', 22, 22, 29, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1091, 'Spare', 23, 23, 29, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1092, 'Millisecond', 24, 25, 29, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1093, 'EquipmentIdentifier', 26, 33, 29, 1);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1094, 'ActiveSettingGroup', 34, 35, 29, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1095, 'FaultType', 36, 37, 29, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1096, 'TripTime', 38, 41, 29, 9);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1097, 'ClearingTime', 42, 45, 29, 9);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1098, 'Measure1', 46, 49, 29, 3);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1099, 'Measure2', 50, 53, 29, 3);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1100, 'Measure3', 54, 57, 29, 3);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1101, 'Measure4', 58, 61, 29, 3);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1102, 'Measure5', 62, 65, 29, 3);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1103, 'Measure6', 66, 69, 29, 3);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1104, 'Measure7', 70, 73, 29, 3);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1105, 'Measure8', 74, 77, 29, 3);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1106, 'Measure9', 78, 81, 29, 3);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1107, 'Measure10', 82, 85, 29, 3);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1108, 'Feature', 0, 1, 33, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1109, 'ChannelType', 2, 3, 33, 1);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1110, 'Channel', 4, 11, 33, 1);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1111, 'ChannelUnity', 12, 13, 33, 1);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1112, 'Scale', 14, 17, 33, 3);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1113, 'Row', 0, 1, 35, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1114, 'Analog1', 2, 3, 35, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1115, 'Analog2', 4, 5, 35, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1116, 'Analog3', 6, 7, 35, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1117, 'Analog4', 8, 9, 35, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1118, 'Digital1', 10, 11, 35, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1119, 'Digital2', 12, 13, 35, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1120, 'Digital3', 14, 15, 35, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1121, 'Digital4', 16, 17, 35, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1122, 'Digital5', 18, 19, 35, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1123, 'Row', 0, 1, 36, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1124, 'Analog1', 2, 3, 36, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1125, 'Analog2', 4, 5, 36, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1126, 'Analog3', 6, 7, 36, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1127, 'Analog4', 8, 9, 36, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1128, 'Analog5', 10, 11, 36, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1129, 'Analog6', 12, 13, 36, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1130, 'Analog7', 14, 15, 36, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1131, 'Analog8', 16, 17, 36, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1132, 'Digital1', 18, 19, 36, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1133, 'Digital2', 20, 21, 36, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1134, 'Digital3', 22, 23, 36, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1135, 'Digital4', 24, 25, 36, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1136, 'Digital5', 26, 27, 36, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1137, 'Digital6', 28, 29, 36, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1138, 'Digital7', 30, 31, 36, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1139, 'Digital8', 32, 33, 36, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1140, 'Row', 0, 1, 37, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1141, 'Analog1', 2, 3, 37, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1142, 'Analog2', 4, 5, 37, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1143, 'Analog3', 6, 7, 37, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1144, 'Analog4', 8, 9, 37, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1145, 'Digital1', 10, 11, 37, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1146, 'Digital2', 12, 13, 37, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1147, 'Row', 0, 1, 38, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1148, 'Analog1', 2, 3, 38, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1149, 'Analog2', 4, 5, 38, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1150, 'Analog3', 6, 7, 38, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1151, 'Analog4', 8, 9, 38, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1152, 'Digital1', 10, 11, 38, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1153, 'Digital2', 12, 13, 38, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1154, 'Digital3', 14, 15, 38, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1155, 'Row', 0, 1, 39, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1156, 'Analog1', 2, 3, 39, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1157, 'Analog2', 4, 5, 39, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1158, 'Analog3', 6, 7, 39, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1159, 'Analog4', 8, 9, 39, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1160, 'Digital1', 10, 11, 39, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1161, 'Digital2', 12, 13, 39, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1162, 'Digital3', 14, 15, 39, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1163, 'Digital4', 16, 17, 39, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1164, 'Row', 0, 1, 40, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1165, 'Analog1', 2, 3, 40, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1166, 'Analog2', 4, 5, 40, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1167, 'Analog3', 6, 7, 40, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1168, 'Analog4', 8, 9, 40, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1169, 'Analog5', 10, 11, 40, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1170, 'Analog6', 12, 13, 40, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1171, 'Analog7', 14, 15, 40, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1172, 'Analog8', 16, 17, 40, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1173, 'Analog9', 18, 19, 40, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1174, 'Analog10', 20, 21, 40, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1175, 'Digital1', 22, 25, 40, 9);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1176, 'Digital2', 26, 29, 40, 9);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1177, 'Digital3', 30, 33, 40, 9);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1178, 'Row 1', 0, 1, 41, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1179, 'Analog1 1', 2, 3, 41, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1180, 'Analog2 1', 4, 5, 41, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1181, 'Analog3 1', 6, 7, 41, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1182, 'Analog4 1', 8, 9, 41, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1183, 'Analog5 1', 10, 11, 41, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1184, 'Analog6 1', 12, 13, 41, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1185, 'Analog7 1', 14, 15, 41, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1186, 'Analog8 1', 16, 17, 41, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1187, 'Analog9 1', 18, 19, 41, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1188, 'Analog10 1', 20, 21, 41, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1189, 'Digital1 1', 22, 25, 41, 9);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1190, 'Digital2 1', 26, 29, 41, 9);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1191, 'Digital3 1', 30, 33, 41, 9);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1192, 'Row 2', 34, 35, 41, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1193, 'Analog1 2', 36, 37, 41, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1194, 'Analog2 2', 38, 39, 41, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1195, 'Analog3 2', 40, 41, 41, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1196, 'Analog4 2', 42, 43, 41, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1197, 'Analog5 2', 44, 45, 41, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1198, 'Analog6 2', 46, 47, 41, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1199, 'Analog7 2', 48, 49, 41, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1200, 'Analog8 2', 50, 51, 41, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1201, 'Analog9 2', 52, 53, 41, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1202, 'Analog10 2', 54, 55, 41, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1203, 'Digital1 2', 56, 59, 41, 9);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1204, 'Digital2 2', 60, 63, 41, 9);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1205, 'Digital3 2', 64, 67, 41, 9);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1206, 'Antique', 0, 1, 44, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1207, 'Year', 2, 3, 44, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1208, 'Month', 4, 4, 44, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1209, 'Day', 5, 5, 44, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1210, 'Hour', 6, 6, 44, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1211, 'Minute', 7, 7, 44, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1212, 'Measure1', 8, 11, 44, 3);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1213, 'Measure2', 12, 15, 44, 3);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1214, 'Measure3', 16, 19, 44, 3);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1215, 'Measure4', 20, 23, 44, 3);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1216, 'Measure5', 24, 27, 44, 3);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1217, 'Measure6', 28, 31, 44, 3);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1218, 'Antique 1', 0, 1, 45, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1219, 'Year 1', 2, 3, 45, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1220, 'Month 1', 4, 4, 45, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1221, 'Day 1', 5, 5, 45, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1222, 'Hour 1', 6, 6, 45, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1223, 'Minute 1', 7, 7, 45, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1224, 'Measure1 1', 8, 11, 45, 3);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1225, 'Measure2 1', 12, 15, 45, 3);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1226, 'Measure3 1', 16, 19, 45, 3);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1227, 'Measure4 1', 20, 23, 45, 3);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1228, 'Measure5 1', 24, 27, 45, 3);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1229, 'Measure6 1', 28, 31, 45, 3);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1230, 'Antique 2', 32, 33, 45, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1231, 'Year 2', 34, 35, 45, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1232, 'Month 2', 36, 36, 45, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1233, 'Day 2', 37, 37, 45, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1234, 'Hour 2', 38, 38, 45, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1235, 'Minute 2', 39, 39, 45, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1236, 'Measure1 2', 40, 43, 45, 3);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1237, 'Measure2 2', 44, 47, 45, 3);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1238, 'Measure3 2', 48, 51, 45, 3);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1239, 'Measure4 2', 52, 55, 45, 3);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1240, 'Measure5 2', 56, 59, 45, 3);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1241, 'Measure6 2', 60, 63, 45, 3);

-- Production version 1.0.0 of SIAF: it declares the A variant (1) of every business code.

INSERT INTO "ProductionEquipmentVersion" ("Id", "Name", "Equipment", "LargerVersion", "SmallVersion", "FixVersion", "CreationDate", "MeasuresType", "StatesType", "EventsType", "SettingsType", "ConfigurationType", "TimeRequest", "FaultReports", "FaultReportType", "AnalogChannels", "DigitalChannels", "FaultCycles", "SamplesCycles", "FaultEvents", "ManeuverType", "ChangeNameType", "ChangeAccessType", "DemandType", "Demands", "SettingGuid", "Oscillos", "OscilloType", "CounterType", "Events", "ResetType", "CurveHelpType", "MaxLevelAccessImplemented", "PasswordIndex", "HMISetupType", "EventsInGroup", "DemandsInGroup", "SetupEventsType", "SetupInputsType", "SetupChannelsDFRType", "SetupButtonsType", "SetupLogicsType", "SetupManeuversTimeType", "SetupProtocolDeadbandsType", "SetupProtocolDNP3Type", "SetupProtocol103Type", "SetupProtocol104Type", "ProductionEquipment_Id", "FeatureSetVersion_Id") VALUES (1, 'SIAF', 'SIAF', 1, 0, 0, '2020-01-01 00:00:00', 1, 1, 1, 1, 1, 500, 2, 1, 4, 8, 4, 16, 4, 1, 1, 2, 1, 2, '5f1a0000-0000-4000-8000-000000000001', 2, 1, 1, 4, 1, 1, 3, 2, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1);
INSERT INTO "ProductionEquipmentVersionLanguages" ("ProductionEquipmentVersion_Id", "Language_Id") VALUES (1, 1);
INSERT INTO "ProductionEquipmentVersionLanguages" ("ProductionEquipmentVersion_Id", "Language_Id") VALUES (1, 2);
INSERT INTO "ProductionEquipmentVersionLanguages" ("ProductionEquipmentVersion_Id", "Language_Id") VALUES (1, 3);

-- The definition set and its version 1.0.0, used by the base structure of version 1.0.0.

INSERT INTO "DefinitionSet" ("Id", "Name", "Description") VALUES (1, 'SIAF', 'Definitions of SIAF');
INSERT INTO "DefinitionSetVersion" ("Id", "LargerVersion", "SmallVersion", "FixVersion", "DefinitionSet_Id") VALUES (1, 1, 0, 0, 1);
INSERT INTO "Structure" ("Id", "Name", "Description", "Integrity", "IsBase", "IsAllowGenName", "DefinitionSetVersion_Id", "ProductionEquipmentVersion_Id", "FirmwareSetVersion_Id") VALUES (1, 'SIAF 1.0.0', 'Base structure', '1', 1, 1, 1, 1, 1);
INSERT INTO "StructureModbusMapVersions" ("Structure_Id", "ModbusMapVersion_Id") VALUES (1, 1);
INSERT INTO "FeatureValueInStructure" ("Id", "Structure_Id", "FeatureValue_Id") VALUES (1, 1, 1);
INSERT INTO "FeatureValueInStructure" ("Id", "Structure_Id", "FeatureValue_Id") VALUES (2, 1, 3);
INSERT INTO "TableInformation" ("Id", "Tables", "DefinitionSetVersion_Id") VALUES (1, 2, 1);
INSERT INTO "CurveInformation" ("Id", "CurveType", "DefinitionSetVersion_Id") VALUES (1, 1, 1);

-- Measures (group 1, read with CommandMeasures at each measure address).

INSERT INTO "MeasureGroup" ("Id", "Name", "Description", "Position", "CommandName", "ModbusAddres", "ProductionEquipmentVersion_Id") VALUES (1, 'Currents', 'Phase currents', 1, 'CommandMeasures', 352, 1);
INSERT INTO "MeasureConfigurationGroup" ("Id", "Name", "Description", "Position", "Guid", "ProductionEquipmentVersion_Id") VALUES (1, 'Currents', 'Phase currents', 1, '5f1a0000-0000-4000-8000-00000000000a', 1);
INSERT INTO "MeasureUnit" ("Id", "Unit", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (1, 'A', 'A', 'A', 'A');
INSERT INTO "MeasureUnit" ("Id", "Unit", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (2, 'A', 'A', 'A', 'A');
INSERT INTO "Measure" ("Id", "Name", "Description", "Position", "Criterion", "ModbusAdress", "CommandName", "Decimal", "Index", "Guid", "GuidMaster", "ProfileId", "DFR", "DefinitionSetVersion_Id", "MeasureUnit_Id", "MeasureGroup_Id", "MeasureConfigurationGroup_Id", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (1, 'Phase current A', 'Phase current A', 1, 1, 352, 'CommandMeasures', 2, 1, '5f1a0000-0000-4000-8000-000000000015', '5f1a0000-0000-4000-8000-000000000015', '1', 1, 1, 1, 1, 1, 'Corriente fase A', 'Phase current A', 'A fazı akımı');
INSERT INTO "Measure" ("Id", "Name", "Description", "Position", "Criterion", "ModbusAdress", "CommandName", "Decimal", "Index", "Guid", "GuidMaster", "ProfileId", "DFR", "DefinitionSetVersion_Id", "MeasureUnit_Id", "MeasureGroup_Id", "MeasureConfigurationGroup_Id", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (2, 'Phase current B', 'Phase current B', 2, 1, 354, 'CommandMeasures', 2, 2, '5f1a0000-0000-4000-8000-000000000016', '5f1a0000-0000-4000-8000-000000000016', '1', 1, 1, 2, 1, 1, 'Corriente fase B', 'Phase current B', 'B fazı akımı');

-- States: one state word (CommandStates) with two items; its events.

INSERT INTO "StateGroup" ("Id", "Name", "Description", "Position", "CommandName", "ModbusAddres", "ProductionEquipmentVersion_Id") VALUES (1, 'Protection', 'Protection states', 1, 'CommandStates', 368, 1);
INSERT INTO "StateConfigurationGroup" ("Id", "Name", "Description", "Position", "Guid", "ProductionEquipmentVersion_Id") VALUES (1, 'Protection', 'Protection states', 1, '5f1a0000-0000-4000-8000-00000000001e', 1);
INSERT INTO "State" ("Id", "Name", "Description", "Criterion", "ModbusAdress", "CommandName", "Position", "Type", "RamAddressHigh", "RamAddressLow", "Visible", "OffSet", "Size", "IsEventId", "Guid", "GuidMaster", "ProfileId", "CommandReadConfigName", "CommandWriteConfigName", "CommandConfirmConfigName", "ModbusAdressConfig", "DefinitionSetVersion_Id", "StateGroup_Id", "StateConfigurationGroup_Id", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (1, 'Protection', 'Protection', 1, 368, 'CommandStates', 1, 1, 0, 0, 1, 0, 2, 0, '5f1a0000-0000-4000-8000-00000000001f', '5f1a0000-0000-4000-8000-00000000001f', '1', 'CommandItemRead', 'CommandItemWrite', 'CommandItemConfirm', 1648, 1, 1, 1, 'Protección', 'Protection', 'Koruma');
INSERT INTO "StateItem" ("Id", "Name", "Description", "Position", "Bit", "DefaultFlagUp", "DefaultFlagDown", "Guid", "GuidMaster", "State_Id", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (1, 'Trip', 'Trip', 1, 0, 1, 0, '5f1a0000-0000-4000-8000-000000000029', '5f1a0000-0000-4000-8000-000000000029', 1, 'Disparo', 'Trip', 'Açma');
INSERT INTO "StateItem" ("Id", "Name", "Description", "Position", "Bit", "DefaultFlagUp", "DefaultFlagDown", "Guid", "GuidMaster", "State_Id", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (2, 'Pickup', 'Pickup', 2, 1, 1, 1, '5f1a0000-0000-4000-8000-00000000002a', '5f1a0000-0000-4000-8000-00000000002a', 1, 'Arranque', 'Pickup', 'Başlama');
INSERT INTO "EquipmentEventUnit" ("Id", "Name", "Description", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (1, 'A', 'Ampere', 'A', 'A', 'A');
INSERT INTO "EquipmentEventAssociation" ("Id", "Name", "Description", "Decimals", "Divider", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (1, 'Current', 'Current at the event', 2, 100, 'Corriente', 'Current', 'Akım');
INSERT INTO "EquipmentEvent" ("Id", "Name", "Description", "EventId", "GuidMaster", "ProfileId", "DefinitionSetVersion_Id", "EquipmentEventUnit_Id", "EquipmentEventAssociation_Id", "State_Id", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (1, 'Trip', 'Trip', 1, '5f1a0000-0000-4000-8000-000000000033', '1', 1, 1, 1, 1, 'Disparo', 'Trip', 'Açma');
INSERT INTO "EquipmentEvent" ("Id", "Name", "Description", "EventId", "GuidMaster", "ProfileId", "DefinitionSetVersion_Id", "State_Id", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (2, 'Pickup', 'Pickup', 2, '5f1a0000-0000-4000-8000-000000000034', '1', 1, 1, 'Arranque', 'Pickup', 'Başlama');

-- Counters (read and written one by one).

INSERT INTO "CounterGroup" ("Id", "Name", "Description", "Position", "CommandName", "ModbusAddress", "ProductionEquipmentVersion_Id") VALUES (1, 'Counters', 'Counters', 1, 'CommandCounterRead', 384, 1);
INSERT INTO "CounterUnit" ("Id", "Unit", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (1, '-', '-', '-', '-');
INSERT INTO "CounterUnit" ("Id", "Unit", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (2, 'kA2', 'kA2', 'kA2', 'kA2');
INSERT INTO "Counter" ("Id", "Name", "Description", "Position", "Key", "ModbusAdress", "SizeType", "CommandReadName", "CommandWriteName", "Decimal", "GuidMaster", "ProfileId", "Guid", "DefinitionSetVersion_Id", "CounterUnit_Id", "CounterGroup_Id", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (1, 'Trips', 'Number of trips', 1, '1', 384, 0, 'CommandCounterRead', 'CommandCounterWrite', 0, '5f1a0000-0000-4000-8000-00000000003d', '1', '5f1a0000-0000-4000-8000-00000000003d', 1, 1, 1, 'Disparos', 'Trips', 'Açmalar');
INSERT INTO "Counter" ("Id", "Name", "Description", "Position", "Key", "ModbusAdress", "SizeType", "CommandReadName", "CommandWriteName", "Decimal", "GuidMaster", "ProfileId", "Guid", "DefinitionSetVersion_Id", "CounterUnit_Id", "CounterGroup_Id", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (2, 'Accumulated I2', 'Accumulated current', 2, '2', 386, 0, 'CommandCounterRead', 'CommandCounterWrite', 1, '5f1a0000-0000-4000-8000-00000000003e', '1', '5f1a0000-0000-4000-8000-00000000003e', 1, 2, 1, 'I2 acumulada', 'Accumulated I2', 'Toplam I2');

-- Settings: a group, two settings and an item of each kind (int range, decimal range, text, enumeration, IP).

INSERT INTO "SettingGroup" ("Id", "Name", "Description", "Position", "ProductionEquipmentVersion_Id", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (1, 'Protection', 'Protection settings', 1, 1, 'Protección', 'Protection', 'Koruma');
INSERT INTO "Setting" ("Id", "Name", "Description", "Position", "Criterion", "Main", "General", "Guid", "Helper", "FeaturePosition", "ModbusAdress", "ModbusMapCommandNameRead", "GuidMaster", "ProfileId", "Type", "IsReadAlone", "DefinitionSetVersion_Id", "SettingGroup_Id", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (1, 'Overcurrent', 'Phase overcurrent', 1, 1, 1, 0, '5f1a0000-0000-4000-8000-000000000047', 1, 1, 896, 'CommandSettingRead', '5f1a0000-0000-4000-8000-000000000047', '1', 1, 0, 1, 1, 'Sobreintensidad', 'Overcurrent', 'Aşırı akım');
INSERT INTO "Setting" ("Id", "Name", "Description", "Position", "Criterion", "Main", "General", "Guid", "Helper", "ModbusAdress", "ModbusMapCommandNameRead", "GuidMaster", "ProfileId", "Type", "IsReadAlone", "DefinitionSetVersion_Id", "SettingGroup_Id", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (2, 'General', 'General settings', 2, 2, 0, 1, '5f1a0000-0000-4000-8000-000000000048', 0, 904, 'CommandSettingRead', '5f1a0000-0000-4000-8000-000000000048', '1', 1, 1, 1, 1, 'General', 'General', 'Genel');
INSERT INTO "SettingTranslations" ("Setting_Id", "Translation_Id") VALUES (1, 1);
INSERT INTO "SettingTranslations" ("Setting_Id", "Translation_Id") VALUES (1, 2);
INSERT INTO "SettingTranslations" ("Setting_Id", "Translation_Id") VALUES (1, 3);
INSERT INTO "SettingTranslations" ("Setting_Id", "Translation_Id") VALUES (2, 4);
INSERT INTO "SettingTranslations" ("Setting_Id", "Translation_Id") VALUES (2, 5);
INSERT INTO "SettingTranslations" ("Setting_Id", "Translation_Id") VALUES (2, 6);
INSERT INTO "SettingGuidCorresp" ("Id", "Guid", "GuidMaster") VALUES (1, '5f1a0000-0000-4000-8000-000000000047', '5f1a0000-0000-4000-8000-000000000047');
INSERT INTO "SettingGuidCorresp" ("Id", "Guid", "GuidMaster") VALUES (2, '5f1a0000-0000-4000-8000-000000000048', '5f1a0000-0000-4000-8000-000000000048');
INSERT INTO "SettingEnum" ("Id", "Name", "ProductionEquipmentVersion_Id") VALUES (1, 'Curve', 1);
INSERT INTO "SettingEnum" ("Id", "Name", "ProductionEquipmentVersion_Id") VALUES (2, 'Output', 1);
INSERT INTO "SettingEnumItem" ("Id", "Name", "Value", "Position", "CurveItemToken", "ItemValue", "GuidMaster", "SettingEnum_Id", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (1, 'Definite time', 0, 1, 0, 0, '5f1a0000-0000-4000-8000-000000000051', 1, 'Tiempo fijo', 'Definite time', 'Sabit zaman');
INSERT INTO "SettingEnumItem" ("Id", "Name", "Value", "Position", "CurveItemToken", "ItemValue", "GuidMaster", "SettingEnum_Id", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (2, 'Inverse', 1, 2, 1, 1, '5f1a0000-0000-4000-8000-000000000052', 1, 'Inversa', 'Inverse', 'Ters');
INSERT INTO "SettingEnumItem" ("Id", "Name", "Value", "Position", "GuidMaster", "SettingEnum_Id", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (3, 'Off', 0, 1, '5f1a0000-0000-4000-8000-000000000053', 2, 'No', 'Off', 'Kapalı');
INSERT INTO "SettingEnumItem" ("Id", "Name", "Value", "Position", "GuidMaster", "SettingEnum_Id", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (4, 'On', 1, 2, '5f1a0000-0000-4000-8000-000000000054', 2, 'Sí', 'On', 'Açık');
INSERT INTO "SettingItemRangeInt" ("Id", "Min", "Max", "Default", "Unit", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (1, 0, 100, 10, 's', 's', 's', 's');
INSERT INTO "SettingItemRangeDecimal" ("Id", "Min", "Max", "Default", "Step", "Decimal", "Unit", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (1, 0.1, 30, 1, 0.01, 2, 'A', 'A', 'A', 'A');
INSERT INTO "SettingItemText" ("Id", "Max", "Default", "IsHidden", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (1, 16, 'SIAF', 0, 'Nombre', 'Name', 'Ad');
INSERT INTO "SettingItemRangeIp" ("Id", "Min", "Max", "Default") VALUES (1, 0, 4294967295, 3232286820);
INSERT INTO "SettingItemEnum" ("Id", "Unit", "IdSettingEnum", "IdSettingEnumItem", "DefinitionSetVersion_Id", "SettingEnum_Id", "SettingEnumItem_Id", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (1, '', 1, 1, 1, 1, 1, '', '', '');
INSERT INTO "SettingItemEnum" ("Id", "Unit", "IdSettingEnum", "IdSettingEnumItem", "DefinitionSetVersion_Id", "SettingEnum_Id", "SettingEnumItem_Id", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (2, '', 2, 3, 1, 2, 3, '', '', '');
INSERT INTO "SettingItem" ("Id", "Name", "Description", "Position", "CommandNameRead", "CommandNameConfirmation", "ModbusAdress", "ModbusAdressConfirmation", "CommandNameWrite", "Guid", "CurveToken", "CurveUsed", "GuidMaster", "ProfileId", "IsReadAlone", "IsLocked", "InfoType", "DefinitionSetVersion_Id", "Setting_Id", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr", "SettingItemEnum_Id") VALUES (1, 'Function', 'Function', 1, 'CommandSettingItemRead', 'CommandSettingItemConfirm', 912, 944, 'CommandSettingItemWrite', '5f1a0000-0000-4000-8000-00000000005b', NULL, 0, '5f1a0000-0000-4000-8000-00000000005b', '1', 0, 0, 4, 1, 1, 'Function', 'Function', 'Function', 2);
INSERT INTO "SettingItem" ("Id", "Name", "Description", "Position", "CommandNameRead", "CommandNameConfirmation", "ModbusAdress", "ModbusAdressConfirmation", "CommandNameWrite", "Guid", "CurveToken", "CurveUsed", "GuidMaster", "ProfileId", "IsReadAlone", "IsLocked", "InfoType", "DefinitionSetVersion_Id", "Setting_Id", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr", "SettingItemRangeDecimal_Id") VALUES (2, 'Pickup', 'Pickup', 2, 'CommandSettingItemRead', 'CommandSettingItemConfirm', 914, 944, 'CommandSettingItemWrite', '5f1a0000-0000-4000-8000-00000000005c', 1, 1, '5f1a0000-0000-4000-8000-00000000005c', '1', 0, 0, 2, 1, 1, 'Pickup', 'Pickup', 'Pickup', 1);
INSERT INTO "SettingItem" ("Id", "Name", "Description", "Position", "CommandNameRead", "CommandNameConfirmation", "ModbusAdress", "ModbusAdressConfirmation", "CommandNameWrite", "Guid", "CurveToken", "CurveUsed", "GuidMaster", "ProfileId", "IsReadAlone", "IsLocked", "InfoType", "DefinitionSetVersion_Id", "Setting_Id", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr", "SettingItemEnum_Id") VALUES (3, 'Curve', 'Curve', 3, 'CommandSettingItemRead', 'CommandSettingItemConfirm', 916, 944, 'CommandSettingItemWrite', '5f1a0000-0000-4000-8000-00000000005d', 2, 1, '5f1a0000-0000-4000-8000-00000000005d', '1', 0, 0, 4, 1, 1, 'Curve', 'Curve', 'Curve', 1);
INSERT INTO "SettingItem" ("Id", "Name", "Description", "Position", "CommandNameRead", "CommandNameConfirmation", "ModbusAdress", "ModbusAdressConfirmation", "CommandNameWrite", "Guid", "CurveToken", "CurveUsed", "GuidMaster", "ProfileId", "IsReadAlone", "IsLocked", "InfoType", "DefinitionSetVersion_Id", "Setting_Id", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr", "SettingItemRangeInt_Id") VALUES (4, 'Time delay', 'Time delay', 4, 'CommandSettingItemRead', 'CommandSettingItemConfirm', 918, 944, 'CommandSettingItemWrite', '5f1a0000-0000-4000-8000-00000000005e', 3, 1, '5f1a0000-0000-4000-8000-00000000005e', '1', 0, 0, 1, 1, 1, 'Time delay', 'Time delay', 'Time delay', 1);
INSERT INTO "SettingItem" ("Id", "Name", "Description", "Position", "CommandNameRead", "CommandNameConfirmation", "ModbusAdress", "ModbusAdressConfirmation", "CommandNameWrite", "Guid", "CurveToken", "CurveUsed", "GuidMaster", "ProfileId", "IsReadAlone", "IsLocked", "InfoType", "DefinitionSetVersion_Id", "Setting_Id", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr", "SettingItemText_Id") VALUES (5, 'Relay name', 'Relay name', 1, 'CommandSettingItemRead', 'CommandSettingItemConfirm', 920, 944, 'CommandSettingItemWrite', '5f1a0000-0000-4000-8000-00000000005f', NULL, 0, '5f1a0000-0000-4000-8000-00000000005f', '1', 0, 0, 3, 1, 2, 'Relay name', 'Relay name', 'Relay name', 1);
INSERT INTO "SettingItem" ("Id", "Name", "Description", "Position", "CommandNameRead", "CommandNameConfirmation", "ModbusAdress", "ModbusAdressConfirmation", "CommandNameWrite", "Guid", "CurveToken", "CurveUsed", "GuidMaster", "ProfileId", "IsReadAlone", "IsLocked", "InfoType", "DefinitionSetVersion_Id", "Setting_Id", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr", "SettingItemRangeIp_Id") VALUES (6, 'IP address', 'IP address', 2, 'CommandSettingItemRead', 'CommandSettingItemConfirm', 922, 944, 'CommandSettingItemWrite', '5f1a0000-0000-4000-8000-000000000060', NULL, 0, '5f1a0000-0000-4000-8000-000000000060', '1', 0, 0, 5, 1, 2, 'IP address', 'IP address', 'IP address', 1);
INSERT INTO "SettingItemGuidCorresp" ("Id", "Guid", "GuidMaster") VALUES (1, '5f1a0000-0000-4000-8000-00000000005b', '5f1a0000-0000-4000-8000-00000000005b');
INSERT INTO "SettingItemGuidCorresp" ("Id", "Guid", "GuidMaster") VALUES (2, '5f1a0000-0000-4000-8000-00000000005c', '5f1a0000-0000-4000-8000-00000000005c');
INSERT INTO "SettingItemGuidCorresp" ("Id", "Guid", "GuidMaster") VALUES (3, '5f1a0000-0000-4000-8000-00000000005d', '5f1a0000-0000-4000-8000-00000000005d');
INSERT INTO "SettingItemGuidCorresp" ("Id", "Guid", "GuidMaster") VALUES (4, '5f1a0000-0000-4000-8000-00000000005e', '5f1a0000-0000-4000-8000-00000000005e');
INSERT INTO "SettingItemGuidCorresp" ("Id", "Guid", "GuidMaster") VALUES (5, '5f1a0000-0000-4000-8000-00000000005f', '5f1a0000-0000-4000-8000-00000000005f');
INSERT INTO "SettingItemGuidCorresp" ("Id", "Guid", "GuidMaster") VALUES (6, '5f1a0000-0000-4000-8000-000000000060', '5f1a0000-0000-4000-8000-000000000060');

-- Rule: the time delay is enabled only while the curve is "Definite time".

INSERT INTO "SettingItemEnumRule" ("Id", "Enabled", "DefinitionSetVersion_Id", "SettingItemEnum_Id", "SettingItem_Id", "SettingEnumItem_Id") VALUES (1, 1, 1, 1, 4, 1);
INSERT INTO "SettingItemEnumRule" ("Id", "Enabled", "DefinitionSetVersion_Id", "SettingItemEnum_Id", "SettingItem_Id", "SettingEnumItem_Id") VALUES (2, 0, 1, 1, 4, 2);

-- Configuration (plain path): the outputs configuration, its items and where its image lies.

INSERT INTO "ConfigurationInformation" ("Id", "BusinessType", "FirstCriterionPosition", "InitPosition", "Size", "DefinitionSetVersion_Id") VALUES (1, 1, 0, 9216, 128, 1);
INSERT INTO "Configuration" ("Id", "Name", "Description", "Position", "Criterion", "Main", "Visibility", "Type", "LevelAcces", "DefinitionSetVersion_Id", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (1, 'Outputs', 'Outputs and leds', 1, 1, 1, 1, 1, 1, 1, 'Salidas', 'Outputs', 'Çıkışlar');
INSERT INTO "ConfigurationItemOutput" ("Id", "OutputType", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (1, 2, 'Salida física', 'Physical output', 'Fiziksel çıkış');
INSERT INTO "ConfigurationItemOutput" ("Id", "OutputType", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (2, 1, 'Led', 'Led', 'Led');
INSERT INTO "ConfigurationItem" ("Id", "Name", "Description", "Position", "ItemType", "Visibility", "DisableSecondGate", "Guid", "GuidMaster", "Configuration_Id", "ConfigurationItemOutput_Id", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (1, 'Output 1', 'Output 1', 1, 1, 1, 0, '5f1a0000-0000-4000-8000-000000000065', '5f1a0000-0000-4000-8000-000000000065', 1, 1, 'Salida 1', 'Output 1', 'Çıkış 1');
INSERT INTO "ConfigurationItem" ("Id", "Name", "Description", "Position", "ItemType", "Visibility", "DisableSecondGate", "Guid", "GuidMaster", "Configuration_Id", "ConfigurationItemOutput_Id", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (2, 'Led 1', 'Led 1', 2, 1, 1, 0, '5f1a0000-0000-4000-8000-000000000066', '5f1a0000-0000-4000-8000-000000000066', 1, 2, 'Led 1', 'Led 1', 'Led 1');
INSERT INTO "ConfigurationItemVisibility" ("Id", "Name", "Description", "DefinitionSetVersion_Id", "ConfigurationItem_Id", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (1, 'Output 1', 'Visible with model 1', 1, 1, 'Salida 1', 'Output 1', 'Çıkış 1');

-- Configuration tables (atoms): an outputs table with one item of three sub-items.

INSERT INTO "ConfigurationAtom" ("Id", "Name", "Description", "Position", "Criterion", "IsHidden", "Visibility", "Type", "LevelAcces", "DefinitionSetVersion_Id", "Lang_01_ES_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (1, 'Outputs', 'Outputs', 1, 1, 0, 1, 1, 1, 1, 'Salidas', 'Outputs', 'Çıkışlar');
INSERT INTO "ConfigurationAtomItem" ("Id", "Name", "Description", "Position", "Visibility", "Guid", "CommandNameRead", "Address", "CommandNameWrite", "CommandNameConfirm", "IsHidden", "Type", "DefaultCustomName", "DefaultStateOne", "DefaultBitOne", "DefaultLogicGate", "DefaultOperation", "DefaultPeriod", "DefaultTimeUp", "IndexPosition", "GuidMaster", "CustomName", "IsLockOperation", "ConfigurationAtom_Id", "State_Id", "Lang_01_ES_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (1, 'Output 1', 'Output 1', 1, 1, '5f1a0000-0000-4000-8000-00000000006f', 'CommandAtomRead', 1600, 'CommandAtomWrite', 'CommandItemConfirm', 0, 1, 'Output 1', 1, 0, 1, 1, 0, 0, 1, '5f1a0000-0000-4000-8000-00000000006f', 1, 0, 1, 1, 'Salida 1', 'Output 1', 'Çıkış 1');
INSERT INTO "ConfigurationAtomSubItemUnit" ("Id", "Unit", "Lang_01_ES_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (1, '', '', '', '');
INSERT INTO "ConfigurationAtomSubItemUnit" ("Id", "Unit", "Lang_01_ES_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (2, 'A', 'A', 'A', 'A');
INSERT INTO "ConfigurationAtomSubItemUnit" ("Id", "Unit", "Lang_01_ES_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (3, 'ms', 'ms', 'ms', 'ms');
INSERT INTO "ConfigurationAtomSubItem" ("Id", "Name", "Description", "Length", "ScreenType", "IsHidden", "Position", "StreamPosition", "PermissionLevel", "DefaultText", "Guid", "GuidMaster", "Type", "DefinitionSetVersion_Id", "ConfigurationAtomItem_Id", "ConfigurationAtomSubItemUnit_Id", "Lang_01_ES_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (1, 'Name', 'Name', 8, 1, 0, 1, 0, 1, 'Output 1', '5f1a0000-0000-4000-8000-000000000079', '5f1a0000-0000-4000-8000-000000000079', 1, 1, 1, 1, 'Nombre', 'Name', 'Ad');
INSERT INTO "ConfigurationAtomSubItem" ("Id", "Name", "Description", "Length", "Min", "Max", "Decimals", "Default", "ScreenType", "IsHidden", "Position", "StreamPosition", "PermissionLevel", "DefaultLong", "Guid", "GuidMaster", "Type", "DefinitionSetVersion_Id", "ConfigurationAtomItem_Id", "ConfigurationAtomSubItemUnit_Id", "Lang_01_ES_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (2, 'Value', 'Value', 4, 0, 1000, 2, 1, 2, 0, 2, 1, 1, 100, '5f1a0000-0000-4000-8000-00000000007a', '5f1a0000-0000-4000-8000-00000000007a', 3, 1, 1, 2, 'Valor', 'Value', 'Değer');
INSERT INTO "ConfigurationAtomSubItem" ("Id", "Name", "Description", "Length", "ScreenType", "IsHidden", "Position", "StreamPosition", "PermissionLevel", "DefaultLong", "Guid", "GuidMaster", "Type", "DefinitionSetVersion_Id", "ConfigurationAtomItem_Id", "SettingEnum_Id", "SettingEnumItem_Id", "ConfigurationAtomSubItemUnit_Id", "Lang_01_ES_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (3, 'Mode', 'Mode', 1, 3, 0, 3, 2, 1, 0, '5f1a0000-0000-4000-8000-00000000007b', '5f1a0000-0000-4000-8000-00000000007b', 4, 1, 1, 2, 3, 3, 'Modo', 'Mode', 'Mod');

-- Logic gates of the outputs (two operations and a sub-operation); AND cannot take the timer.

INSERT INTO "LogicGate" ("Id", "Name", "Description", "Position", "Value", "Image", "Time", "Period", "SubOperation", "NotEnable", "NotVolatile", "Signal1", "Signal2", "Guid", "GuidMaster", "DefinitionSetVersion_Id", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (1, 'OR', 'OR', 1, 1, 'Or.png', 0, 0, 0, 0, 0, 1, 1, '5f1a0000-0000-4000-8000-000000000083', '5f1a0000-0000-4000-8000-000000000083', 1, 'O', 'OR', 'VEYA');
INSERT INTO "LogicGate" ("Id", "Name", "Description", "Position", "Value", "Image", "Time", "Period", "SubOperation", "NotEnable", "NotVolatile", "Signal1", "Signal2", "Guid", "GuidMaster", "DefinitionSetVersion_Id", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (2, 'AND', 'AND', 2, 2, 'And.png', 0, 0, 0, 0, 0, 1, 1, '5f1a0000-0000-4000-8000-000000000084', '5f1a0000-0000-4000-8000-000000000084', 1, 'Y', 'AND', 'VE');
INSERT INTO "LogicGate" ("Id", "Name", "Description", "Position", "Value", "Image", "Time", "Period", "SubOperation", "NotEnable", "NotVolatile", "Signal1", "Signal2", "Guid", "GuidMaster", "DefinitionSetVersion_Id", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (3, 'Timer', 'Timer', 3, 1, 'Timer.png', 1, 1, 1, 0, 0, 1, 1, '5f1a0000-0000-4000-8000-000000000085', '5f1a0000-0000-4000-8000-000000000085', 1, 'Temporizador', 'Timer', 'Zamanlayıcı');
INSERT INTO "LogicGateMistached" ("Id", "LogicGate_Id", "SubOperation_Id") VALUES (1, 2, 3);

-- Maneuvers (remote commands) and inputs.

INSERT INTO "Maneuver" ("Id", "Name", "Description", "Position", "Key", "Guid", "ProfileId", "IsTimeConfigurable", "DefautlTime", "ModbusAddressConfig", "CommandReadConfigName", "CommandWriteConfigName", "CommandConfirmConfigName", "DefinitionSetVersion_Id", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (1, 'Open breaker', 'Open breaker', 1, 1, '5f1a0000-0000-4000-8000-00000000008d', '1', 1, 200, 1648, 'CommandItemRead', 'CommandItemWrite', 'CommandItemConfirm', 1, 'Abrir interruptor', 'Open breaker', 'Kesiciyi aç');
INSERT INTO "Maneuver" ("Id", "Name", "Description", "Position", "Key", "Guid", "ProfileId", "IsTimeConfigurable", "DefautlTime", "ModbusAddressConfig", "CommandReadConfigName", "CommandWriteConfigName", "CommandConfirmConfigName", "DefinitionSetVersion_Id", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (2, 'Close breaker', 'Close breaker', 2, 2, '5f1a0000-0000-4000-8000-00000000008e', '1', 0, 200, 1648, 'CommandItemRead', 'CommandItemWrite', 'CommandItemConfirm', 1, 'Cerrar interruptor', 'Close breaker', 'Kesiciyi kapat');
INSERT INTO "Input" ("Id", "Name", "Description", "Position", "Guid", "CommandIndexName", "CommandReadConfigName", "CommandWriteConfigName", "CommandConfirmConfigName", "ModbusAddressConfig", "DefaultName", "DefinitionSetVersion_Id", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (1, 'Input 1', 'Digital input 1', 1, '5f1a0000-0000-4000-8000-000000000097', 'CommandIndex', 'CommandItemRead', 'CommandItemWrite', 'CommandItemConfirm', 1648, 'Input 1', 1, 'Entrada 1', 'Input 1', 'Giriş 1');

-- Oscillography channels (an analog and a digital one) and demand channels.

INSERT INTO "Channel" ("Id", "Name", "Position", "ColorA", "ColorR", "ColorG", "ColorB", "Type", "CommandIndexName", "CommandReadConfigName", "CommandWriteConfigName", "CommandConfirmConfigName", "ModbusAddressConfig", "DefaultState", "DefaultStateBit", "Guid", "Index", "DefinitionSetVersion_Id", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (1, 'Current A', 1, 255, 255, 0, 0, 'A', 'CommandIndex', 'CommandItemRead', 'CommandItemWrite', 'CommandItemConfirm', 1648, '5f1a0000-0000-4000-8000-00000000001f', '5f1a0000-0000-4000-8000-000000000029', '5f1a0000-0000-4000-8000-0000000000a1', 1, 1, 'Corriente A', 'Current A', 'A akımı');
INSERT INTO "Channel" ("Id", "Name", "Position", "ColorA", "ColorR", "ColorG", "ColorB", "Type", "Guid", "Index", "DefinitionSetVersion_Id", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (2, 'Trip', 2, 255, 0, 0, 255, 'D', '5f1a0000-0000-4000-8000-0000000000a2', 2, 1, 'Disparo', 'Trip', 'Açma');
INSERT INTO "DemandChannel" ("Id", "Name", "Position", "ColorA", "ColorR", "ColorG", "ColorB", "Unity", "DefinitionSetVersion_Id", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (1, 'Demand A', 1, 255, 0, 128, 0, 'A', 1, 'Demanda A', 'Demand A', 'A talebi');
INSERT INTO "DemandChannel" ("Id", "Name", "Position", "ColorA", "ColorR", "ColorG", "ColorB", "Unity", "DefinitionSetVersion_Id", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (2, 'Demand B', 2, 255, 0, 0, 128, 'A', 1, 'Demanda B', 'Demand B', 'B talebi');
INSERT INTO "DemandChannel" ("Id", "Name", "Position", "ColorA", "ColorR", "ColorG", "ColorB", "Unity", "DefinitionSetVersion_Id", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (3, 'Demand C', 3, 255, 128, 0, 0, 'A', 1, 'Demanda C', 'Demand C', 'C talebi');
INSERT INTO "DemandChannel" ("Id", "Name", "Position", "ColorA", "ColorR", "ColorG", "ColorB", "Unity", "DefinitionSetVersion_Id", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (4, 'Demand N', 4, 255, 128, 128, 0, 'A', 1, 'Demanda N', 'Demand N', 'N talebi');
INSERT INTO "DemandChannel" ("Id", "Name", "Position", "ColorA", "ColorR", "ColorG", "ColorB", "Unity", "DefinitionSetVersion_Id", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (5, 'Active power', 5, 255, 0, 128, 128, 'kW', 1, 'Potencia activa', 'Active power', 'Aktif güç');
INSERT INTO "DemandChannel" ("Id", "Name", "Position", "ColorA", "ColorR", "ColorG", "ColorB", "Unity", "DefinitionSetVersion_Id", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (6, 'Reactive power', 6, 255, 128, 0, 128, 'kvar', 1, 'Potencia reactiva', 'Reactive power', 'Reaktif güç');

-- HMI buttons: a group with two buttons.

INSERT INTO "HMIButtonGroup" ("Id", "Name", "Position", "Guid", "Description", "Visible", "ProductionEquipmentVersion_Id", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (1, 'Front panel', 1, '5f1a0000-0000-4000-8000-0000000000aa', 'Front panel keys', 1, 1, 'Frontal', 'Front panel', 'Ön panel');
INSERT INTO "HMIButton" ("Id", "Guid", "Visible", "Name", "Description", "Position", "Image", "CommandIndexName", "CommandReadConfigName", "CommandWriteConfigName", "CommandConfirmConfigName", "ModbusAddressConfig", "DefaultManeuver", "DefinitionSetVersion_Id", "HMIButtonGroup_Id", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (1, '5f1a0000-0000-4000-8000-0000000000ab', 1, 'F1', 'F1', 1, 'Key.png', 'CommandIndex', 'CommandItemRead', 'CommandItemWrite', 'CommandItemConfirm', 1648, '5f1a0000-0000-4000-8000-00000000008d', 1, 1, 'F1', 'F1', 'F1');
INSERT INTO "HMIButton" ("Id", "Guid", "Visible", "Name", "Description", "Position", "Image", "CommandIndexName", "CommandReadConfigName", "CommandWriteConfigName", "CommandConfirmConfigName", "ModbusAddressConfig", "DefaultManeuver", "DefinitionSetVersion_Id", "HMIButtonGroup_Id", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (2, '5f1a0000-0000-4000-8000-0000000000ac', 1, 'F2', 'F2', 2, 'Key.png', 'CommandIndex', 'CommandItemRead', 'CommandItemWrite', 'CommandItemConfirm', 1648, '5f1a0000-0000-4000-8000-00000000008e', 1, 1, 'F2', 'F2', 'F2');

-- Protocol settings: a DNP3 serial table, with an enumeration.

INSERT INTO "ProtocolSettingEnum" ("Id", "Name", "Guid") VALUES (1, 'Class', '5f1a0000-0000-4000-8000-0000000000b4');
INSERT INTO "ProtocolSettingEnumItem" ("Id", "Name", "Position", "Value", "Visible", "Guid", "ProtocolSettingEnum_Id", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (1, 'Class 0', 1, 0, 1, '5f1a0000-0000-4000-8000-0000000000b5', 1, 'Class 0', 'Class 0', 'Class 0');
INSERT INTO "ProtocolSettingEnumItem" ("Id", "Name", "Position", "Value", "Visible", "Guid", "ProtocolSettingEnum_Id", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (2, 'Class 1', 2, 1, 1, '5f1a0000-0000-4000-8000-0000000000b6', 1, 'Class 1', 'Class 1', 'Class 1');
INSERT INTO "ProtocolSetting" ("Id", "Name", "Description", "Position", "Visible", "Guid", "Type", "SubType", "Protocol", "Rows", "RowsPerRequest", "PositionOffset", "ModbusAdress", "CommandIndexName", "CommandNameRead", "CommandNameWrite", "CommandConfirmConfigName", "DefinitionSetVersion_Id", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (1, 'DNP3 binaries', 'DNP3 binary inputs', 1, 1, '5f1a0000-0000-4000-8000-0000000000be', 1, 'S', 'DNP3', 2, 1, 0, 1648, 'CommandIndex', 'CommandItemRead', 'CommandItemWrite', 'CommandItemConfirm', 1, 'Binarias DNP3', 'DNP3 binaries', 'DNP3 ikili');
INSERT INTO "ProtocolSettingItem" ("Id", "Name", "Visible", "Guid", "Description", "Position", "PositionStream", "Type", "MaxIntSigned", "MinIntSigned", "MaxIntUnSigned", "MinIntUnSigned", "IntBytes", "EnumChild", "EnumNullable", "IsEnumRel", "ProtocolSetting_Id") VALUES (1, 'Point', 1, '5f1a0000-0000-4000-8000-0000000000bf', 'Point index', 1, 0, 1, NULL, NULL, 65535, 0, 2, 0, 0, 0, 1);
INSERT INTO "ProtocolSettingItem" ("Id", "Name", "Visible", "Guid", "Description", "Position", "PositionStream", "Type", "EnumChild", "EnumNullable", "EnumEntity", "IsEnumRel", "ProtocolSetting_Id", "ProtocolSettingEnum_Id") VALUES (2, 'Class', 1, '5f1a0000-0000-4000-8000-0000000000c0', 'Event class', 2, 2, 2, 0, 0, 'ProtocolSettingEnum', 0, 1, 1);
INSERT INTO "ProtocolSettingItemDefault" ("Id", "Position", "DefaultIntUnsigned", "FieldPosition", "ProtocolSettingItem_Id") VALUES (1, 1, 0, 0, 1);
INSERT INTO "ProtocolSettingItemDefault" ("Id", "Position", "DefaultProtocolSettingEnum", "DefaultProtocolSettingEnumItem", "FieldPosition", "ProtocolSettingItem_Id") VALUES (2, 1, '5f1a0000-0000-4000-8000-0000000000b4', '5f1a0000-0000-4000-8000-0000000000b6', 1, 2);
INSERT INTO "ProductionEquipmentGroup" ("Id") VALUES (1);

-- Translations of the features.


-- Every translation above (only the settings have them: their queries load each translation's language).

INSERT INTO "Translation" ("Id", "Original", "Translated", "Language_Id") VALUES (1, 'Overcurrent', 'Sobreintensidad', 1);
INSERT INTO "Translation" ("Id", "Original", "Translated", "Language_Id") VALUES (2, 'Overcurrent', 'Overcurrent', 2);
INSERT INTO "Translation" ("Id", "Original", "Translated", "Language_Id") VALUES (3, 'Overcurrent', 'Aşırı akım', 3);
INSERT INTO "Translation" ("Id", "Original", "Translated", "Language_Id") VALUES (4, 'General', 'General', 1);
INSERT INTO "Translation" ("Id", "Original", "Translated", "Language_Id") VALUES (5, 'General', 'General', 2);
INSERT INTO "Translation" ("Id", "Original", "Translated", "Language_Id") VALUES (6, 'General', 'Genel', 3);

-- Production versions declaring the other event, fault report, oscillography and demand
-- business codes (EventsType 2 = B, 3 = G; FaultReportType 2 = F, 3 = H; OscilloType 2..7 = B..G;
-- DemandType 3 = F, 4 = G, 5 = H), each a copy of version 1.0.0 otherwise, with its own base structure on
-- the same definitions. The relay identifies as version 1.0.0 (firmware 1.00): these versions have no
-- firmware set, so identification never picks them; each is chosen by its Id (EquipmentData).
-- Versions 52 and 56 (fault reports H, oscillography F and G) use Modbus map version 2: map 1 with the
-- report commands that those decoders read with other layouts.

INSERT INTO "ProductionEquipmentVersion" ("Id", "Name", "Equipment", "LargerVersion", "SmallVersion", "FixVersion", "CreationDate", "MeasuresType", "StatesType", "EventsType", "SettingsType", "ConfigurationType", "TimeRequest", "FaultReports", "FaultReportType", "AnalogChannels", "DigitalChannels", "FaultCycles", "SamplesCycles", "FaultEvents", "ManeuverType", "ChangeNameType", "ChangeAccessType", "DemandType", "Demands", "SettingGuid", "Oscillos", "OscilloType", "CounterType", "Events", "ResetType", "CurveHelpType", "MaxLevelAccessImplemented", "PasswordIndex", "HMISetupType", "EventsInGroup", "DemandsInGroup", "SetupEventsType", "SetupInputsType", "SetupChannelsDFRType", "SetupButtonsType", "SetupLogicsType", "SetupManeuversTimeType", "SetupProtocolDeadbandsType", "SetupProtocolDNP3Type", "SetupProtocol103Type", "SetupProtocol104Type", "ProductionEquipment_Id", "FeatureSetVersion_Id") VALUES (51, 'SIAF 51', 'SIAF', 51, 0, 0, '2020-01-01 00:00:00', 1, 1, 2, 1, 1, 500, 2, 2, 4, 8, 4, 16, 4, 1, 1, 2, 3, 2, '5f1a0000-0000-4000-8000-000000000001', 2, 2, 1, 4, 1, 1, 3, 2, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1);
INSERT INTO "ProductionEquipmentVersion" ("Id", "Name", "Equipment", "LargerVersion", "SmallVersion", "FixVersion", "CreationDate", "MeasuresType", "StatesType", "EventsType", "SettingsType", "ConfigurationType", "TimeRequest", "FaultReports", "FaultReportType", "AnalogChannels", "DigitalChannels", "FaultCycles", "SamplesCycles", "FaultEvents", "ManeuverType", "ChangeNameType", "ChangeAccessType", "DemandType", "Demands", "SettingGuid", "Oscillos", "OscilloType", "CounterType", "Events", "ResetType", "CurveHelpType", "MaxLevelAccessImplemented", "PasswordIndex", "HMISetupType", "EventsInGroup", "DemandsInGroup", "SetupEventsType", "SetupInputsType", "SetupChannelsDFRType", "SetupButtonsType", "SetupLogicsType", "SetupManeuversTimeType", "SetupProtocolDeadbandsType", "SetupProtocolDNP3Type", "SetupProtocol103Type", "SetupProtocol104Type", "ProductionEquipment_Id", "FeatureSetVersion_Id") VALUES (52, 'SIAF 52', 'SIAF', 52, 0, 0, '2020-01-01 00:00:00', 1, 1, 3, 1, 1, 500, 2, 3, 4, 8, 4, 16, 4, 1, 1, 2, 4, 2, '5f1a0000-0000-4000-8000-000000000001', 2, 6, 1, 4, 1, 1, 3, 2, 1, 1, 2, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1);
INSERT INTO "ProductionEquipmentVersion" ("Id", "Name", "Equipment", "LargerVersion", "SmallVersion", "FixVersion", "CreationDate", "MeasuresType", "StatesType", "EventsType", "SettingsType", "ConfigurationType", "TimeRequest", "FaultReports", "FaultReportType", "AnalogChannels", "DigitalChannels", "FaultCycles", "SamplesCycles", "FaultEvents", "ManeuverType", "ChangeNameType", "ChangeAccessType", "DemandType", "Demands", "SettingGuid", "Oscillos", "OscilloType", "CounterType", "Events", "ResetType", "CurveHelpType", "MaxLevelAccessImplemented", "PasswordIndex", "HMISetupType", "EventsInGroup", "DemandsInGroup", "SetupEventsType", "SetupInputsType", "SetupChannelsDFRType", "SetupButtonsType", "SetupLogicsType", "SetupManeuversTimeType", "SetupProtocolDeadbandsType", "SetupProtocolDNP3Type", "SetupProtocol103Type", "SetupProtocol104Type", "ProductionEquipment_Id", "FeatureSetVersion_Id") VALUES (53, 'SIAF 53', 'SIAF', 53, 0, 0, '2020-01-01 00:00:00', 1, 1, 1, 1, 1, 500, 2, 1, 4, 8, 4, 16, 4, 1, 1, 2, 5, 2, '5f1a0000-0000-4000-8000-000000000001', 2, 3, 1, 4, 1, 1, 3, 2, 1, 1, 2, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1);
INSERT INTO "ProductionEquipmentVersion" ("Id", "Name", "Equipment", "LargerVersion", "SmallVersion", "FixVersion", "CreationDate", "MeasuresType", "StatesType", "EventsType", "SettingsType", "ConfigurationType", "TimeRequest", "FaultReports", "FaultReportType", "AnalogChannels", "DigitalChannels", "FaultCycles", "SamplesCycles", "FaultEvents", "ManeuverType", "ChangeNameType", "ChangeAccessType", "DemandType", "Demands", "SettingGuid", "Oscillos", "OscilloType", "CounterType", "Events", "ResetType", "CurveHelpType", "MaxLevelAccessImplemented", "PasswordIndex", "HMISetupType", "EventsInGroup", "DemandsInGroup", "SetupEventsType", "SetupInputsType", "SetupChannelsDFRType", "SetupButtonsType", "SetupLogicsType", "SetupManeuversTimeType", "SetupProtocolDeadbandsType", "SetupProtocolDNP3Type", "SetupProtocol103Type", "SetupProtocol104Type", "ProductionEquipment_Id", "FeatureSetVersion_Id") VALUES (54, 'SIAF 54', 'SIAF', 54, 0, 0, '2020-01-01 00:00:00', 1, 1, 1, 1, 1, 500, 2, 1, 4, 8, 4, 16, 4, 1, 1, 2, 1, 2, '5f1a0000-0000-4000-8000-000000000001', 2, 4, 1, 4, 1, 1, 3, 2, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1);
INSERT INTO "ProductionEquipmentVersion" ("Id", "Name", "Equipment", "LargerVersion", "SmallVersion", "FixVersion", "CreationDate", "MeasuresType", "StatesType", "EventsType", "SettingsType", "ConfigurationType", "TimeRequest", "FaultReports", "FaultReportType", "AnalogChannels", "DigitalChannels", "FaultCycles", "SamplesCycles", "FaultEvents", "ManeuverType", "ChangeNameType", "ChangeAccessType", "DemandType", "Demands", "SettingGuid", "Oscillos", "OscilloType", "CounterType", "Events", "ResetType", "CurveHelpType", "MaxLevelAccessImplemented", "PasswordIndex", "HMISetupType", "EventsInGroup", "DemandsInGroup", "SetupEventsType", "SetupInputsType", "SetupChannelsDFRType", "SetupButtonsType", "SetupLogicsType", "SetupManeuversTimeType", "SetupProtocolDeadbandsType", "SetupProtocolDNP3Type", "SetupProtocol103Type", "SetupProtocol104Type", "ProductionEquipment_Id", "FeatureSetVersion_Id") VALUES (55, 'SIAF 55', 'SIAF', 55, 0, 0, '2020-01-01 00:00:00', 1, 1, 1, 1, 1, 500, 2, 1, 4, 8, 4, 16, 4, 1, 1, 2, 1, 2, '5f1a0000-0000-4000-8000-000000000001', 2, 5, 1, 4, 1, 1, 3, 2, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1);
INSERT INTO "ProductionEquipmentVersion" ("Id", "Name", "Equipment", "LargerVersion", "SmallVersion", "FixVersion", "CreationDate", "MeasuresType", "StatesType", "EventsType", "SettingsType", "ConfigurationType", "TimeRequest", "FaultReports", "FaultReportType", "AnalogChannels", "DigitalChannels", "FaultCycles", "SamplesCycles", "FaultEvents", "ManeuverType", "ChangeNameType", "ChangeAccessType", "DemandType", "Demands", "SettingGuid", "Oscillos", "OscilloType", "CounterType", "Events", "ResetType", "CurveHelpType", "MaxLevelAccessImplemented", "PasswordIndex", "HMISetupType", "EventsInGroup", "DemandsInGroup", "SetupEventsType", "SetupInputsType", "SetupChannelsDFRType", "SetupButtonsType", "SetupLogicsType", "SetupManeuversTimeType", "SetupProtocolDeadbandsType", "SetupProtocolDNP3Type", "SetupProtocol103Type", "SetupProtocol104Type", "ProductionEquipment_Id", "FeatureSetVersion_Id") VALUES (56, 'SIAF 56', 'SIAF', 56, 0, 0, '2020-01-01 00:00:00', 1, 1, 1, 1, 1, 500, 2, 1, 4, 8, 4, 16, 4, 1, 1, 2, 1, 2, '5f1a0000-0000-4000-8000-000000000001', 2, 7, 1, 4, 1, 1, 3, 2, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1);
INSERT INTO "ProductionEquipmentVersionLanguages" ("ProductionEquipmentVersion_Id", "Language_Id") SELECT v."Id", l."Language_Id" FROM "ProductionEquipmentVersion" v, "ProductionEquipmentVersionLanguages" l WHERE v."Id" BETWEEN 51 AND 56 AND l."ProductionEquipmentVersion_Id" = 1;
INSERT INTO "Structure" ("Id", "Name", "Description", "Integrity", "IsBase", "IsAllowGenName", "DefinitionSetVersion_Id", "ProductionEquipmentVersion_Id", "FirmwareSetVersion_Id") VALUES (51, 'SIAF 51', 'Base structure', '1', 1, 1, 1, 51, NULL);
INSERT INTO "StructureModbusMapVersions" ("Structure_Id", "ModbusMapVersion_Id") VALUES (51, 1);
INSERT INTO "Structure" ("Id", "Name", "Description", "Integrity", "IsBase", "IsAllowGenName", "DefinitionSetVersion_Id", "ProductionEquipmentVersion_Id", "FirmwareSetVersion_Id") VALUES (52, 'SIAF 52', 'Base structure', '1', 1, 1, 1, 52, NULL);
INSERT INTO "StructureModbusMapVersions" ("Structure_Id", "ModbusMapVersion_Id") VALUES (52, 2);
INSERT INTO "Structure" ("Id", "Name", "Description", "Integrity", "IsBase", "IsAllowGenName", "DefinitionSetVersion_Id", "ProductionEquipmentVersion_Id", "FirmwareSetVersion_Id") VALUES (53, 'SIAF 53', 'Base structure', '1', 1, 1, 1, 53, NULL);
INSERT INTO "StructureModbusMapVersions" ("Structure_Id", "ModbusMapVersion_Id") VALUES (53, 1);
INSERT INTO "Structure" ("Id", "Name", "Description", "Integrity", "IsBase", "IsAllowGenName", "DefinitionSetVersion_Id", "ProductionEquipmentVersion_Id", "FirmwareSetVersion_Id") VALUES (54, 'SIAF 54', 'Base structure', '1', 1, 1, 1, 54, NULL);
INSERT INTO "StructureModbusMapVersions" ("Structure_Id", "ModbusMapVersion_Id") VALUES (54, 1);
INSERT INTO "Structure" ("Id", "Name", "Description", "Integrity", "IsBase", "IsAllowGenName", "DefinitionSetVersion_Id", "ProductionEquipmentVersion_Id", "FirmwareSetVersion_Id") VALUES (55, 'SIAF 55', 'Base structure', '1', 1, 1, 1, 55, NULL);
INSERT INTO "StructureModbusMapVersions" ("Structure_Id", "ModbusMapVersion_Id") VALUES (55, 1);
INSERT INTO "Structure" ("Id", "Name", "Description", "Integrity", "IsBase", "IsAllowGenName", "DefinitionSetVersion_Id", "ProductionEquipmentVersion_Id", "FirmwareSetVersion_Id") VALUES (56, 'SIAF 56', 'Base structure', '1', 1, 1, 1, 56, NULL);
INSERT INTO "StructureModbusMapVersions" ("Structure_Id", "ModbusMapVersion_Id") VALUES (56, 2);

-- Modbus map version 2, a copy of map version 1 (command Id + 500, stream Id + 10000) except for
-- CommandOscilloReport (the report as oscillography F and G decode it: 16-bit counts, no skew) and
-- CommandOscilloReportExtend (the fault report H: ten measures each with its index), which have their own
-- registers from 0x1120.

INSERT INTO "ModbusMapVersion" ("Id", "LargerVersion", "SmallVersion", "FixVersion", "CreationDate", "ModbusMap_Id") VALUES (2, 2, 0, 0, '2020-01-01 00:00:00', 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") SELECT "Id" + 500, "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", 2 FROM "ModbusMapCommand" WHERE "ModbusMapVersion_Id" = 1 AND "Name" NOT IN ('CommandOscilloReport', 'CommandOscilloReportExtend');
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") SELECT s."Id" + 10000, s."Name", s."FirstBytePosition", s."LastBytePosition", s."ModbusMapCommand_Id" + 500, s."ModbusMapOperation_Id" FROM "ModbusMapCommandReadStream" s JOIN "ModbusMapCommand" c ON c."Id" = s."ModbusMapCommand_Id" WHERE c."ModbusMapVersion_Id" = 1 AND c."Name" NOT IN ('CommandOscilloReport', 'CommandOscilloReportExtend');
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (528, 'CommandOscilloReport', 'OscilloReport', 17, 32, 0, 17, 34, 1000, 0, 0, 1, 5, 2);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (529, 'CommandOscilloReportExtend', 'OscilloReportExtend', 17, 64, 0, 53, 106, 1000, 0, 0, 1, 5, 2);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1242, 'AnalogChannels', 0, 1, 528, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1243, 'DigitalChannels', 2, 3, 528, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1244, 'FaultCycles', 4, 5, 528, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1245, 'TotalCycles', 6, 7, 528, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1246, 'SamplesCycles', 8, 9, 528, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1247, 'FaultRow', 10, 11, 528, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1248, 'Fault', 12, 13, 528, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1249, 'Frequency', 14, 15, 528, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1250, 'Year', 16, 17, 528, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1251, 'Month', 18, 18, 528, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1252, 'Day', 19, 19, 528, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1253, 'Hour', 20, 20, 528, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1254, 'Minute', 21, 21, 528, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1255, 'Second', 22, 22, 528, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1256, 'Spare', 23, 23, 528, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1257, 'Millisecond', 24, 25, 528, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1258, 'EquipmentIdentifier', 26, 33, 528, 1);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1259, 'AnalogChannels', 0, 1, 529, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1260, 'DigitalChannels', 2, 3, 529, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1261, 'FaultCycles', 4, 5, 529, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1262, 'TotalCycles', 6, 7, 529, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1263, 'SamplesCycles', 8, 9, 529, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1264, 'FaultRow', 10, 11, 529, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1265, 'Fault', 12, 13, 529, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1266, 'Frequency', 14, 15, 529, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1267, 'Year', 16, 17, 529, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1268, 'Month', 18, 18, 529, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1269, 'Day', 19, 19, 529, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1270, 'Hour', 20, 20, 529, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1271, 'Minute', 21, 21, 529, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1272, 'Second', 22, 22, 529, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1273, 'Spare', 23, 23, 529, 6);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1274, 'Millisecond', 24, 25, 529, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1275, 'EquipmentIdentifier', 26, 33, 529, 1);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1276, 'ActiveSettingGroup', 34, 35, 529, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1277, 'FaultType', 36, 37, 529, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1278, 'TripTime', 38, 41, 529, 9);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1279, 'ClearingTime', 42, 45, 529, 9);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1280, 'MeasureIndex1', 46, 47, 529, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1281, 'Measure1', 48, 51, 529, 3);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1282, 'MeasureIndex2', 52, 53, 529, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1283, 'Measure2', 54, 57, 529, 3);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1284, 'MeasureIndex3', 58, 59, 529, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1285, 'Measure3', 60, 63, 529, 3);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1286, 'MeasureIndex4', 64, 65, 529, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1287, 'Measure4', 66, 69, 529, 3);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1288, 'MeasureIndex5', 70, 71, 529, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1289, 'Measure5', 72, 75, 529, 3);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1290, 'MeasureIndex6', 76, 77, 529, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1291, 'Measure6', 78, 81, 529, 3);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1292, 'MeasureIndex7', 82, 83, 529, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1293, 'Measure7', 84, 87, 529, 3);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1294, 'MeasureIndex8', 88, 89, 529, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1295, 'Measure8', 90, 93, 529, 3);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1296, 'MeasureIndex9', 94, 95, 529, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1297, 'Measure9', 96, 99, 529, 3);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1298, 'MeasureIndex10', 100, 101, 529, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (1299, 'Measure10', 102, 105, 529, 3);

-- Settings. One read and one write command per setting item kind, as SICom's SettingItemViewModel sends
-- (Data) and reads (DataUInt32, DataInt32, DataFloat, DataText, DataIp) each kind and the
-- Infrastructure.Hardware project encodes the write (operation 3 UInt32, 2 Int32, 5 float, 1 ASCII, 0 bytes)
-- and decodes the read (stream operation 8 UInt32, 1 Int32, 2 float, 0 text, 18 IP). Items keep their
-- addresses in CommandSettingItemRead's block (the text item takes 8 registers from 920), the IP item moves
-- to its own block at 0x2000; writes and reads both go to the item's address. The confirm command writes no
-- value (operation 9 encodes none).
INSERT INTO "ModbusMapOperation" ("Id", "Name", "Description", "Operation", "Read") VALUES (3001, 'IP', 'IP', 18, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (3001, 'CommandSettingItemReadUInt32', 'SettingItemReadUInt32', 3, 144, 0, 2, 4, 1000, 0, 0, 1, 9, 1);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (3001, 'Value', 0, 3, 3001, 9);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (3002, 'CommandSettingItemReadFloat', 'SettingItemReadFloat', 3, 144, 0, 2, 4, 1000, 0, 0, 1, 3, 1);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (3002, 'Value', 0, 3, 3002, 3);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (3003, 'CommandSettingItemReadText', 'SettingItemReadText', 3, 144, 0, 8, 16, 1000, 0, 0, 1, 1, 1);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (3003, 'Value', 0, 15, 3003, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (3004, 'CommandSettingItemReadIP', 'SettingItemReadIP', 3, 144, 0, 2, 4, 1000, 0, 0, 1, 3001, 1);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (3004, 'Value', 0, 3, 3004, 3001);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (3005, 'CommandSettingItemWriteUInt32', 'SettingItemWriteUInt32', 3, 160, 0, 2, 4, 1000, 0, 0, 2, 4, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (3006, 'CommandSettingItemWriteInt32', 'SettingItemWriteInt32', 3, 160, 0, 2, 4, 1000, 0, 0, 2, 3, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (3007, 'CommandSettingItemWriteFloat', 'SettingItemWriteFloat', 3, 160, 0, 2, 4, 1000, 0, 0, 2, 6, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (3008, 'CommandSettingItemWriteText', 'SettingItemWriteText', 3, 160, 0, 8, 16, 1000, 0, 0, 2, 2, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (3009, 'CommandSettingItemWriteIP', 'SettingItemWriteIP', 3, 160, 0, 2, 4, 1000, 0, 0, 2, 1, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (3010, 'CommandSettingItemConfirmAll', 'SettingItemConfirmAll', 3, 176, 0, 1, 2, 1000, 0, 0, 2, 10, 1);
UPDATE "SettingItem" SET "CommandNameRead" = 'CommandSettingItemReadUInt32', "CommandNameWrite" = 'CommandSettingItemWriteUInt32', "CommandNameConfirmation" = 'CommandSettingItemConfirmAll' WHERE "Id" = 1;
UPDATE "SettingItem" SET "CommandNameRead" = 'CommandSettingItemReadFloat', "CommandNameWrite" = 'CommandSettingItemWriteFloat', "CommandNameConfirmation" = 'CommandSettingItemConfirmAll' WHERE "Id" = 2;
UPDATE "SettingItem" SET "CommandNameRead" = 'CommandSettingItemReadUInt32', "CommandNameWrite" = 'CommandSettingItemWriteUInt32', "CommandNameConfirmation" = 'CommandSettingItemConfirmAll' WHERE "Id" = 3;
UPDATE "SettingItem" SET "CommandNameRead" = "CommandNameRead", "CommandNameWrite" = 'CommandSettingItemWriteInt32', "CommandNameConfirmation" = 'CommandSettingItemConfirmAll' WHERE "Id" = 4;
UPDATE "SettingItem" SET "CommandNameRead" = 'CommandSettingItemReadText', "CommandNameWrite" = 'CommandSettingItemWriteText', "CommandNameConfirmation" = 'CommandSettingItemConfirmAll' WHERE "Id" = 5;
UPDATE "SettingItem" SET "CommandNameRead" = 'CommandSettingItemReadIP', "CommandNameWrite" = 'CommandSettingItemWriteIP', "CommandNameConfirmation" = 'CommandSettingItemConfirmAll' WHERE "Id" = 6;
UPDATE "SettingItem" SET "ModbusAdress" = 8192 WHERE "Id" = 6;

-- Configuration image (business A-E), as the App.Engine project reads it (description: start and size as
-- UInt32; block: its address as UInt32, then 64 bytes) and writes it (block: address and 64 bytes; confirm:
-- start, size and the checksum's first three bytes), at the registers of the relay image's settings and
-- configuration block.
UPDATE "ModbusMapCommandReadStream" SET "Name" = 'Init', "FirstBytePosition" = 0, "LastBytePosition" = 3, "ModbusMapOperation_Id" = 9 WHERE "Id" = 57;
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (3011, 'Size', 4, 7, 61, 9);
UPDATE "ModbusMapCommand" SET "AddrHigh" = 33, "AddrLow" = 0, "NumLow" = 34, "NumBytes" = 68 WHERE "Id" = 54;
UPDATE "ModbusMapCommandReadStream" SET "Name" = 'Address', "FirstBytePosition" = 0, "LastBytePosition" = 3, "ModbusMapOperation_Id" = 9 WHERE "Id" = 55;
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (3012, 'Data', 4, 67, 54, 5);
UPDATE "ModbusMapCommand" SET "AddrHigh" = 33, "AddrLow" = 64, "NumLow" = 34, "NumBytes" = 68, "ModbusMapOperation_Id" = 1 WHERE "Id" = 58;
UPDATE "ModbusMapCommand" SET "AddrHigh" = 33, "AddrLow" = 128, "NumLow" = 6, "NumBytes" = 12, "ModbusMapOperation_Id" = 1 WHERE "Id" = 59;

-- Configuration atoms (business F, G, H) and the model name: a "Relay" table whose item
-- "Relay model" (type 17, read with CommandConfigurationReadRelayModel as text, written with
-- CommandConfigurationWriteRelayModel as ASCII at the same address) as ChangeModelWindowViewModel and
-- the ConfigurationsBusinessF..H view models read, write and send it (CommandConfigurationSave writes
-- the relay's serial number, ASCII).
UPDATE "ModbusMapCommandReadStream" SET "ModbusMapOperation_Id" = 1 WHERE "Id" = 75;
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (3021, 'CommandConfigurationWriteRelayModel', 'ConfigurationWriteRelayModel', 5, 208, 0, 8, 16, 1000, 0, 0, 2, 2, 1);
UPDATE "ModbusMapCommand" SET "NumLow" = 8, "NumBytes" = 16, "ModbusMapOperation_Id" = 2 WHERE "Id" = 57;
INSERT INTO "ConfigurationAtom" ("Id", "Name", "Description", "Position", "Criterion", "IsHidden", "Visibility", "Type", "LevelAcces", "DefinitionSetVersion_Id", "Lang_01_ES_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (3001, 'Relay', 'Relay', 2, 2, 0, 1, 17, 1, 1, 'Relé', 'Relay', 'Röle');
INSERT INTO "ConfigurationAtomItem" ("Id", "Name", "Description", "Position", "Visibility", "Guid", "CommandNameRead", "Address", "CommandNameWrite", "CommandNameConfirm", "IsHidden", "Type", "IndexPosition", "GuidMaster", "IsLockOperation", "ConfigurationAtom_Id", "Lang_01_ES_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (3001, 'Relay model', 'Relay model', 1, 1, '5f1a0000-0000-4000-8000-000000000bb9', 'CommandConfigurationReadRelayModel', 1488, 'CommandConfigurationWriteRelayModel', 'CommandItemConfirm', 0, 17, 1, '5f1a0000-0000-4000-8000-000000000bb9', 0, 3001, 'Modelo', 'Relay model', 'Röle modeli');

-- HMI setup (HMISetupType 1, HybridBusinessF*WindowViewModel): an "HMI" table whose item "Buttons" reads the
-- maneuver key of each front key (F1, F2: Int16 each) with CommandConfigurationReadCommunicationHMI and
-- writes them at the same address (CommandConfigurationWriteCommunicationHMI, bytes as the App.Engine project
-- lays them out from the read streams).
UPDATE "ModbusMapCommandReadStream" SET "Name" = 'F1', "FirstBytePosition" = 0, "LastBytePosition" = 1, "ModbusMapOperation_Id" = 4 WHERE "Id" = 61;
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (3031, 'F2', 2, 3, 71, 4);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (3031, 'CommandConfigurationWriteCommunicationHMI', 'ConfigurationWriteCommunicationHMI', 4, 240, 0, 2, 4, 1000, 0, 0, 2, 1, 1);
INSERT INTO "ConfigurationAtom" ("Id", "Name", "Description", "Position", "Criterion", "IsHidden", "Visibility", "Type", "LevelAcces", "DefinitionSetVersion_Id", "Lang_01_ES_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (3002, 'HMI', 'Front keys', 3, 3, 0, 1, 0, 1, 1, 'HMI', 'HMI', 'HMI');
INSERT INTO "ConfigurationAtomItem" ("Id", "Name", "Description", "Position", "Visibility", "Guid", "CommandNameRead", "Address", "CommandNameWrite", "CommandNameConfirm", "IsHidden", "Type", "IndexPosition", "GuidMaster", "IsLockOperation", "ConfigurationAtom_Id", "Lang_01_ES_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (3002, 'Buttons', 'Front keys', 1, 1, '5f1a0000-0000-4000-8000-000000000bba', 'CommandConfigurationReadCommunicationHMI', 1264, 'CommandConfigurationWriteCommunicationHMI', 'CommandItemConfirm', 0, 0, 1, '5f1a0000-0000-4000-8000-000000000bba', 0, 3002, 'Teclas', 'Buttons', 'Tuşlar');

-- Configuration states (StatesBusinessCViewModel, group ConfigurationStateA): the state's event masks (flag
-- up, flag down; UInt32 each) read and written at 0x21C0, the write laid out by its streams (the
-- Infrastructure.Hardware project encodes operation 3 as UInt32), then a confirm that writes no value
-- (operation 9 encodes none).
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (3041, 'CommandStateConfigurationRead', 'StateConfigurationRead', 33, 192, 0, 4, 8, 1000, 0, 0, 1, 9, 1);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (3041, 'MaskUp', 0, 3, 3041, 9);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (3042, 'MaskDown', 4, 7, 3041, 9);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (3042, 'CommandStateConfigurationWrite', 'StateConfigurationWrite', 33, 192, 0, 4, 8, 1000, 0, 0, 2, 4, 1);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (3043, 'MaskUp', 0, 3, 3042, 4);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (3044, 'MaskDown', 4, 7, 3042, 4);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (3043, 'CommandStateConfigurationConfirm', 'StateConfigurationConfirm', 34, 0, 0, 1, 2, 1000, 0, 0, 2, 10, 1);
UPDATE "State" SET "CommandReadConfigName" = 'CommandStateConfigurationRead', "CommandWriteConfigName" = 'CommandStateConfigurationWrite', "CommandConfirmConfigName" = 'CommandStateConfigurationConfirm', "ModbusAdressConfig" = 8640 WHERE "Id" = 1;

-- Production versions declaring the other state, setting, configuration, HMI setup, access and curve help
-- business codes, each a copy of version 1.0.0 otherwise, with its own base structure on the same definitions
-- and map (as the event, fault report, oscillography and demand versions above: no firmware set, so
-- identification keeps version 1.0.0 and each is chosen by its Id). 61: states E (configuration states),
-- settings F, configuration B, HMI setup 2, access 3, curve help B; 62: settings G, configuration C; 63-67:
-- configuration D, E, F, G, H.
CREATE TEMP TABLE "VariantVersion" AS SELECT * FROM "ProductionEquipmentVersion" WHERE "Id" = 1;
UPDATE "VariantVersion" SET "Id" = 61, "Name" = 'SIAF 61', "LargerVersion" = 61, "StatesType" = 5, "SettingsType" = 2, "ConfigurationType" = 3, "HMISetupType" = 2, "ChangeAccessType" = 3, "CurveHelpType" = 2;
INSERT INTO "ProductionEquipmentVersion" SELECT * FROM "VariantVersion";
UPDATE "VariantVersion" SET "Id" = 62, "Name" = 'SIAF 62', "LargerVersion" = 62, "StatesType" = 1, "SettingsType" = 3, "ConfigurationType" = 4, "HMISetupType" = 1, "ChangeAccessType" = 2, "CurveHelpType" = 1;
INSERT INTO "ProductionEquipmentVersion" SELECT * FROM "VariantVersion";
UPDATE "VariantVersion" SET "Id" = 63, "Name" = 'SIAF 63', "LargerVersion" = 63, "SettingsType" = 1, "ConfigurationType" = 2;
INSERT INTO "ProductionEquipmentVersion" SELECT * FROM "VariantVersion";
UPDATE "VariantVersion" SET "Id" = 64, "Name" = 'SIAF 64', "LargerVersion" = 64, "ConfigurationType" = 5;
INSERT INTO "ProductionEquipmentVersion" SELECT * FROM "VariantVersion";
UPDATE "VariantVersion" SET "Id" = 65, "Name" = 'SIAF 65', "LargerVersion" = 65, "ConfigurationType" = 6;
INSERT INTO "ProductionEquipmentVersion" SELECT * FROM "VariantVersion";
UPDATE "VariantVersion" SET "Id" = 66, "Name" = 'SIAF 66', "LargerVersion" = 66, "ConfigurationType" = 7;
INSERT INTO "ProductionEquipmentVersion" SELECT * FROM "VariantVersion";
UPDATE "VariantVersion" SET "Id" = 67, "Name" = 'SIAF 67', "LargerVersion" = 67, "ConfigurationType" = 8;
INSERT INTO "ProductionEquipmentVersion" SELECT * FROM "VariantVersion";
DROP TABLE "VariantVersion";
INSERT INTO "ProductionEquipmentVersionLanguages" ("ProductionEquipmentVersion_Id", "Language_Id") SELECT v."Id", l."Language_Id" FROM "ProductionEquipmentVersion" v, "ProductionEquipmentVersionLanguages" l WHERE v."Id" BETWEEN 61 AND 67 AND l."ProductionEquipmentVersion_Id" = 1;
INSERT INTO "Structure" ("Id", "Name", "Description", "Integrity", "IsBase", "IsAllowGenName", "DefinitionSetVersion_Id", "ProductionEquipmentVersion_Id", "FirmwareSetVersion_Id") SELECT "Id", 'SIAF ' || "Id", 'Base structure', '1', 1, 1, 1, "Id", NULL FROM "ProductionEquipmentVersion" WHERE "Id" BETWEEN 61 AND 67;
INSERT INTO "StructureModbusMapVersions" ("Structure_Id", "ModbusMapVersion_Id") SELECT "Id", 1 FROM "Structure" WHERE "Id" BETWEEN 61 AND 67;

-- Settings G (one read of the whole setting at its address, one stream per item in address order):
-- "Overcurrent" at 912, its items' registers (function, pickup, curve, time delay), "General" moved to 0x2010
-- with its items (name, IP).
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (3051, 'CommandSettingReadOvercurrent', 'SettingReadOvercurrent', 3, 144, 0, 8, 16, 1000, 0, 0, 1, 5, 1);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (3051, 'Function', 0, 3, 3051, 9);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (3052, 'Pickup', 4, 7, 3051, 3);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (3053, 'Curve', 8, 11, 3051, 9);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (3054, 'TimeDelay', 12, 15, 3051, 2);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (3052, 'CommandSettingReadGeneral', 'SettingReadGeneral', 32, 16, 0, 10, 20, 1000, 0, 0, 1, 5, 1);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (3055, 'RelayName', 0, 15, 3052, 1);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (3056, 'IP', 16, 19, 3052, 3001);
UPDATE "Setting" SET "ModbusMapCommandNameRead" = 'CommandSettingReadOvercurrent', "ModbusAdress" = 912 WHERE "Id" = 1;
UPDATE "Setting" SET "ModbusMapCommandNameRead" = 'CommandSettingReadGeneral', "ModbusAdress" = 8208 WHERE "Id" = 2;
UPDATE "SettingItem" SET "ModbusAdress" = 8208 WHERE "Id" = 5;
UPDATE "SettingItem" SET "ModbusAdress" = 8216 WHERE "Id" = 6;

-- Configuration B and D read the states' memory addresses first (CommandConfigurationMemory at the
-- state's RAM address, Int32).
UPDATE "ModbusMapCommandReadStream" SET "Name" = 'Address', "LastBytePosition" = 3, "ModbusMapOperation_Id" = 2 WHERE "Id" = 56;
UPDATE "State" SET "ModbusRamAddress" = 1088 WHERE "Id" = 1;

-- Monitor D (MainMonitorBusinessDViewModel queues MeasureB, StateB, CounterF). Version 71, a copy of
-- version 1.0.0 with grouped measures, states and counters (MeasuresType, StatesType, CounterType 3: the groups
-- of this version), its own base structure on the same definitions and map (no firmware set: chosen by its Id),
-- and a second base structure on definition set version 2, which holds the grouped measures, states and
-- counters. Each group is read with one command at the group's address (0x2300, 0x2310, 0x2320 in the relay
-- image), one read stream per member in address order. The two measures share one unit row, as do the two
-- counters.
CREATE TEMP TABLE "MonitorDVersion" AS SELECT * FROM "ProductionEquipmentVersion" WHERE "Id" = 1;
UPDATE "MonitorDVersion" SET "Id" = 71, "Name" = 'SIAF 71', "LargerVersion" = 71, "MeasuresType" = 3, "StatesType" = 3, "CounterType" = 3;
INSERT INTO "ProductionEquipmentVersion" SELECT * FROM "MonitorDVersion";
DROP TABLE "MonitorDVersion";
INSERT INTO "ProductionEquipmentVersionLanguages" ("ProductionEquipmentVersion_Id", "Language_Id") SELECT 71, "Language_Id" FROM "ProductionEquipmentVersionLanguages" WHERE "ProductionEquipmentVersion_Id" = 1;
INSERT INTO "DefinitionSetVersion" ("Id", "LargerVersion", "SmallVersion", "FixVersion", "DefinitionSet_Id") VALUES (2, 1, 1, 0, 1);
INSERT INTO "Structure" ("Id", "Name", "Description", "Integrity", "IsBase", "IsAllowGenName", "DefinitionSetVersion_Id", "ProductionEquipmentVersion_Id", "FirmwareSetVersion_Id") VALUES (71, 'SIAF 71', 'Base structure', '1', 1, 1, 1, 71, NULL);
INSERT INTO "StructureModbusMapVersions" ("Structure_Id", "ModbusMapVersion_Id") VALUES (71, 1);
INSERT INTO "Structure" ("Id", "Name", "Description", "Integrity", "IsBase", "IsAllowGenName", "DefinitionSetVersion_Id", "ProductionEquipmentVersion_Id", "FirmwareSetVersion_Id") VALUES (72, 'SIAF 71 groups', 'Base structure', '1', 1, 1, 2, 71, NULL);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (3061, 'CommandMeasureGroup', 'MeasureGroup', 35, 0, 0, 4, 8, 1000, 0, 0, 1, 2, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (3062, 'CommandStateGroup', 'StateGroup', 35, 16, 0, 2, 4, 1000, 0, 0, 1, 10, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (3063, 'CommandCounterGroup', 'CounterGroup', 35, 32, 0, 4, 8, 1000, 0, 0, 1, 2, 1);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (11251, 'Value', 0, 3, 3061, 2);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (11252, 'Value', 4, 7, 3061, 2);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (11253, 'Value', 0, 1, 3062, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (11254, 'Value', 2, 3, 3062, 10);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (11255, 'Value', 0, 3, 3063, 9);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (11256, 'Value', 4, 7, 3063, 9);
INSERT INTO "MeasureGroup" ("Id", "Name", "Description", "Position", "CommandName", "ModbusAddres", "ProductionEquipmentVersion_Id") VALUES (71, 'Voltages', 'Phase voltages', 1, 'CommandMeasureGroup', 8960, 71);
INSERT INTO "MeasureUnit" ("Id", "Unit", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (71, 'V', 'V', 'V', 'V');
INSERT INTO "Measure" ("Id", "Name", "Description", "Position", "Criterion", "ModbusAdress", "CommandName", "Decimal", "Index", "Guid", "GuidMaster", "ProfileId", "DFR", "DefinitionSetVersion_Id", "MeasureUnit_Id", "MeasureGroup_Id", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (71, 'Phase voltage A', 'Phase voltage A', 3, 1, 8960, 'CommandMeasureGroup', 0, 3, '5f1a0000-0000-4000-8000-000000000801', '5f1a0000-0000-4000-8000-000000000801', '1', 0, 2, 71, 71, 'Tensión fase A', 'Phase voltage A', 'A fazı gerilimi');
INSERT INTO "Measure" ("Id", "Name", "Description", "Position", "Criterion", "ModbusAdress", "CommandName", "Decimal", "Index", "Guid", "GuidMaster", "ProfileId", "DFR", "DefinitionSetVersion_Id", "MeasureUnit_Id", "MeasureGroup_Id", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (72, 'Phase voltage B', 'Phase voltage B', 4, 1, 8962, 'CommandMeasureGroup', 0, 4, '5f1a0000-0000-4000-8000-000000000802', '5f1a0000-0000-4000-8000-000000000802', '1', 0, 2, 71, 71, 'Tensión fase B', 'Phase voltage B', 'B fazı gerilimi');
INSERT INTO "StateGroup" ("Id", "Name", "Description", "Position", "CommandName", "ModbusAddres", "ProductionEquipmentVersion_Id") VALUES (71, 'Inputs', 'Digital inputs', 1, 'CommandStateGroup', 8976, 71);
INSERT INTO "State" ("Id", "Name", "Description", "Criterion", "ModbusAdress", "CommandName", "Position", "Type", "RamAddressHigh", "RamAddressLow", "Visible", "OffSet", "Size", "IsEventId", "Guid", "GuidMaster", "ProfileId", "DefinitionSetVersion_Id", "StateGroup_Id", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (71, 'Inputs 1', 'Inputs 1 to 16', 1, 8976, 'CommandStateGroup', 2, 1, 0, 0, 1, 0, 2, 0, '5f1a0000-0000-4000-8000-000000000811', '5f1a0000-0000-4000-8000-000000000811', '1', 2, 71, 'Entradas 1', 'Inputs 1', 'Girişler 1');
INSERT INTO "State" ("Id", "Name", "Description", "Criterion", "ModbusAdress", "CommandName", "Position", "Type", "RamAddressHigh", "RamAddressLow", "Visible", "OffSet", "Size", "IsEventId", "Guid", "GuidMaster", "ProfileId", "DefinitionSetVersion_Id", "StateGroup_Id", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (72, 'Inputs 2', 'Inputs 17 to 32', 1, 8977, 'CommandStateGroup', 3, 1, 0, 0, 1, 0, 2, 0, '5f1a0000-0000-4000-8000-000000000812', '5f1a0000-0000-4000-8000-000000000812', '1', 2, 71, 'Entradas 2', 'Inputs 2', 'Girişler 2');
INSERT INTO "CounterGroup" ("Id", "Name", "Description", "Position", "CommandName", "ModbusAddress", "ProductionEquipmentVersion_Id") VALUES (71, 'Maneuvers', 'Maneuver counters', 1, 'CommandCounterGroup', 8992, 71);
INSERT INTO "CounterUnit" ("Id", "Unit", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (71, '-', '-', '-', '-');
INSERT INTO "Counter" ("Id", "Name", "Description", "Position", "Key", "ModbusAdress", "SizeType", "CommandReadName", "CommandWriteName", "Decimal", "GuidMaster", "ProfileId", "Guid", "DefinitionSetVersion_Id", "CounterUnit_Id", "CounterGroup_Id", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (71, 'Openings', 'Number of openings', 3, '3', 8992, 0, 'CommandCounterGroup', 'CommandCounterWrite', 0, '5f1a0000-0000-4000-8000-000000000821', '1', '5f1a0000-0000-4000-8000-000000000821', 2, 71, 71, 'Aperturas', 'Openings', 'Açılışlar');
INSERT INTO "Counter" ("Id", "Name", "Description", "Position", "Key", "ModbusAdress", "SizeType", "CommandReadName", "CommandWriteName", "Decimal", "GuidMaster", "ProfileId", "Guid", "DefinitionSetVersion_Id", "CounterUnit_Id", "CounterGroup_Id", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (72, 'Closings', 'Number of closings', 4, '4', 8994, 0, 'CommandCounterGroup', 'CommandCounterWrite', 0, '5f1a0000-0000-4000-8000-000000000822', '1', '5f1a0000-0000-4000-8000-000000000822', 2, 71, 71, 'Cierres', 'Closings', 'Kapanışlar');
-- Version 71 also lists the counters of definition set 1 (its base structure): they are read as a group
-- too, at their own address, so that the counters it polls are the counters it lists.
UPDATE "CounterGroup" SET "Position" = 2, "CommandName" = 'CommandCounterGroup', "ProductionEquipmentVersion_Id" = 71 WHERE "Id" = 1;

-- Change access and change model of the configuration image (business A-E; the relay image's settings and
-- configuration block, 128 bytes from 0x2400): configuration "General" (criterion 2) with the general item
-- (ItemType 1: pattern and name) and configuration "Access" (criterion 3) with the Modbus item (ItemType 3:
-- passwords and levels), as SICom's ConfigurationFileItemModel finds them by criterion and item type.
INSERT INTO "Configuration" ("Id", "Name", "Description", "Position", "Criterion", "Main", "Visibility", "Type", "LevelAcces", "DefinitionSetVersion_Id", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (2, 'General', 'Model of the relay', 2, 2, 0, 1, 1, 1, 1, 'General', 'General', 'Genel');
INSERT INTO "Configuration" ("Id", "Name", "Description", "Position", "Criterion", "Main", "Visibility", "Type", "LevelAcces", "DefinitionSetVersion_Id", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (3, 'Access', 'Passwords and levels', 3, 3, 0, 1, 1, 1, 1, 'Acceso', 'Access', 'Erişim');
INSERT INTO "ConfigurationItem" ("Id", "Name", "Description", "Position", "ItemType", "Visibility", "DisableSecondGate", "Guid", "GuidMaster", "Configuration_Id", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (3, 'Model', 'Model of the relay', 1, 1, 1, 0, '5f1a0000-0000-4000-8000-000000000067', '5f1a0000-0000-4000-8000-000000000067', 2, 'Modelo', 'Model', 'Model');
INSERT INTO "ConfigurationItem" ("Id", "Name", "Description", "Position", "ItemType", "Visibility", "DisableSecondGate", "Guid", "GuidMaster", "Configuration_Id", "Lang_01_Es_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (4, 'Modbus', 'Passwords and levels', 1, 3, 1, 0, '5f1a0000-0000-4000-8000-000000000068', '5f1a0000-0000-4000-8000-000000000068', 3, 'Modbus', 'Modbus', 'Modbus');

-- Change model of the configuration atoms (business F, G): a "General" table whose only item (type 11) is
-- read with CommandConfigurationReadGeneral as ChangeModelWindowViewModel looks for it: three texts (model,
-- pattern, forbidden criteria; 8 bytes each, sub-items at stream positions 0-2 give their lengths), written
-- back at the same address with CommandConfigurationWriteGeneral (bytes as the App.Engine project lays them
-- out from the read streams).
UPDATE "ModbusMapCommand" SET "NumLow" = 12, "NumBytes" = 24 WHERE "Id" = 69;
UPDATE "ModbusMapCommandReadStream" SET "Name" = 'Model', "LastBytePosition" = 7, "ModbusMapOperation_Id" = 1 WHERE "Id" = 59;
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (3022, 'Pattern', 8, 15, 69, 1);
INSERT INTO "ModbusMapCommandReadStream" ("Id", "Name", "FirstBytePosition", "LastBytePosition", "ModbusMapCommand_Id", "ModbusMapOperation_Id") VALUES (3023, 'ForbiddenCriteria', 16, 23, 69, 1);
INSERT INTO "ModbusMapCommand" ("Id", "Name", "Description", "AddrHigh", "AddrLow", "NumHigh", "NumLow", "NumBytes", "Timeout", "SleepPostRTU", "SleepPostTCP", "ModbusMapFunction_Id", "ModbusMapOperation_Id", "ModbusMapVersion_Id") VALUES (3022, 'CommandConfigurationWriteGeneral', 'ConfigurationWriteGeneral', 4, 208, 0, 12, 24, 1000, 0, 0, 2, 1, 1);
INSERT INTO "ConfigurationAtom" ("Id", "Name", "Description", "Position", "Criterion", "IsHidden", "Visibility", "Type", "LevelAcces", "DefinitionSetVersion_Id", "Lang_01_ES_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (3003, 'General', 'General', 4, 4, 0, 1, 11, 1, 1, 'General', 'General', 'Genel');
INSERT INTO "ConfigurationAtomItem" ("Id", "Name", "Description", "Position", "Visibility", "Guid", "CommandNameRead", "Address", "CommandNameWrite", "CommandNameConfirm", "IsHidden", "Type", "IndexPosition", "GuidMaster", "IsLockOperation", "ConfigurationAtom_Id", "Lang_01_ES_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (3003, 'General', 'Model of the relay', 1, 1, '5f1a0000-0000-4000-8000-000000000bbb', 'CommandConfigurationReadGeneral', 1232, 'CommandConfigurationWriteGeneral', 'CommandItemConfirm', 0, 11, 1, '5f1a0000-0000-4000-8000-000000000bbb', 0, 3003, 'General', 'General', 'Genel');
INSERT INTO "ConfigurationAtomSubItem" ("Id", "Name", "Description", "Length", "ScreenType", "IsHidden", "Position", "StreamPosition", "PermissionLevel", "Guid", "GuidMaster", "Type", "DefinitionSetVersion_Id", "ConfigurationAtomItem_Id", "ConfigurationAtomSubItemUnit_Id", "Lang_01_ES_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (3001, 'Model', 'Model', 8, 1, 0, 1, 0, 1, '5f1a0000-0000-4000-8000-000000000bbc', '5f1a0000-0000-4000-8000-000000000bbc', 1, 1, 3003, 1, 'Modelo', 'Model', 'Model');
INSERT INTO "ConfigurationAtomSubItem" ("Id", "Name", "Description", "Length", "ScreenType", "IsHidden", "Position", "StreamPosition", "PermissionLevel", "Guid", "GuidMaster", "Type", "DefinitionSetVersion_Id", "ConfigurationAtomItem_Id", "ConfigurationAtomSubItemUnit_Id", "Lang_01_ES_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (3002, 'Pattern', 'Pattern', 8, 1, 1, 2, 1, 1, '5f1a0000-0000-4000-8000-000000000bbd', '5f1a0000-0000-4000-8000-000000000bbd', 1, 1, 3003, 1, 'Patrón', 'Pattern', 'Desen');
INSERT INTO "ConfigurationAtomSubItem" ("Id", "Name", "Description", "Length", "ScreenType", "IsHidden", "Position", "StreamPosition", "PermissionLevel", "Guid", "GuidMaster", "Type", "DefinitionSetVersion_Id", "ConfigurationAtomItem_Id", "ConfigurationAtomSubItemUnit_Id", "Lang_01_ES_es", "Lang_02_EN_us", "Lang_03_TR_tr") VALUES (3003, 'Forbidden criteria', 'Forbidden criteria', 8, 1, 1, 3, 2, 1, '5f1a0000-0000-4000-8000-000000000bbe', '5f1a0000-0000-4000-8000-000000000bbe', 1, 1, 3003, 1, 'Criterios prohibidos', 'Forbidden criteria', 'Yasak ölçütler');
