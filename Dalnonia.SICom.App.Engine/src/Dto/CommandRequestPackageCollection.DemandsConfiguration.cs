/*
 * Builds ordered lists of CommandRequest objects for one equipment: demand and oscillo reads,
 * deletes, a reset, and configuration reads and writes, all appended to this collection. Every
 * builder sets Name and _IsOnce, resets RequestCurrentRepeat to 1, and takes each added request's
 * Key from the shared _Key counter. After building, it points _SelectedCommandRequest at the entry
 * at _PositionRequest and sets IsEnabled. The bool builders succeed only when the list holds
 * exactly the expected number of mapped requests. The configuration builders split a byte size
 * into 64-byte blocks plus a remainder, and the atom reader adds an init request, item reads and a
 * closing request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Resources;

namespace Dalnonia.SICom.App.Engine.Dto
{
    public partial class CommandRequestPackageCollection : List<CommandRequest>
    {
	#region Public Methods

        /// <summary>
        /// Queues three OscilloG requests in a fixed order. The first carries the oscillo argument,
        /// the second carries the constant 1, and the third uses the amount-taking constructor with
        /// amount. Returns true only when all three map to a command. The test reads the list's
        /// total Count, so the collection must be empty beforehand: one leftover request makes
        /// Count 4 and the call return false even though its own three requests were added.
        /// </summary>
        public bool AddPackageOscilloDataRowsG(string packageName, EquipmentData equipmentData, bool once, int amount, int oscillo)
        {
            // Rejects a null equipmentData before any state is touched, so Name, _IsOnce and
            // RequestCurrentRepeat keep their previous values on this path.
            if (equipmentData == null)
            {
                throw new ArgumentNullException("equipmentData");
            }
            bool result = true;
            Name = packageName;
            _IsOnce = once;
            // Restarts the repeat counter at 1 for the new package. Every builder here does the
            // same before adding requests.
            RequestCurrentRepeat = 1;

            //Get request 
            CommandRequest request = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.OscilloG, General.RequestOscilloIndex, General.CommandOscilloIndex, equipmentData.MapModbusVersionId, true, (object)oscillo, equipmentData);

            // A request whose command is not in the map is dropped without any error. The Count
            // check at the end is the only place that notices the gap.
            if (request.MapCommandFound)
            {
                // Key takes the counter's current value before it advances, so keys follow the
                // order of Add: with _Key at 5 and all three found, the requests get keys 5, 6 and
                // 7.
                request.Key = _Key;
                _Key++;
                Add(request);
            }

            CommandRequest request2 = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.OscilloG, General.RequestOscilloDataRowIndex, General.CommandOscilloDataRowIndex, equipmentData.MapModbusVersionId, true, (object)1, equipmentData);

            if (request2.MapCommandFound)
            {
                request2.Key = _Key;
                _Key++;
                Add(request2);
            }

            CommandRequest request3 = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.OscilloG, General.RequestOscilloDataRow, General.CommandOscilloDataRowG, equipmentData.MapModbusVersionId, amount, true, equipmentData);

            if (request3.MapCommandFound)
            {
                request3.Key = _Key;
                _Key++;
                Add(request3);
            }

            // If any of the three was dropped, the method returns false, but the requests that
            // were added stay in the list and IsEnabled keeps its previous value.
            if (Count == 3)
            {
                // Selects the current request through the list indexer, so _PositionRequest must
                // be below Count, for example 0 for a freshly built package, or the indexer throws
                // ArgumentOutOfRangeException.
                _SelectedCommandRequest = this[_PositionRequest];
                IsEnabled = true;
            }
            else
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Queues a single request in the caller-supplied group with the argument 0. It returns
        /// true only when that request maps to a command and it is the only entry in the list.
        /// </summary>
        public bool AddPackageDeleteOscillos(string packageName, EquipmentData equipmentData, bool once, DefinitionGroup group)
        {
            if (equipmentData == null)
            {
                throw new ArgumentNullException("equipmentData");
            }
            bool result = true;
            Name = packageName;
            _IsOnce = once;
            RequestCurrentRepeat = 1;

            //Get request DeleteOscillos
            CommandRequest request = new CommandRequest(equipmentData.EquipmentName, group, General.RequestDeleteOscillos, General.CommandDeleteOscillos, equipmentData.MapModbusVersionId, true, (object)0, equipmentData);

            if (request.MapCommandFound)
            {
                request.Key = _Key;
                Add(request);
            }

            // Exactly one entry is required, so a non-empty collection or an unmapped command both
            // yield false.
            if (Count == 1)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                IsEnabled = true;
            }
            else
            {
                result = false;
            }

            return result;
        }


        /// <summary>
        /// Queues two requests in the collection's own Group property rather than a parameter. The
        /// first is an index request carrying 1, and the second asks for amount entries through the
        /// amount-taking constructor. Success requires both to map to a command and the list to
        /// contain nothing else.
        /// </summary>
        public bool AddPackageDemands(string packageName, EquipmentData equipmentData, bool once, int amount)
        {
            if (equipmentData == null)
            {
                throw new ArgumentNullException("equipmentData");
            }
            bool result = true;
            Name = packageName;
            _IsOnce = once;
            RequestCurrentRepeat = 1;

            //Get request Demand index
            CommandRequest request = new CommandRequest(equipmentData.EquipmentName, Group, General.RequestDemandIndex, General.CommandDemandIndex, equipmentData.MapModbusVersionId, true, (object)1, equipmentData);

            if (request.MapCommandFound)
            {
                request.Key = _Key;
                _Key++;
                Add(request);
            }

            CommandRequest request2 = new CommandRequest(equipmentData.EquipmentName, Group, General.RequestDemand, General.CommandDemmand, equipmentData.MapModbusVersionId, amount, true, equipmentData);

            if (request2.MapCommandFound)
            {
                request2.Key = _Key;
                _Key++;
                Add(request2);
            }

            // Count must be exactly 2, so a missing index request and a missing data request give
            // the same false result, with no way to tell which was dropped.
            if (Count == 2)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                IsEnabled = true;
            }
            else
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Same two-step shape as AddPackageDemands, the index request carrying 1 followed by the
        /// amount read. The only difference is that the second request is built with
        /// General.CommandDemmandG instead of General.CommandDemmand.
        /// </summary>
        public bool AddPackageDemandsG(string packageName, EquipmentData equipmentData, bool once, int amount)
        {
            if (equipmentData == null)
            {
                throw new ArgumentNullException("equipmentData");
            }
            bool result = true;
            Name = packageName;
            _IsOnce = once;
            RequestCurrentRepeat = 1;

            //Get request Demand index gama alta
            CommandRequest request = new CommandRequest(equipmentData.EquipmentName, Group, General.RequestDemandIndex, General.CommandDemandIndex, equipmentData.MapModbusVersionId, true, (object)1, equipmentData);

            if (request.MapCommandFound)
            {
                request.Key = _Key;
                _Key++;
                Add(request);
            }

            CommandRequest request2 = new CommandRequest(equipmentData.EquipmentName, Group, General.RequestDemand, General.CommandDemmandG, equipmentData.MapModbusVersionId, amount, true, equipmentData);

            if (request2.MapCommandFound)
            {
                request2.Key = _Key;
                _Key++;
                Add(request2);
            }

            if (Count == 2)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                IsEnabled = true;
            }
            else
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Queues one request in Group, identified by General.IdentifierPackageDeleteDemands and
        /// carrying the argument 0. It succeeds only if that request maps and the list held nothing
        /// before.
        /// </summary>
        public bool AddPackageDeleteDemands(string packageName, EquipmentData equipmentData, bool once)
        {
            if (equipmentData == null)
            {
                throw new ArgumentNullException("equipmentData");
            }
            bool result = true;
            Name = packageName;
            _IsOnce = once;
            RequestCurrentRepeat = 1;

            //Get request DeleteDemands
            CommandRequest request = new CommandRequest(equipmentData.EquipmentName, Group, General.IdentifierPackageDeleteDemands, General.CommandDeleteDemands, equipmentData.MapModbusVersionId, true, (object)0, equipmentData);

            if (request.MapCommandFound)
            {
                request.Key = _Key;
                Add(request);
            }

            if (Count == 1)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                IsEnabled = true;
            }
            else
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Queues one request in the ResetA group whose argument is the equipment serial converted
        /// to an int. It succeeds only if that request maps and is the sole entry.
        /// </summary>
        public bool AddPackageResetA(string packageName, EquipmentData equipmentData, bool once)
        {
            if (equipmentData == null)
            {
                throw new ArgumentNullException("equipmentData");
            }
            bool result = true;
            Name = packageName;
            _IsOnce = once;
            RequestCurrentRepeat = 1;

            //Get request Reset
            CommandRequest request = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.ResetA, General.RequestReset, General.CommandReset, equipmentData.MapModbusVersionId, true, (object)int.Parse(equipmentData.Serial), equipmentData);

            // The request was built with int.Parse(equipmentData.Serial). A serial that is not a
            // decimal integer within int range therefore throws FormatException or
            // OverflowException before anything is added, but after Name, _IsOnce and
            // RequestCurrentRepeat were already set.
            if (request.MapCommandFound)
            {
                request.Key = _Key;
                Add(request);
            }

            if (Count == 1)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                IsEnabled = true;
            }
            else
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Queues one description request with a null int argument and returns the resulting Count
        /// instead of a bool. equipmentData is dereferenced without a guard, so it must not be
        /// null. The request is added whether or not its command was found in the map.
        /// </summary>
        public int AddPackageInitConfiguration(string packageName, EquipmentData equipmentData, bool once, DefinitionGroup group)
        {
            Name = packageName;
            _IsOnce = once;
            RequestCurrentRepeat = 1;

            //Get request Description
            CommandRequest request = new CommandRequest(equipmentData.EquipmentName, group, General.RequestConfigurationDescription, General.CommandConfigurationDescription, equipmentData.MapModbusVersionId, true, (int?)null, equipmentData);

            request.Key = _Key;
            _Key++;
            Add(request);

            if (Count > 0)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                IsEnabled = true;
            }

            return Count;
        }

        /// <summary>
        /// Queues one request per State of the equipment, in the order equipmentData.States yields
        /// them, each built with the state object and General.CommandConfigurationMemory. Returns
        /// the list's Count. If States is empty and the list was empty, nothing is selected and
        /// IsEnabled is left unchanged.
        /// </summary>
        public int AddPackageReadConfigurationMemory(string packageName, EquipmentData equipmentData, bool once, DefinitionGroup group)
        {
            if (equipmentData == null)
            {
                throw new ArgumentNullException("equipmentData");
            }
            Name = packageName;
            _IsOnce = once;
            RequestCurrentRepeat = 1;

            // No MapCommandFound filter is applied here, so every state produces an entry and the
            // returned Count grows by the number of states.
            foreach (State state in equipmentData.States)
            {
                //Get request state
                CommandRequest request = new CommandRequest(equipmentData.EquipmentName, group, state, General.CommandConfigurationMemory, equipmentData.MapModbusVersionId, true, equipmentData);

                request.Key = _Key;
                _Key++;
                Add(request);
            }
            if (Count > 0)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                IsEnabled = true;
            }
            return Count;
        }

        /// <summary>
        /// Queues an init request carrying initPosition, then one request per full 64-byte block,
        /// then one request for any leftover bytes. Returns the list's Count.
        /// </summary>
        public int AddPackageReadConfiguration(string packageName, EquipmentData equipmentData, bool once, int size, object initPosition, DefinitionGroup group)
        {
            if (equipmentData == null)
            {
                throw new ArgumentNullException("equipmentData");
            }
            Name = packageName;
            _IsOnce = once;
            RequestCurrentRepeat = 1;

            //Get request Init
            CommandRequest request = new CommandRequest(equipmentData.EquipmentName, group, General.RequestConfigurationInit, General.CommandConfigurationInit, equipmentData.MapModbusVersionId, true, initPosition, equipmentData);
            request.Key = _Key;
            _Key++;
            Add(request);

            // Splits size into whole 64-byte blocks and a remainder: size 150 gives requirements 2
            // and residue 22, and size 128 gives 2 and 0. A size below 64, including zero or a
            // negative value, gives no full blocks.
            int requirements = size / 64;
            int residue = size - (requirements * 64);

            // Each full-block request carries its zero-based block index x, not a byte offset, so
            // blocks are numbered 0, 1, … requirements-1.
            for (int x = 0; x < requirements; x++)
            {
                CommandRequest request2 = new CommandRequest(equipmentData.EquipmentName, group, General.IdentifierRead + General.SeparatorForName + General.RequestConfiguration, General.CommandConfiguration, equipmentData.MapModbusVersionId, true, (int?)x, equipmentData);
                request2.Key = _Key;
                _Key++;
                Add(request2);
            }
            // The remainder request continues the numbering with index requirements and also
            // passes residue as its length. For size 150 that is index 2 with length 22, giving
            // four entries in total with the init request.
            if (residue > 0)
            {
                CommandRequest request3 = new CommandRequest(equipmentData.EquipmentName, group, General.IdentifierRead + General.SeparatorForName + General.RequestConfiguration, General.CommandConfigurationEnd, equipmentData.MapModbusVersionId, true, (int?)requirements, residue, equipmentData);
                request3.Key = _Key;
                _Key++;
                Add(request3);
            }
            if (Count > 0)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                IsEnabled = true;
            }
            return Count;
        }

        /// <summary>
        /// Turns streamConfiguration into write requests addressed from initPosition. Each request
        /// carries a 4-byte address followed by up to 64 data bytes, and a final confirm request
        /// carries the start address, the total size and trailing stream bytes. Returns the list's
        /// Count, and no request is filtered by MapCommandFound.
        /// </summary>
        public int AddPackageWriteConfiguration(string packageName, EquipmentData equipmentData, bool once, byte[] streamConfiguration, int size, object initPosition, DefinitionGroup group)
        {
            if (equipmentData == null)
            {
                throw new ArgumentNullException("equipmentData");
            }
            if (streamConfiguration == null)
            {
                throw new ArgumentNullException("streamConfiguration");
            }
            Name = packageName;
            _IsOnce = once;
            RequestCurrentRepeat = 1;

            // Uses the same block split as the read path: size 150 gives two 64-byte blocks and a
            // remainder of 22.
            int requirements = size / 64;
            int residue = size - (requirements * 64);

            // Unboxes initPosition directly to int. The argument must therefore be a boxed int: a
            // boxed long or short throws InvalidCastException, and null throws
            // NullReferenceException.
            int startPacket = ((int)initPosition);
            int position = 0;

            for (int x = 0; x < requirements; x++)
            {
                // Each full-block payload is 68 bytes: a 4-byte address prefix followed by 64
                // stream bytes.
                byte[] dataA = new byte[64 + 4];
                // BitConverter.GetBytes returns host byte order. Reversing it puts the most
                // significant byte first on a little-endian host, so an address of 1000 is written
                // as 00 00 03 E8.
                Array.ConstrainedCopy(BitConverter.GetBytes(startPacket).Reverse().ToArray(), 0, dataA, 0, 4);

                for (int z = 0; z < 64; z++)
                {
                    // Reads streamConfiguration from position upward. The stream must hold at
                    // least size bytes, otherwise the copy throws IndexOutOfRangeException partway
                    // through and leaves earlier blocks in the list.
                    dataA[4 + z] = streamConfiguration[position + z];
                }
                CommandRequest request = new CommandRequest(equipmentData.EquipmentName, group, General.IdentifierWrite + General.SeparatorForName + General.RequestConfigurationWrite, General.CommandConfigurationWrite, equipmentData.MapModbusVersionId, true, dataA, equipmentData);
                request.Key = _Key;
                _Key++;
                // Address and source offset advance together. With initPosition 1000 and size 150,
                // the blocks go to addresses 1000 and 1064 and take source bytes 0–63 and 64–127.
                startPacket += 64;
                position += 64;
                Add(request);
            }
            if (residue > 0)
            {
                // The remainder payload is 4 + residue bytes and uses the constructor that also
                // takes residue. Continuing the example, it is 26 bytes addressed to 1128, holding
                // source bytes 128–149.
                byte[] dataC = new byte[4 + residue];
                Array.ConstrainedCopy(BitConverter.GetBytes(startPacket).Reverse().ToArray(), 0, dataC, 0, 4);

                for (int z = 0; z < residue; z++)
                {
                    dataC[4 + z] = streamConfiguration[position + z];
                }
                CommandRequest request = new CommandRequest(equipmentData.EquipmentName, group, General.IdentifierWrite + General.SeparatorForName + General.RequestConfigurationWrite, General.CommandConfigurationWrite, equipmentData.MapModbusVersionId, true, dataC, residue, equipmentData);
                request.Key = _Key;
                _Key++;
                Add(request);
            }

            // The confirm payload is 12 bytes: the original start address in bytes 0–3 and the
            // total size in bytes 4–7, both written most significant byte first like the block
            // prefixes.
            byte[] dataTotal = new byte[12];
            byte[] initBuffer = BitConverter.GetBytes(((int)initPosition)).Reverse().ToArray();
            byte[] totalBuffer = BitConverter.GetBytes(size).Reverse().ToArray();
            Array.Copy(initBuffer, 0, dataTotal, 0, 4);
            Array.Copy(totalBuffer, 0, dataTotal, 4, 4);
            // Copies the bytes at Length-4, Length-3 and Length-2 into positions 8–10, so byte 11
            // stays 0. With a 150-byte stream these are indices 146, 147 and 148. A stream shorter
            // than 4 bytes throws IndexOutOfRangeException here.
            for (int x = 0; x < 3; x++)
            {
                dataTotal[8 + x] = streamConfiguration[streamConfiguration.Length - 4 + x];
            }
            // The confirm request is always appended last, after every data block. For size 150 on
            // an empty list the method therefore returns 4.
            CommandRequest request2 = new CommandRequest(equipmentData.EquipmentName, group, General.IdentifierWrite + General.SeparatorForName + General.RequestConfigurationWriteConfirm, General.CommandConfigurationWriteConfirm, equipmentData.MapModbusVersionId, true, dataTotal, equipmentData);
            request2.Key = _Key;
            _Key++;
            Add(request2);


            if (Count > 0)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                IsEnabled = true;
            }
            return Count;
        }

        /// <summary>
        /// Builds a read sequence for one configuration atom: an optional type-specific init
        /// request, then either a single read-item request or a run of item reads closed by a final
        /// request. Returns true when the list size matches the tally kept in requestsTemp. Always
        /// reports the final Count through requests.
        /// </summary>
        public bool AddPackageReadConfigurations(string packageName, bool once, ConfigurationAtomItem selectedConfigurationAtomItem, EquipmentData equipmentData, out int requests)
        {
            bool result = true;
            // Counts what the end check expects. The up-front increment has no Add of its own; it
            // stands in for the trailing read-item or final request, which is added without
            // bumping the tally. Init and per-item requests bump it only when they are actually
            // added.
            int requestsTemp = 0;

            Name = packageName;
            _IsOnce = once;
            RequestCurrentRepeat = 1;


            //Get init read  
            requestsTemp++;
            CommandRequest requestInit;

            // Chooses the init command from the atom's integer Type. A type that matches no case
            // adds no init request and leaves requestsTemp at 1.
            switch (selectedConfigurationAtomItem.Type)
            {
                case (int)ProductionFunctionTypes.OscilloAtom:
                    // The init request mixes the Group and _EquipmentData fields with the
                    // parameter's EquipmentName and MapModbusVersionId, and gets a fresh Guid
                    // string as its identifier.
                    requestInit = new CommandRequest(Group, _EquipmentData, General.CommandConfigurationOsciloInit, Guid.NewGuid().ToString(), equipmentData.EquipmentName, equipmentData.MapModbusVersionId, once);
                    if (requestInit.MapCommandFound)
                    {
                        // InitReadChannelsRequest receives the atom's IndexPosition and Position,
                        // and is called only once the command was found in the map.
                        requestInit.InitReadChannelsRequest(selectedConfigurationAtomItem.IndexPosition, selectedConfigurationAtomItem.Position);
                        requestInit.Key = _Key;
                        _Key++;
                        requestsTemp++;
                        Add(requestInit);
                    }
                    break;
                case (int)ProductionFunctionTypes.DNP3Atom:
                    requestInit = new CommandRequest(Group, _EquipmentData, General.CommandConfigurationDNP3Init, Guid.NewGuid().ToString(), equipmentData.EquipmentName, equipmentData.MapModbusVersionId, once);
                    if (requestInit.MapCommandFound)
                    {
                        requestInit.InitReadChannelsRequest(selectedConfigurationAtomItem.IndexPosition, selectedConfigurationAtomItem.Position);
                        requestInit.Key = _Key;
                        _Key++;
                        requestsTemp++;
                        Add(requestInit);
                    }
                    break;
                case (int)ProductionFunctionTypes.DNP3AnalogAtom:
                    requestInit = new CommandRequest(Group, _EquipmentData, General.CommandConfigurationDNP3AnalogInit, Guid.NewGuid().ToString(), equipmentData.EquipmentName, equipmentData.MapModbusVersionId, once);
                    if (requestInit.MapCommandFound)
                    {
                        requestInit.InitReadChannelsRequest(selectedConfigurationAtomItem.IndexPosition, selectedConfigurationAtomItem.Position);
                        requestInit.Key = _Key;
                        _Key++;
                        requestsTemp++;
                        Add(requestInit);
                    }
                    break;
                case (int)ProductionFunctionTypes.IEC103:
                    requestInit = new CommandRequest(Group, _EquipmentData, General.CommandConfiguration103Init, Guid.NewGuid().ToString(), equipmentData.EquipmentName, equipmentData.MapModbusVersionId, once);
                    if (requestInit.MapCommandFound)
                    {
                        requestInit.InitReadChannelsRequest(selectedConfigurationAtomItem.IndexPosition, selectedConfigurationAtomItem.Position);

                        requestInit.Key = _Key;
                        _Key++;
                        requestsTemp++;
                        Add(requestInit);
                    }
                    break;
                case (int)ProductionFunctionTypes.IEC104Analog:
                case (int)ProductionFunctionTypes.IEC104Binary:
                case (int)ProductionFunctionTypes.IEC104Commands:
                case (int)ProductionFunctionTypes.IEC104Counters:
                    requestInit = new CommandRequest(Group, _EquipmentData, General.CommandConfiguration104Init, Guid.NewGuid().ToString(), equipmentData.EquipmentName, equipmentData.MapModbusVersionId, once);
                    if (requestInit.MapCommandFound)
                    {
                        // A missing IndexPosition defaults to 1. The value is written into the
                        // caller's atom item, so it stays 1 for later calls with the same object.
                        if (selectedConfigurationAtomItem.IndexPosition == null)
                        {
                            selectedConfigurationAtomItem.IndexPosition = 1;
                        }
                        requestInit.InitReadChannelsRequest(selectedConfigurationAtomItem.IndexPosition, selectedConfigurationAtomItem.Position);
                        requestInit.Key = _Key;
                        _Key++;
                        requestsTemp++;
                        Add(requestInit);
                    }
                    break;
                case (int) ProductionFunctionTypes.Measures:
                    requestInit = new CommandRequest(Group, _EquipmentData, General.CommandConfigurationMeasuresInit, Guid.NewGuid().ToString(), equipmentData.EquipmentName, equipmentData.MapModbusVersionId, once);
                    if (requestInit.MapCommandFound)
                    {
                        if (selectedConfigurationAtomItem.IndexPosition == null)
                        {
                            selectedConfigurationAtomItem.IndexPosition = 1;
                        }
                        requestInit.InitReadChannelsRequest(selectedConfigurationAtomItem.IndexPosition, selectedConfigurationAtomItem.Position);
                        requestInit.Key = _Key;
                        _Key++;
                        requestsTemp++;
                        Add(requestInit);
                    }
                    break;
            }

            // Decides the iterative path by comparing the decimal text of the integer Type with
            // General identifier strings. Which types take the loop therefore depends on those
            // constants and not on the switch above.
            bool isIterative = selectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomDNP3
                || selectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomDNP3AnalogExtend
                || selectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtom103
                || selectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationMeasures
                || selectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfiguration104Analog
                || selectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfiguration104Binary
                || selectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfiguration104Commands
                || selectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfiguration104Counters;

            if (!isIterative)
            {
                // The non-iterative path adds one read-item request with a null name. It is not
                // tallied here because the up-front increment already accounts for it.
                CommandRequestReadConfigurationItem requestdata = new CommandRequestReadConfigurationItem(Group, _EquipmentData, Guid.NewGuid().ToString(), null, equipmentData.MapModbusVersionId, once, selectedConfigurationAtomItem);
                if (requestdata.MapCommandFound)
                {
                    requestdata.Key = _Key;
                    _Key++;
                    Add(requestdata);
                }
            }
            else
            {
                switch (selectedConfigurationAtomItem.Type)
                {
                    case (int)ProductionFunctionTypes.DNP3Atom:
                        string name = null;
                        // Adds DNP3Iterations − 1 item requests, because the loop starts at 1: a
                        // value of 4 gives three items, and 0 or 1 gives none.
                        for (int iteration = 1; iteration < _EquipmentData.ProductionEquipmentVersion.DNP3Iterations; iteration++)
                        {
                            CommandRequestReadConfigurationItem requestitem = new CommandRequestReadConfigurationItem(Group, _EquipmentData, Guid.NewGuid().ToString(), null, equipmentData.MapModbusVersionId, once, selectedConfigurationAtomItem);

                            if (requestitem.MapCommandFound)
                            {
                                requestitem.Key = _Key;
                                _Key++;
                                requestsTemp++;
                                Add(requestitem);
                                // Keeps the name of the last item that mapped. It stays null if
                                // none mapped, in which case null + " Final" yields just " Final"
                                // for the closing request.
                                name = requestitem.MapCommad.Name;
                            }

                        }
                        // The closing request is named after the last item with " Final" appended
                        // and passes an extra type value. Like the read-item request, it is added
                        // without bumping requestsTemp.
                        CommandRequestReadConfigurationItem requestitemFinal = new CommandRequestReadConfigurationItem(Group, _EquipmentData, Guid.NewGuid().ToString(), name + " Final", equipmentData.MapModbusVersionId, once, selectedConfigurationAtomItem, (int)ProductionFunctionTypes.DNP3Atom);
                        if (requestitemFinal.MapCommandFound)
                        {
                            requestitemFinal.Key = _Key;
                            _Key++;
                            Add(requestitemFinal);
                        }
                        break;
                    case (int)ProductionFunctionTypes.DNP3AnalogAtom:
                        string nameanalog = null;
                        // Same pattern driven by DNP3AnalogIterations: iterations 1 to N−1, then a
                        // closing request named after the last mapped item with " Final" appended.
                        for (int iteration = 1; iteration < _EquipmentData.ProductionEquipmentVersion.DNP3AnalogIterations; iteration++)
                        {
                            CommandRequestReadConfigurationItem requestitem = new CommandRequestReadConfigurationItem(Group, _EquipmentData, Guid.NewGuid().ToString(), null, equipmentData.MapModbusVersionId, once, selectedConfigurationAtomItem);

                            if (requestitem.MapCommandFound)
                            {
                                requestitem.Key = _Key;
                                _Key++;
                                requestsTemp++;
                                Add(requestitem);
                                nameanalog = requestitem.MapCommad.Name;
                            }

                        }
                        CommandRequestReadConfigurationItem requestitemFinalAnalog = new CommandRequestReadConfigurationItem(Group, _EquipmentData, Guid.NewGuid().ToString(), nameanalog + " Final", equipmentData.MapModbusVersionId, once, selectedConfigurationAtomItem, (int)ProductionFunctionTypes.DNP3Analog);
                        if (requestitemFinalAnalog.MapCommandFound)
                        {
                            requestitemFinalAnalog.Key = _Key;
                            _Key++;
                            Add(requestitemFinalAnalog);
                        }
                        break;
                    case (int)ProductionFunctionTypes.IEC103:
                        string name103 = null;
                        // Same pattern driven by IEC103Iterarions, producing N−1 item requests
                        // before the closing request.
                        for (int iteration = 1; iteration < _EquipmentData.ProductionEquipmentVersion.IEC103Iterarions; iteration++)
                        {
                            CommandRequestReadConfigurationItem requestitem = new CommandRequestReadConfigurationItem(Group, _EquipmentData, Guid.NewGuid().ToString(), null, equipmentData.MapModbusVersionId, once, selectedConfigurationAtomItem);

                            if (requestitem.MapCommandFound)
                            {
                                requestitem.Key = _Key;
                                _Key++;
                                requestsTemp++;
                                Add(requestitem);
                                name103 = requestitem.MapCommad.Name;
                            }

                        }
                        CommandRequestReadConfigurationItem requestitemFinal103 = new CommandRequestReadConfigurationItem(Group, _EquipmentData, Guid.NewGuid().ToString(), name103 + " Final", equipmentData.MapModbusVersionId, once, selectedConfigurationAtomItem, (int)
                            ProductionFunctionTypes.DNP3Analog);
                        if (requestitemFinal103.MapCommandFound)
                        {
                            requestitemFinal103.Key = _Key;
                            _Key++;
                            Add(requestitemFinal103);
                        }
                        break;
                    case (int)ProductionFunctionTypes.IEC104Analog:
                    case (int)ProductionFunctionTypes.IEC104Binary:
                    case (int)ProductionFunctionTypes.IEC104Commands:
                    case (int)ProductionFunctionTypes.IEC104Counters:

                        // Sets the loop bound per IEC104 variant. Binary keeps 17 and gets 16 item
                        // requests, Commands and Counters get 5 and 4 items, and Analog gets 2 and
                        // a single item.
                        int saltos = 17;
                        if (selectedConfigurationAtomItem.Type == (int)ProductionFunctionTypes.IEC104Commands || selectedConfigurationAtomItem.Type == (int)ProductionFunctionTypes.IEC104Counters)
                        {
                            saltos = 5;
                        }
                        if (selectedConfigurationAtomItem.Type == (int)ProductionFunctionTypes.IEC104Analog)
                        {
                            saltos = 2;
                        }

                        string name104 = null;
                        for (int iteration = 1; iteration < saltos; iteration++)
                        {
                            CommandRequestReadConfigurationItem requestitem = new CommandRequestReadConfigurationItem(Group, _EquipmentData, Guid.NewGuid().ToString(), null, equipmentData.MapModbusVersionId, once, selectedConfigurationAtomItem);

                            if (requestitem.MapCommandFound)
                            {
                                requestitem.Key = _Key;
                                _Key++;
                                requestsTemp++;
                                Add(requestitem);
                                name104 = requestitem.MapCommad.Name;
                            }

                        }
                        // Unlike the DNP3 and 103 branches, the closing request reuses the last
                        // item's name without a " Final" suffix.
                        CommandRequestReadConfigurationItem requestitemFinal104 = new CommandRequestReadConfigurationItem(Group, _EquipmentData, Guid.NewGuid().ToString(), name104, equipmentData.MapModbusVersionId, once, selectedConfigurationAtomItem, (int)
                            ProductionFunctionTypes.DNP3Analog);
                        if (requestitemFinal104.MapCommandFound)
                        {
                            requestitemFinal104.Key = _Key;
                            _Key++;
                            Add(requestitemFinal104);
                        }
                        break;
                    case (int)ProductionFunctionTypes.Measures:
                        string nameMeasures = null;

                        // Adds one item request per entry in _EquipmentData.Measures: with six
                        // measures, iterations 1 to 6 give six items. Measures.Count() is
                        // re-evaluated on every pass.
                        for (int iteration = 1; iteration < _EquipmentData.Measures.Count() + 1; iteration++)
                        {
                            CommandRequestReadConfigurationItem requestitem = new CommandRequestReadConfigurationItem(Group, _EquipmentData, Guid.NewGuid().ToString(), null, equipmentData.MapModbusVersionId, once, selectedConfigurationAtomItem);

                            if (requestitem.MapCommandFound)
                            {
                                requestitem.Key = _Key;
                                _Key++;
                                requestsTemp++;
                                Add(requestitem);
                                nameMeasures = requestitem.MapCommad.Name;
                            }

                        }
                        // The closing request again reuses the last mapped item's name unchanged.
                        CommandRequestReadConfigurationItem requestitemFinalMeasures = new CommandRequestReadConfigurationItem(Group, _EquipmentData, Guid.NewGuid().ToString(), nameMeasures, equipmentData.MapModbusVersionId, once, selectedConfigurationAtomItem, (int)ProductionFunctionTypes.DNP3Analog);
                        if (requestitemFinalMeasures.MapCommandFound)
                        {
                            requestitemFinalMeasures.Key = _Key;
                            _Key++;
                            Add(requestitemFinalMeasures);
                        }
                        break;
                }
            }
            // Worked trace for DNP3Iterations 4 with everything mapped: requestsTemp = 1 + 1 + 3 =
            // 5 and Count = 1 init + 3 items + 1 final = 5, so the call succeeds. Init and item
            // requests raise both sides equally, so success in effect needs the trailing request
            // to map and the list to start empty.
            if (Count == requestsTemp)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                IsEnabled = true;
            }
            else
            {
                result = false;
            }
            // The out value is set to the full Count on both success and failure, including any
            // entries that were already in the list.
            requests = Count;
            return result;
        }

#endregion
    }
}
