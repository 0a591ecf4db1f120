-- Main database of SICom (SiCom.db, made by the build with the sqlite3 tool): languages and their
-- translations, flavours, the production equipments (relay models) with their aliases, and the
-- Modbus map commands that identify a relay. Model: Context/MainModuleContext.csdl/.ssdl/.msl.
-- Guids are stored as text (the connection string sets BinaryGUID=False).

PRAGMA foreign_keys = ON;

CREATE TABLE SiComLanguage (
    Id int NOT NULL PRIMARY KEY,
    Name nvarchar(50) NOT NULL,
    Culture nvarchar(10) NOT NULL
);

CREATE TABLE SiComFlavourCompany (
    Id int NOT NULL PRIMARY KEY,
    Flavour uniqueidentifier NOT NULL,
    CompanyName nvarchar(100) NOT NULL
);

CREATE TABLE SiComProductionEquipment (
    Id int NOT NULL PRIMARY KEY,
    Name nvarchar(50) NOT NULL,
    Description nvarchar(255),
    Alias nvarchar(50),
    AllowSelectVersion bit NOT NULL,
    DataBaseVersion nvarchar(50),
    Enabled bit NOT NULL,
    CheckAlias bit,
    Flavour uniqueidentifier NOT NULL
);

CREATE TABLE SiComTranslation (
    Id int NOT NULL PRIMARY KEY,
    Original nvarchar(255) NOT NULL,
    Translated nvarchar(255) NOT NULL,
    SiComLanguageId int REFERENCES SiComLanguage (Id),
    SiComProductionEquipmentId int REFERENCES SiComProductionEquipment (Id)
);

CREATE TABLE SiComProductionEquipmentAlias (
    Id int NOT NULL PRIMARY KEY,
    Name nvarchar(50) NOT NULL,
    Alias nvarchar(50) NOT NULL
);

CREATE TABLE SiComModbusMapFunction (
    Id int NOT NULL PRIMARY KEY,
    Name nvarchar(50) NOT NULL,
    Function int NOT NULL
);

CREATE TABLE SiComModbusMapOperation (
    Id int NOT NULL PRIMARY KEY,
    Name nvarchar(50) NOT NULL,
    Operation int NOT NULL
);

CREATE TABLE SiComModbusMapCommand (
    Id int NOT NULL PRIMARY KEY,
    Name nvarchar(100) NOT NULL,
    Description nvarchar(255),
    AddrHigh tinyint,
    AddrLow tinyint,
    NumHigh tinyint,
    NumLow tinyint,
    NumBytes int,
    SiComModbusMapFunctionId int REFERENCES SiComModbusMapFunction (Id),
    SiComModbusMapOperationId int REFERENCES SiComModbusMapOperation (Id)
);

CREATE TABLE SiComModbusMapCommandReadStream (
    Id int NOT NULL PRIMARY KEY,
    Name nvarchar(100),
    FirstBytePosition int NOT NULL,
    LastBytePosition int NOT NULL,
    SiComModbusMapCommandId int REFERENCES SiComModbusMapCommand (Id),
    SiComModbusMapOperationId int REFERENCES SiComModbusMapOperation (Id)
);

-- Languages: the start screen lists, for each language, its name translated into the program's
-- language (SiComTranslation.Original = SiComLanguage.Name, in the language of that culture).
INSERT INTO SiComLanguage (Id, Name, Culture) VALUES
    (1, 'Spanish', 'es-ES'),
    (2, 'English', 'en-US'),
    (3, 'Turkish', 'tr-TR');

INSERT INTO SiComFlavourCompany (Id, Flavour, CompanyName) VALUES
    (1, 'aef24998-a975-41df-b58f-c70004e9cb6b', 'Dalnonia');

-- The one relay model: its definitions database is SIAF's (container "SIAF").
INSERT INTO SiComProductionEquipment (Id, Name, Description, Alias, AllowSelectVersion, DataBaseVersion, Enabled, CheckAlias, Flavour) VALUES
    (1, 'SIAF', 'Overcurrent protection relay', 'SIAF', 1, '1.0', 1, 1, 'aef24998-a975-41df-b58f-c70004e9cb6b');

INSERT INTO SiComTranslation (Id, Original, Translated, SiComLanguageId, SiComProductionEquipmentId) VALUES
    (1, 'Spanish', 'Español', 1, NULL),
    (2, 'English', 'Inglés', 1, NULL),
    (3, 'Turkish', 'Turco', 1, NULL),
    (4, 'Spanish', 'Spanish', 2, NULL),
    (5, 'English', 'English', 2, NULL),
    (6, 'Turkish', 'Turkish', 2, NULL),
    (7, 'Spanish', 'İspanyolca', 3, NULL),
    (8, 'English', 'İngilizce', 3, NULL),
    (9, 'Turkish', 'Türkçe', 3, NULL),
    (10, 'Overcurrent protection relay', 'Relé de protección de sobreintensidad', 1, 1),
    (11, 'Overcurrent protection relay', 'Overcurrent protection relay', 2, 1),
    (12, 'Overcurrent protection relay', 'Aşırı akım koruma rölesi', 3, 1);

-- An alias the model may report without being renamed to it.
INSERT INTO SiComProductionEquipmentAlias (Id, Name, Alias) VALUES
    (1, 'SIAF', 'SIAF');

INSERT INTO SiComModbusMapFunction (Id, Name, Function) VALUES
    (1, 'Read holding registers', 3),
    (2, 'Write multiple registers', 16);

-- Read streams decode with 0 String and 9 UInt16; written data is serialized with 1 ASCII.
INSERT INTO SiComModbusMapOperation (Id, Name, Operation) VALUES
    (1, 'String', 0),
    (2, 'ASCII', 1),
    (3, 'UInt16', 9);

-- Identification block, registers 0x0000-0x004F (see the relay's register image).
INSERT INTO SiComModbusMapCommand (Id, Name, Description, AddrHigh, AddrLow, NumHigh, NumLow, NumBytes, SiComModbusMapFunctionId, SiComModbusMapOperationId) VALUES
    (1, 'CommandIdentify', 'Identification: model, serial number and versions', 0, 0, 0, 28, 56, 1, 1),
    (2, 'CommandEquipmentAlias', 'Equipment alias', 0, 32, 0, 8, 16, 1, 1),
    (3, 'CommandIdentifyWifiProtocol', 'WiFi protocol flag', 0, 48, 0, 1, 2, 1, 3),
    (4, 'CommandInitSesion', 'Start of session with the password', 0, 64, 0, 2, 4, 2, 2),
    (5, 'CommandInitSesionEncrypt', 'Start of session with the encrypted password', 0, 66, 0, 4, 8, 2, 2);

INSERT INTO SiComModbusMapCommandReadStream (Id, Name, FirstBytePosition, LastBytePosition, SiComModbusMapCommandId, SiComModbusMapOperationId) VALUES
    (1, 'Model', 0, 15, 1, 1),
    (2, 'SerialNumber', 16, 31, 1, 1),
    (3, 'FirstVersion', 32, 39, 1, 1),
    (4, 'SecondVersion', 40, 47, 1, 1),
    (5, 'ThirdVersion', 48, 55, 1, 1),
    (6, 'Alias', 0, 15, 2, 1),
    (7, 'WifiProtocol', 0, 1, 3, 3);
