-- Definitions database of the relay model SIAF (SIAF.db, made by the build with the sqlite3 tool):
-- its production equipment versions, the definition set version with measures, states, counters,
-- events, settings, configurations, protocol settings, HMI buttons, maneuvers, inputs, channels,
-- demand channels, curve information, features and firmware, and the Modbus map commands that the
-- engine sends for them. Model: Context/EquipmentContext.csdl/.ssdl/.msl.
-- One table per entity, named as the entity; a reference is a <Navigation>_Id column; a
-- many-to-many link is a table of two key columns. Guids are stored as text (the connection
-- string sets BinaryGUID=False).


CREATE TABLE "ProductionEquipment" (
    "Id" int NOT NULL PRIMARY KEY,
    "Name" nvarchar(255),
    "Description" nvarchar(255),
    "Alias" nvarchar(255),
    "AllowGeneric" bit NOT NULL DEFAULT 0
);

CREATE TABLE "ProductionEquipmentVersion" (
    "Id" int NOT NULL PRIMARY KEY,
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
    "Id" int NOT NULL PRIMARY KEY,
    "Name" nvarchar(255),
    "Description" nvarchar(255)
);

CREATE TABLE "ModbusMapVersion" (
    "Id" int NOT NULL PRIMARY KEY,
    "LargerVersion" int NOT NULL DEFAULT 0,
    "SmallVersion" int NOT NULL DEFAULT 0,
    "FixVersion" int NOT NULL DEFAULT 0,
    "CreationDate" datetime NOT NULL DEFAULT '2000-01-01 00:00:00',
    "ModbusMap_Id" int
);

CREATE TABLE "Language" (
    "Id" int NOT NULL PRIMARY KEY,
    "Name" nvarchar(255),
    "Culture" nvarchar(255)
);

CREATE TABLE "FeatureSet" (
    "Id" int NOT NULL PRIMARY KEY,
    "Name" nvarchar(255),
    "Description" nvarchar(255)
);

CREATE TABLE "FeatureSetVersion" (
    "Id" int NOT NULL PRIMARY KEY,
    "LargerVersion" int NOT NULL DEFAULT 0,
    "SmallVersion" int NOT NULL DEFAULT 0,
    "FixVersion" int NOT NULL DEFAULT 0,
    "CreationDate" datetime NOT NULL DEFAULT '2000-01-01 00:00:00',
    "FeatureSet_Id" int
);

CREATE TABLE "Feature" (
    "Id" int NOT NULL PRIMARY KEY,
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
    "Id" int NOT NULL PRIMARY KEY,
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
    "Id" int NOT NULL PRIMARY KEY,
    "Original" nvarchar(255),
    "Translated" nvarchar(255),
    "Language_Id" int
);

CREATE TABLE "ModbusMapCommand" (
    "Id" int NOT NULL PRIMARY KEY,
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
    "Id" int NOT NULL PRIMARY KEY,
    "Name" nvarchar(255),
    "Description" nvarchar(255),
    "FirstBytePosition" int NOT NULL DEFAULT 0,
    "LastBytePosition" int,
    "ModbusMapCommand_Id" int,
    "ModbusMapOperation_Id" int
);

CREATE TABLE "ModbusMapFunction" (
    "Id" int NOT NULL PRIMARY KEY,
    "Name" nvarchar(255),
    "Description" nvarchar(255),
    "Function" int NOT NULL DEFAULT 0
);

CREATE TABLE "ModbusMapOperation" (
    "Id" int NOT NULL PRIMARY KEY,
    "Name" nvarchar(255),
    "Description" nvarchar(255),
    "Operation" int NOT NULL DEFAULT 0,
    "Read" bit NOT NULL DEFAULT 0
);

CREATE TABLE "Structure" (
    "Id" int NOT NULL PRIMARY KEY,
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
    "Id" int NOT NULL PRIMARY KEY,
    "Structure_Id" int,
    "FeatureValue_Id" int
);

CREATE TABLE "ProductionEquipmentGroup" (
    "Id" int NOT NULL PRIMARY KEY
);

CREATE TABLE "DefinitionSetVersion" (
    "Id" int NOT NULL PRIMARY KEY,
    "LargerVersion" int NOT NULL DEFAULT 0,
    "SmallVersion" int NOT NULL DEFAULT 0,
    "FixVersion" int NOT NULL DEFAULT 0,
    "DefinitionSet_Id" int
);

