/*
 * Holds the whole configuration file image in one byte array that is filled in 64-byte blocks. The
 * header has 10 bytes of text, then the criterion count and start and end offsets at bytes 10, 12
 * and 14; the criterion table begins at 16. The last four bytes hold a checksum. When the final
 * block arrives, the checksum is generated and verified, and the file is parsed into item models
 * only if it matches. The item models keep the same array, so edits through them change this
 * image. UpdataCheckSum then rewrites the trailer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Dalnonia.SICom.App.Engine.Dto;

namespace Dalnonia.SICom.Presentation.Model
{
    public class ConfigurationFileModel
    {
        #region Attributes

        private byte[] _DataConfiguration;
        private List<ConfigurationFileItemModel> _ConfiguarationItems;
        private byte[] _GenerateCheckSum;
        private EquipmentData _EquipmentData;
        #endregion

        #region Constructors

        public ConfigurationFileModel(UInt32 sizeData, EquipmentData equipmentData)
        {
            IsCheckSumOK = false;
            _EquipmentData = equipmentData;
            // Buffer length is fixed here. The blocks loaded later must fit, and the checksum
            // always covers all but the last four bytes.
            _DataConfiguration = new byte[sizeData];
        }

        #endregion

        #region Properties

        /// <summary>
        /// Number of 64-byte blocks expected. It must be set before loading, because the last block
        /// is detected by comparing against it.
        /// </summary>
        public int ConfigurationBlock { get; set; }

        public string InitText
        {
            get
            {
                string initString = string.Empty;
                // Unlike the item getters, zero bytes are kept, so the result is always ten
                // characters long.
                for (int i = 0; i < 10; i++)
                {
                    initString += Convert.ToChar(_DataConfiguration[i]);
                }
                return initString;
            }
        }

        public UInt16 CriterionAmount
        {
            get
            {
                return BitConverter.ToUInt16(_DataConfiguration, 10);
            }
        }

        public UInt16 StartOffSet
        {
            get
            {
                return BitConverter.ToUInt16(_DataConfiguration, 12);
            }
        }

        public UInt16 EndOffSet
        {
            get
            {
                return BitConverter.ToUInt16(_DataConfiguration, 14);
            }
        }

        public List<ConfigurationFileItemModel> ConfigurationItems 
        { 
            get 
            { 
                return _ConfiguarationItems;
            } 
        }

        public string EndText
        {
            get
            {
                string endString = string.Empty;
                // Reads twelve characters starting at EndOffSet; zero bytes are kept as
                // characters.
                for (int i = EndOffSet; i < EndOffSet + 12; i++)
                {
                    endString += Convert.ToChar(_DataConfiguration[i]);
                }
                return endString;
            }
        }

        public bool IsCheckSumOK { get; private set; }

        public byte[] StreamConfiguration 
        { 
            get 
            { 
                return _DataConfiguration;
            }
            set 
            {
                // Replaces the buffer, but item models created earlier keep their reference to the
                // previous array.
                _DataConfiguration = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Loads the data configuration stream.
        /// </summary>
        /// <param name="dataStream">The data stream.</param>
        /// <param name="position">The position.</param>
        public void LoadDataConfigurationStream(byte[] dataStream, int position)
        {
            // Block n lands at byte n*64, so block 3 fills bytes 192-255.
            dataStream.CopyTo(_DataConfiguration, position * 64);
            // Only the block numbered ConfigurationBlock - 1 triggers the check, so blocks must be
            // sent so that this one arrives last.
            if (position == (ConfigurationBlock - 1))
            {
                GenerateCheckSum();
                VerifyCheckSum();

                if (IsCheckSumOK)
                {
                    Parse();
                }
            }

        }

        /// <summary>
        /// Parse this instance.
        /// </summary>
        public void Parse()
        {
            _ConfiguarationItems = new List<ConfigurationFileItemModel>();
            // CriterionAmount is re-read from the buffer on every iteration; when it is 0 the list
            // stays empty.
            for (int i = 0; i < CriterionAmount; i++)
            {
                ConfigurationFileItemModel model = new ConfigurationFileItemModel(_DataConfiguration, i, (CriterionAmount - 1), EndOffSet, _EquipmentData);
                // Each model is built, and has parsed itself, before this test. Entries with
                // criterion 0 are dropped from the list.
                if (model.Criterion!=0)
                {
                    _ConfiguarationItems.Add(model);
                }
            }
        }

        /// <summary>
        /// Parses the with model.
        /// </summary>
        /// <param name="model">The model.</param>
        public void ParseWithModel(string model)
        {
            // Same as Parse, but each item also writes model into its general block.
            _ConfiguarationItems = new List<ConfigurationFileItemModel>();
            for (int i = 0; i < CriterionAmount; i++)
            {
                ConfigurationFileItemModel configurationFileItem = new ConfigurationFileItemModel(_DataConfiguration, i, (CriterionAmount - 1), EndOffSet, _EquipmentData, model);
                if (configurationFileItem.Criterion != 0)
                {
                    _ConfiguarationItems.Add(configurationFileItem);
                }
            }
        }

        /// <summary>
        /// Generates the check sum.
        /// </summary>
        public void GenerateCheckSum()
        {
            // The sum starts at 2 and adds each byte except the four checksum bytes, wrapping
            // modulo 2^32 in the default unchecked context. Bytes summing to 10 give 12.
            UInt32 checkSumUint32 = 2;
            for (int i = 0; i < _DataConfiguration.Length - 4; i++)
            {
                checkSumUint32 += _DataConfiguration[i];
            }
            // Stores the negated sum as four bytes; 12 becomes 0xFFFFFFF4, which is F4 FF FF FF on
            // a little-endian machine.
            _GenerateCheckSum = BitConverter.GetBytes(TwoComplementUint32(checkSumUint32));
        }

        private void VerifyCheckSum()
        {
            bool isOK = true;
            for (int i = 0; i < _GenerateCheckSum.Length; i++)
            {
                // All four bytes are compared, with no early exit; any difference fails the check.
                if (_GenerateCheckSum[i] != _DataConfiguration[_DataConfiguration.Length - 4 + i])
                {
                    isOK = false;
                }
            }
            IsCheckSumOK = isOK;
        }

        /// <summary>
        /// Needs GenerateCheckSum to have run first, because _GenerateCheckSum is null until then.
        /// Call it after edits so the trailer matches the current bytes.
        /// </summary>
        public void UpdataCheckSum()
        {
            for (int i = 0; i < _GenerateCheckSum.Length; i++)
            {
                _DataConfiguration[_DataConfiguration.Length - 4 + i] = _GenerateCheckSum[i];
            }
        }

        private uint TwoComplementUint32(uint value)
        {
            // Inverts every bit and adds one, which is two's-complement negation. An input of 0
            // wraps back to 0.
            BitArray bits = new BitArray(BitConverter.GetBytes(value));
            bits.Not();
            //convert bits to byte
            byte[] bytes = new byte[4];
            bits.CopyTo(bytes, 0);
            //convert bytes to int
            return BitConverter.ToUInt32(bytes, 0) + (1);
        }

        #endregion
    }

}
