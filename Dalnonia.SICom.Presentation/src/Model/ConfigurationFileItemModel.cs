/*
 * Decodes one criterion from the configuration file image. Its criterion number and data offset
 * are read from a table of 4-byte entries that follows a 16-byte header. The constructor finds the
 * equipment configuration whose Criterion matches. If it finds one, it reloads that configuration
 * through a service resolved by equipment name and calls Parse. Parse walks the configuration's
 * items in order and creates one typed view per item over the same byte array, placing it at an
 * offset computed from the item's type. The view lists and Is* flags describe what was found; a
 * list stays null when no item of its type exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Services;
using Dalnonia.SICom.Infrastructure.CrossCutting.IoC;
using Dalnonia.SICom.Infrastructure.Resources;

namespace Dalnonia.SICom.Presentation.Model
{
    public class ConfigurationFileItemModel
    {
        #region Constants

        /// <summary>
        /// Size of the file header; the criterion table starts right after it.
        /// </summary>
        private const int _InitialHeadPostion = 16;

        #endregion

        #region Attributes

        private byte[] _DataConfiguration;
        /// <summary>
        /// Index of this criterion in the table, not a byte offset; entry i starts at byte 16 +
        /// i*4.
        /// </summary>
        private int _Position;
        /// <summary>
        /// Index of the table's last entry. HasData uses it to decide where this entry's data ends.
        /// </summary>
        private int _LastPositon;
        /// <summary>
        /// Byte offset where the last criterion's data ends; used only when this is the last entry.
        /// </summary>
        private ushort _EndOffset;
        private EquipmentData _EquipmentData;
        /// <summary>
        /// Stays null when no configuration matches Criterion. In that case Parse never runs and
        /// every list stays null.
        /// </summary>
        private Domain.Equipment.Entities.Configuration _SelectedConfiguration;

        private List<ConfigurationFileItemOutputBusinessAModel> _ConfigurationFileItemOutputBusinessAModels;
        private List<ConfigurationFileItemOutputBusinessBModel> _ConfigurationFileItemOutputBusinessBModels;
        private List<ConfigurationFileItemOutputBusinessCModel> _ConfigurationFileItemOutputBusinessCModels;
        private List<ConfigurationFileItemOutputBusinessDModel> _ConfigurationFileItemOutputBusinessDModels;
        private List<ConfigurationFileItemInputBusinessCModel> _ConfigurationFileItemInputBusinessCModels;
        private List<ConfigurationFileItemGeneralModel> _ConfigurationFileItemGeneralModels;
        private List<ConfigurationFileItemModbusModel> _ConfigurationFileItemModbusModels;
        private List<ConfigurationFileItemModbusModel> _ConfigurationFileItemModbusRemoteModels;

        private List<ConfigurationFileItemDemandModel> _ConfigurationFileItemDemandModels;
        #endregion

        #region Constructors

        /// <summary>
        /// Configuration File Item
        /// </summary>
        /// <param name="dataConfiguration">The data configuration.</param>
        /// <param name="position">The position.</param>
        /// <param name="lastPosition">The last position.</param>
        /// <param name="endOffSet">The end off set.</param>
        public ConfigurationFileItemModel(byte[] dataConfiguration, int position, int lastPosition, ushort endOffSet, EquipmentData equipmentData)
        {
            _DataConfiguration = dataConfiguration;
            _Position = position;
            _LastPositon = lastPosition;
            _EndOffset = endOffSet;
            _EquipmentData = equipmentData;
            IsGeneral = false;

            // Reads Criterion from the buffer, so the array must already hold the table before
            // construction. If several configurations share the criterion, the first one wins.
            _SelectedConfiguration = _EquipmentData.Configurations.Where(x => x.Criterion == Criterion).FirstOrDefault();

            if (_SelectedConfiguration != null)
            {
                // The service is resolved per equipment name. The matched configuration is then
                // replaced by the one FindConfigurationById returns, and its ConfigurationItems
                // drive Parse.
                IConfigurationService configurationService = IoCFactory.Resolve<IConfigurationService>(equipmentData.EquipmentName);
                _SelectedConfiguration = configurationService.FindConfigurationById(_SelectedConfiguration.Id);
                Parse();
            }
        }

        /// <summary>
        /// Same as the first constructor, except that Parse(model) also writes the model string
        /// into the general block.
        /// </summary>
        public ConfigurationFileItemModel(byte[] dataConfiguration, int position, int lastPosition, ushort endOffSet, EquipmentData equipmentData, string model)
        {
            _DataConfiguration = dataConfiguration;
            _Position = position;
            _LastPositon = lastPosition;
            _EndOffset = endOffSet;
            _EquipmentData = equipmentData;
            IsGeneral = false;

            _SelectedConfiguration = _EquipmentData.Configurations.Where(x => x.Criterion == Criterion).FirstOrDefault();

            if (_SelectedConfiguration != null)
            {
                IConfigurationService configurationService = IoCFactory.Resolve<IConfigurationService>(equipmentData.EquipmentName);
                _SelectedConfiguration = configurationService.FindConfigurationById(_SelectedConfiguration.Id);
                Parse(model);
            }
        }

        #endregion

        #region Properties

        public ushort Criterion
        {
            get
            {
                // For index 2 this reads bytes 24-25 of the array.
                return BitConverter.ToUInt16(_DataConfiguration, _InitialHeadPostion + (_Position * 4));
            }
        }

        public ushort Position
        {
            get
            {
                // The second half of the table entry: the byte offset where this criterion's data
                // block begins. For index 2 this is bytes 26-27.
                return BitConverter.ToUInt16(_DataConfiguration, _InitialHeadPostion + 2 + (_Position * 4));
            }
        }

        public bool HasData
        {
            get
            {
                // The block ends where the next entry's block starts, or at _EndOffset for the
                // last entry.
                ushort startOffSet = BitConverter.ToUInt16(_DataConfiguration, _InitialHeadPostion + 2 + (_Position * 4));
                ushort endOffSet;
                if (_Position == _LastPositon)
                {
                    endOffSet = _EndOffset;
                }
                else
                {
                    endOffSet = BitConverter.ToUInt16(_DataConfiguration, _InitialHeadPostion + 2 + ((_Position + 1) * 4));
                }

                // A block exactly two bytes long counts as empty. For start 100 and next start 102
                // the result is false; 100 and 140 gives true. The subtraction is done in int, so
                // an end offset below the start also returns true.
                if (endOffSet - startOffSet == 2)
                {
                    return false;
                }
                return true;
            }
        }

        public List<ConfigurationFileItemOutputBusinessAModel> ConfigurationFileItemOutputBusinessAModels
        {
            get
            {
                return _ConfigurationFileItemOutputBusinessAModels;
            }
        }

        public List<ConfigurationFileItemOutputBusinessBModel> ConfigurationFileItemOutputBusinessBModels
        {
            get
            {
                return _ConfigurationFileItemOutputBusinessBModels;
            }
        }

        public List<ConfigurationFileItemOutputBusinessCModel> ConfigurationFileItemOutputBusinessCModels
        {
            get
            {
                return _ConfigurationFileItemOutputBusinessCModels;
            }
        }

        public List<ConfigurationFileItemOutputBusinessDModel> ConfigurationFileItemOutputBusinessDModels
        {
            get
            {
                return _ConfigurationFileItemOutputBusinessDModels;
            }
        }

        public List<ConfigurationFileItemInputBusinessCModel> ConfigurationFileItemInputBusinessCModels
        {
            get
            {
                return _ConfigurationFileItemInputBusinessCModels;
            }
        }

        public List<ConfigurationFileItemGeneralModel> ConfigurationFileItemGeneralModels
        {
            get
            {
                return _ConfigurationFileItemGeneralModels;
            }
        }

        public List<ConfigurationFileItemModbusModel> ConfigurationFileItemModbusModels
        {
            get
            {
                return _ConfigurationFileItemModbusModels;
            }
        }

        public List<ConfigurationFileItemModbusModel> ConfigurationFileItemModbusRemoteModels
        {
            get
            {
                return _ConfigurationFileItemModbusRemoteModels;
            }
        }

        public List<ConfigurationFileItemDemandModel> ConfigurationFileItemDemandModels
        {
            get
            {
                return _ConfigurationFileItemDemandModels;
            }
        }

        /// <summary>
        /// Set to false again here, though a bool already defaults to false. IsModbus,
        /// IsModbusRemote and IsDemand are only ever set to true, by their loaders.
        /// </summary>
        public bool IsGeneral { get; private set; }

        public bool IsModbus { get; private set; }

        public bool IsModbusRemote { get; private set; }

        public bool IsDemand { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Parse this instance.
        /// </summary>
        private void Parse()
        {
            // All item offsets are relative to this criterion's data block start.
            int startOffSet = Position;
            // One counter is shared by OutputA, OutputB, OutputC, InputC and OutputD items, and
            // each type multiplies it by its own stride. With a start of 200 and the items
            // OutputA, OutputA, OutputC, the views sit at 200, 220 and 200 + 2*64 = 328.
            int counter = 0;
            foreach (Domain.Equipment.Entities.ConfigurationItem item in _SelectedConfiguration.ConfigurationItems)
            {
                // Each type check is a separate if, and every item is tested against each
                // identifier.
                if (item.ItemType.ToString() == General.IdentifierConfigurationItemGeneral)
                {
                    // General, Modbus, ModbusRemote and Demand views always sit at the block start
                    // and do not advance the counter. They can share bytes with the first counted
                    // item.
                    LoadGeneral(item, startOffSet);
                }

                if (item.ItemType.ToString() == General.IdentifierConfigurationItemOutputA)
                {
                    // OutputA entries are 20 bytes, matching the ten 16-bit fields of
                    // ConfigurationFileItemOutputBusinessAModel.
                    LoadOutputsBusinessA(item, (startOffSet + (counter * 20)));
                    counter++;
                }

                if (item.ItemType.ToString() == General.IdentifierConfigurationItemModbus)
                {
                    LoadModbus(item, startOffSet);
                }

                if (item.ItemType.ToString() == General.IdentifierConfigurationItemModbusRemote)
                {
                    LoadModbusRemote(item, startOffSet);
                }

                if (item.ItemType.ToString() == General.IdentifierConfigurationItemOutputB)
                {
                    LoadOutputsBusinessB(item, (startOffSet + (counter * 20)));
                    counter++;
                }

                if (item.ItemType.ToString() == General.IdentifierConfigurationItemDemand)
                {
                    LoadDemandBusinessB(item, startOffSet);
                }

                if (item.ItemType.ToString() == General.IdentifierConfigurationItemOutputC)
                {
                    // Receives the item count of the whole configuration (all types, not just
                    // OutputC) and the shared counter value, along with a 64-byte stride.
                    LoadOutputsBusinessC(_SelectedConfiguration.ConfigurationItems.Count, item, (startOffSet + (counter * 64)), counter);
                    counter++;
                }

                if (item.ItemType.ToString() == General.IdentifierConfigurationItemInputC)
                {
                    // InputC uses a 2-byte stride, but it still multiplies the shared counter, so
                    // earlier outputs push it forward by their count.
                    LoadInputsBusinessC(item, (startOffSet + (counter * 2)));
                    counter++;
                }

                if (item.ItemType.ToString() == General.IdentifierConfigurationItemOutputD)
                {
                    LoadOutputsBusinessD(item, (startOffSet + (counter * 20)));
                    counter++;
                }
            }
        }

        /// <summary>
        /// Parses the specified model.
        /// </summary>
        /// <param name="model">The model.</param>
        private void Parse(string model)
        {
            // Matches Parse() step for step. The only difference is that general items go to
            // LoadGeneral with the model string, which rewrites bytes in the array.
            int startOffSet = Position;
            int counter = 0;
            foreach (Domain.Equipment.Entities.ConfigurationItem item in _SelectedConfiguration.ConfigurationItems)
            {
                if (item.ItemType.ToString() == General.IdentifierConfigurationItemGeneral)
                {
                    LoadGeneral(item, startOffSet, model);
                }

                if (item.ItemType.ToString() == General.IdentifierConfigurationItemOutputA)
                {
                    LoadOutputsBusinessA(item, (startOffSet + (counter * 20)));
                    counter++;
                }

                if (item.ItemType.ToString() == General.IdentifierConfigurationItemModbus)
                {
                    LoadModbus(item, startOffSet);
                }

                if (item.ItemType.ToString() == General.IdentifierConfigurationItemModbusRemote)
                {
                    LoadModbusRemote(item, startOffSet);
                }

                if (item.ItemType.ToString() == General.IdentifierConfigurationItemOutputB)
                {
                    LoadOutputsBusinessB(item, (startOffSet + (counter * 20)));
                    counter++;
                }

                if (item.ItemType.ToString() == General.IdentifierConfigurationItemDemand)
                {
                    LoadDemandBusinessB(item, startOffSet);
                }

                if (item.ItemType.ToString() == General.IdentifierConfigurationItemOutputC)
                {
                    LoadOutputsBusinessC(_SelectedConfiguration.ConfigurationItems.Count, item, (startOffSet + (counter * 64)), counter);
                    counter++;
                }

                if (item.ItemType.ToString() == General.IdentifierConfigurationItemInputC)
                {
                    LoadInputsBusinessC(item, (startOffSet + (counter * 2)));
                    counter++;
                }

                if (item.ItemType.ToString() == General.IdentifierConfigurationItemOutputD)
                {
                    LoadOutputsBusinessD(item, (startOffSet + (counter * 20)));
                    counter++;
                }
            }
        }

        /// <summary>
        /// Creates the list the first time this type appears and then adds a view over the shared
        /// array at the given offset. The other loaders follow the same pattern. The item argument
        /// is not read.
        /// </summary>
        private void LoadOutputsBusinessA(Domain.Equipment.Entities.ConfigurationItem item, int position)
        {
            if (_ConfigurationFileItemOutputBusinessAModels == null)
            {
                _ConfigurationFileItemOutputBusinessAModels = new List<ConfigurationFileItemOutputBusinessAModel>();
            }
            ConfigurationFileItemOutputBusinessAModel model = new ConfigurationFileItemOutputBusinessAModel(_DataConfiguration, position);
            _ConfigurationFileItemOutputBusinessAModels.Add(model);
        }

        private void LoadOutputsBusinessB(Domain.Equipment.Entities.ConfigurationItem item, int position)
        {
            if (_ConfigurationFileItemOutputBusinessBModels == null)
            {
                _ConfigurationFileItemOutputBusinessBModels = new List<ConfigurationFileItemOutputBusinessBModel>();
            }
            ConfigurationFileItemOutputBusinessBModel model = new ConfigurationFileItemOutputBusinessBModel(_DataConfiguration, position);
            _ConfigurationFileItemOutputBusinessBModels.Add(model);
        }

        /// <summary>
        /// Demand views are stored in their own list and set IsDemand; the position passed is
        /// always the block start.
        /// </summary>
        private void LoadDemandBusinessB(Domain.Equipment.Entities.ConfigurationItem item, int position)
        {
            if (_ConfigurationFileItemDemandModels == null)
            {
                _ConfigurationFileItemDemandModels = new List<ConfigurationFileItemDemandModel>();
            }
            ConfigurationFileItemDemandModel model = new ConfigurationFileItemDemandModel(_DataConfiguration, position);
            _ConfigurationFileItemDemandModels.Add(model);
            IsDemand = true;
        }

        /// <summary>
        /// Passes total and counter through to the OutputC view's constructor.
        /// </summary>
        private void LoadOutputsBusinessC(int total, Domain.Equipment.Entities.ConfigurationItem item, int position, int counter)
        {
            if (_ConfigurationFileItemOutputBusinessCModels == null)
            {
                _ConfigurationFileItemOutputBusinessCModels = new List<ConfigurationFileItemOutputBusinessCModel>();
            }
            ConfigurationFileItemOutputBusinessCModel model = new ConfigurationFileItemOutputBusinessCModel(total, _DataConfiguration, position, counter);
            _ConfigurationFileItemOutputBusinessCModels.Add(model);
        }

        private void LoadInputsBusinessC(Domain.Equipment.Entities.ConfigurationItem item, int position)
        {
            if (_ConfigurationFileItemInputBusinessCModels == null)
            {
                _ConfigurationFileItemInputBusinessCModels = new List<ConfigurationFileItemInputBusinessCModel>();
            }
            ConfigurationFileItemInputBusinessCModel model = new ConfigurationFileItemInputBusinessCModel(_DataConfiguration, position);
            _ConfigurationFileItemInputBusinessCModels.Add(model);
        }

        private void LoadOutputsBusinessD(Domain.Equipment.Entities.ConfigurationItem item, int position)
        {
            if (_ConfigurationFileItemOutputBusinessDModels == null)
            {
                _ConfigurationFileItemOutputBusinessDModels = new List<ConfigurationFileItemOutputBusinessDModel>();
            }
            ConfigurationFileItemOutputBusinessDModel model = new ConfigurationFileItemOutputBusinessDModel(_DataConfiguration, position);
            _ConfigurationFileItemOutputBusinessDModels.Add(model);
        }

        private void LoadGeneral(Domain.Equipment.Entities.ConfigurationItem item, int position)
        {
            if (_ConfigurationFileItemGeneralModels == null)
            {
                _ConfigurationFileItemGeneralModels = new List<ConfigurationFileItemGeneralModel>();
            }
            ConfigurationFileItemGeneralModel model = new ConfigurationFileItemGeneralModel(_DataConfiguration, position);
            _ConfigurationFileItemGeneralModels.Add(model);
            IsGeneral = true;
        }

        /// <summary>
        /// Besides building the view, this writes model into Name and EquipmentName and then
        /// rebuilds Pattern. The array is modified during parsing.
        /// </summary>
        private void LoadGeneral(Domain.Equipment.Entities.ConfigurationItem item, int position, string model)
        {
            if (_ConfigurationFileItemGeneralModels == null)
            {
                _ConfigurationFileItemGeneralModels = new List<ConfigurationFileItemGeneralModel>();
            }
            ConfigurationFileItemGeneralModel features = new ConfigurationFileItemGeneralModel(_DataConfiguration, position);
            _ConfigurationFileItemGeneralModels.Add(features);

            // Truncated to sixteen characters with zero padding by the Name setter. The getter
            // read on the next lines returns the stored text.
            features.Name = model;
            // Substring throws ArgumentOutOfRangeException when model is shorter than four
            // characters. These are the same bytes Name just wrote.
            features.EquipmentName = model.Substring(0, 4);

            string pattern = string.Empty;
            // Keeps each '*' of the existing pattern and replaces every other position with the
            // name's character. Pattern "AB**" with name "XYZW" becomes "XY**". The result is as
            // long as Name, so any pattern characters past that length are dropped when written
            // back.
            for (int i = 0; i < features.Name.Length; i++)
            {
                if (features.Pattern[i] == '*')
                {
                    pattern += features.Pattern[i];
                }
                else
                {
                    pattern += features.Name[i];
                }
            }
            features.Pattern = pattern;
            IsGeneral = true;
        }

        private void LoadModbus(Domain.Equipment.Entities.ConfigurationItem item, int position)
        {
            if (_ConfigurationFileItemModbusModels == null)
            {
                _ConfigurationFileItemModbusModels = new List<ConfigurationFileItemModbusModel>();
            }
            ConfigurationFileItemModbusModel model = new ConfigurationFileItemModbusModel(_DataConfiguration, position);
            _ConfigurationFileItemModbusModels.Add(model);
            IsModbus = true;
        }

        /// <summary>
        /// Remote entries use the same view type as local Modbus entries but go into a separate
        /// list and set IsModbusRemote.
        /// </summary>
        private void LoadModbusRemote(Domain.Equipment.Entities.ConfigurationItem item, int position)
        {
            if (_ConfigurationFileItemModbusRemoteModels == null)
            {
                _ConfigurationFileItemModbusRemoteModels = new List<ConfigurationFileItemModbusModel>();
            }
            ConfigurationFileItemModbusModel model = new ConfigurationFileItemModbusModel(_DataConfiguration, position);
            _ConfigurationFileItemModbusRemoteModels.Add(model);
            IsModbusRemote = true;
        }

        #endregion
    }
}
