/*
 * Builds ordered lists of command requests that read or write equipment settings, then steps
 * through them one request at a time. The Add methods set the package name, the once flag and the
 * repeat counter, append requests numbered from the shared _Key counter, and select the request at
 * _PositionRequest. The Update methods look for an entry by a composed name and either replace its
 * Data or append a new request. GetNextRequest counts repeats and moves _PositionRequest (or
 * _ActualPosition for requests with an Amount), wrapping to the start and raising IsCompleted at
 * the end. Requests must be added before stepping, since the stepping code indexes the list
 * directly.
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
        /// <summary>
        /// Appends a table-index request, then a write request for the item, and a third confirm
        /// request only when IsReadAlone is true; the list is not cleared first, so these follow
        /// any earlier entries.
        /// </summary>
        public void AddPackageWriteSettingH(string packageName,
                    EquipmentData equipmentData, bool once, Setting selectedSetting, int table,
                    SettingItem selectedSettingItem, object Data, DefinitionGroup group)
        {
            this.Name = packageName;
            _IsOnce = once;
            this.RequestCurrentRepeat = 1;

            // The index request never carries table 0: for table 0 it sends 1, while the write and
            // confirm requests still receive 0; for table 4 both carry 4.
            var tableSizeRequest = table;
            if (table == 0)
                tableSizeRequest = 1;

            CommandRequest cr = new CommandRequest(equipmentData.EquipmentName, group, General.RequestSettingTableIndex, General.CommandSettingTableIndex,
                equipmentData.MapModbusVersionId, true, (object)tableSizeRequest, equipmentData);
            // Every request takes the next _Key value, so keys rise in the order requests are
            // appended, across all methods that add to this list.
            cr.Key = _Key;
            _Key++;
            this.Add(cr);

            cr = new CommandRequest(equipmentData.EquipmentName, group, selectedSettingItem,
                equipmentData.MapModbusVersionId, true, Data, table, General.IdentifierWrite, equipmentData);
            cr.Key = _Key;
            _Key++;
            this.Add(cr);

            // A null or false IsReadAlone skips the confirm step; when it is true, the confirm
            // request carries the equipment serial instead of Data.
            if (selectedSettingItem.IsReadAlone.HasValue)
            {
                if (selectedSettingItem.IsReadAlone.Value)
                {

                    cr = new CommandRequest(equipmentData.EquipmentName,
                        group,
                        selectedSettingItem,
                        equipmentData.MapModbusVersionId, true, equipmentData.Serial, table, General.IdentifierConfirm, equipmentData);
                    cr.Key = _Key;
                    _Key++;
                    this.Add(cr);
                }
            }

            if (this.Count > 0)
            {
                // Selection uses the stored stepping position rather than the first new entry, so
                // after earlier stepping it may point at an older request.
                this._SelectedCommandRequest = this[_PositionRequest];
            }

        }

        /// <summary>
        /// Upserts both the write and the confirm entry for the item; a missing entry is appended,
        /// an existing one only has its Data replaced.
        /// </summary>
        public void UpdatePackageWriteSettingA(EquipmentData equipmentData, int table,
            SettingItem selectedSettingItem, object Data, DefinitionGroup group)
        {
            if (selectedSettingItem == null)
            {
                throw new ArgumentNullException("selectedSettingItem");
            }
            // For table 3, setting "S" and item "I" this gives "3", IdentifierWrite, "S" and "I"
            // joined by SeparatorForName; an entry is found only when its Name equals this exact
            // string.
            var name = table.ToString() + General.SeparatorForName + General.IdentifierWrite + General.SeparatorForName
                + selectedSettingItem.Setting.Name + General.SeparatorForName + selectedSettingItem.Name;

            // Only the first matching entry is updated; any later entry with the same name keeps
            // its old Data.
            CommandRequest request = this.Where(x => x.Name == name).FirstOrDefault();

            if (request == null)
            {
                request = new CommandRequest(equipmentData.EquipmentName, group, selectedSettingItem,
                    equipmentData.MapModbusVersionId, true, Data, table, General.IdentifierWrite, equipmentData);
                request.Key = _Key;
                _Key++;
                this.Add(request);
            }
            else
                request.Data = Data;

            // Unlike the Add path, the confirm entry here is created or updated with Data, and
            // IsReadAlone is not checked.
            name = table.ToString() + General.SeparatorForName + General.IdentifierConfirm + General.SeparatorForName
                + selectedSettingItem.Setting.Name + General.SeparatorForName + selectedSettingItem.Name;
            request = this.Where(x => x.Name == name).FirstOrDefault();
            if (request == null)
            {
                request = new CommandRequest(equipmentData.EquipmentName, group, selectedSettingItem,
                    equipmentData.MapModbusVersionId, true, Data, table, General.IdentifierConfirm, equipmentData);
                request.Key = _Key;
                _Key++;
                this.Add(request);
            }
            else
                request.Data = Data;
        }

        /// <summary>
        /// Upserts only the write entry for the item and leaves any confirm entry as it is.
        /// </summary>
        public void UpdatePackageWriteSettingF(EquipmentData equipmentData, int table,
            SettingItem selectedSettingItem, object Data, DefinitionGroup group)
        {
            if (selectedSettingItem == null)
            {
                throw new ArgumentNullException("selectedSettingItem");
            }
            var name = table.ToString() + General.SeparatorForName + General.IdentifierWrite + General.SeparatorForName
                + selectedSettingItem.Setting.Name + General.SeparatorForName + selectedSettingItem.Name;

            CommandRequest request = this.Where(x => x.Name == name).FirstOrDefault();

            if (request == null)
            {
                request = new CommandRequest(equipmentData.EquipmentName, group, selectedSettingItem,
                    equipmentData.MapModbusVersionId, true, Data, table, General.IdentifierWrite, equipmentData);
                request.Key = _Key;
                _Key++;
                this.Add(request);
            }
            else
                request.Data = Data;
        }

        /// <summary>
        /// Same lookup and upsert of the write entry as the previous method, with no confirm
        /// handling.
        /// </summary>
        public void UpdatePackageWriteSettingG(EquipmentData equipmentData, int table,
            SettingItem selectedSettingItem, object Data, DefinitionGroup group)
        {
            if (selectedSettingItem == null)
            {
                throw new ArgumentNullException("selectedSettingItem");
            }
            var name = table.ToString() + General.SeparatorForName + General.IdentifierWrite + General.SeparatorForName
                + selectedSettingItem.Setting.Name + General.SeparatorForName + selectedSettingItem.Name;

            CommandRequest request = this.Where(x => x.Name == name).FirstOrDefault();

            if (request == null)
            {
                request = new CommandRequest(equipmentData.EquipmentName, group, selectedSettingItem,
                    equipmentData.MapModbusVersionId, true, Data, table, General.IdentifierWrite, equipmentData);
                request.Key = _Key;
                _Key++;
                this.Add(request);
            }
            else
                request.Data = Data;
        }

        /// <summary>
        /// The confirm request is considered only when the write entry is new; updating an existing
        /// write entry changes only its Data and neither adds nor changes a confirm entry.
        /// </summary>
        public void UpdatePackageWriteSettingH(EquipmentData equipmentData, int table,
            SettingItem selectedSettingItem, object Data, DefinitionGroup group)
        {
            if (selectedSettingItem == null)
            {
                throw new ArgumentNullException("selectedSettingItem");
            }
            var name = table.ToString() + General.SeparatorForName + General.IdentifierWrite + General.SeparatorForName
                + selectedSettingItem.Setting.Name + General.SeparatorForName + selectedSettingItem.Name;

            CommandRequest request = this.Where(x => x.Name == name).FirstOrDefault();

            if (request == null)
            {
                request = new CommandRequest(equipmentData.EquipmentName, group, selectedSettingItem,
                    equipmentData.MapModbusVersionId, true, Data, table, General.IdentifierWrite, equipmentData);
                request.Key = _Key;
                _Key++;
                this.Add(request);
                if (selectedSettingItem.IsReadAlone.HasValue)
                {
                    if (selectedSettingItem.IsReadAlone.Value)
                    {
                        // As in AddPackageWriteSettingH, the confirm request carries the equipment
                        // serial rather than Data.
                        var cr = new CommandRequest(equipmentData.EquipmentName,
                            group,
                            selectedSettingItem,
                            equipmentData.MapModbusVersionId, true, equipmentData.Serial, table, General.IdentifierConfirm,
                            equipmentData);
                        cr.Key = _Key;
                        _Key++;
                        this.Add(cr);
                    }
                }
            }
            else
                request.Data = Data;
        }

        /// <summary>
        /// Returns the list size after adding, which includes any requests already present.
        /// </summary>
        public int AddPackageReadSettingConfiguration(string packageName, EquipmentData equipmentData, bool once,
            int settingGroup, int table, DefinitionGroup group)
        {

            this.Name = packageName;
            _IsOnce = once;
            this.RequestCurrentRepeat = 1;

            // Only a positive table gets an index request, named from IdentifierRead, the group,
            // the table and IdentifierIndex with a trailing "0", and carrying the table number as
            // data.
            if (table > 0)
            {
                var name = General.IdentifierRead + General.SeparatorForName + settingGroup.ToString() +
                    General.SeparatorForName + table.ToString() + General.SeparatorForName + General.IdentifierIndex + General.SeparatorForName + "0";

                CommandRequest cr = new CommandRequest(equipmentData.EquipmentName, group, name, General.CommandSettingTableIndex,
                    equipmentData.MapModbusVersionId, true, (object)table, equipmentData);
                cr.Key = _Key;
                _Key++;
                this.Add(cr);
            }

            // Table 0 selects general settings; any other value, including a negative one, selects
            // non-general settings. For example, table 2 and group 1 read main non-general
            // settings whose SettingGroup.Position is 1, in Position order.
            var isGeneral = table == 0 ? true : false;
            // Settings without a SettingGroup are filtered out first so the later Position test
            // cannot dereference null.
            foreach (var selectedSetting in equipmentData.Settings.Where(x => x.SettingGroup != null).Where
                (x => x.Main && x.General == isGeneral && x.SettingGroup.Position == settingGroup).OrderBy(x => x.Position))
            {
                CommandRequest cr = new CommandRequest(equipmentData.EquipmentName,
                group, selectedSetting, equipmentData.MapModbusVersionId, true,
                null, table, General.IdentifierRead, equipmentData, null);
                cr.Key = _Key;
                _Key++;
                this.Add(cr);
                // Keeps only items whose IsReadAlone is true; each gets its own read request for
                // the same setting with the item passed last, placed right after that setting's
                // request.
                foreach (var item in selectedSetting.SettingItems.Where(x => x.IsReadAlone.HasValue).ToList().Where(x => x.IsReadAlone == true))
                {

                    CommandRequest crAlone = new CommandRequest(equipmentData.EquipmentName,
                    group, selectedSetting, equipmentData.MapModbusVersionId, true,
                    null, table, General.IdentifierRead, equipmentData, item);
                    crAlone.Key = _Key;
                    _Key++;
                    this.Add(crAlone);
                }
            }
            if (this.Count > 0)
            {
                this._SelectedCommandRequest = this[_PositionRequest];
                // Enabling happens only when at least one request exists, so a package with
                // nothing to read stays as it was.
                IsEnabled = true;
            }
            return this.Count;
        }

        /// <summary>
        /// Builds an optional table-index request and one write request for the item; unlike the
        /// read and confirm builders it does not set IsEnabled.
        /// </summary>
        public int AddPackageWriteSettingConfiguration(string packageName,
                    EquipmentData equipmentData, bool once, int settingGroup, int table,
                    SettingItem selectedSettingItem, object Data,
                    DefinitionGroup group)
        {
            this.Name = packageName;
            _IsOnce = once;
            this.RequestCurrentRepeat = 1;

            if (table > 0)
            {
                var name = General.IdentifierWrite + General.SeparatorForName + settingGroup.ToString () +
                                General.SeparatorForName + table.ToString () + General.SeparatorForName + General.IdentifierIndex + General.SeparatorForName + "0";
                CommandRequest cr = new CommandRequest(equipmentData.EquipmentName, group, name, General.CommandSettingTableIndex,
                    equipmentData.MapModbusVersionId, true, (object)table, equipmentData);
                cr.Key = _Key;
                _Key++;
                this.Add(cr);
            }

            CommandRequest cr1 = new CommandRequest(equipmentData.EquipmentName, group, selectedSettingItem,
                equipmentData.MapModbusVersionId, true, Data, table, General.IdentifierWrite, equipmentData);
            cr1.Key = _Key;
            _Key++;

            this.Add(cr1);

            if (this.Count > 0)
            {
                this._SelectedCommandRequest = this[_PositionRequest];
            }
            return this.Count;
        }

        /// <summary>
        /// Each call appends a new write request without looking for an existing one, and does not
        /// reset the name, once flag or repeat counter.
        /// </summary>
        public int UpdatePackageWriteSettingConfiguration(EquipmentData equipmentData, int table,
            SettingItem selectedSettingItem, object Data, DefinitionGroup group)
        {
            CommandRequest cr1 = new CommandRequest(equipmentData.EquipmentName, group, selectedSettingItem,
                equipmentData.MapModbusVersionId, true, Data, table, General.IdentifierWrite, equipmentData);
            cr1.Key = _Key;
            _Key++;
            this.Add(cr1);

            if (this.Count > 0)
            {
                this._SelectedCommandRequest = this[_PositionRequest];
            }
            return this.Count;
        }

        /// <summary>
        /// Appends to the current package without setting its name, once flag or repeat counter,
        /// and enables it.
        /// </summary>
        public int AddPackageConfirmConfiguration(string packageName, EquipmentData equipmentData,
            string requestName, string command, object Data, DefinitionGroup group)
        {

            CommandRequest cr = new CommandRequest(equipmentData.EquipmentName, group, requestName, command,
                equipmentData.MapModbusVersionId, true, Data, equipmentData);
            cr.Key = _Key;
            _Key++;
            this.Add(cr);
            if (this.Count > 0)
            {
                this._SelectedCommandRequest = this[_PositionRequest];
                IsEnabled = true;
            }
            return this.Count;
        }

        /// <summary>
        /// Set only by the Add methods that start a package.
        /// </summary>
        public string Name { private set; get; }

        /// <summary>
        /// GetNextRequest sets this when stepping wraps past the last request.
        /// </summary>
        public bool IsCompleted { set; get; }

        public CommandRequest SelectedRequest
        {
            get { return _SelectedCommandRequest; }
        }

        /// <summary>
        /// Repeat count for stepping; the starting Add methods and a wrap both reset it to 1.
        /// </summary>
        public int RequestCurrentRepeat { private set; get; }

        /// <summary>
        /// Sub-step within a request that has an Amount; GetNextRequest increments it.
        /// </summary>
        public int ActualPosition
        {
            get { return _ActualPosition; }
            set { _ActualPosition = value; }
        }

        /// <summary>
        /// Advances the counter and moves on only once it exceeds _RequestTotalRepeat; otherwise
        /// the same request stays selected. Because the counter is reset only on wrap, once past
        /// the limit every later call moves on.
        /// </summary>
        public void GetNextRequest()
        {
            this.RequestCurrentRepeat = this.RequestCurrentRepeat + 1;



            if (RequestCurrentRepeat > _RequestTotalRepeat)
            {
                // Requests without an Amount take one step; requests with an Amount hold the
                // position until _ActualPosition reaches it.
                if (!this[_PositionRequest].Amount.HasValue)
                {
                    _PositionRequest++;
                    // Passing the last request wraps to index 0, resets the repeat counter and
                    // marks completion; a once-only package is also disabled.
                    if (_PositionRequest == this.Count())
                    {
                        RequestCurrentRepeat = 1;
                        _PositionRequest = 0;
                        if (_IsOnce)
                            IsEnabled = false;
                        IsCompleted = true;
                    }
                }
                else
                {
                    _ActualPosition++;
                    // With Amount 3 and _ActualPosition starting at 0, the third call reaches 3
                    // and moves to the next request; it advances only on an exact match.
                    if (_ActualPosition == this[_PositionRequest].Amount)
                    {
                        _PositionRequest++;
                        if (_PositionRequest == this.Count())
                        {
                            RequestCurrentRepeat = 1;
                            _PositionRequest = 0;
                            if (_IsOnce)
                                IsEnabled = false;
                            IsCompleted = true;
                        }
                    }
                }
                // Refreshed only after a move, so SelectedRequest always refers to the entry at
                // _PositionRequest after stepping.
                this._SelectedCommandRequest = this[_PositionRequest];
            }
        }
    }
}
