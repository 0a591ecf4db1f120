using System;
using System.Collections.Generic;
using System.Linq;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Resources;

namespace Dalnonia.SICom.App.Engine.Dto
{
    /// <summary>
    /// Envolvente de Conjunto de comandos a solicitar o completar.
    /// </summary>
    public partial class CommandRequestPackageCollection : List<CommandRequest>
    {
        #region Métodos públicos

        /// <summary>
        /// Agregar paquete Lectura configuraciones.
        /// </summary>
        /// <param name="packageName">Nombre del paquete.</param>
        /// <param name="group">EquipmentDefinitionsGroup Group.</param>
        /// <param name="equipmentData">Datos Filtrados para ser Configurado.</param>
        /// <param name="once">Realizarse una única vez.</param>
        /// <param name="protocolSetting">Configuracion de protocolo.</param>
        /// <returns>La cantidad.</returns>
        public int AddPackageReadDNP3ConfigurationsA(string packageName, DefinitionGroup group, EquipmentData equipmentData, bool once, Dalnonia.SICom.Domain.Equipment.Entities.ProtocolSetting protocolSetting)
        {
            // Other methods here dereference protocolSetting without checking it, so a null
            // setting throws NullReferenceException.
            if (equipmentData == null) { throw new ArgumentNullException("equipmentData"); }
            // Name, once-mode and repeat count are overwritten on every call, but requests from
            // earlier calls stay queued because the collection is never cleared.
            this.Name = packageName;
            // The once flag is stored here and also passed into every request built below.
            this._IsOnce = once;
            // Each package starts at the first repeat.
            this.RequestCurrentRepeat = 1;

            // The index request is queued first and writes index 1, so the device index is set
            // before the row reads that follow.
            CommandRequest commandRequest = new CommandRequest(equipmentData.EquipmentName, @group, General.IdentifierRead + General.SeparatorResponseName + General.IdentifierIndex + General.SeparatorResponseName + protocolSetting.SubType, protocolSetting.CommandIndexName, equipmentData.MapModbusVersionId, once, (object)1, equipmentData);
            if (commandRequest.MapCommandFound)
            {
                commandRequest.Key = _Key;
                // _Key goes up once for each request added, which keeps the keys unique within the
                // collection.
                _Key++;
                this.Add(commandRequest);
            }

            // Unlike the B-measure read, this loop builds one request per row, using the row
            // number counting from 1, while still passing RowsPerRequest. RowsPerRequest.Value
            // throws if it is null once the loop body runs.
            for (int i = 0; i < protocolSetting.Rows; i++)
            {
                if (protocolSetting.CommandNameRead != null && protocolSetting.ModbusAdress != null)
                {
                    CommandRequest itemRequest = new CommandRequest(equipmentData.EquipmentName, group, protocolSetting, i + 1, equipmentData.MapModbusVersionId, once, equipmentData, protocolSetting.RowsPerRequest.Value, true);
                    if (itemRequest.MapCommandFound)
                    {
                        itemRequest.Key = _Key;
                        _Key++;
                        this.Add(itemRequest);
                    }
                }
            }

            // The package is enabled as soon as any request was mapped. No exact count is checked,
            // so a partial read still runs.
            if (Count > 0)
            {
                // _SelectedCommandRequest points to the request at the current position, which is
                // the first one unless the position was moved earlier.
                _SelectedCommandRequest = this[_PositionRequest];
                this.IsEnabled = true;
            }

            return this.Count();
        }

        /// <summary>
        /// Agregar paquete Escritura configuraciones.
        /// </summary>
        /// <param name="packageName">Nombre del paquete.</param>
        /// <param name="group">EquipmentDefinitionsGroup Group.</param>
        /// <param name="equipmentData">Datos Filtrados para ser Configurado.</param>
        /// <param name="protocolSetting">Configuracion de protocolo.</param>
        /// <param name="once">Realizarse una única vez.</param>
        /// <param name="data">Datos del Comando.</param>
        /// <param name="position">Posición.</param>
        /// <returns>La cantidad.</returns>
        public int AddPackageWriteDNP3ConfigurationsA(string packageName, DefinitionGroup group, EquipmentData equipmentData, Dalnonia.SICom.Domain.Equipment.Entities.ProtocolSetting protocolSetting, bool once, object data, int position)
        {
            this.Name = packageName;
            this._IsOnce = once;
            this.RequestCurrentRepeat = 1;

            if (protocolSetting.CommandNameWrite != null && protocolSetting.ModbusAdress != null)
            {
                // The index request writes the position as the index, so it must go before the
                // write at that same position.
                CommandRequest commandRequest = new CommandRequest(equipmentData.EquipmentName, group, General.IdentifierWrite + General.SeparatorResponseName + General.IdentifierIndex + "-" + position.ToString() + General.SeparatorForName + protocolSetting.SubType, protocolSetting.CommandIndexName, equipmentData.MapModbusVersionId, once, (object)position, equipmentData);
                if (commandRequest.MapCommandFound)
                {
                    commandRequest.Key = _Key;
                    _Key++;
                    this.Add(commandRequest);
                }

                // Passing false marks this as a plain write, not a confirm. The confirm request is
                // built only by the update method.
                CommandRequest itemRequest = new CommandRequest(equipmentData.EquipmentName, group, protocolSetting, position, equipmentData.MapModbusVersionId, once, data, equipmentData, false, true);
                if (itemRequest.MapCommandFound)
                {
                    itemRequest.Key = _Key;
                    _Key++;
                    this.Add(itemRequest);
                }
            }

            if (Count > 0)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                // Write packages are left disabled even when requests are mapped, so they do not
                // run until the confirm step of the matching update method enables them.
                this.IsEnabled = false;
            }

