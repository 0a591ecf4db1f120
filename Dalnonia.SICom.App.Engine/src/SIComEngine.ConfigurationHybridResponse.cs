/*
 * Turns each completed agent exchange into entries in the shared `_Reponses` store. Every handler
 * reads the request currently held in `_SelectedRequestPackage.SelectedRequest`, so that package
 * and its selected request must be set before a handler runs. Each handler checks `e.Error`; most
 * of them raise the engine-wide `_Error` flag, and then they branch on the request name, the
 * mapped command name or the Modbus function and operation. The `ConfigurationC`, `D` and `E`
 * handlers return the request position when a positional read was stored, and null otherwise. The
 * read/write configuration and hybrid handlers return the store's own boolean result, or true for
 * init and save commands.
 */
using System.ComponentModel;
using System;
using Dalnonia.SICom.Infrastructure.Hardware;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Resources;
using Dalnonia.SICom.App.Engine.Properties;
using Dalnonia.SICom.App.Engine.Dto;


namespace Dalnonia.SICom.App.Engine
{
    public partial class SIComEngine : Component
    {

        /// <summary>
        /// Handles responses for the C configuration group and returns a position only when a
        /// configuration read was stored. On failure it records one error entry. On success it
        /// compares the request name with several constants. The checks are separate `if`
        /// statements, not an else chain, so every matching branch runs in turn.
        /// </summary>
        private int? GenResponseForConfigurationC(CompletedAgentEventArgs e)
        {
            // Stays null for errors, descriptions, init, write and confirm requests, so a caller
            // can test `HasValue` to learn whether positional configuration data just arrived.
            int? idPosition = null;


            // `Error` is a plain bool here, because `if (e.Error)` would not compile on a nullable
            // bool. The `== true` form used further down behaves the same way.
            if (e.Error)
            {
                // `_Error` is shared by the whole engine and is only ever set to true in this
                // code. Earlier failures therefore stay visible until something else resets the
                // flag.
                this._Error = true;
                // The guard prevents indexing an empty list. With a list such as `{ 7 }`, the
                // error text becomes "7" through `ToString()`. With an empty list, the entry
                // carries null text.
                if (e.ResponseList.Count > 0)
                {
                    // The true argument marks the entry as a failure. The success branches call
                    // the same method with false, so one entry type serves both as an error and as
                    // a bare acknowledgement.
                    _Reponses.AddResponseError (_SelectedRequestPackage.SelectedRequest.Group,
                                                _SelectedRequestPackage.Name,
                                                _SelectedRequestPackage.SelectedRequest.Name,
                                                e.ResponseList[0].ToString(),
                                                true,
                                                e.ResponseDateTime);
                }else
                {
                    // Same failure entry as above, but with no text because the device returned
                    // nothing.
                    _Reponses.AddResponseError (_SelectedRequestPackage.SelectedRequest.Group,
                                                _SelectedRequestPackage.Name,
                                                _SelectedRequestPackage.SelectedRequest.Name,
                                                null,
                                                true, 
                                                e.ResponseDateTime);
                }
            }else
            {
                // A description request stores the whole raw list as unsigned 32-bit values with a
                // null position, so `idPosition` stays null for it.
                if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestConfigurationDescription){
                    // A fresh description replaces earlier data: every stored response in group
                    // ConfigurationC is dropped before the new list is added. Data from a previous
                    // read cannot mix with the new one.
                    _Reponses.RemoveAll (x => x.Group == DefinitionGroup.ConfigurationC);
                    _Reponses.AddResponseDataListUInt32 (_SelectedRequestPackage.SelectedRequest.Group,
                                                         _SelectedRequestPackage.Name,
                                                         _SelectedRequestPackage.SelectedRequest.Name,
                                                         null,
                                                         e.ResponseList,
                                                         e.ResponseDateTime);
                }

                // Init is only acknowledged: an entry with flag false and null text is added, and
                // `e.ResponseList` is not kept.
                if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestConfigurationInit){
                    _Reponses.AddResponseError (_SelectedRequestPackage.SelectedRequest.Group,
                                                _SelectedRequestPackage.Name,
                                                _SelectedRequestPackage.SelectedRequest.Name,
                                                null,
                                                false, 
                                                e.ResponseDateTime);
                }