CREATE TABLE "DefinitionSet" (
    "Id" int NOT NULL PRIMARY KEY,
    "Name" nvarchar(255),
    "Description" nvarchar(255)
);

CREATE TABLE "Measure" (
    "Id" int NOT NULL PRIMARY KEY,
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
    "Id" int NOT NULL PRIMARY KEY,
    "LargerVersion" int NOT NULL DEFAULT 0,
    "SmallVersion" int NOT NULL DEFAULT 0,
    "FixVersion" int NOT NULL DEFAULT 0,
    "CreationDate" datetime NOT NULL DEFAULT '2000-01-01 00:00:00',
    "FirmwareSet_Id" int
);

CREATE TABLE "FirmwareSet" (
    "Id" int NOT NULL PRIMARY KEY,
    "Name" nvarchar(255),
    "Description" nvarchar(255)
);

CREATE TABLE "Firmware" (
    "Id" int NOT NULL PRIMARY KEY,
    "Name" nvarchar(255),
    "Description" nvarchar(255),
    "Position" int NOT NULL DEFAULT 0,
    "InternalVersion" nvarchar(255),
    "IsVector" bit NOT NULL DEFAULT 0
);

CREATE TABLE "State" (
    "Id" int NOT NULL PRIMARY KEY,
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
    "Id" int NOT NULL PRIMARY KEY,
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
    "Id" int NOT NULL PRIMARY KEY,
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
    "Id" int NOT NULL PRIMARY KEY,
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
    "Id" int NOT NULL PRIMARY KEY,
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
    "Id" int NOT NULL PRIMARY KEY,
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
    "Id" int NOT NULL PRIMARY KEY,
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
    "Id" int NOT NULL PRIMARY KEY,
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
    "Id" int NOT NULL PRIMARY KEY,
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
    "Id" int NOT NULL PRIMARY KEY,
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
    "Id" int NOT NULL PRIMARY KEY,
    "Name" nvarchar(255),
    "ProductionEquipmentVersion_Id" int
);

CREATE TABLE "SettingEnumItem" (
    "Id" int NOT NULL PRIMARY KEY,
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
    "Id" int NOT NULL PRIMARY KEY,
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
    "Id" int NOT NULL PRIMARY KEY,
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
    "Id" int NOT NULL PRIMARY KEY,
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
    "Id" int NOT NULL PRIMARY KEY,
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
    "Id" int NOT NULL PRIMARY KEY,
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
    "Id" int NOT NULL PRIMARY KEY,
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
    "Id" int NOT NULL PRIMARY KEY,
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
    "Id" int NOT NULL PRIMARY KEY,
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
    "Id" int NOT NULL PRIMARY KEY,
    "LastGeneration" datetime,
    "Status" nvarchar(255),
    "Version" nvarchar(255)
);

CREATE TABLE "FirmwareCombination" (
    "Id" int NOT NULL PRIMARY KEY,
    "Name" nvarchar(255),
    "CheckVsRelay" bit NOT NULL DEFAULT 0,
    "FirmwareSetVersion_Id" int
);

CREATE TABLE "ConfigurationInformation" (
    "Id" int NOT NULL PRIMARY KEY,
    "BusinessType" int,
    "FirstCriterionPosition" int,
    "InitPosition" int,
    "Size" int,
    "DefinitionSetVersion_Id" int
);

CREATE TABLE "Input" (
    "Id" int NOT NULL PRIMARY KEY,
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
    "Id" int NOT NULL PRIMARY KEY,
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
    "Id" int NOT NULL PRIMARY KEY,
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
    "Id" int NOT NULL PRIMARY KEY,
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
    "Id" int NOT NULL PRIMARY KEY,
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
    "Id" int NOT NULL PRIMARY KEY,
    "Tables" int NOT NULL DEFAULT 0,
    "DefinitionSetVersion_Id" int
);

CREATE TABLE "SettingItemEnumRule" (
    "Id" int NOT NULL PRIMARY KEY,
    "Enabled" bit NOT NULL DEFAULT 0,
    "DefinitionSetVersion_Id" int,
    "SettingItemEnum_Id" int,
    "SettingItem_Id" int,
    "SettingEnumItem_Id" int
);