            return this.Count();
        }

        /// <summary>
        /// Actualiza Paquete Escritura configuraciones.
        /// </summary>
        /// <param name="equipmentData">Datos Filtrados para ser Configurado.</param>
        /// <param name="group">EquipmentDefinitionsGroup Group.</param>
        /// <param name="protocolSetting">Configuracion de protocolo.</param>
        /// <param name="once">Se realizar una sola vez.</param>
        /// <param name="data">Datos del Comando.</param>
        /// <param name="isConfirm">Si confirma.</param>
        /// <param name="position">Posición.</param>
        /// <returns>La cantidad.</returns>
        public int UpdatePackageWriteDNP3ConfigurationsA(EquipmentData equipmentData, DefinitionGroup group, Dalnonia.SICom.Domain.Equipment.Entities.ProtocolSetting protocolSetting, bool once, object data, bool isConfirm, int position)
        {
            // Without confirmation, this queues the index request and the write, the same as the
            // add method, and leaves the package disabled. With confirmation, it queues only the
            // confirm request, and only when there is data and both the confirm command and the
            // address are set.
            if (!isConfirm)
            {
                CommandRequest commandRequest = new CommandRequest(equipmentData.EquipmentName, @group, General.IdentifierWrite + General.SeparatorResponseName + General.IdentifierIndex + "-" + position.ToString() + General.SeparatorForName + protocolSetting.SubType, protocolSetting.CommandIndexName, equipmentData.MapModbusVersionId, once, (object)position, equipmentData);
                if (commandRequest.MapCommandFound)
                {
                    commandRequest.Key = _Key;
                    _Key++;
                    this.Add(commandRequest);
                }

                CommandRequest itemRequest = new CommandRequest(equipmentData.EquipmentName, @group, protocolSetting, position, equipmentData.MapModbusVersionId, once, data, equipmentData, false, true);
                if (itemRequest.MapCommandFound)
                {
                    itemRequest.Key = _Key;
                    _Key++;
                    this.Add(itemRequest);
                }
            }
            else
            {
                if (protocolSetting.CommandConfirmConfigName != null && protocolSetting.ModbusAdress != null)
                {
                    // A null payload adds nothing. The package then keeps whatever it already
                    // holds, and its enabled state changes only if Count is above zero.
                    if (data != null)
                    {
                        // isConfirm is true on this path, so this request carries the confirmation
                        // and not a new write.
                        CommandRequest commandRequest = new CommandRequest(equipmentData.EquipmentName, group, protocolSetting, position, equipmentData.MapModbusVersionId, once, data, equipmentData, isConfirm, true);
                        if (commandRequest.MapCommandFound)
                        {
                            commandRequest.Key = _Key;
                            _Key++;
                            this.Add(commandRequest);
                        }
                    }
                }
            }

            // When the collection is empty, IsEnabled is not touched, so a confirm that adds
            // nothing leaves the package in its earlier state.
            if (Count > 0)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                if (!isConfirm)
                {
                    this.IsEnabled = false;
                }
                else
                {
                    // After confirmation the package is enabled, so the queued confirm request can
                    // run.
                    this.IsEnabled = true;
                }
            }

