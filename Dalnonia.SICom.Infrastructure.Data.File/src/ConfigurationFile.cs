/*
 * Declares the serializable data shapes a configuration takes when it is written to or read from a
 * file; the types have no behavior, only auto-properties and one public field.
 * ConfigurationAtomFileModel is the root of a tree: it holds a list of
 * ConfigurationAtomItemFileModel, and each item carries several single sub-item objects (any may
 * be null), collections of protocol-specific and measure sub-items, and a list of generic
 * ConfigurationAtomSubItemFileModel entries. The other classes are flat records whose links to
 * other data are held as Guid values, not object references, usually paired with a Master-prefixed
 * Guid of the same type. No constructor initializes any collection, so every list or collection
 * member starts as null and a producer must assign one before adding entries. Every class carries
 * [Serializable], so runtime serialization of any of them needs every reachable member type to be
 * serializable as well.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Dalnonia.SICom.Presentation.FileModel;

namespace Dalnonia.SICom.Infrastructure.Data.File
{
    /// <summary>
    /// Model para la configuración en fichero
    /// </summary>
    [Serializable]
    public class ConfigurationAtomFileModel
    {
        /// <summary>
        /// Identifier of the whole atom configuration; it is a plain Int32, so it is the producer
        /// that decides its value and uniqueness.
        /// </summary>
        public Int32 ConfigurationId { get; set; }

        /// <summary>
        /// Starts as null, not empty, because nothing assigns it; a consumer reading a freshly
        /// constructed instance must check for null before enumerating.
        /// </summary>
        public List<ConfigurationAtomItemFileModel> Items { get; set; }
    }

    /// <summary>
    /// One entry of ConfigurationAtomFileModel.Items. The five single sub-item properties and the
    /// relay model hold at most one object each, while the protocol and measure properties hold any
    /// number of entries, so an item can mix one output, demand, channel, state and name value with
    /// many protocol mappings.
    /// </summary>
    [Serializable]
    public class ConfigurationAtomItemFileModel
    {
        public Int32 ConfigurationItemId { get; set; }

        /// <summary>
        /// Repeats the parent's ConfigurationId; nothing in these types keeps the two equal, so
        /// that consistency rests with the code that builds the tree.
        /// </summary>
        public Int32 ConfigurationId { get; set; }

        /// <summary>
        /// The single-object sub-items are plain references with no default, so an item that lacks
        /// one of them simply leaves the property null.
        /// </summary>
        public ConfigurationAtomSubItemOutputFileModel ConfigurationSubItemOutput { get; set; }

        public ConfigurationAtomSubItemDemandFileModel ConfigurationSubItemDemand { get; set; }

        public ConfigurationAtomSubItemChannelFileModel ConfigurationSubItemChannel { get; set; }

        public ConfigurationAtomSubItemStateFileModel ConfigurationSubItemState { get; set; }

        public ConfigurationAtomSubItemNameValueFileModel ConfigurationSubItemNameValue { get; set; }

        /// <summary>
        /// The protocol and measure collections are ObservableCollection rather than List, which
        /// lets a bound consumer observe additions and removals; each one starts as null and must
        /// be created before entries are added.
        /// </summary>
        public ObservableCollection<ConfigurationAtomSubItemDNP3FileModel> ConfigurationAtomSubItemDNP3 { get; set; }

        public ObservableCollection<ConfigurationAtomSubItemDNP3AnalogFileModel> ConfigurationAtomSubItemDNP3Analog { get; set; }

        public ObservableCollection<ConfigurationAtomSubItemDNP3AnalogMultiplierFileModel> ConfigurationAtomSubItemDNP3AnalogMultiplier { get; set; }

        public ObservableCollection<ConfigurationAtomSubItemDNP3AnalogExtendFileModel> ConfigurationAtomSubItemDNP3AnalogExtend { get; set; }

        public ObservableCollection<ConfigurationAtomSubItem103FileModel> ConfigurationAtomSubItem103 { get; set; }

        public ObservableCollection<ConfigurationAtomSubItem104BinaryFileModel> ConfigurationAtomSubItem104Binary { get; set; }

        public ObservableCollection<ConfigurationAtomSubItem104MeasurementsFileModel> ConfigurationAtomSubItem104Measurement { get; set; }

        public ObservableCollection<ConfigurationAtomSubItem104CountersFileModel> ConfigurationAtomSubItem104Counter { get; set; }

        public ObservableCollection<ConfigurationAtomSubItem104ManeuversFileModel> ConfigurationAtomSubItem104Maneuver { get; set; }

        public ObservableCollection<ConfigurationAtomSubItemMeasuresFileModel> ConfigurationAtomSubItemMeasure { get; set; }

        public ConfigurationAtomSubItemRelayModelFileModel ConfigurationSubItemRelayModel { get; set; }

        /// <summary>
        /// Unlike the protocol collections above, the generic sub-items use List, so changes to
        /// this collection raise no change notifications.
        /// </summary>
        public List<ConfigurationAtomSubItemFileModel> ConfigurationsSubItems { get; set; }
    }

    
    /// <summary>
    /// Generic sub-item that carries its value in one of four typed slots: float, unsigned integer,
    /// text or enum-as-Int32. ScreenType is stored beside the slots, but nothing in the type ties a
    /// ScreenType value to a particular slot.
    /// </summary>
    [Serializable]
    public class ConfigurationAtomSubItemFileModel
    {
        public Int32 ConfigurationSubItemId { get; set; }

        /// <summary>
        /// Carries both an Int32 id and a Guid; the two are independent properties with nothing
        /// linking them.
        /// </summary>
        public Guid UniversalConfigurationSubItemId { get; set; }

        public Int32 ScreenType { get; set; }

        /// <summary>
        /// The numeric slots are nullable, so an unused slot serializes as null and stays
        /// distinguishable from a real zero.
        /// </summary>
        public Single? DataFloat { get; set; }

        public UInt32? DataUint { get; set; }

        public String DataText { get; set; }

        public Int32? DataEnum { get; set; }
    }

    /// <summary>
    /// Channel mapping of an address, a 16-bit criterion and a bit criterion; the same three
    /// members reappear in ConfigurationAtomSubItemDNP3FileModel with a position added.
    /// </summary>
    [Serializable]
    public class ConfigurationAtomSubItemChannelFileModel
    {
        public UInt32 Address { get; set; }

        public UInt16 Criterion { get; set; }

        /// <summary>
        /// Signed Int32 here and in the DNP3 model, but UInt16 in
        /// ConfigurationAtomSubItem103FileModel, so copying between them needs a conversion: -1
        /// fits here, while 70000 fits here but not in the 16-bit field.
        /// </summary>
        public Int32 BitCriterion { get; set; }
    }

    [Serializable]
    public class ConfigurationAtomSubItemDemandFileModel
    {
        public UInt32 LevelDemand { get; set; }

        public UInt32 TimeDemand { get; set; }
    }

    /// <summary>
    /// Has every member of ConfigurationAtomSubItemDNP3AnalogFileModel plus DeadBand and
    /// MultiPlayer, though the two classes are separate types with no inheritance, so a change to
    /// one shape is not reflected in the other.
    /// </summary>
    [Serializable]
    public class ConfigurationAtomSubItemDNP3AnalogExtendFileModel
    {
        public UInt32 Address { get; set; }

        public UInt16 Index { get; set; }

        public Single DeadBand { get; set; }

        /// <summary>
        /// Spelled MultiPlayer here while the neighboring type uses Value for its float; under
        /// runtime serialization the property name decides the stored member name, so renaming it
        /// would stop earlier files from matching.
        /// </summary>
        public Single MultiPlayer { get; set; }

        public UInt16 PositionDNP3Analog { get; set; }
    }
    [Serializable]
    public class ConfigurationAtomSubItemDNP3AnalogFileModel
    {
        public UInt32 Address { get; set; }

        public UInt16 Index { get; set; }

        public UInt16 PositionDNP3Analog { get; set; }
    }
    /// <summary>
    /// Index is UInt32 here but UInt16 in the other DNP3 analog models, so an index above 65535
    /// only fits in this type.
    /// </summary>
    [Serializable]
    public class ConfigurationAtomSubItemDNP3AnalogMultiplierFileModel
    {
        public Single Value { get; set; }

        public UInt32 Index { get; set; }

        public UInt16 PositionDNP3AnalogMultiplier { get; set; }
    }

    /// <summary>
    /// Same Address, Criterion and BitCriterion as the channel model, plus PositionDNP3; instances
    /// live in ConfigurationAtomItemFileModel.ConfigurationAtomSubItemDNP3.
    /// </summary>
    [Serializable]
    public class ConfigurationAtomSubItemDNP3FileModel
    {
        public UInt32 Address { get; set; }

        public UInt16 Criterion { get; set; }

        public Int32 BitCriterion { get; set; }

        public UInt16 PositionDNP3 { get; set; }
    }


    /// <summary>
    /// The only member in this file declared as a public field rather than a property; its element
    /// type matches ConfigurationAtomItemFileModel.ConfigurationAtomSubItemDNP3.
    /// </summary>
    [Serializable]
    public class ConfigurationAtomItemDNP3FileModel
    {
        public ObservableCollection<ConfigurationAtomSubItemDNP3FileModel> ConfigurationAtomSubItemDNP3_borrrarrr;
    }

    /// <summary>
    /// Sub-item holding an address, a criterion and a set of 16-bit protocol values including on
    /// and off commands, with Position103 as its position.
    /// </summary>
    [Serializable]
    public class ConfigurationAtomSubItem103FileModel
    {
        public UInt32 Address { get; set; }

        public UInt16 Criterion { get; set; }

        /// <summary>
        /// UInt16 here, unlike the Int32 BitCriterion of the channel and DNP3 models, so negative
        /// values cannot be stored.
        /// </summary>
        public UInt16 BitCriterion { get; set; }

        public UInt16 Cot { get; set; }

        public UInt16 Function { get; set; }

        public UInt16 Information { get; set; }

        public UInt16 Type { get; set; }

        public UInt16 OnCommand { get; set; }

        public UInt16 OffCommand { get; set; }

        public UInt16 Position103 { get; set; }
    }

    /// <summary>
    /// Binary mapping: a 32-bit Address, a criterion and two bit selectors, plus Cot, Type and IOA
    /// values.
    /// </summary>
    [Serializable]
    public class ConfigurationAtomSubItem104BinaryFileModel
    {
        public UInt32 Address { get; set; }

        public UInt16 Criterion { get; set; }

        public UInt16 Bit0 { get; set; }

        public UInt16 Bit1 { get; set; }

        public UInt16 Cot { get; set; }

        public UInt16 Type { get; set; }

        /// <summary>
        /// Every 104 atom model holds IOA as UInt16, limited to 0 through 65535, while Address is
        /// UInt32; an unchecked cast of 65536 into this field wraps to 0.
        /// </summary>
        public UInt16 IOA { get; set; }

        public UInt16 Position104 { get; set; }
    }

    /// <summary>
    /// Counter mapping that shares Address, Cot, Type, IOA and Position104 with the measurement
    /// model and differs only in having Key where that model has Index.
    /// </summary>
    [Serializable]
    public class ConfigurationAtomSubItem104CountersFileModel
    {
        public UInt32 Address { get; set; }

        public UInt16 Key { get; set; }

        public UInt16 Cot { get; set; }

        public UInt16 Type { get; set; }

        public UInt16 IOA { get; set; }

        public UInt16 Position104 { get; set; }
    }

    /// <summary>
    /// Maneuver mapping; unlike the other 104 atom models it has no Cot or Type, only the on and
    /// off command codes beside Address, IOA and Position104.
    /// </summary>
    [Serializable]
    public class ConfigurationAtomSubItem104ManeuversFileModel
    {
        public UInt32 Address { get; set; }

        public UInt16 OnCmmd { get; set; }

        public UInt16 OffCmmd { get; set; }

        public UInt16 IOA { get; set; }

        public UInt16 Position104 { get; set; }
    }

    /// <summary>
    /// Measurement mapping with the same members as the counter model except that Index replaces
    /// Key.
    /// </summary>
    [Serializable]
    public class ConfigurationAtomSubItem104MeasurementsFileModel
    {
        public UInt32 Address { get; set; }

        public UInt16 Index { get; set; }

        public UInt16 Cot { get; set; }

        public UInt16 Type { get; set; }

        public UInt16 IOA { get; set; }

        public UInt16 Position104 { get; set; }
    }

    /// <summary>
    /// Bare value and position pair; Value is UInt32 while Position is UInt16.
    /// </summary>
    [Serializable]
    public class ConfigurationAtomSubItemMeasuresFileModel
    {
        public UInt32 Value { get; set; }

        public UInt16 Position { get; set; }
    }

    [Serializable]
    public class ConfigurationAtomSubItemNameValueFileModel
    {
        public String NameValue { get; set; }
    }

    /// <summary>
    /// Output definition built from four parallel slots; the First through Fourth members of
    /// memory, criterion and bit criterion belong together by ordinal, so slot two is SecondMemory,
    /// SecondCriterion and SecondBitCriterion.
    /// </summary>
    [Serializable]
    public class ConfigurationAtomSubItemOutputFileModel
    {
        public String Name { get; set; }

        public Guid UniversalConfigurationSubItemOutputId { get; set; }

        public UInt32 Period { get; set; }

        public UInt32 SemiPeriod { get; set; }

        /// <summary>
        /// LogicGate is signed Int32 while ConfigurationLogicFileModel.Gate is UInt32, so a value
        /// carried between the two needs a cast that would turn -1 into 4294967295 under unchecked
        /// conversion.
        /// </summary>
        public Int32 LogicGate { get; set; }

        public UInt32 FirstMemory { get; set; }

        public UInt32 SecondMemory { get; set; }

        public UInt32 ThirdMemory { get; set; }

        public UInt32 FourthMemory { get; set; }

        public UInt16 FirstCriterion { get; set; }

        public UInt16 SecondCriterion { get; set; }

        public UInt16 ThirdCriterion { get; set; }

        public UInt16 FourthCriterion { get; set; }

        public UInt16 FirstBitCriterion { get; set; }

        public UInt16 SecondBitCriterion { get; set; }

        public UInt16 ThirdBitCriterion { get; set; }

        public UInt16 FourthBitCriterion { get; set; }
    }

    [Serializable]
    public class ConfigurationAtomSubItemRelayModelFileModel
    {
        public String RelayModel { get; set; }
    }

    /// <summary>
    /// Logic record with gate, timing and four numbered input groups; each group n has DenyBitn,
    /// Staten, StateBitn and Master-prefixed copies of the state Guids, so group 3 is DenyBit3,
    /// State3, StateBit3, MasterState3 and MasterStateBit3.
    /// </summary>
    [Serializable]
    public class ConfigurationLogicFileModel 
    {
        public Guid ConfigurationLogicId { get; set; }

        public Guid MasterConfigurationLogicId { get; set; }

        public String CustomName { get; set; }

        public UInt32 Gate { get; set; }

        public UInt32 Period { get; set; }

        public UInt32 SemiPeriod { get; set; }

        /// <summary>
        /// Non-nullable, so each flag is always false or true in the stored data even when its
        /// state Guids are null.
        /// </summary>
        public Boolean DenyBit1 { get; set; }

        public Boolean DenyBit2 { get; set; }

        public Boolean DenyBit3 { get; set; }

        public Boolean DenyBit4 { get; set; }

        /// <summary>
        /// Nullable Guids, so an unused input stores null instead of Guid.Empty.
        /// </summary>
        public Guid? State1 { get; set; }

        public Guid? StateBit1 { get; set; }

        public Guid? State2 { get; set; }

        public Guid? StateBit2 { get; set; }

        public Guid? State3 { get; set; }

        public Guid? StateBit3 { get; set; }

        public Guid? State4 { get; set; }

        public Guid? StateBit4 { get; set; }

        /// <summary>
        /// Master counterparts of the state Guids; nothing in this type keeps them in step with the
        /// non-master values.
        /// </summary>
        public Guid? MasterState1 { get; set; }

        public Guid? MasterStateBit1 { get; set; }

        public Guid? MasterState2 { get; set; }

        public Guid? MasterStateBit2 { get; set; }

        public Guid? MasterState3 { get; set; }

        public Guid? MasterStateBit3 { get; set; }

        public Guid? MasterState4 { get; set; }

        public Guid? MasterStateBit4 { get; set; }
    }

    /// <summary>
    /// Maneuver record identified by its own Guid and a master Guid.
    /// </summary>
    [Serializable]
    public class ConfigurationManeuverFileModel 
    {
        public Guid ConfigurationManeuverId { get; set; }

        public Guid MasterConfigurationManeuverId { get; set; }

        /// <summary>
        /// Signed Int32, so a negative time can be stored; nothing in the type restricts the range.
        /// </summary>
        public Int32 ManeuverTime { get; set; }
    }

    /// <summary>
    /// Button record whose own ids are required Guids while the maneuver references are nullable.
    /// </summary>
    [Serializable]
    public class ConfigurationButtonFileModel 
    {
        public Guid ConfigurationButtonId { get; set; }

        /// <summary>
        /// Nullable, so a button can be stored without any maneuver Guid.
        /// </summary>
        public Guid? ConfigurationManeuverId { get; set; }

        public Guid MasterConfigurationButtonId { get; set; }

        public Guid? MasterConfigurationManeuverId { get; set; }
    }      

    [Serializable]
    public class ConfigurationInputFileModel
    {
        public Guid ConfigurationInputId { get; set; }

        public Guid MasterConfigurationInputId { get; set; }

        public String Name { get; set; }
    }

    /// <summary>
    /// Setting record whose payload is a FileSettingItemModel, the one member type here declared
    /// outside this file and the base library; that type must be serializable for a setting to
    /// serialize.
    /// </summary>
    [Serializable]
    public class ConfigurationSettingFileModel 
    {
        public Guid ConfigurationSettingId { get; set; }

        public Guid MasterConfigurationSettingId { get; set; }

        public FileSettingItemModel Item { get; set; }
    }

    /// <summary>
    /// The 104 protocol items come in A, B, C and D variants that are separate classes; the counter
    /// variants all share these nine members, so a change to one variant is not applied to the
    /// others.
    /// </summary>
    [Serializable]
    public class ConfigurationProtocolItemCounter104DFileModel
    {
        public Guid ProtocolSetting { get; set; }

        public Guid MasterProtocolSetting { get; set; }

        public Int32 Position { get; set; }

        public UInt16? IOA { get; set; }

        public Guid? Counter { get; set; }

        public Guid? MasterCounter { get; set; }

        /// <summary>
        /// COT is UInt32? in these protocol items but UInt16 Cot in the atom 104 models; 70000 fits
        /// here but wraps to 4464 in an unchecked cast to UInt16.
        /// </summary>
        public UInt32? COT { get; set; }

        public Guid? Type { get; set; }

        public Guid? MasterType { get; set; }
    }

    [Serializable]
    public class ConfigurationProtocolItemCounter104CFileModel
    {
        public Guid ProtocolSetting { get; set; }

        public Guid MasterProtocolSetting { get; set; }

        public Int32 Position { get; set; }

        public UInt16? IOA { get; set; }

        public Guid? Counter { get; set; }

        public Guid? MasterCounter { get; set; }

        public UInt32? COT { get; set; }

        public Guid? Type { get; set; }

        public Guid? MasterType { get; set; }
    }

    [Serializable]
    public class ConfigurationProtocolItemCounter104BFileModel
    {
        public Guid ProtocolSetting { get; set; }

        public Guid MasterProtocolSetting { get; set; }

        public Int32 Position { get; set; }

        public UInt16? IOA { get; set; }

        public Guid? Counter { get; set; }

        public Guid? MasterCounter { get; set; }

        public UInt32? COT { get; set; }

        public Guid? Type { get; set; }

        public Guid? MasterType { get; set; }

    }

    /// <summary>
    /// Maneuver variant with only IOA and command Guids; it has no SBE or Type, unlike the C
    /// variant.
    /// </summary>
    [Serializable]
    public class ConfigurationProtocolItemManeuver104DFileModel
    {
        public Guid ProtocolSetting { get; set; }

        public Guid MasterProtocolSetting { get; set; }

        public Int32 Position { get; set; }

        public UInt16? IOA { get; set; }

        public Guid? CommandOn { get; set; }

        public Guid? CommandOff { get; set; }

        public Guid? MasterCommandOn { get; set; }

        public Guid? MasterCommandOff { get; set; }
    }

    /// <summary>
    /// The only maneuver variant with SBE and a Type and MasterType pair; SBE is a non-nullable
    /// Boolean, so it defaults to false.
    /// </summary>
    [Serializable]
    public class ConfigurationProtocolItemManeuver104CFileModel
    {
        public Guid ProtocolSetting { get; set; }

        public Guid MasterProtocolSetting { get; set; }

        public Int32 Position { get; set; }

        public UInt16? IOA { get; set; }

        public Boolean SBE { get; set; }

        public Guid? CommandOn { get; set; }

        public Guid? CommandOff { get; set; }

        public Guid? Type { get; set; }

        public Guid? MasterCommandOn { get; set; }

        public Guid? MasterCommandOff { get; set; }

        public Guid? MasterType { get; set; }
    }

    [Serializable]
    public class ConfigurationProtocolItemManeuver104BFileModel
    {
        public Guid ProtocolSetting { get; set; }

        public Guid MasterProtocolSetting { get; set; }

        public Int32 Position { get; set; }

        public UInt16? IOA { get; set; }

        public Guid? CommandOn { get; set; }

        public Guid? CommandOff { get; set; }

        public Guid? MasterCommandOn { get; set; }

        public Guid? MasterCommandOff { get; set; }
    }

    /// <summary>
    /// Measure variants A through D share these nine members.
    /// </summary>
    [Serializable]
    public class ConfigurationProtocolItemMeasure104DFileModel
    {
        public Guid ProtocolSetting { get; set; }

        public Guid MasterProtocolSetting { get; set; }

        public Int32 Position { get; set; }

        public UInt16? IOA { get; set; }

        public Guid? Measure { get; set; }

        public Guid? MasterMeasure { get; set; }

        public UInt32? COT { get; set; }

        public Guid? Type { get; set; }

        public Guid? MasterType { get; set; }

    }

    [Serializable]
    public class ConfigurationProtocolItemMeasure104CFileModel
    {
        public Guid ProtocolSetting { get; set; }

        public Guid MasterProtocolSetting { get; set; }

        public Int32 Position { get; set; }

        public UInt16? IOA { get; set; }

        public Guid? Measure { get; set; }

        public Guid? MasterMeasure { get; set; }

        public UInt32? COT { get; set; }

        public Guid? Type { get; set; }

        public Guid? MasterType { get; set; }
    }

    [Serializable]
    public class ConfigurationProtocolItemMeasure104BFileModel
    {
        public Guid ProtocolSetting { get; set; }

        public Guid MasterProtocolSetting { get; set; }

        public Int32 Position { get; set; }

        public UInt16? IOA { get; set; }

        public Guid? Measure { get; set; }

        public Guid? MasterMeasure { get; set; }

        public UInt32? COT { get; set; }

        public Guid? Type { get; set; }

        public Guid? MasterType { get; set; }
    }

    /// <summary>
    /// DNP3 measure items have no IOA or COT; Multiplier is a nullable Single, so an absent
    /// multiplier is null rather than 0.
    /// </summary>
    [Serializable]
    public class ConfigurationProtocolItemMeasureDNP3BFileModel
    {
        public Guid ProtocolSetting { get; set; }

        public Guid MasterProtocolSetting { get; set; }

        public Int32 Position { get; set; }

        public Guid? Measure { get; set; }

        public Guid? MasterMeasure { get; set; }

        public Single? Multiplier { get; set; }
    }

    /// <summary>
    /// State variant without Inverted; the B and C variants add it, while A and D lack it.
    /// </summary>
    [Serializable]
    public class ConfigurationProtocolItemState104DFileModel 
    {
        public Guid ProtocolSetting { get; set; }

        public Guid MasterProtocolSetting { get; set; }

        public Int32 Position { get; set; }

        public UInt16? IOA { get; set; }

        public Guid? State { get; set; }

        public Guid? StateBit0 { get; set; }

        public Guid? StateBit1 { get; set; }

        public Guid? MasterState { get; set; }

        public Guid? MasterStateBit0 { get; set; }

        public Guid? MasterStateBit1 { get; set; }

        public UInt32? COT { get; set; }

        public Guid? Type { get; set; }

        public Guid? MasterType { get; set; }

    }

    /// <summary>
    /// Adds the Boolean Inverted to the shared state members; being non-nullable, it reads as false
    /// when not set.
    /// </summary>
    [Serializable]
    public class ConfigurationProtocolItemState104CFileModel
    {
        public Guid ProtocolSetting { get; set; }

        public Guid MasterProtocolSetting { get; set; }

        public Int32 Position { get; set; }

        public UInt16? IOA { get; set; }

        public Guid? State { get; set; }

        public Guid? StateBit0 { get; set; }

        public Guid? StateBit1 { get; set; }

        public Guid? MasterState { get; set; }

        public Guid? MasterStateBit0 { get; set; }

        public Guid? MasterStateBit1 { get; set; }

        public UInt32? COT { get; set; }

        public Boolean Inverted { get; set; }

        public Guid? Type { get; set; }

        public Guid? MasterType { get; set; }
    }

    [Serializable]
    public class ConfigurationProtocolItemState104BFileModel
    {
        public Guid ProtocolSetting { get; set; }

        public Guid MasterProtocolSetting { get; set; }

        public Int32 Position { get; set; }

        public UInt16? IOA { get; set; }

        public Guid? State { get; set; }

        public Guid? StateBit0 { get; set; }

        public Guid? StateBit1 { get; set; }

        public Guid? MasterState { get; set; }

        public Guid? MasterStateBit0 { get; set; }

        public Guid? MasterStateBit1 { get; set; }

        public UInt32? COT { get; set; }

        public Boolean Inverted { get; set; }

        public Guid? Type { get; set; }

        public Guid? MasterType { get; set; }
    }

    /// <summary>
    /// Same members as the D variant, so A and D differ only by type name.
    /// </summary>
    [Serializable]
    public class ConfigurationProtocolItemState104AFileModel
    {
        public Guid ProtocolSetting { get; set; }

        public Guid MasterProtocolSetting { get; set; }

        public Int32 Position { get; set; }

        public UInt16? IOA { get; set; }

        public Guid? State { get; set; }

        public Guid? StateBit0 { get; set; }

        public Guid? StateBit1 { get; set; }

        public Guid? MasterState { get; set; }

        public Guid? MasterStateBit0 { get; set; }

        public Guid? MasterStateBit1 { get; set; }

        public UInt32? COT { get; set; }

        public Guid? Type { get; set; }

        public Guid? MasterType { get; set; }
    }

    /// <summary>
    /// Counter variant A repeats the counter members of B, C and D exactly.
    /// </summary>
    [Serializable]
    public class ConfigurationProtocolItemCounter104AFileModel
    {
        public Guid ProtocolSetting { get; set; }

        public Guid MasterProtocolSetting { get; set; }

        public Int32 Position { get; set; }

        public UInt16? IOA { get; set; }

        public Guid? Counter { get; set; }

        public Guid? MasterCounter { get; set; }

        public UInt32? COT { get; set; }

        public Guid? Type { get; set; }

        public Guid? MasterType { get; set; }
    }

    /// <summary>
    /// Measure variant A repeats the measure members of B, C and D exactly.
    /// </summary>
    [Serializable]
    public class ConfigurationProtocolItemMeasure104AFileModel
    {
        public Guid ProtocolSetting { get; set; }

        public Guid MasterProtocolSetting { get; set; }

        public Int32 Position { get; set; }

        public UInt16? IOA { get; set; }

        public Guid? Measure { get; set; }

        public Guid? MasterMeasure { get; set; }

        public UInt32? COT { get; set; }

        public Guid? Type { get; set; }

        public Guid? MasterType { get; set; }
    }

    /// <summary>
    /// Identical in shape to ConfigurationProtocolItemMeasureDNP3BFileModel.
    /// </summary>
    [Serializable]
    public class ConfigurationProtocolItemMeasureDNP3AFileModel
    {
        public Guid ProtocolSetting { get; set; }

        public Guid MasterProtocolSetting { get; set; }

        public Int32 Position { get; set; }

        public Guid? Measure { get; set; }

        public Guid? MasterMeasure { get; set; }

        public Single? Multiplier { get; set; }
    }

    /// <summary>
    /// DNP3 state items carry a single StateBit, unlike the 104 state items with StateBit0 and
    /// StateBit1.
    /// </summary>
    [Serializable]
    public class ConfigurationProtocolItemStateDNP3BFileModel 
    {
        public Guid ProtocolSetting { get; set; }

        public Guid MasterProtocolSetting { get; set; }

        public Int32 Position { get; set; }

        public Guid? State { get; set; }

        public Guid? StateBit { get; set; }

        public Guid? MasterState { get; set; }

        public Guid? MasterStateBit { get; set; }
    }

    [Serializable]
    public class ConfigurationProtocolItemStateDNP3AFileModel 
    {
        public Guid ProtocolSetting { get; set; }

        public Guid MasterProtocolSetting { get; set; }

        public Int32 Position { get; set; }

        public Guid? State { get; set; }

        public Guid? StateBit { get; set; }

        public Guid? MasterState { get; set; }

        public Guid? MasterStateBit { get; set; }
    }

    /// <summary>
    /// Combines state and maneuver members in one record: state and bit Guids, COT, Function and
    /// Information, a Type, and on and off command Guids, each with a Master-prefixed copy.
    /// </summary>
    [Serializable]
    public class ConfigurationProtocolItemStateManeuver103AFileModel
    {
        public Guid ProtocolSetting { get; set; }

        public Guid MasterProtocolSetting { get; set; }

        public Int32 Position { get; set; }

        public UInt32? Reserved { get; set; }

        public Guid? State { get; set; }

        public Guid? StateBit { get; set; }

        public Guid? StateBit0 { get; set; }

        public Guid? MasterState { get; set; }

        public Guid? MasterStateBit { get; set; }

        public Guid? MasterStateBit0 { get; set; }

        public UInt32? COT { get; set; }

        /// <summary>
        /// Byte?, limited to 0 through 255, whereas ConfigurationAtomSubItem103FileModel holds
        /// Function and Information as UInt16; an unchecked cast of 300 into this field yields 44.
        /// </summary>
        public Byte? Function { get; set; }

        public Byte? Information { get; set; }

        public Guid? Type { get; set; }

        public Guid? CommandOn { get; set; }

        public Guid? CommandOff { get; set; }

        public Guid? MasterType { get; set; }

        public Guid? MasterCommandOn { get; set; }

        public Guid? MasterCommandOff { get; set; }
    }
}
