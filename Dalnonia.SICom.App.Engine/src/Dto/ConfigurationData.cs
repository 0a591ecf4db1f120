/*
 * Defines plain configuration data holders: each constructor copies its arguments into public
 * properties, with no validation or conversion. Two classes wrap a caller-supplied List<object>
 * and keep a reference to it rather than a copy. ConfigurationDataModel's Data getter writes its
 * three string properties into that shared list on every read, so the list reflects the current
 * property values only after Data is accessed.
 */
using System;
using System.Collections.Generic;


namespace Dalnonia.SICom.App.Engine.Dto
{
	public class ConfigurationData
	{
        /// <summary>
        /// The list is stored by reference, so later changes made by the caller through its own
        /// reference are visible through DataList, and the reverse.
        /// </summary>
        public ConfigurationData(List<object> dataList)
        {
            DataList = dataList;            

        }
        public List<object> DataList { get; set; }
		
	}
    public class ConfigurationDataDNP3Analog
    {
        public ConfigurationDataDNP3Analog(string name, ushort index)
        {          
            Index = index;            

        }
        public ushort Index { get; set; }

    }
    public class ConfigurationDataDNP3
    {
        public ConfigurationDataDNP3(string name, uint adress, ushort criterion, ushort bitCriterion)
        {
           
            Address = adress;
            Criterion = criterion;
            BitCriterion = bitCriterion;

        }       
        public uint Address { get; set; }
        public ushort Criterion { get; set; }
        public ushort BitCriterion { get; set; }
    }
    public class ConfigurationDataRelayModel
    {
        public ConfigurationDataRelayModel(string relaymodel)
        {         
            RelayModel = relaymodel;
        }
        public string RelayModel { get; set; }
    }
    public class ConfigurationDataNameValue
    {
        public ConfigurationDataNameValue(string nameValue)
        {        
            NameValue = nameValue;
        }
        public string NameValue { get; set; }
    }
    public class ConfigurationDataModel
    {
        /// <summary>
        /// Holds the list passed to the constructor; the Data getter mutates this same instance,
        /// which the caller may still share.
        /// </summary>
        private List<object> _DataList;
        /// <summary>
        /// dataObject must hold at least three elements before Data is read, because the getter
        /// assigns indexes 0 to 2 and the List indexer cannot grow the list.
        /// </summary>
        public ConfigurationDataModel(string model, string pattern, string forbiddencriteria, List<object> dataObject)
        {
            Model = model;
            Pattern = pattern;
            ForbbidenCriteria = forbiddencriteria;
            _DataList = dataObject;
        }
        public string Model { get; set; }
        public string Pattern { get; set; }
        public string ForbbidenCriteria { get; set; }
        /// <summary>
        /// Each read overwrites slots 0, 1 and 2 with Model, Pattern and ForbbidenCriteria, then
        /// returns the list itself rather than a copy. If Model is changed after construction, the
        /// next read picks up the new value. Elements from index 3 onward are left untouched. A
        /// list with fewer than three items throws ArgumentOutOfRangeException on read, and a null
        /// list throws NullReferenceException.
        /// </summary>
        public object Data
        {
            get
            {
                // The order of these slots is fixed: 0 is Model, 1 is Pattern and 2 is
                // ForbbidenCriteria. Any consumer of Data relies on these positions.
                _DataList[0] = Model;
                _DataList[1] = Pattern;
                _DataList[2] = ForbbidenCriteria;
                return _DataList;
            }
        }
    }

   
    public class ConfigurationDataDemand
    {
        public ConfigurationDataDemand(uint pickupLevel, uint time, uint criterion)
        {
            PickupLevel = pickupLevel;
            Time = time;
            Criterion = criterion;
        }
        public uint PickupLevel { get; set; }
        public uint Time { get; set; }
        public uint Criterion { get; set; }
    }
 
    public class ConfigurationDataMaskEvents
    {
        public ConfigurationDataMaskEvents(uint maskEventsUp, uint maskEventsDown)
        {
            MaskEventsUp = maskEventsUp;
            MaskEventsDown = maskEventsDown;
        }
        public uint MaskEventsUp { get; set; }
        public uint MaskEventsDown { get; set; }
        /// <summary>
        /// The constructor does not set Criterion, so it stays 0 until it is assigned explicitly.
        /// </summary>
        public uint Criterion { get; set; }
    }

    public class ConfigurationDataOscillo
    {
        public ConfigurationDataOscillo (uint registers, uint cyclesFault, uint criterion)
        {
            Registers = registers;
            CyclesFault = cyclesFault;
            Criterion = criterion;
        }
        public uint Registers { get; set; }
        public uint CyclesFault { get; set; }
        public uint Criterion { get; set; }
    }

    public class ConfigurationDataChannel
    {
        /// <summary>
        /// Same address, criterion and bit-criterion shape as ConfigurationDataDNP3, but kept as a
        /// separate type.
        /// </summary>
        public ConfigurationDataChannel(string name, uint adress, ushort criterion, ushort bitCriterion)
        {

            Address = adress;
            Criterion = criterion;
            BitCriterion = bitCriterion;

        }
        public uint Address { get; set; }
        public ushort Criterion { get; set; }
        public ushort BitCriterion { get; set; }
    }
    public class ConfigurationDataOutput 
    {
        /// <summary>
        /// The parameters come in four memory, criterion and bit-criterion triples after door,
        /// semiperiod and period. Each triple maps in order onto the First to Fourth properties.
        /// </summary>
        public ConfigurationDataOutput(string name, uint door, uint semiperiod, uint period,
                                    uint firstMemory, ushort firstCriterion, ushort firstBitCriterion,
                                    uint secondMemory, ushort secondCriterion,ushort secondBitCriterion,
                                    uint thirdMemory, ushort thirdCriterion,ushort thirdBitCriterion,
                                    uint fourthMemory, ushort fourthCriterion,ushort fourthBitCriterion)
        {
            Name = name;
            Door = door;
            SemiPeriod = semiperiod;
            Period = period;
            FirstMemory = firstMemory;
            FirstCriterion = firstCriterion;
            FirstBitCriterion = firstBitCriterion;
            SecondMemory = secondMemory;
            SecondCriterion = secondCriterion;
            SecondBitCriterion = secondBitCriterion;
            ThirdMemory = thirdMemory;
            ThirdCriterion = thirdCriterion;
            ThirdBitCriterion = thirdBitCriterion;
            FourthMemory = fourthMemory;
            FourthCriterion = fourthCriterion;
            FourthBitCriterion = fourthBitCriterion;
        }
        public string Name { get; set; }
        public uint Door { get; set; }
        public uint SemiPeriod { get; set; }
        public uint Period { get; set; }
        public uint FirstMemory { get; set; }
        public ushort FirstCriterion { get; set; }
        public ushort FirstBitCriterion { get; set; }
        public uint SecondMemory { get; set; }
        public ushort SecondCriterion { get; set; }
        public ushort SecondBitCriterion { get; set; }
        public uint ThirdMemory { get; set; }
        public ushort ThirdCriterion { get; set; }
        public ushort ThirdBitCriterion { get; set; }
        public uint FourthMemory { get; set; }
        public ushort FourthCriterion { get; set; }
        public ushort FourthBitCriterion { get; set; }
    }
    
    public class DefinitionVector
    {
        public DefinitionVector( string version)
        {
            Version = version;
        }
        /// <summary>
        /// Unlike every other property here, Version has a private setter, so it can only be set
        /// through the constructor.
        /// </summary>
        public string Version { get; private set; }
    }
    }