CREATE TABLE "CurveInformation" (
    "Id" int NOT NULL PRIMARY KEY,
    "CurveType" int NOT NULL DEFAULT 0,
    "DefinitionSetVersion_Id" int
);

CREATE TABLE "MeasureGroup" (
    "Id" int NOT NULL PRIMARY KEY,
    "Name" nvarchar(255),
    "Description" nvarchar(255),
    "Position" int NOT NULL DEFAULT 0,
    "CommandName" nvarchar(255),
    "ModbusAddres" int NOT NULL DEFAULT 0,
    "ProductionEquipmentVersion_Id" int
);

CREATE TABLE "StateGroup" (
    "Id" int NOT NULL PRIMARY KEY,
    "Name" nvarchar(255),
    "Description" nvarchar(255),
    "Position" int NOT NULL DEFAULT 0,
    "CommandName" nvarchar(255),
    "ModbusAddres" int NOT NULL DEFAULT 0,
    "ProductionEquipmentVersion_Id" int
);

CREATE TABLE "CounterGroup" (
    "Id" int NOT NULL PRIMARY KEY,
    "Name" nvarchar(255),
    "Description" nvarchar(255),
    "Position" int NOT NULL DEFAULT 0,
    "CommandName" nvarchar(255),
    "ModbusAddress" int NOT NULL DEFAULT 0,
    "ProductionEquipmentVersion_Id" int
);

CREATE TABLE "SettingItemRangeIp" (
    "Id" int NOT NULL PRIMARY KEY,
    "Min" integer,
    "Max" integer,
    "Default" integer
);

CREATE TABLE "ConfigurationAtom" (
    "Id" int NOT NULL PRIMARY KEY,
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
    "Id" int NOT NULL PRIMARY KEY,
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
    "Id" int NOT NULL PRIMARY KEY,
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
    "Id" int NOT NULL PRIMARY KEY,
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

CREATE TABLE "SettingItemEnumRule1" (
    "Id" int NOT NULL PRIMARY KEY,
    "Enabled" bit NOT NULL DEFAULT 0,
    "SettingItemEnum" int NOT NULL DEFAULT 0,
    "SettingItem" int NOT NULL DEFAULT 0,
    "SettingEnumItem" int NOT NULL DEFAULT 0,
    "DefinitionSetVersion" int NOT NULL DEFAULT 0
);

CREATE TABLE "LogicGateMistached" (
    "Id" int NOT NULL PRIMARY KEY,
    "LogicGate_Id" int
);

CREATE TABLE "SettingGuidCorresp" (
    "Id" int NOT NULL PRIMARY KEY,
    "Guid" uniqueidentifier NOT NULL,
    "GuidMaster" uniqueidentifier NOT NULL
);

CREATE TABLE "SettingItemGuidCorresp" (
    "Id" int NOT NULL PRIMARY KEY,
    "Guid" uniqueidentifier NOT NULL,
    "GuidMaster" uniqueidentifier NOT NULL
);

CREATE TABLE "ProtocolSetting" (
    "Id" int NOT NULL PRIMARY KEY,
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
    "Id" int NOT NULL PRIMARY KEY,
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
    "Id" int NOT NULL PRIMARY KEY,
    "Name" nvarchar(255),
    "Guid" uniqueidentifier NOT NULL
);

CREATE TABLE "ProtocolSettingEnumItem" (
    "Id" int NOT NULL PRIMARY KEY,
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
    "Id" int NOT NULL PRIMARY KEY,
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
    "Id" int NOT NULL PRIMARY KEY,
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
    "Id" int NOT NULL PRIMARY KEY,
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
    "Id" int NOT NULL PRIMARY KEY,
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
    "Id" int NOT NULL PRIMARY KEY,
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
    "Id" int NOT NULL PRIMARY KEY,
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


-- Relay model and its production version

INSERT INTO "ProductionEquipment" ("Id", "Name", "Description", "Alias", "AllowGeneric") VALUES (1, 'SIAF', 'Overcurrent protection relay', 'SIAF', 0);
INSERT INTO "ProductionEquipmentVersion" ("Id", "Name", "Equipment", "LargerVersion", "SmallVersion", "FixVersion", "CreationDate", "ProductionEquipment_Id") VALUES (1, 'SIAF', 'SIAF', 1, 0, 0, '2020-01-01 00:00:00', 1);