            return this.Count();
        }

        /// <summary>
        /// Agregar paquete Lectura configuraciones.
        /// </summary>
        /// <param name="packageName">Nombre del paquete.</param>
        /// <param name="group">EquipmentDefinitionsGroup Group.</param>
        /// <param name="equipmentData">Datos Filtrados para ser Configurado.</param>
        /// <param name="once">Realizarse una única vez.</param>
        /// <param name="protocolSetting">Configuracion de protocolo.</param>
        /// <returns>La cantidad.</returns>
        public int AddPackageReadDNP3ConfigurationsBMeasure(string packageName, DefinitionGroup group, EquipmentData equipmentData, bool once, Dalnonia.SICom.Domain.Equipment.Entities.ProtocolSetting protocolSetting)
        {
            if (equipmentData == null) { throw new ArgumentNullException("equipmentData"); }
            this.Name = packageName;
            this._IsOnce = once;
            this.RequestCurrentRepeat = 1;
            // Rows is divided by RowsPerRequest, so each request covers a block of rows. Integer
            // division drops any leftover rows: 10 rows at 4 per request gives 2 requests, and
            // rows 9 and 10 are not read. If either value is null, the nullable division gives
            // null, the comparison is false, and no request is built.
            for (int i = 0; i < (protocolSetting.Rows / protocolSetting.RowsPerRequest); i++)
            {
                if (protocolSetting.CommandNameRead != null && protocolSetting.ModbusAdress != null)
                {
                    CommandRequest commandRequest = new CommandRequest(equipmentData.EquipmentName, group, protocolSetting, i + 1, equipmentData.MapModbusVersionId, once, equipmentData, protocolSetting.RowsPerRequest.Value, true);
                    if (commandRequest.MapCommandFound)
                    {
                        commandRequest.Key = _Key;
                        _Key++;
                        this.Add(commandRequest);
                    }
                }
            }

            // The package is enabled with whatever subset mapped, including a partial one.
            if (Count > 0)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                this.IsEnabled = true;
            }

            return this.Count();
        }

        /// <summary>
        /// Agregar paquete Escritura configuraciones.
        /// </summary>
        /// <param name="packageName">Nombre del paquete.</param>
        /// <param name="group">EquipmentDefinitionsGroup Group.</param>
        /// <param name="equipmentData">Datos Filtrados para ser Configurado.</param>
        /// <param name="protocolSetting">Configuracion de protocolo.</param>
        /// <param name="once">Realizarse una única vez.</param>
        /// <param name="data">Datos del Comando.</param>
        /// <param name="position">Posición.</param>
        /// <returns>La cantidad.</returns>
        public int AddPackageWriteDNP3ConfigurationsBMeasure(string packageName, DefinitionGroup group, EquipmentData equipmentData, Dalnonia.SICom.Domain.Equipment.Entities.ProtocolSetting protocolSetting, bool once, object data, int position)
        {
            this.Name = packageName;
            this._IsOnce = once;
            this.RequestCurrentRepeat = 1;
            if (protocolSetting.CommandNameWrite != null && protocolSetting.ModbusAdress != null)
            {
                // Only the write itself is queued here, with no index request ahead of it, so the
                // package holds at most one request.
                CommandRequest itemRequest = new CommandRequest(equipmentData.EquipmentName, group, protocolSetting, position, equipmentData.MapModbusVersionId, once, data, equipmentData, false, true);
                if (itemRequest.MapCommandFound)
                {
                    itemRequest.Key = _Key;
                    _Key++;
                    this.Add(itemRequest);
                }
            }

            if (Count > 0)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                // This stays disabled until a confirming update turns it on.
                this.IsEnabled = false;
            }

            return this.Count();
        }

        /// <summary>
        /// Actualiza Paquete Escritura configuraciones.
        /// </summary>
        /// <param name="equipmentData">Datos Filtrados para ser Configurado.</param>
        /// <param name="group">EquipmentDefinitionsGroup Group.</param>
        /// <param name="protocolSetting">Configuracion de protocolo.</param>
        /// <param name="once">Se realizar una sola vez.</param>
        /// <param name="data">Datos del Comando.</param>
        /// <param name="isConfirm">Si confirma.</param>
        /// <param name="position">Posición.</param>
        /// <returns>La cantidad.</returns>
        public int UpdatePackageWriteDNP3ConfigurationsBMeasure(EquipmentData equipmentData, DefinitionGroup group, Dalnonia.SICom.Domain.Equipment.Entities.ProtocolSetting protocolSetting, bool once, object data, bool isConfirm, int position)
        {
            // This index name has no separator and no subtype, unlike the other write index names,
            // so it must match the map entry exactly as built here.
            if (!isConfirm)
            {
                CommandRequest commandRequest = new CommandRequest(equipmentData.EquipmentName, group, "W:Index:" + position.ToString(), protocolSetting.CommandIndexName, equipmentData.MapModbusVersionId, once, (object)position, equipmentData);
                if (commandRequest.MapCommandFound)
                {
                    commandRequest.Key = _Key;
                    _Key++;
                    this.Add(commandRequest);
                }

                CommandRequest itemRequest = new CommandRequest(equipmentData.EquipmentName, group, protocolSetting, position, equipmentData.MapModbusVersionId, once, data, equipmentData, false, true);
                if (itemRequest.MapCommandFound)
                {
                    itemRequest.Key = _Key;
                    _Key++;
                    this.Add(itemRequest);
                }
            }
            else
            {
                if (protocolSetting.CommandConfirmConfigName != null && protocolSetting.ModbusAdress != null)
                {
                    if (data != null)
                    {
                        CommandRequest commandRequest = new CommandRequest(equipmentData.EquipmentName, group, protocolSetting, position, equipmentData.MapModbusVersionId, once, data, equipmentData, isConfirm, true);
                        if (commandRequest.MapCommandFound)
                        {
                            commandRequest.Key = _Key;
                            _Key++;
                            this.Add(commandRequest);
                        }
                    }
                }
            }

            if (Count > 0)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                if (!isConfirm)
                {
                    this.IsEnabled = false;
                }
                else
                {
                    this.IsEnabled = true;
                }
            }

            return this.Count();
        }

        /// <summary>
        /// Agregar paquete Lectura configuraciones.
        /// </summary>
        /// <param name="packageName">Nombre del paquete.</param>
        /// <param name="group">EquipmentDefinitionsGroup Group.</param>
        /// <param name="equipmentData">Datos Filtrados para ser Configurado.</param>
        /// <param name="once">Realizarse una única vez.</param>
        /// <param name="protocolSetting">Configuracion de protocolo.</param>
        /// <returns>La cantidad.</returns>
        public int AddPackageReadDNP3ConfigurationsBState(string packageName, DefinitionGroup group, EquipmentData equipmentData, bool once, Dalnonia.SICom.Domain.Equipment.Entities.ProtocolSetting protocolSetting)
        {
            if (equipmentData == null) { throw new ArgumentNullException("equipmentData"); }
            this.Name = packageName;
            this._IsOnce = once;
            this.RequestCurrentRepeat = 1;

            // The index request writing index 1 is queued ahead of the row reads so they start
            // from the first entry.
            CommandRequest commandRequest = new CommandRequest(equipmentData.EquipmentName, group, General.IdentifierRead + General.SeparatorResponseName + General.IdentifierIndex + General.SeparatorResponseName + protocolSetting.SubType, protocolSetting.CommandIndexName, equipmentData.MapModbusVersionId, once, (object)1, equipmentData);
            if (commandRequest.MapCommandFound)
            {
                commandRequest.Key = _Key;
                _Key++;
                this.Add(commandRequest);
            }

            // Builds one request per row, numbered from 1. RowsPerRequest must have a value
            // whenever Rows is above zero and both command fields are set.
            for (int i = 0; i < protocolSetting.Rows; i++)
            {
                if (protocolSetting.CommandNameRead != null && protocolSetting.ModbusAdress != null)
                {
                    CommandRequest itemRequest = new CommandRequest(equipmentData.EquipmentName, group, protocolSetting, i + 1, equipmentData.MapModbusVersionId, once, equipmentData, protocolSetting.RowsPerRequest.Value, true);
                    if (itemRequest.MapCommandFound)
                    {
                        itemRequest.Key = _Key;
                        _Key++;
                        this.Add(itemRequest);
                    }
                }
            }

            // The package is enabled if at least the index request or one row read mapped.
            if (Count > 0)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                this.IsEnabled = true;
            }

            return this.Count();
        }

        /// <summary>
        /// Agregar paquete Escritura configuraciones.
        /// </summary>
        /// <param name="packageName">Nombre del paquete.</param>
        /// <param name="group">EquipmentDefinitionsGroup Group.</param>
        /// <param name="equipmentData">Datos Filtrados para ser Configurado.</param>
        /// <param name="protocolSetting">Configuracion de protocolo.</param>
        /// <param name="once">Realizarse una única vez.</param>
        /// <param name="data">Datos del Comando.</param>
        /// <param name="position">Posición.</param>
        /// <returns>La cantidad.</returns>
        public int AddPackageWriteDNP3ConfigurationsBState(string packageName, DefinitionGroup group, EquipmentData equipmentData, Dalnonia.SICom.Domain.Equipment.Entities.ProtocolSetting protocolSetting, bool once, object data, int position)
        {
            this.Name = packageName;
            this._IsOnce = once;
            this.RequestCurrentRepeat = 1;

            if (protocolSetting.CommandNameWrite != null && protocolSetting.ModbusAdress != null)
            {
                // The index request carries the write position, so it must precede the write that
                // uses it.
                CommandRequest commandRequest = new CommandRequest(equipmentData.EquipmentName, group, General.IdentifierWrite + General.SeparatorResponseName + General.IdentifierIndex + "-" + position.ToString() + General.SeparatorResponseName + protocolSetting.SubType, protocolSetting.CommandIndexName, equipmentData.MapModbusVersionId, once, (object)position, equipmentData);
                if (commandRequest.MapCommandFound)
                {
                    commandRequest.Key = _Key;
                    _Key++;
                    this.Add(commandRequest);
                }

                CommandRequest itemRequest = new CommandRequest(equipmentData.EquipmentName, group, protocolSetting, position, equipmentData.MapModbusVersionId, once, data, equipmentData, false, true);
                if (itemRequest.MapCommandFound)
                {
                    itemRequest.Key = _Key;
                    _Key++;
                    this.Add(itemRequest);
                }
            }

            if (Count > 0)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                this.IsEnabled = false;
            }

            return this.Count();
        }

        /// <summary>
        /// Actualiza Paquete Escritura configuraciones.
        /// </summary>
        /// <param name="equipmentData">Datos Filtrados para ser Configurado.</param>
        /// <param name="group">EquipmentDefinitionsGroup Group.</param>
        /// <param name="protocolSetting">Configuracion de protocolo.</param>
        /// <param name="once">Se realizar una sola vez.</param>
        /// <param name="data">Datos del Comando.</param>
        /// <param name="isConfirm">Si confirma.</param>
        /// <param name="position">Posición.</param>
        /// <returns>La cantidad.</returns>
        public int UpdatePackageWriteDNP3ConfigurationsBState(EquipmentData equipmentData, DefinitionGroup group, Dalnonia.SICom.Domain.Equipment.Entities.ProtocolSetting protocolSetting, bool once, object data, bool isConfirm, int position)
        {
            if (!isConfirm)
            {
                // The position is joined straight to the index identifier here with no dash,
                // unlike the add method. The request name has to match the command map, or
                // MapCommandFound is false and nothing is added.
                CommandRequest commandRequest = new CommandRequest(equipmentData.EquipmentName, group, General.IdentifierWrite + General.SeparatorResponseName + General.IdentifierIndex + position.ToString() + General.SeparatorResponseName + protocolSetting.SubType, protocolSetting.CommandIndexName, equipmentData.MapModbusVersionId, once, (object)position, equipmentData);
                if (commandRequest.MapCommandFound)
                {
                    commandRequest.Key = _Key;
                    _Key++;
                    this.Add(commandRequest);
                }

                CommandRequest itemRequest = new CommandRequest(equipmentData.EquipmentName, group, protocolSetting, position, equipmentData.MapModbusVersionId, once, data, equipmentData, false, true);
                if (itemRequest.MapCommandFound)
                {
                    itemRequest.Key = _Key;
                    _Key++;
                    this.Add(itemRequest);
                }
            }
            else
            {
                if (protocolSetting.CommandConfirmConfigName != null && protocolSetting.ModbusAdress != null)
                {
                    if (data != null)
                    {
                        CommandRequest commandRequest = new CommandRequest(equipmentData.EquipmentName, group, protocolSetting, position, equipmentData.MapModbusVersionId, once, data, equipmentData, isConfirm, true);
                        if (commandRequest.MapCommandFound)
                        {
                            commandRequest.Key = _Key;
                            _Key++;
                            this.Add(commandRequest);
                        }
                    }
                }
            }

            if (Count > 0)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                if (!isConfirm)
                {
                    this.IsEnabled = false;
                }
                else
                {
                    this.IsEnabled = true;
                }
            }

            return this.Count();
        }

        /// <summary>
        /// Agregar paquete Grupos de Contadores.
        /// </summary>
        /// <param name="packageName">Nombre del paquete.</param>
        /// <param name="equipmentData">Datos Filtrados para ser Configurado.</param>
        /// <param name="once">Realizarse una única vez.</param>
        /// <returns>La cantidad.</returns>
        public bool AddPackageReadCountersB(string packageName, EquipmentData equipmentData, bool once)
        {
            if (equipmentData == null) { throw new ArgumentNullException("equipmentData"); }
            bool result = true;
            this.Name = packageName;
            this._IsOnce = once;
            this.RequestCurrentRepeat = 1;
            // The order of Counters sets the order of the requests. Each index request is followed
            // by its read.
            foreach (Counter counter in equipmentData.Counters)
            {
                // The index request goes before each counter's own request, so the device is
                // pointed at that counter before it is read.
                CommandRequest indexRequest = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.CounterB, General.RequestCounterIndex, General.CommandCounterIndex, equipmentData.MapModbusVersionId, true, (object)counter.Key, equipmentData);
                if (indexRequest.MapCommandFound)
                {
                    indexRequest.Key = _Key;
                    _Key++;
                    this.Add(indexRequest);
                }

                // false here selects a read of the counter, with no data.
                CommandRequest itemRequest = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.CounterB, counter, equipmentData.MapModbusVersionId, false, equipmentData);
                if (itemRequest.MapCommandFound)
                {
                    itemRequest.Key = _Key;
                    _Key++;
                    this.Add(itemRequest);
                }
            }

            // Every counter must add both its index request and its counter request. For 5
            // counters, 10 requests are needed. If any command is missing from the map, the
            // package is left disabled and false is returned. The requests already added stay in
            // the collection. An empty counter list adds nothing and also returns false.
            if (Count > 0 && Count == equipmentData.Counters.Count() * 2)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                this.IsEnabled = true;
            }
            else
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Agregar paquete Grupos de Contadores.
        /// </summary>
        /// <param name="packageName">Nombre del paquete.</param>
        /// <param name="equipmentData">Datos Filtrados para ser Configurado.</param>
        /// <param name="once">Realizarse una única vez.</param>
        /// <returns>La cantidad.</returns>
        public bool AddPackageReadCountersC(string packageName, EquipmentData equipmentData, bool once)
        {
            if (equipmentData == null) { throw new ArgumentNullException("equipmentData"); }
            bool result = true;
            this.Name = packageName;
            this._IsOnce = once;
            this.RequestCurrentRepeat = 1;
            foreach (Counter counter in equipmentData.Counters)
            {
                CommandRequest commandRequest = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.CounterC, counter, equipmentData.MapModbusVersionId, false, equipmentData);
                if (commandRequest.MapCommandFound)
                {
                    commandRequest.Key = _Key;
                    _Key++;
                    this.Add(commandRequest);
                }
            }

            // Every counter must map to exactly one request, or the package is disabled and false
            // is returned. An empty counter list adds nothing and also returns false.
            if (Count > 0 && Count == equipmentData.Counters.Count())
            {
                _SelectedCommandRequest = this[_PositionRequest];
                this.IsEnabled = true;
            }
            else
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Agregar paquete Grupos de Contadores.
        /// </summary>
        /// <param name="packageName">Nombre del paquete.</param>
        /// <param name="equipmentData">Datos Filtrados para ser Configurado.</param>
        /// <param name="once">Realizarse una única vez.</param>
        /// <returns>La cantidad.</returns>
        public bool AddPackageReadCountersF(string packageName, EquipmentData equipmentData, bool once)
        {
            if (equipmentData == null) { throw new ArgumentNullException("equipmentData"); }
            bool result = true;
            this.Name = packageName;
            this._IsOnce = once;
            this.RequestCurrentRepeat = 1;
            foreach (CounterGroup counter in equipmentData.CountersGroup)
            {
                CommandRequest commandRequest = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.CounterF, counter, equipmentData.MapModbusVersionId, false, equipmentData);
                if (commandRequest.MapCommandFound)
                {
                    commandRequest.Key = _Key;
                    _Key++;
                    this.Add(commandRequest);
                }
            }

            // There is one request per counter group. Even if a group fails to map, the requests
            // from the other groups stay in the collection. No groups at all also returns false.
            if (Count > 0 && Count == equipmentData.CountersGroup.Count())
            {
                _SelectedCommandRequest = this[_PositionRequest];
                this.IsEnabled = true;
            }
            else
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Agregar paquete Escritura contadores.
        /// </summary>
        /// <param name="packageName">Nombre del paquete.</param>
        /// <param name="equipmentData">Datos Filtrados para ser Configurado.</param>
        /// <param name="once">Realizarse una única vez.</param>
        /// <param name="selectedCounter">Contador Seleccionado.</param>
        /// <param name="data">Datos Recolectados.</param>
        /// <returns>La cantidad.</returns>
        public bool AddPackageWriteCounterB(string packageName, EquipmentData equipmentData, bool once, Counter selectedCounter, object data)
        {
            if (equipmentData == null) { throw new ArgumentNullException("equipmentData"); }
            if (selectedCounter == null) { throw new ArgumentNullException("selectedCounter"); }
            bool result = true;
            this.Name = packageName;
            this._IsOnce = once;
            this.RequestCurrentRepeat = 1;
            // The counter index request must come first, so the write that follows goes to the
            // selected counter.
            CommandRequest indexRequest = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.CounterB, General.RequestCounterIndex, General.CommandCounterIndex, equipmentData.MapModbusVersionId, true, (object)selectedCounter.Key, equipmentData);
            if (indexRequest.MapCommandFound)
            {
                indexRequest.Key = _Key;
                _Key++;
                this.Add(indexRequest);
            }

            // The payload in data is passed through to the write request as it is.
            CommandRequest commandRequest = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.CounterB, selectedCounter, equipmentData.MapModbusVersionId, false, data, equipmentData);
            if (commandRequest.MapCommandFound)
            {
                commandRequest.Key = _Key;
                _Key++;
                this.Add(commandRequest);
            }

            // Both the index request and the write must be mapped. If only one is, the package
            // stays disabled and the lone request stays queued.
            if (Count == 2)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                this.IsEnabled = true;
            }
            else
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Agregar paquete Escritura contadores.
        /// </summary>
        /// <param name="packageName">Nombre del paquete.</param>
        /// <param name="equipmentData">Datos Filtrados para ser Configurado.</param>
        /// <param name="once">Realizarse una única vez.</param>
        /// <param name="selectedCounter">Contador Seleccionado.</param>
        /// <param name="data">Datos Recolectados.</param>
        /// <returns>La cantidad.</returns>
        public bool AddPackageWriteCounterC(string packageName, EquipmentData equipmentData, bool once, Counter selectedCounter, object data)
        {
            if (equipmentData == null) { throw new ArgumentNullException("equipmentData"); }
            if (selectedCounter == null) { throw new ArgumentNullException("selectedCounter"); }
            bool result = true;
            this.Name = packageName;
            this._IsOnce = once;
            this.RequestCurrentRepeat = 1;
            // There is no index request here. The counter itself is enough to address the write.
            CommandRequest commandRequest = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.CounterC, selectedCounter, equipmentData.MapModbusVersionId, false, data, equipmentData);
            if (commandRequest.MapCommandFound)
            {
                commandRequest.Key = _Key;
                _Key++;
                this.Add(commandRequest);
            }

            // The only request must map, or false is returned and nothing is enabled.
            if (Count == 1)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                this.IsEnabled = true;
            }
            else
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Agregar paquete Escritura contadores.
        /// </summary>
        /// <param name="packageName">Nombre del paquete.</param>
        /// <param name="equipmentData">Datos Filtrados para ser Configurado.</param>
        /// <param name="once">Realizarse una única vez.</param>
        /// <param name="selectedCounter">Contador Seleccionado.</param>
        /// <param name="data">Datos Recolectados.</param>
        /// <returns>La cantidad.</returns>
        public bool AddPackageWriteCounterF(string packageName, EquipmentData equipmentData, bool once, Counter selectedCounter, object data)
        {
            if (equipmentData == null) { throw new ArgumentNullException("equipmentData"); }
            if (selectedCounter == null) { throw new ArgumentNullException("selectedCounter"); }
            bool result = true;
            this.Name = packageName;
            this._IsOnce = once;
            this.RequestCurrentRepeat = 1;
            CommandRequest commandRequest = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.CounterF, selectedCounter, equipmentData.MapModbusVersionId, false, data, equipmentData);
            if (commandRequest.MapCommandFound)
            {
                commandRequest.Key = _Key;
                _Key++;
                this.Add(commandRequest);
            }

            // The CounterF definition group is used with a single Counter, not a CounterGroup.
            if (Count == 1)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                this.IsEnabled = true;
            }
            else
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Agregar paquete Iniciar Grupos de Eventos.
        /// </summary>
        /// <param name="packageName">Nombre del paquete.</param>
        /// <param name="equipmentData">Datos Filtrados para ser Configurado.</param>
        /// <param name="once">Realizarse una única vez.</param>
        /// <returns>La cantidad.</returns>
        public bool AddPackageInitEvents(string packageName, EquipmentData equipmentData, bool once)
        {
            // There is no null guard, so a null equipmentData throws NullReferenceException, not
            // ArgumentNullException.
            bool result = true;
            this.Name = packageName;
            this._IsOnce = once;
            this.RequestCurrentRepeat = 1;
            // _Key is assigned but not advanced here, so the next request added to this collection
            // gets the same key.
            CommandRequest commandRequest = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.EventA, General.RequestTotalEvents, General.CommandTotalEvents, equipmentData.MapModbusVersionId, true, equipmentData);
            if (commandRequest.MapCommandFound)
            {
                commandRequest.Key = _Key;
                this.Add(commandRequest);
            }

            // This is enabled only when the one total-events command is mapped. Otherwise false is
            // returned and the collection stays empty.
            if (Count == 1)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                this.IsEnabled = true;
            }
            else
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Agregar paquete Iniciar Grupos de Eventos.
        /// </summary>
        /// <param name="packageName">Nombre del paquete.</param>
        /// <param name="equipmentData">Datos Filtrados para ser Configurado.</param>
        /// <param name="once">Realizarse una única vez.</param>
        /// <returns>La cantidad.</returns>
        public bool AddPackageInitEventsG(string packageName, EquipmentData equipmentData, bool once)
        {
            bool result = true;
            this.Name = packageName;
            this._IsOnce = once;
            this.RequestCurrentRepeat = 1;
            // The key is not advanced after this single request, so a later add reuses the value.
            CommandRequest commandRequest = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.EventG, General.RequestTotalEvents, General.CommandTotalEvents, equipmentData.MapModbusVersionId, true, equipmentData);
            if (commandRequest.MapCommandFound)
            {
                commandRequest.Key = _Key;
                this.Add(commandRequest);
            }

            if (Count == 1)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                this.IsEnabled = true;
            }
            else
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Agregar paquete Grupos de Eventos.
        /// </summary>
        /// <param name="packageName">Nombre del paquete.</param>
        /// <param name="equipmentData">Datos Filtrados para ser Configurado.</param>
        /// <param name="once">Realizarse una única vez.</param>
        /// <param name="amount">Cantidad.</param>
        /// <param name="group">group.</param>
        /// <returns>La cantidad.</returns>
        public bool AddPackageEvents(string packageName, EquipmentData equipmentData, bool once, int amount, DefinitionGroup group)
        {
            if (equipmentData == null) { throw new ArgumentNullException("equipmentData"); }
            bool result = true;
            this.Name = packageName;
            this._IsOnce = once;
            this.RequestCurrentRepeat = 1;
            // The event index is set to 1 first, so reading amount events starts at the first
            // entry.
            CommandRequest commandRequest = new CommandRequest(equipmentData.EquipmentName, group, General.RequestEventIndex, General.CommandEventIndex, equipmentData.MapModbusVersionId, true, (object)1, equipmentData);
            if (commandRequest.MapCommandFound)
            {
                commandRequest.Key = _Key;
                _Key++;
                this.Add(commandRequest);
            }

            // amount goes to the event read request. How it is used depends on CommandRequest.
            CommandRequest itemRequest = new CommandRequest(equipmentData.EquipmentName, group, General.RequestEvent, General.CommandEvent, equipmentData.MapModbusVersionId, amount, true, equipmentData);
            if (itemRequest.MapCommandFound)
            {
                itemRequest.Key = _Key;
                _Key++;
                this.Add(itemRequest);
            }

            // Both the index request and the read request must be mapped, or the package is not
            // enabled.
            if (Count == 2)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                this.IsEnabled = true;
            }
            else
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Agregar paquete Grupos de Eventos.
        /// </summary>
        /// <param name="packageName">Nombre del paquete.</param>
        /// <param name="equipmentData">Datos Filtrados para ser Configurado.</param>
        /// <param name="once">Realizarse una única vez.</param>
        /// <param name="amount">Cantidad.</param>
        /// <param name="group">group.</param>
        /// <returns>La cantidad.</returns>
        public bool AddPackageEventsG(string packageName, EquipmentData equipmentData, bool once, int amount, DefinitionGroup group)
        {
            if (equipmentData == null) { throw new ArgumentNullException("equipmentData"); }
            bool result = true;
            this.Name = packageName;
            this._IsOnce = once;
            this.RequestCurrentRepeat = 1;
            CommandRequest commandRequest = new CommandRequest(equipmentData.EquipmentName, group, General.RequestEventIndex, General.CommandEventIndex, equipmentData.MapModbusVersionId, true, (object)1, equipmentData);
            if (commandRequest.MapCommandFound)
            {
                commandRequest.Key = _Key;
                _Key++;
                this.Add(commandRequest);
            }

            // Same as AddPackageEvents, except the read uses the G variant of the event command.
            CommandRequest itemRequest = new CommandRequest(equipmentData.EquipmentName, group, General.RequestEvent, General.CommandEventG, equipmentData.MapModbusVersionId, amount, true, equipmentData);
            if (itemRequest.MapCommandFound)
            {
                itemRequest.Key = _Key;
                _Key++;
                this.Add(itemRequest);
            }

            if (Count == 2)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                this.IsEnabled = true;
            }
            else
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Agregar paquete Eliminar Eventos.
        /// </summary>
        /// <param name="packageName">Nombre del paquete.</param>
        /// <param name="equipmentData">Datos Filtrados para ser Configurado.</param>
        /// <param name="once">Realizarse una única vez.</param>
        /// <param name="group">group.</param>
        /// <returns>La cantidad.</returns>
        public bool AddPackageDeleteEvents(string packageName, EquipmentData equipmentData, bool once, DefinitionGroup group)
        {
            if (equipmentData == null) { throw new ArgumentNullException("equipmentData"); }
            bool result = true;
            this.Name = packageName;
            this._IsOnce = once;
            this.RequestCurrentRepeat = 1;
            // The value 0 is written for the delete request, where the index and read builders write 1
            // or higher.
            CommandRequest commandRequest = new CommandRequest(equipmentData.EquipmentName, group, General.IdentifierPackageDeleteEvents, General.CommandDeleteEvents, equipmentData.MapModbusVersionId, true, (object)0, equipmentData);
            if (commandRequest.MapCommandFound)
            {
                commandRequest.Key = _Key;
                // The key is not advanced after this single request.
                this.Add(commandRequest);
            }

            if (Count == 1)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                this.IsEnabled = true;
            }
            else
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Agregar paquete Grupos de Reportes de Falla.
        /// </summary>
        /// <param name="packageName">Nombre del paquete.</param>
        /// <param name="equipmentData">Datos Filtrados para ser Configurado.</param>
        /// <param name="once">Realizarse una única vez.</param>
        /// <param name="faultReports">Cantidad de Reportes de Falla.</param>
        /// <returns>La cantidad.</returns>
        public bool AddPackageFaultReports(string packageName, EquipmentData equipmentData, bool once, int faultReports)
        {
            // equipmentData is not null-checked here, so a null value throws when it is first
            // dereferenced.
            bool result = true;
            this.Name = packageName;
            this._IsOnce = once;
            this.RequestCurrentRepeat = 1;
            // Fault reports are numbered from 1 through faultReports. Zero or a negative count
            // adds nothing and returns false.
            for (int i = 1; i < faultReports + 1; i++)
            {
                CommandRequest commandRequest = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.FaultReportA, General.RequestOscilloIndex, General.CommandOscilloIndex, equipmentData.MapModbusVersionId, true, (object)i, equipmentData);
                if (commandRequest.MapCommandFound)
                {
                    // The index request records the current Count before it is added, so it is
                    // tied to its own position in the collection; the report request below does
                    // the same one slot later.
                    commandRequest.InitReadOscilloReportRequest(this.Count);
                    commandRequest.Key = _Key;
                    _Key++;
                    this.Add(commandRequest);

                    CommandRequest itemRequest = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.FaultReportA, General.RequestOscilloReport, General.CommandOscilloReport, equipmentData.MapModbusVersionId, true, equipmentData);
                    if (itemRequest.MapCommandFound)
                    {
                        itemRequest.InitReadOscilloReportRequest(this.Count);
                        itemRequest.Key = _Key;
                        _Key++;
                        this.Add(itemRequest);
                    }
                }
            }

            // Each report needs both its index request and its report request. A report whose
            // index command is not mapped adds neither, so the package stays disabled and false is
            // returned. For 3 reports, 6 requests are needed.
            if (faultReports > 0 && Count == faultReports * 2)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                this.IsEnabled = true;
            }
            else
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Agregar paquete Grupos de Reportes de Falla.
        /// </summary>
        /// <param name="packageName">Nombre del paquete.</param>
        /// <param name="equipmentData">Datos Filtrados para ser Configurado.</param>
        /// <param name="once">Realizarse una única vez.</param>
        /// <param name="faultReports">Cantidad de Reportes de Falla.</param>
        /// <returns>La cantidad.</returns>
        public bool AddPackageFaultReportsF(string packageName, EquipmentData equipmentData, bool once, int faultReports)
        {
            bool result = true;
            this.Name = packageName;
            this._IsOnce = once;
            this.RequestCurrentRepeat = 1;
            // Reports are numbered from 1. When faultReports is 0, nothing is added and false is
            // returned.
            for (int i = 1; i < faultReports + 1; i++)
            {
                CommandRequest commandRequest = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.FaultReportF, General.RequestOscilloIndex, General.CommandOscilloIndex, equipmentData.MapModbusVersionId, true, (object)i, equipmentData);
                if (commandRequest.MapCommandFound)
                {
                    // Count is read before Add, so the value passed is the zero-based slot this
                    // index request takes.
                    commandRequest.InitReadOscilloReportRequest(this.Count);
                    commandRequest.Key = _Key;
                    _Key++;
                    this.Add(commandRequest);

                    CommandRequest itemRequest = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.FaultReportF, General.RequestOscilloReport, General.CommandOscilloReportExtend, equipmentData.MapModbusVersionId, true, equipmentData);
                    if (itemRequest.MapCommandFound)
                    {
                        // Count now includes the index request just added, so this value is one
                        // higher than the one given to its index request.
                        itemRequest.InitReadOscilloReportRequest(this.Count);
                        itemRequest.Key = _Key;
                        _Key++;
                        this.Add(itemRequest);
                    }
                }
            }

            // Each report needs both its index request and its extended report request, so 4
            // reports need 8 requests. Any unmapped command leaves the package disabled and
            // returns false.
            if (faultReports > 0 && Count == faultReports * 2)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                this.IsEnabled = true;
            }
            else
            {
                result = false;
            }

            return result;
        }

        #endregion

    }
}