                // The expected name is built at run time as read identifier, separator, then
                // `RequestConfiguration`, in that order. The request name must equal that exact
                // string, with case and separator included, for this branch to run.
                if (_SelectedRequestPackage.SelectedRequest.Name == General.IdentifierRead + General.SeparatorForName + General.RequestConfiguration) 
                {             
                    // Stores the list as configuration data keyed by the request's position, so
                    // separate reads for different positions each add their own entry.
                    _Reponses.AddResponseDataConfiguration (_SelectedRequestPackage.SelectedRequest.Group,
                                                            _SelectedRequestPackage.Name,
                                                            _SelectedRequestPackage.SelectedRequest.Name,
                                                            _SelectedRequestPackage.SelectedRequest.Position,
                                                            e.ResponseList,
                                                            e.ResponseDateTime);
                    // This is the only branch in this method that fills `idPosition`. It takes the
                    // same position that was just stored, so the caller can find that entry again.
                    idPosition = _SelectedRequestPackage.SelectedRequest.Position;
                }
                // A plain write is acknowledged with flag false and no text. Nothing that the
                // device returned is stored.
                if (_SelectedRequestPackage.SelectedRequest.Name == General.IdentifierWrite + General.SeparatorForName + General.RequestConfigurationWrite) 
                {             
                    _Reponses.AddResponseError (_SelectedRequestPackage.SelectedRequest.Group,
                                                _SelectedRequestPackage.Name,
                                                _SelectedRequestPackage.SelectedRequest.Name,
                                                null,
                                                false, 
                                                e.ResponseDateTime);
                }
                // The confirm step of a write is handled in the same way as the write itself: one
                // acknowledgement entry and no payload.
                if (_SelectedRequestPackage.SelectedRequest.Name == General.IdentifierWrite + General.SeparatorForName + General.RequestConfigurationWriteConfirm) 
                {             
                    _Reponses.AddResponseError (_SelectedRequestPackage.SelectedRequest.Group,
                                                _SelectedRequestPackage.Name,
                                                _SelectedRequestPackage.SelectedRequest.Name,
                                                null,
                                                false, 
                                                e.ResponseDateTime);
                }
            }
            // Null unless the read-configuration branch ran.
            return idPosition;
        }

        /// <summary>
        /// Handles responses for the D configuration group. It follows the C handler, with one
        /// extra branch for memory reads that clears group D and stores signed values with the
        /// request Id. Both the memory read and the configuration read set the returned position.
        /// </summary>
        private int? GenResponseForConfigurationD(CompletedAgentEventArgs e)
        {
            // Filled by either positional read branch below, and null for every other outcome.
            int? idPosition = null;

            // The failure path matches the C handler: it sets the flag and records the first code
            // as text when one exists.
            if (e.Error)
            {
                // Set before any entry is written, so the flag is already raised even if the store
                // call below throws.
                this._Error = true;
                // An empty list takes the else path with null text instead of indexing element 0.
                if (e.ResponseList.Count > 0)
                {
                    // The first code becomes the error text through `ToString()`, and any further
                    // codes in the list are not recorded.
                    _Reponses.AddResponseError (_SelectedRequestPackage.SelectedRequest.Group,
                                                _SelectedRequestPackage.Name,
                                                _SelectedRequestPackage.SelectedRequest.Name,
                                                e.ResponseList[0].ToString(),
                                                true,
                                                e.ResponseDateTime);
                }else
                {
                    // Failure entry without text when the device sent no codes.
                    _Reponses.AddResponseError (_SelectedRequestPackage.SelectedRequest.Group,
                                                _SelectedRequestPackage.Name,
                                                _SelectedRequestPackage.SelectedRequest.Name,
                                                null,
                                                true, 
                                                e.ResponseDateTime);
                }
            }else
            {
                // Here a description adds its list without first removing older group entries, so
                // repeated description reads accumulate.
                if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestConfigurationDescription){
                    // Null position; the values are stored as unsigned 32-bit numbers.
                    _Reponses.AddResponseDataListUInt32 (_SelectedRequestPackage.SelectedRequest.Group,
                                                         _SelectedRequestPackage.Name,
                                                         _SelectedRequestPackage.SelectedRequest.Name,
                                                         null,
                                                         e.ResponseList,
                                                         e.ResponseDateTime);
                }

                // Init acknowledgement with flag false and no payload.
                if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestConfigurationInit){
                    _Reponses.AddResponseError (_SelectedRequestPackage.SelectedRequest.Group,
                                                _SelectedRequestPackage.Name,
                                                _SelectedRequestPackage.SelectedRequest.Name,
                                                null,
                                                false, 
                                                e.ResponseDateTime);
                }

                // A memory read is recognised by the read identifier joined with the
                // memory-package identifier.
                if (_SelectedRequestPackage.SelectedRequest.Name == General.IdentifierRead + General.SeparatorForName + General.IdentifierPackageConfigurationMemory) 
                {
                    // Removes every entry whose `Group` is `ConfigurationD`, whichever request
                    // added it, before the new memory data goes in. Afterwards the group holds
                    // only this read's data.
                    _Reponses.RemoveAll (x => x.Group == DefinitionGroup.ConfigurationD);
                    // Unlike the configuration read, this call also passes the request `Id`, and
                    // it stores the values as signed 32-bit numbers.
                    _Reponses.AddResponseDataInt32 (_SelectedRequestPackage.SelectedRequest.Group,
                                                    _SelectedRequestPackage.Name,
                                                    _SelectedRequestPackage.SelectedRequest.Name,
                                                    _SelectedRequestPackage.SelectedRequest.Position,
                                                    e.ResponseList,
                                                    e.ResponseDateTime,
                                                    _SelectedRequestPackage.SelectedRequest.Id);
                    // Reports the position of the memory block that was just stored.
                    idPosition = _SelectedRequestPackage.SelectedRequest.Position;
                }
                // A configuration read in group D adds to the existing entries; it does not clear
                // them first.
                if (_SelectedRequestPackage.SelectedRequest.Name == General.IdentifierRead + General.SeparatorForName + General.RequestConfiguration) 
                {
                    // Stored by position with no Id, like the C handler.
                    _Reponses.AddResponseDataConfiguration (_SelectedRequestPackage.SelectedRequest.Group,
                                                            _SelectedRequestPackage.Name,
                                                            _SelectedRequestPackage.SelectedRequest.Name,
                                                            _SelectedRequestPackage.SelectedRequest.Position,
                                                            e.ResponseList,
                                                            e.ResponseDateTime);
                    // Reports the position of the configuration read.
                    idPosition = _SelectedRequestPackage.SelectedRequest.Position;
                }
                // Write acknowledgement, with flag false and no text.
                if (_SelectedRequestPackage.SelectedRequest.Name == General.IdentifierWrite + General.SeparatorForName + General.RequestConfigurationWrite) 
                {             
                    _Reponses.AddResponseError (_SelectedRequestPackage.SelectedRequest.Group,
                                                _SelectedRequestPackage.Name,
                                                _SelectedRequestPackage.SelectedRequest.Name,
                                                null,
                                                false, 
                                                e.ResponseDateTime);
                }
                // Write-confirm acknowledgement, with flag false and no text.
                if (_SelectedRequestPackage.SelectedRequest.Name == General.IdentifierWrite + General.SeparatorForName + General.RequestConfigurationWriteConfirm) 
                {             
                    _Reponses.AddResponseError (_SelectedRequestPackage.SelectedRequest.Group,
                                                _SelectedRequestPackage.Name,
                                                _SelectedRequestPackage.SelectedRequest.Name,
                                                null,
                                                false, 
                                                e.ResponseDateTime);
                }
            }
            // Null unless one of the two positional read branches ran.
            return idPosition;
        }

        /// <summary>
        /// Handles responses for the E configuration group. Its logic mirrors the D handler, and
        /// the only difference is that the memory-read branch clears `ConfigurationE` entries.
        /// </summary>
        private int? GenResponseForConfigurationE(CompletedAgentEventArgs e)
        {
            // Filled only by the memory-read or configuration-read branch.
            int? idPosition = null;
            
            // `== true` on a bool gives the same result as testing the value directly.
            if (e.Error == true)
            {
                // Raises the shared engine-wide failure flag.
                this._Error = true;
                // Guards element 0 so that an empty list does not throw.
                if (e.ResponseList.Count > 0)
                {
                    // Records the first returned code as the error text.
                    _Reponses.AddResponseError (_SelectedRequestPackage.SelectedRequest.Group,
                                                _SelectedRequestPackage.Name,
                                                _SelectedRequestPackage.SelectedRequest.Name,
                                                e.ResponseList[0].ToString(),
                                                true,
                                                e.ResponseDateTime);
                }else
                {
                    // Records the failure with null text.
                    _Reponses.AddResponseError (_SelectedRequestPackage.SelectedRequest.Group,
                                                _SelectedRequestPackage.Name,
                                                _SelectedRequestPackage.SelectedRequest.Name,
                                                null,
                                                true, 
                                                e.ResponseDateTime);
                }
            }else
            {
                // Description list stored as unsigned 32-bit values, without clearing the group.
                if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestConfigurationDescription){
                    _Reponses.AddResponseDataListUInt32 (_SelectedRequestPackage.SelectedRequest.Group,
                                                         _SelectedRequestPackage.Name,
                                                         _SelectedRequestPackage.SelectedRequest.Name,
                                                         null,
                                                         e.ResponseList,
                                                         e.ResponseDateTime);
                }                

                // Init acknowledgement; the returned list is dropped.
                if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestConfigurationInit){
                    _Reponses.AddResponseError (_SelectedRequestPackage.SelectedRequest.Group,
                                                _SelectedRequestPackage.Name,
                                                _SelectedRequestPackage.SelectedRequest.Name,
                                                null,
                                                false, 
                                                e.ResponseDateTime);
                }

                // Memory-read branch for group E.
                if (_SelectedRequestPackage.SelectedRequest.Name == General.IdentifierRead + General.SeparatorForName + General.IdentifierPackageConfigurationMemory) 
                {
                    // Clears all group-E entries, so the memory data that follows replaces rather
                    // than adds.
                    _Reponses.RemoveAll (x => x.Group == DefinitionGroup.ConfigurationE);
                    // Signed 32-bit values stored with position and request `Id`.
                    _Reponses.AddResponseDataInt32 (_SelectedRequestPackage.SelectedRequest.Group,
                                                    _SelectedRequestPackage.Name,
                                                    _SelectedRequestPackage.SelectedRequest.Name,
                                                    _SelectedRequestPackage.SelectedRequest.Position,
                                                    e.ResponseList,
                                                    e.ResponseDateTime,
                                                    _SelectedRequestPackage.SelectedRequest.Id);
                    // Returns the memory block's position to the caller.
                    idPosition = _SelectedRequestPackage.SelectedRequest.Position;
                }
                // Configuration read for group E; existing entries remain.
                if (_SelectedRequestPackage.SelectedRequest.Name == General.IdentifierRead + General.SeparatorForName + General.RequestConfiguration) 
                {
                    // Stored by position, without an Id.
                    _Reponses.AddResponseDataConfiguration (_SelectedRequestPackage.SelectedRequest.Group,
                                                            _SelectedRequestPackage.Name,
                                                            _SelectedRequestPackage.SelectedRequest.Name,
                                                            _SelectedRequestPackage.SelectedRequest.Position,
                                                            e.ResponseList,
                                                            e.ResponseDateTime);
                    // Returns the configuration read's position.
                    idPosition = _SelectedRequestPackage.SelectedRequest.Position;
                }
                // Write acknowledged with flag false.
                if (_SelectedRequestPackage.SelectedRequest.Name == General.IdentifierWrite + General.SeparatorForName + General.RequestConfigurationWrite) 
                {             
                    _Reponses.AddResponseError (_SelectedRequestPackage.SelectedRequest.Group,
                                                _SelectedRequestPackage.Name,
                                                _SelectedRequestPackage.SelectedRequest.Name,
                                                null,
                                                false, 
                                                e.ResponseDateTime);
                }
                // Write confirm acknowledged with flag false.
                if (_SelectedRequestPackage.SelectedRequest.Name == General.IdentifierWrite + General.SeparatorForName + General.RequestConfigurationWriteConfirm) 
                {             
                    _Reponses.AddResponseError (_SelectedRequestPackage.SelectedRequest.Group,
                                                _SelectedRequestPackage.Name,
                                                _SelectedRequestPackage.SelectedRequest.Name,
                                                null,
                                                false, 
                                                e.ResponseDateTime);
                }
            }
            // Null for all outcomes other than the two positional reads.
            return idPosition;
        }

        /// <summary>
        /// Handles one configuration item read. Init commands are acknowledged directly. Every
        /// other outcome, including a failure, goes to `AddResponseDataReadConfiguration`, and that
        /// method's boolean result is returned.
        /// </summary>
        private bool GenResponseForReadConfiguration(CompletedAgentEventArgs e)
        {
            // The flag is raised but processing goes on. The error details are passed to the store
            // below rather than stopping here.
            if (e.Error == true)
            {
                this._Error = true;
            }
            
            // Compares the mapped command's name, not the request name. Any of the six init
            // commands short-circuits. This check runs after the flag is set, so an init that
            // failed is still recorded as OK and returns true, with `_Error` raised.
            if (_SelectedRequestPackage.SelectedRequest.MapCommad.Name == General.CommandConfigurationOsciloInit || 
                _SelectedRequestPackage.SelectedRequest.MapCommad.Name == General.CommandConfigurationDNP3Init ||
                _SelectedRequestPackage.SelectedRequest.MapCommad.Name == General.CommandConfigurationDNP3AnalogInit ||
                _SelectedRequestPackage.SelectedRequest.MapCommad.Name == General.CommandConfiguration103Init ||
                _SelectedRequestPackage.SelectedRequest.MapCommad.Name == General.CommandConfiguration104Init ||
                _SelectedRequestPackage.SelectedRequest.MapCommad.Name == General.CommandConfigurationMeasuresInit)
            {
                // An init command stores only an OK entry with its timestamp; the response list is
                // not stored.
                _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group,
                                        _SelectedRequestPackage.Name,
                                        _SelectedRequestPackage.SelectedRequest.Name,
                                        e.ResponseDateTime);
                // Returning early skips the item cast below, so init requests do not need to be
                // `CommandRequestReadConfigurationItem` instances.
                return true;
            }

            ConfigurationAtomItems configurationItemType = ((CommandRequestReadConfigurationItem)_SelectedRequestPackage.SelectedRequest).TypeConfigurationItem;
            
            // Each cast requires the selected request to be a
            // `CommandRequestReadConfigurationItem`; any other request type throws
            // `InvalidCastException`. The item type and the error flag, description and error type
            // are all passed, so the store can record a failed read against the item's position
            // and Id.
            bool result = _Reponses.AddResponseDataReadConfiguration (_SelectedRequestPackage.SelectedRequest.Group,
                                                                      _SelectedRequestPackage.Name,
                                                                      ((CommandRequestReadConfigurationItem)_SelectedRequestPackage.SelectedRequest).Name,
                                                                      ((CommandRequestReadConfigurationItem)_SelectedRequestPackage.SelectedRequest).Position,
                                                                      e.ResponseList,
                                                                      e.ResponseDateTime,
                                                                      ((CommandRequestReadConfigurationItem)_SelectedRequestPackage.SelectedRequest).Id,
                                                                      ((CommandRequestReadConfigurationItem)_SelectedRequestPackage.SelectedRequest).TypeConfigurationItem,
                                                                      e.Error,
                                                                      e.ErrorDescription,
                                                                      e.ErrorType);
            
            // The value comes entirely from the store call, so its meaning is set by
            // `AddResponseDataReadConfiguration`.
            return result;
        }

        /// <summary>
        /// Handles one configuration item write. The init commands and the save command are
        /// acknowledged as OK with a true result. Every other write goes to
        /// `AddResponseDataWriteConfiguration`, along with any error details.
        /// </summary>
        private bool GenResponseForWriteConfiguration(CompletedAgentEventArgs e)
        {
            // Sets the shared flag, while the error details still travel on to the store call
            // below.
            if (e.Error == true)
            {
                this._Error = true;
            }

            // The same six init command names as in the read handler are checked against the
            // mapped command name.
            if (_SelectedRequestPackage.SelectedRequest.MapCommad.Name == General.CommandConfigurationOsciloInit || 
                _SelectedRequestPackage.SelectedRequest.MapCommad.Name == General.CommandConfigurationDNP3Init ||
                _SelectedRequestPackage.SelectedRequest.MapCommad.Name == General.CommandConfigurationDNP3AnalogInit ||
                _SelectedRequestPackage.SelectedRequest.MapCommad.Name == General.CommandConfiguration103Init ||
                _SelectedRequestPackage.SelectedRequest.MapCommad.Name == General.CommandConfiguration104Init ||
                _SelectedRequestPackage.SelectedRequest.MapCommad.Name == General.CommandConfigurationMeasuresInit)
            {
                // OK entry only, and this happens even when `e.Error` is true.
                _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group,
                                        _SelectedRequestPackage.Name,
                                        _SelectedRequestPackage.SelectedRequest.Name,
                                        e.ResponseDateTime);
                // Returns before the write-item casts, so init requests may be of any request
                // type.
                return true;
            }

            // The save command is handled like an init: it gets an OK entry and returns true
            // without touching any item data.
            if (_SelectedRequestPackage.SelectedRequest.MapCommad.Name == General.CommandConfigurationSave)
            {
                // OK entry for the save, with the response timestamp.
                _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group,
                                        _SelectedRequestPackage.Name,
                                        _SelectedRequestPackage.SelectedRequest.Name,
                                        e.ResponseDateTime);
                // Returning here avoids the `CommandRequestWriteConfigurationItem` casts below.
                return true;
            }
            
            // The selected request must be a `CommandRequestWriteConfigurationItem`, or the casts
            // throw. No item type is passed here, unlike the read path. The Id, position and error
            // details decide what the store records.
            bool result = _Reponses.AddResponseDataWriteConfiguration (_SelectedRequestPackage.SelectedRequest.Group,
                                                          _SelectedRequestPackage.Name,
                                                          ((CommandRequestWriteConfigurationItem)_SelectedRequestPackage.SelectedRequest).Name,
                                                          ((CommandRequestWriteConfigurationItem)_SelectedRequestPackage.SelectedRequest).Position,
                                                          e.ResponseList,
                                                          e.ResponseDateTime,
                                                          ((CommandRequestWriteConfigurationItem)_SelectedRequestPackage.SelectedRequest).Id,
                                                          e.Error,
                                                          e.ErrorDescription,
                                                          e.ErrorType);
            // Returns the store's verdict for this write.
            return result;
        }

        /// <summary>
        /// Handles a hybrid read. It works like the configuration read handler but has no init
        /// short-circuit, so every request that reaches it must be a
        /// `CommandRequestReadConfigurationItem`.
        /// </summary>
        private bool GenResponseForReadHybrid(CompletedAgentEventArgs e)
        {
            // Marks the engine as failed, and the store below still receives the error details.
            if (e.Error == true)
            {
                this._Error = true;
            }
            
            // Passes the item's name, position, Id and item type, together with the error flag,
            // description and type, to the same store method as the configuration read.
            bool result = _Reponses.AddResponseDataReadConfiguration (_SelectedRequestPackage.SelectedRequest.Group,
                                                                      _SelectedRequestPackage.Name,
                                                                      ((CommandRequestReadConfigurationItem)_SelectedRequestPackage.SelectedRequest).Name,
                                                                      ((CommandRequestReadConfigurationItem)_SelectedRequestPackage.SelectedRequest).Position,
                                                                      e.ResponseList,
                                                                      e.ResponseDateTime,
                                                                      ((CommandRequestReadConfigurationItem)_SelectedRequestPackage.SelectedRequest).Id,
                                                                      ((CommandRequestReadConfigurationItem)_SelectedRequestPackage.SelectedRequest).TypeConfigurationItem,
                                                                      e.Error,
                                                                      e.ErrorDescription,
                                                                      e.ErrorType);
            
            // Result as decided by `AddResponseDataReadConfiguration`.
            return result;
        }

        /// <summary>
        /// Handles a hybrid write. Only the save command short-circuits; init command names are not
        /// checked here.
        /// </summary>
        private bool GenResponseForWriteHybrid(CompletedAgentEventArgs e)
        {
            // Raises the shared failure flag.
            if (e.Error == true)
            {
                this._Error = true;
            }

            // Save is acknowledged as OK and returns true, whatever `e.Error` holds.
            if (_SelectedRequestPackage.SelectedRequest.MapCommad.Name == General.CommandConfigurationSave)
            {
                // OK entry with only group, package name, request name and timestamp.
                _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group,
                                        _SelectedRequestPackage.Name,
                                        _SelectedRequestPackage.SelectedRequest.Name,
                                        e.ResponseDateTime);
                // Returning skips the write-item casts.
                return true;
            }
            
            // Every non-save request here must be a `CommandRequestWriteConfigurationItem`. The
            // error details are passed so the store can record a failed write.
            bool result = _Reponses.AddResponseDataWriteConfiguration (_SelectedRequestPackage.SelectedRequest.Group,
                                                          _SelectedRequestPackage.Name,
                                                          ((CommandRequestWriteConfigurationItem)_SelectedRequestPackage.SelectedRequest).Name,
                                                          ((CommandRequestWriteConfigurationItem)_SelectedRequestPackage.SelectedRequest).Position,
                                                          e.ResponseList,
                                                          e.ResponseDateTime,
                                                          ((CommandRequestWriteConfigurationItem)_SelectedRequestPackage.SelectedRequest).Id,
                                                          e.Error,
                                                          e.ErrorDescription,
                                                          e.ErrorType);
            // Returns the store's result for the write.
            return result;
        }
        
        /// <summary>
        /// Handles a setting request. It classifies the request as a read or a write by the Modbus
        /// function byte, then stores an error message, the typed read data or a write
        /// acknowledgement. It returns nothing.
        /// </summary>
        private void GenResponseForSetting(CompletedAgentEventArgs e)
        {

            // A failed setting keeps no device codes. Only a message from the resources, chosen by
            // direction, is stored.
            if (e.Error == true)
            {
                // `General.ModbusReadFunction` is parsed on every call, and `int.Parse` throws if
                // it is not an integer string. `BitConverter.GetBytes` returns bytes in machine
                // order, so on a little-endian machine `[0]` is the lowest byte: a parsed 0x0104
                // gives `{0x04, 0x01, 0, 0}`, and only 0x04 is compared.
                if (_SelectedRequestPackage.SelectedRequest.MapCommad.ModbusMapFunction.Function == BitConverter.GetBytes(int.Parse(General.ModbusReadFunction))[0])
                {
                    // The read-setting error message comes from the resources.
                    _Reponses.AddResponseError (_SelectedRequestPackage.SelectedRequest.Group,
                                                _SelectedRequestPackage.Name,
                                                _SelectedRequestPackage.SelectedRequest.Name,
                                                Resources.ErrorReadSetting,
                                                true, 
                                                e.ResponseDateTime);
                }else
                {
                    // Every function byte other than the read byte is treated as a write, so the
                    // write-setting message is used.
                    _Reponses.AddResponseError (_SelectedRequestPackage.SelectedRequest.Group,
                                                _SelectedRequestPackage.Name,
                                                _SelectedRequestPackage.SelectedRequest.Name,
                                                Resources.ErrorWriteSetting,
                                                true, 
                                                e.ResponseDateTime);
                }
            }else
            {
                // Success path: the same low-byte comparison decides whether typed data is stored
                // or a plain OK.
                if (_SelectedRequestPackage.SelectedRequest.MapCommad.ModbusMapFunction.Function == BitConverter.GetBytes(int.Parse(General.ModbusReadFunction))[0])
                {
                    // The decoding is chosen from the operation of the first read stream only. At
                    // least one stream must exist, or indexing `[0]` throws. An operation code
                    // that matches none of the five cases adds no entry at all.
                    switch (_SelectedRequestPackage.SelectedRequest.MapCommad.ModbusMapCommandReadStreams[0].ModbusMapOperation.Operation)
                    {
                        // Unsigned 32-bit decoding, stored with position and request `Id`.
                        case (int)ModbusMapCommandOperations.OperationUInt32:

                            _Reponses.AddResponseDataUInt32Id (_SelectedRequestPackage.SelectedRequest.Group,
                                                                 _SelectedRequestPackage.Name,
                                                                 _SelectedRequestPackage.SelectedRequest.Name,
                                                                 _SelectedRequestPackage.SelectedRequest.Position,
                                                                 e.ResponseList,
                                                                 e.ResponseDateTime,
                                                                 _SelectedRequestPackage.SelectedRequest.Id);
                            break;
                        // Address-type decoding, stored with position and `Id`.
                        case (int)ModbusMapCommandOperations.OperationIP:

                            _Reponses.AddResponseDataIP (_SelectedRequestPackage.SelectedRequest.Group,
                                                         _SelectedRequestPackage.Name,
                                                         _SelectedRequestPackage.SelectedRequest.Name,
                                                         _SelectedRequestPackage.SelectedRequest.Position,
                                                         e.ResponseList,
                                                         e.ResponseDateTime,
                                                         _SelectedRequestPackage.SelectedRequest.Id);
                            break;
                        // Floating-point decoding, stored with position and `Id`.
                        case (int)ModbusMapCommandOperations.OperationFloat:
                            _Reponses.AddResponseDataFloatId (_SelectedRequestPackage.SelectedRequest.Group,
                                                                 _SelectedRequestPackage.Name,
                                                                 _SelectedRequestPackage.SelectedRequest.Name,
                                                                 _SelectedRequestPackage.SelectedRequest.Position,
                                                                 e.ResponseList,
                                                                 e.ResponseDateTime,
                                                                 _SelectedRequestPackage.SelectedRequest.Id);
                            break;
                            
                        // Signed 32-bit decoding, stored with position and `Id`.
                        case (int)ModbusMapCommandOperations.OperationInt32:
                            _Reponses.AddResponseDataInt32Id (_SelectedRequestPackage.SelectedRequest.Group,
                                                                 _SelectedRequestPackage.Name,
                                                                 _SelectedRequestPackage.SelectedRequest.Name,
                                                                 _SelectedRequestPackage.SelectedRequest.Position,
                                                                 e.ResponseList,
                                                                 e.ResponseDateTime,
                                                                 _SelectedRequestPackage.SelectedRequest.Id);
                            break;
                        // Text decoding, stored with position and `Id`.
                        case (int)ModbusMapCommandOperations.OperationText:
                            _Reponses.AddResponseDataText (_SelectedRequestPackage.SelectedRequest.Group,
                                                             _SelectedRequestPackage.Name,
                                                             _SelectedRequestPackage.SelectedRequest.Name,
                                                             _SelectedRequestPackage.SelectedRequest.Position,
                                                             e.ResponseList,
                                                             e.ResponseDateTime,
                                                             _SelectedRequestPackage.SelectedRequest.Id);
                            break;
                    }
                    
                }else
                {
                    // A successful write adds only an OK entry. Anything the device returned for
                    // the write is not stored.
                    _Reponses.AddResponseOk (_SelectedRequestPackage.SelectedRequest.Group,
                                             _SelectedRequestPackage.Name,
                                             _SelectedRequestPackage.SelectedRequest.Name,
                                             e.ResponseDateTime);
                }
            }
        }
    }
}
