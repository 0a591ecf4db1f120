/*
 * Builds ordered packages of device command requests for configuration atoms, hybrid atoms and
 * setting tables by appending CommandRequest objects to this list. Each AddPackage method first
 * sets the package Name, the once flag and a repeat counter of 1. It then creates requests, gives
 * each the next value of the shared _Key counter and adds it, so list order is the order of
 * execution. Configuration writes may add an init request, then chunked writes at growing byte
 * offsets and a closing request. Setting reads and writes begin with a table-index request. Most
 * methods then point _SelectedCommandRequest at the entry at _PositionRequest and enable the
 * package, returning either a success flag from a count check or the list's Count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Equipment.Services;
using Dalnonia.SICom.Infrastructure.Resources;
using Dalnonia.SICom.Infrastructure.CrossCutting.IoC;

namespace Dalnonia.SICom.App.Engine.Dto
{
    public partial class CommandRequestPackageCollection : List<CommandRequest>
    {
        /// <summary>
        /// Builds a write package for one configuration atom. The atom's Type picks an optional
        /// init request, then either one plain write request or, for the protocol and measure
        /// types, a run of chunked writes closed by one more request. count tallies the init and
        /// chunk requests but not the last request, hence the count + 1 test at the end. The result
        /// is true only when the list ends up holding exactly count + 1 requests, as when it
        /// started empty and the last request was found in the map.
        /// </summary>
        public bool AddPackageWriteConfiguration(string packageName, bool once, ConfigurationAtomItem selectedConfigurationAtomItem, object configurationItemValue, EquipmentData equipmentData)
        {
            bool ret = true;
            int count = 0;

            // These fields are reset on every call, but requests already in the list are kept, so
            // a second call appends to the same package.
            Name = packageName;
            _IsOnce = once;
            RequestCurrentRepeat = 1;

            // Types 4, 9, 12, 14 and 18 get a read-channels init request ahead of the writes; it
            // is added and counted only when its command exists in the map for this map version.
            // Any other type gets no init request.
            switch (selectedConfigurationAtomItem.Type)
            {
                case 4:
                    // The init request takes the equipment name from the equipmentData argument,
                    // while the write requests below take it from _EquipmentData.
                    CommandRequest cri = new CommandRequest(Group, _EquipmentData, General.CommandConfigurationOsciloInit, Guid.NewGuid().ToString(), equipmentData.EquipmentName, equipmentData.MapModbusVersionId, once);
                    if (cri.MapCommandFound)
                    {
                        cri.InitReadChannelsRequest(selectedConfigurationAtomItem.IndexPosition, selectedConfigurationAtomItem.Position);
                        // Each added request takes the current _Key and advances it, so keys
                        // follow the order of addition across every call on this collection.
                        cri.Key = _Key++;
                        count++;
                        Add(cri);
                    }
                    break;
                case 9:
                    CommandRequest crii = new CommandRequest(Group,_EquipmentData, General.CommandConfigurationDNP3Init, Guid.NewGuid().ToString(), equipmentData.EquipmentName, equipmentData.MapModbusVersionId, once);
                    if (crii.MapCommandFound)
                    {
                        crii.InitReadChannelsRequest(selectedConfigurationAtomItem.IndexPosition, selectedConfigurationAtomItem.Position);
                        crii.Key = _Key++;
                        count++;
                        Add(crii);
                    }
                    break;
                case 14:
                    CommandRequest criv = new CommandRequest(Group, _EquipmentData, General.CommandConfigurationDNP3AnalogInit, Guid.NewGuid().ToString(), equipmentData.EquipmentName, equipmentData.MapModbusVersionId, once);
                    if (criv.MapCommandFound)
                    {
                        criv.InitReadChannelsRequest(selectedConfigurationAtomItem.IndexPosition, selectedConfigurationAtomItem.Position);
                        criv.Key = _Key++;
                        count++;
                        Add(criv);
                    }
                    break;
                // Type 12 uses the same DNP3 analog init command as type 14.
                case 12:
                    CommandRequest crivi = new CommandRequest(Group, _EquipmentData, General.CommandConfigurationDNP3AnalogInit, Guid.NewGuid().ToString(), equipmentData.EquipmentName, equipmentData.MapModbusVersionId, once);
                    if (crivi.MapCommandFound)
                    {
                        crivi.InitReadChannelsRequest(selectedConfigurationAtomItem.IndexPosition, selectedConfigurationAtomItem.Position);
                        crivi.Key = _Key++;
                        count++;
                        Add(crivi);
                    }
                    break;
                case 18:
                    CommandRequest crvii = new CommandRequest(Group, _EquipmentData, General.CommandConfigurationMeasuresInit, Guid.NewGuid().ToString(), equipmentData.EquipmentName, equipmentData.MapModbusVersionId, once);
                    if (crvii.MapCommandFound)
                    {
                        crvii.InitReadChannelsRequest(selectedConfigurationAtomItem.IndexPosition, selectedConfigurationAtomItem.Position);
                        crvii.Key = _Key++;
                        count++;
                        Add(crvii);
                    }
                    break;
            }

            // A type whose string form matches none of the four identifiers gets a single write
            // request, built through the other constructor overload with the whole value. It is
            // not counted, because it is the one extra request that the final count + 1 test
            // allows for.
            if (((selectedConfigurationAtomItem.Type.ToString() != General.IdentifierConfigurationAtomDNP3) && (selectedConfigurationAtomItem.Type.ToString() != General.IdentifierConfigurationAtomDNP3AnalogExtend) && (selectedConfigurationAtomItem.Type.ToString() != General.IdentifierConfigurationAtom103) && (selectedConfigurationAtomItem.Type.ToString() != General.IdentifierConfigurationMeasures)))
            {
                CommandRequestWriteConfigurationItem crwci = new CommandRequestWriteConfigurationItem(Group, _EquipmentData, Guid.NewGuid().ToString(), null, 1, _EquipmentData.EquipmentName, equipmentData.MapModbusVersionId, selectedConfigurationAtomItem, configurationItemValue);
                if (crwci.MapCommandFound)
                {
                    crwci.Key = _Key++;
                    Add(crwci);
                }
            }
            else
            {
                // Only types 9, 14, 12 and 18 are handled here. Any other type reaching this
                // branch adds no closing request, so on an empty list the count + 1 test fails.
                switch (selectedConfigurationAtomItem.Type)
                {
                    case 9://DNP3
                        string DNP3Name = null;
                        int numBytesTmpDNP3 = 0;
                        // configurationItemValue must be a byte[] for this type, or the cast
                        // throws InvalidCastException.
                        int dNP3ConfigurationCount = ((byte[])configurationItemValue).ToList().Count();

                        // Writes DNP3Iterations - 1 chunks at growing byte offsets, then one more
                        // through the " Final" command. Each found chunk moves the offset to
                        // NumBytes * count1, the bytes covered so far. Example: DNP3Iterations 4
                        // and NumBytes 16 give loop writes at offsets 0, 16 and 32 and the final
                        // write at 48. A chunk missing from the map leaves the offset unchanged
                        // for the next pass.
                        for (int count1 = 1; count1 < _EquipmentData.ProductionEquipmentVersion.DNP3Iterations; count1++)
                        {
                            CommandRequestWriteConfigurationItem crwci = new CommandRequestWriteConfigurationItem(Group, _EquipmentData, Guid.NewGuid().ToString(), selectedConfigurationAtomItem.CommandNameWrite, _EquipmentData.EquipmentName, equipmentData.MapModbusVersionId, selectedConfigurationAtomItem, configurationItemValue, numBytesTmpDNP3);
                            if (crwci.MapCommandFound)
                            {
                                crwci.Key = _Key++;
                                count++;
                                Add(crwci);
                                // Keeps the command name of the last found chunk for the closing
                                // request. If no chunk was found it stays null, and the closing
                                // name becomes just " Final", since concatenating null yields an
                                // empty string.
                                DNP3Name = crwci.MapCommad.Name;
                                numBytesTmpDNP3 = crwci.MapCommad.NumBytes.Value * count1;
                            }
                        }

                        // Not counted: this is the request the count + 1 test expects after the
                        // counted chunks.
                        CommandRequestWriteConfigurationItem crwci1 = new CommandRequestWriteConfigurationItem(Group, _EquipmentData, Guid.NewGuid().ToString(), DNP3Name + " Final", _EquipmentData.EquipmentName, equipmentData.MapModbusVersionId, selectedConfigurationAtomItem, configurationItemValue, numBytesTmpDNP3);
                        if (crwci1.MapCommandFound)
                        {
                            crwci1.Key = _Key++;
                            Add(crwci1);
                        }

                        break;
                    // Same chunking and byte[] requirement as the DNP3 case, with the number of
                    // passes taken from DNP3AnalogIterations.
                    case 14://DNP3 Extend
                        string DNP3AnalogName = null;
                        int numBytesTmpDNP3Analog = 0;
                        int dNP3ExtendConfigurationCount = ((byte[])configurationItemValue).ToList().Count();

                        for (int count1 = 1; count1 < _EquipmentData.ProductionEquipmentVersion.DNP3AnalogIterations; count1++)
                        {
                            CommandRequestWriteConfigurationItem crwci = new CommandRequestWriteConfigurationItem(Group, _EquipmentData, Guid.NewGuid().ToString(), selectedConfigurationAtomItem.CommandNameWrite, _EquipmentData.EquipmentName, equipmentData.MapModbusVersionId, selectedConfigurationAtomItem, configurationItemValue, numBytesTmpDNP3Analog);
                            if (crwci.MapCommandFound)
                            {
                                crwci.Key = _Key++;
                                count++;
                                Add(crwci);
                                DNP3AnalogName = crwci.MapCommad.Name;
                                numBytesTmpDNP3Analog = crwci.MapCommad.NumBytes.Value * count1;
                            }
                        }

                        CommandRequestWriteConfigurationItem crwciDNP3Analog = new CommandRequestWriteConfigurationItem(Group, _EquipmentData, Guid.NewGuid().ToString(), DNP3AnalogName + " Final", _EquipmentData.EquipmentName, equipmentData.MapModbusVersionId, selectedConfigurationAtomItem, configurationItemValue, numBytesTmpDNP3Analog);
                        if (crwciDNP3Analog.MapCommandFound)
                        {
                            crwciDNP3Analog.Key = _Key++;
                            Add(crwciDNP3Analog);
                        }
                        break;
                    // Same chunking and byte[] requirement as the DNP3 case, with the number of
                    // passes taken from IEC103Iterarions.
                    case 12://IEC103
                        string IEC103Name = null;
                        int numBytesTmpIEC103 = 0;
                        int iEC103ConfigurationCount = ((byte[])configurationItemValue).ToList().Count();

                        for (int count2 = 1; count2 < _EquipmentData.ProductionEquipmentVersion.IEC103Iterarions; count2++)
                        {
                            CommandRequestWriteConfigurationItem crwci = new CommandRequestWriteConfigurationItem(Group, _EquipmentData, Guid.NewGuid().ToString(), selectedConfigurationAtomItem.CommandNameWrite, _EquipmentData.EquipmentName, equipmentData.MapModbusVersionId, selectedConfigurationAtomItem, configurationItemValue, numBytesTmpIEC103);
                            if (crwci.MapCommandFound)
                            {
                                crwci.Key = _Key++;
                                count++;
                                Add(crwci);
                                IEC103Name = crwci.MapCommad.Name;
                                numBytesTmpIEC103 = crwci.MapCommad.NumBytes.Value * count2;
                            }
                        }

                        CommandRequestWriteConfigurationItem crwciF = new CommandRequestWriteConfigurationItem(Group, _EquipmentData, Guid.NewGuid().ToString(), IEC103Name + " Final", _EquipmentData.EquipmentName, equipmentData.MapModbusVersionId, selectedConfigurationAtomItem, configurationItemValue, numBytesTmpIEC103);
                        if (crwciF.MapCommandFound)
                        {
                            crwciF.Key = _Key++;
                            Add(crwciF);
                        }
                        break;
                    case 18:
                        string MeasureName = null;
                        int numBytesTmpMeasure = 0;

                        // Writes one chunk for every measure except the last. Example: 3 measures
                        // and NumBytes 8 give loop offsets 0 and 8, then the closing request at
                        // 16. With no measures the loop does not run, the offset stays 0 and
                        // MeasureName stays null.
                        for (int count3 = 0; count3 < _EquipmentData.Measures.Count() - 1; count3++)
                        {
                            CommandRequestWriteConfigurationItem crwci = new CommandRequestWriteConfigurationItem(Group, _EquipmentData, Guid.NewGuid().ToString(), selectedConfigurationAtomItem.CommandNameWrite, _EquipmentData.EquipmentName, equipmentData.MapModbusVersionId, selectedConfigurationAtomItem, configurationItemValue, numBytesTmpMeasure);
                            if (crwci.MapCommandFound)
                            {
                                crwci.Key = _Key++;
                                count++;
                                Add(crwci);
                                MeasureName = crwci.MapCommad.Name;
                                // count3 starts at 0 here, so the offset is NumBytes * (count3 + 1),
                                // the chunks sent so far, as in the protocol loops.
                                numBytesTmpMeasure = crwci.MapCommad.NumBytes.Value * (count3 + 1);
                            }
                        }

                        // Unlike the protocol cases, the closing request reuses the last chunk's
                        // command name with no " Final" suffix.
                        CommandRequestWriteConfigurationItem crwciMeasure = new CommandRequestWriteConfigurationItem(Group, _EquipmentData, Guid.NewGuid().ToString(), MeasureName, _EquipmentData.EquipmentName, equipmentData.MapModbusVersionId, selectedConfigurationAtomItem, configurationItemValue, numBytesTmpMeasure);
                        if (crwciMeasure.MapCommandFound)
                        {
                            crwciMeasure.Key = _Key++;
                            Add(crwciMeasure);
                        }

                        break;
                    default:
                        break;
                }
            }

            if ((count + 1) == Count)
            {
                // _PositionRequest must index an existing entry, or the list indexer throws
                // ArgumentOutOfRangeException.
                _SelectedCommandRequest = this[_PositionRequest];
                IsEnabled = true;
            }
            else
            {
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Builds a one-request package that sends the configuration save command with the device
        /// serial. count stays 0, so the result is true only when the list ends up holding exactly
        /// one request, as when it started empty and the save command was found in the map.
        /// </summary>
        public bool AddPackageSendConfiguration(string packageName, bool once, EquipmentData equipmentData)
        {
            bool ret = true;
            int count = 0;

            Name = packageName;
            _IsOnce = once;
            RequestCurrentRepeat = 1;

            CommandRequest crsaveconfiguration = new CommandRequest(_EquipmentData.EquipmentName, Group, Guid.NewGuid().ToString(), General.CommandConfigurationSave, equipmentData.MapModbusVersionId, once, _EquipmentData.Serial, equipmentData);
            if (crsaveconfiguration.MapCommandFound)
            {
                crsaveconfiguration.Key = _Key++;
                Add(crsaveconfiguration);
            }

            if ((count + 1) == Count)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                IsEnabled = true;
            }
            else
            {
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Builds a package that reads one configuration atom. count is raised before the map
        /// lookup, so on an empty list an atom whose read command is not mapped leaves Count 0
        /// against count 1, and the method returns false.
        /// </summary>
        public bool AddPackageReadHybrids(string packageName, bool once, ConfigurationAtomItem selectedConfigurationAtomItem, out int requests, bool isHidden = false)
        {
            bool ret = true;
            int count = 0;

            Name = packageName;
            _IsOnce = once;
            RequestCurrentRepeat = 1;

            if (selectedConfigurationAtomItem != null)
            {
                count = count + 1;
                CommandRequestReadConfigurationItem crwci = new CommandRequestReadConfigurationItem(Group, _EquipmentData, Guid.NewGuid().ToString(), null, 1, _EquipmentData.MapModbusVersionId, once, selectedConfigurationAtomItem);
                if (crwci.MapCommandFound)
                {
                    crwci.Key = _Key++;
                    Add(crwci);
                }
            }

            // With a null item, count is 0 and nothing was added, so the package is not enabled.
            if (Count == count && Count > 0)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                IsEnabled = true;
            }
            else
            {
                ret = false;
            }

            // Reports the whole list size, including any entries present before the call, on
            // success and on failure alike.
            requests = Count;

            return ret;
        }

        /// <summary>
        /// Builds a package with one write request for a hybrid atom and the given value. With a
        /// null atom or an unmapped write command nothing is added, so on an empty list count + 1
        /// cannot match Count and the result is false.
        /// </summary>
        public bool AddPackageWriteHybrids(string packageName, bool once, ConfigurationAtomItem selectedConfigurationAtomItem, SettingItem selectedSettingItem, object value)
        {
            bool ret = true;
            int count = 0;

            Name = packageName;
            _IsOnce = once;
            RequestCurrentRepeat = 1;

            if (selectedConfigurationAtomItem != null)
            {
                CommandRequestWriteConfigurationItem crwci = new CommandRequestWriteConfigurationItem(Group, _EquipmentData, Guid.NewGuid().ToString(), null, 1, _EquipmentData.EquipmentName, _EquipmentData.MapModbusVersionId, selectedConfigurationAtomItem, value);
                if (crwci.MapCommandFound)
                {
                    crwci.Key = _Key++;
                    Add(crwci);
                }
            }

            if ((count + 1) == Count)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                IsEnabled = true;
            }
            else
            {
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Same single save request and the same one-request success test as
        /// AddPackageSendConfiguration.
        /// </summary>
        public bool AddPackageSendHybrid(string packageName, bool once, EquipmentData equipmentData)
        {
            bool ret = true;
            int count = 0;

            Name = packageName;
            _IsOnce = once;
            RequestCurrentRepeat = 1;

            CommandRequest crsaveconfiguration = new CommandRequest(_EquipmentData.EquipmentName, Group, Guid.NewGuid().ToString(), General.CommandConfigurationSave, equipmentData.MapModbusVersionId, once, _EquipmentData.Serial, equipmentData);
            if (crsaveconfiguration.MapCommandFound)
            {
                crsaveconfiguration.Key = _Key++;
                Add(crsaveconfiguration);
            }

            if ((count + 1) == Count)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                IsEnabled = true;
            }
            else
            {
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Builds a read package for a setting table: a table-index request, then one read request
        /// per setting item. It covers the selected setting and every setting that has an item
        /// marked IsReadAlone. Returns the list's Count, which is at least 1 because the index
        /// request is always added, so the enable branch below always runs.
        /// </summary>
        public int AddPackageReadSetting(string packageName, EquipmentData equipmentData, bool once, Setting selectedSetting, int table, DefinitionGroup group)
        {
            if (equipmentData == null)
            {
                throw new ArgumentNullException("equipmentData");
            }

            Name = packageName;
            _IsOnce = once;
            RequestCurrentRepeat = 1;

            // The table-index command receives 1 when table is 0, while the names and item
            // requests below receive table unchanged. Example: table 0 selects index 1, and each
            // composed name starts with 0.
            int xTable = table;
            if (table == 0) xTable = 1;
            // The index request is added without a MapCommandFound check, unlike the configuration
            // methods.
            CommandRequest crw = new CommandRequest(equipmentData.EquipmentName, group, General.RequestSettingTableIndex, General.CommandSettingTableIndex, equipmentData.MapModbusVersionId, true, (object)xTable, equipmentData);
            crw.Key = _Key++;
            Add(crw);

            List<SettingItem> settingItems = new List<SettingItem>();
            // The selected setting's items go in first. Items of settings holding a read-alone item
            // are later inserted in front of them, so those are read earlier.
            settingItems.InsertRange(0, selectedSetting.SettingItems);

            // Each InsertRange at index 0 places this setting's items ahead of those inserted
            // before it. Settings holding a read-alone item therefore end up in reverse order of
            // this loop.
            foreach (Setting item in (equipmentData.Settings.Where(x => x.SettingItems.Any(y => y.IsReadAlone == true))).ToList())
            {
                // Looks the setting up again by Id among the equipment's settings. Only when none
                // is found does it ask the ISettingService resolved for this equipment name.
                Setting setting = equipmentData.Settings.Where(x => x.Id == item.Id).FirstOrDefault();

                if (setting == null)
                {
                    setting = IoCFactory.Resolve<ISettingService>(equipmentData.EquipmentName).FindSettingById(item.Id);
                }

                settingItems.InsertRange(0, setting.SettingItems);
            }

            foreach (var selectedSettingItem in settingItems)
            {
                // The name joins table, read identifier, setting name and item name with the name
                // separator. An item is skipped when a request with that Name is already in the
                // list, so an item listed twice, for example when the selected setting itself
                // holds a read-alone item, is added once if the request's Name takes this form.
                String SId = table + General.SeparatorForName + General.IdentifierRead + General.SeparatorForName + selectedSettingItem.Setting.Name + General.SeparatorForName + selectedSettingItem.Name;

                CommandRequest crww = this.Where(x => x.Name == SId).FirstOrDefault();
                if (crww == null)
                {
                    crww = new CommandRequest(equipmentData.EquipmentName, group, selectedSettingItem, equipmentData.MapModbusVersionId, true, null, table, General.IdentifierRead, equipmentData);
                    crww.Key = _Key++;
                    Add(crww);
                }
            }


            if (Count > 0)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                IsEnabled = true;
            }

            return Count;
        }

        /// <summary>
        /// Like AddPackageReadSetting, but reads the selected setting as one request instead of
        /// item by item. The setting read is skipped when a request whose Name equals packageName
        /// is already in the list. Returns Count, which is at least 1 after the index request.
        /// </summary>
        public int AddPackageReadSettingG(string packageName, EquipmentData equipmentData, bool once, Setting selectedSetting, int table, DefinitionGroup group)
        {
            if (equipmentData == null)
            {
                throw new ArgumentNullException("equipmentData");
            }

            Name = packageName;
            _IsOnce = once;
            RequestCurrentRepeat = 1;

            int xTable = table;
            if (table == 0) xTable = 1;
            CommandRequest crw = new CommandRequest(equipmentData.EquipmentName, group, General.RequestSettingTableIndex, General.CommandSettingTableIndex, equipmentData.MapModbusVersionId, true, (object)xTable, equipmentData);
            crw.Key = _Key++;
            Add(crw);

            CommandRequest crww = this.Where(x => x.Name == packageName).FirstOrDefault();
            if (crww == null)
            {
                crww = new CommandRequest(equipmentData.EquipmentName, group, selectedSetting, equipmentData.MapModbusVersionId, true, null, table, General.IdentifierRead, equipmentData, null);
                crww.Key = _Key++;
                Add(crww);
            }

            if (Count > 0)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                IsEnabled = true;
            }

            return Count;
        }

        /// <summary>
        /// Reads the selected setting as one request marked IsAlone false. It then adds a separate
        /// request, marked IsAlone true, for each item whose IsReadAlone is true, using the same
        /// composed-name check as AddPackageReadSetting to skip ones already in the list. Returns
        /// Count.
        /// </summary>
        public int AddPackageReadSettingH(string packageName, EquipmentData equipmentData, bool once, Setting selectedSetting, int table, DefinitionGroup group)
        {
            if (equipmentData == null)
            {
                throw new ArgumentNullException("equipmentData");
            }

            Name = packageName;
            _IsOnce = once;
            RequestCurrentRepeat = 1;

            int xTable = table;
            if (table == 0) xTable = 1;
            CommandRequest crw = new CommandRequest(equipmentData.EquipmentName, group, General.RequestSettingTableIndex, General.CommandSettingTableIndex, equipmentData.MapModbusVersionId, true, (object)xTable, equipmentData);
            crw.Key = _Key++;
            Add(crw);

            CommandRequest crw2 = this.Where(x => x.Name == packageName).FirstOrDefault();
            if (crw2 == null)
            {
                crw2 = new CommandRequest(equipmentData.EquipmentName, group, selectedSetting, equipmentData.MapModbusVersionId, true, null, table, General.IdentifierRead, equipmentData, null);
                crw2.Key = _Key++;
                crw2.IsAlone = false;
                Add(crw2);
            }

            // The two filters together keep only items whose IsReadAlone is true.
            foreach (SettingItem item in (selectedSetting.SettingItems.Where(x => x.IsReadAlone != null).ToList().Where(x => x.IsReadAlone == true)).ToList())
            {
                String name = table + General.SeparatorForName + General.IdentifierRead + General.SeparatorForName + item.Setting.Name + General.SeparatorForName + item.Name;

                CommandRequest crw1 = this.Where(x => x.Name == name).FirstOrDefault();
                if (crw1 == null)
                {
                    crw1 = new CommandRequest(equipmentData.EquipmentName, group, item, equipmentData.MapModbusVersionId, true, null, table, General.IdentifierRead, equipmentData);
                    crw1.Key = _Key++;
                    crw1.IsAlone = true;
                    Add(crw1);
                }
            }


            if (Count > 0)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                IsEnabled = true;
            }

            return Count;
        }

        /// <summary>
        /// Builds a write package for one setting item in three ordered steps: select the table,
        /// write Data, then send the confirm request for the same item. None of the requests is
        /// checked against the map, IsEnabled is left unchanged here, and nothing is returned.
        /// </summary>
        public void AddPackageWriteSettingA(string packageName, EquipmentData equipmentData, bool once, Setting selectedSetting, int table, SettingItem selectedSettingItem, object Data, DefinitionGroup group)
        {
            Name = packageName;
            _IsOnce = once;
            RequestCurrentRepeat = 1;

            int xTable = table;
            if (table == 0) xTable = 1;
            CommandRequest crw = new CommandRequest(equipmentData.EquipmentName, group, General.RequestSettingTableIndex, General.CommandSettingTableIndex, equipmentData.MapModbusVersionId, true, (object)xTable, equipmentData);
            crw.Key = _Key++;
            Add(crw);

            CommandRequest cww = new CommandRequest(equipmentData.EquipmentName, group, selectedSettingItem, equipmentData.MapModbusVersionId, true, Data, table, General.IdentifierWrite, equipmentData);
            cww.Key = _Key++;
            Add(cww);

            // The confirm request carries the same item, Data and table as the write and differs
            // only in the confirm identifier.
            CommandRequest cwc = new CommandRequest(equipmentData.EquipmentName, group, selectedSettingItem, equipmentData.MapModbusVersionId, true, Data, table, General.IdentifierConfirm, equipmentData);
            cwc.Key = _Key++;
            Add(cwc);

            // Count is at least 3 after the adds, so this always selects the entry at
            // _PositionRequest.
            if (Count > 0)
            {
                _SelectedCommandRequest = this[_PositionRequest];
            }
        }

        /// <summary>
        /// Same as AddPackageWriteSettingA without the confirm step: a table-index request, with
        /// table 0 sent as 1, followed by the write of Data.
        /// </summary>
        public void AddPackageWriteSettingF(string packageName, EquipmentData equipmentData, bool once, Setting selectedSetting, int table, SettingItem selectedSettingItem, object Data, DefinitionGroup group)
        {
            Name = packageName;
            _IsOnce = once;
            RequestCurrentRepeat = 1;

            int xTable = table;
            if (table == 0) xTable = 1;
            CommandRequest crw = new CommandRequest(equipmentData.EquipmentName, group, General.RequestSettingTableIndex, General.CommandSettingTableIndex, equipmentData.MapModbusVersionId, true, (object)xTable, equipmentData);
            crw.Key = _Key++;
            Add(crw);

            CommandRequest cww = new CommandRequest(equipmentData.EquipmentName, group, selectedSettingItem, equipmentData.MapModbusVersionId, true, Data, table, General.IdentifierWrite, equipmentData);
            cww.Key = _Key++;
            Add(cww);

            if (Count > 0)
            {
                _SelectedCommandRequest = this[_PositionRequest];
            }
        }

        /// <summary>
        /// Adds the same table-index and write requests as AddPackageWriteSettingF, with no map
        /// checks and without changing IsEnabled.
        /// </summary>
        public void AddPackageWriteSettingG(string packageName, EquipmentData equipmentData, bool once, Setting selectedSetting, int table, SettingItem selectedSettingItem, object Data, DefinitionGroup group)
        {
            Name = packageName;
            _IsOnce = once;
            RequestCurrentRepeat = 1;

            int xTable = table;
            if (table == 0) xTable = 1;
            CommandRequest crw = new CommandRequest(equipmentData.EquipmentName, group, General.RequestSettingTableIndex, General.CommandSettingTableIndex, equipmentData.MapModbusVersionId, true, (object)xTable, equipmentData);
            crw.Key = _Key++;
            Add(crw);

            CommandRequest cww = new CommandRequest(equipmentData.EquipmentName, group, selectedSettingItem, equipmentData.MapModbusVersionId, true, Data, table, General.IdentifierWrite, equipmentData);
            cww.Key = _Key++;
            Add(cww);

            if (Count > 0)
            {
                _SelectedCommandRequest = this[_PositionRequest];
            }
        }
    }
}
