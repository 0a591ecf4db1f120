/*
 * Turns a finished agent exchange into entries in the shared response collection for three
 * oscillography groups and two configuration groups. Each handler picks what to store from the
 * selected package's name and its selected request's name. All handlers read the same shared
 * state: _SelectedRequestPackage says which request just finished, _Reponses receives the result,
 * and _Error is raised on any failed exchange. Index and description requests clear earlier
 * entries, so in each sequence they must finish before the data requests that follow; otherwise
 * entries from a previous run stay mixed in. Each handler returns the slot under which data was
 * stored, or null for acknowledgements and failures.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Infrastructure.Hardware;
using Dalnonia.SICom.Infrastructure.Resources;

namespace Dalnonia.SICom.App.Engine
{
    public partial class SIComEngine : Component
    {
        /// <summary>
        /// Handles a finished request for the OscilloE group. The package name picks the branch:
        /// the oscillography list, the features, the data rows, or a delete that is accepted from
        /// any package. It returns the slot number only when data was stored, and null otherwise.
        /// </summary>
        private int? GenResponseForOscilloE(CompletedAgentEventArgs e)
        {
            // Stays null unless a data-carrying request below stores something; the caller gets no
            // slot for index requests, acknowledgements, deletions or failures.
            int? ret = null;
            // A failed exchange stores one error entry with the fixed oscillography message and
            // ends the method. None of the clearing steps below run, so entries from earlier runs
            // stay in place after a failure.
            if (e.Error)
            {
                // Raised and never lowered here, so one failed request leaves the engine flag set
                // for whatever reads it later.
                _Error = true;
                _Reponses.AddResponseError(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, Properties.Resources.ErrorOscillo, true, e.ResponseDateTime);
            }
            else
            {
                // The three package checks are separate ifs, not else-ifs, so each is tested on
                // every call. Only the branch whose identifier matches the package name acts.
                if (_SelectedRequestPackage.Name == General.IdentifierPackageOscillos)
                {
                    // Clearing happens only on the first index request (position 0). Later index
                    // requests in the same package leave the report entries already collected for
                    // this run untouched.
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloIndex && _SelectedRequestPackage.SelectedRequest.Position == 0)
                    {
                        // Removemos todas las respuestas anteriores del osgrafo.
                        _Reponses.RemoveAll(x => x.Group == DefinitionGroup.OscilloE);
                    }
                    // Report requests come in positions that are paired by the halving below. For
                    // example, positions 1 and 2 both give slot 1, because (1+1)/2 = 1 and (2+1)/2
                    // = 1 in integer division, and positions 3 and 4 both give slot 2.
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloReport)
                    {
                        // Stores the report under the halved slot, so two consecutive positions
                        // write under the same slot number.
                        _Reponses.AddResponseDataOscillo(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, (_SelectedRequestPackage.SelectedRequest.Position + 1) / 2, e.ResponseList, e.ResponseDateTime);
                        // Returns the same halved value used for storage, so the caller sees the
                        // slot and not the raw request position.
                        ret = (_SelectedRequestPackage.SelectedRequest.Position + 1) / 2;
                    }
                }
                // The features sequence is an index, then a feature index, then the feature data,
                // with the package's ActualPosition serving as the slot.
                if (_SelectedRequestPackage.Name == General.IdentifierPackageOscilloFeatures)
                {
                    // Clears by package name, not by group. Starting a features index in this
                    // group also drops feature entries stored earlier for the other oscillography
                    // groups.
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloIndex)
                    {
                        // The removal runs only when at least one entry of this package already
                        // exists. The acknowledgement is added afterwards so that it survives its
                        // own clearing.
                        if (_Reponses.Where(x => x.PackageName == General.IdentifierPackageOscilloFeatures).ToList().Count > 0)
                            _Reponses.RemoveAll(x => x.PackageName == General.IdentifierPackageOscilloFeatures);
                        _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, e.ResponseDateTime);
                    }
                    // A feature index only records an acknowledgement; no data is stored and no
                    // slot is returned.
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloFeatureIndex)
                    {
                        _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, e.ResponseDateTime);
                    }
                    // Feature data is stored under the package's ActualPosition rather than the
                    // request's own position, and that same value is returned.
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloFeature)
                    {
                        _Reponses.AddResponseDataOscilloFeature(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, _SelectedRequestPackage.ActualPosition, e.ResponseList, e.ResponseDateTime);
                        ret = _SelectedRequestPackage.ActualPosition;
                    }
                }
                // Mirrors the features branch for data rows: an index clears the package's
                // entries, a row index acknowledges, and a data row stores under ActualPosition.
                if (_SelectedRequestPackage.Name == General.IdentifierPackageOscilloDataRows)
                {
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloIndex)
                    {
                        if (_Reponses.Where(x => x.PackageName == General.IdentifierPackageOscilloDataRows).ToList().Count > 0)
                            _Reponses.RemoveAll(x => x.PackageName == General.IdentifierPackageOscilloDataRows);
                        _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, e.ResponseDateTime);
                    }
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloDataRowIndex)
                    {
                        _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, e.ResponseDateTime);
                    }
                    // Data rows use the E-specific storage call. That call and the group cleared
                    // at position 0 are the only differences from the F and G handlers.
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloDataRow)
                    {
                        _Reponses.AddResponseDataOscilloDataRowE(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, _SelectedRequestPackage.ActualPosition, e.ResponseList, e.ResponseDateTime);
                        ret = _SelectedRequestPackage.ActualPosition;
                    }
                }
                // Checked regardless of package name, so an oscillography deletion acknowledgement is
                // stored whichever package sent it.
                if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestDeleteOscillos)
                {
                    _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, e.ResponseDateTime);
                }
            }
            // Null here means nothing was stored under a slot on this call. That covers a failure,
            // an acknowledgement, or a request name matching no branch.
            return ret;
        }
        /// <summary>
        /// Same flow as the OscilloE handler, but it clears the OscilloF group and stores reports
        /// and data rows through the F-specific calls. Feature data and acknowledgements use the
        /// same shared calls as the other two groups.
        /// </summary>
        private int? GenResponseForOscilloF(CompletedAgentEventArgs e)
        {
            int? ret = null;
            if (e.Error)
            {
                _Error = true;
                _Reponses.AddResponseError(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, Properties.Resources.ErrorOscillo, true, e.ResponseDateTime);
            }
            else
            {
                if (_SelectedRequestPackage.Name == General.IdentifierPackageOscillos)
                {
                    // The position 0 test limits clearing to the first index request of the list,
                    // as in the E handler.
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloIndex && _SelectedRequestPackage.SelectedRequest.Position == 0)
                    {
                        // Removemos todas las respuestas anteriores del osgrafo.
                        _Reponses.RemoveAll(x => x.Group == DefinitionGroup.OscilloF);
                    }
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloReport)
                    {
                        // The halved slot follows the same pairing as in the E handler: positions
                        // 1 and 2 map to 1, and position 0 maps to 0.
                        _Reponses.AddResponseDataOscilloF(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, (_SelectedRequestPackage.SelectedRequest.Position + 1) / 2, e.ResponseList, e.ResponseDateTime);
                        ret = (_SelectedRequestPackage.SelectedRequest.Position + 1) / 2;
                    }
                }
                // Feature handling is the same for all three groups, including clearing by package
                // name across groups.
                if (_SelectedRequestPackage.Name == General.IdentifierPackageOscilloFeatures)
                {
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloIndex)
                    {
                        if (_Reponses.Where(x => x.PackageName == General.IdentifierPackageOscilloFeatures).ToList().Count > 0)
                            _Reponses.RemoveAll(x => x.PackageName == General.IdentifierPackageOscilloFeatures);
                        _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, e.ResponseDateTime);
                    }
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloFeatureIndex)
                    {
                        _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, e.ResponseDateTime);
                    }
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloFeature)
                    {
                        _Reponses.AddResponseDataOscilloFeature(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, _SelectedRequestPackage.ActualPosition, e.ResponseList, e.ResponseDateTime);
                        ret = _SelectedRequestPackage.ActualPosition;
                    }
                }
                // Data-row entries are cleared by package name, so an index here also removes rows
                // stored for OscilloE or OscilloG.
                if (_SelectedRequestPackage.Name == General.IdentifierPackageOscilloDataRows)
                {
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloIndex)
                    {
                        if (_Reponses.Where(x => x.PackageName == General.IdentifierPackageOscilloDataRows).ToList().Count > 0)
                            _Reponses.RemoveAll(x => x.PackageName == General.IdentifierPackageOscilloDataRows);
                        _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, e.ResponseDateTime);
                    }
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloDataRowIndex)
                    {
                        _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, e.ResponseDateTime);
                    }
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloDataRow)
                    {
                        // Only this call and the report call above are F-specific. The slot is
                        // again the package's ActualPosition.
                        _Reponses.AddResponseDataOscilloDataRowF(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, _SelectedRequestPackage.ActualPosition, e.ResponseList, e.ResponseDateTime);
                        ret = _SelectedRequestPackage.ActualPosition;
                    }
                }
                // Tested outside the package branches, so a delete acknowledgement is stored
                // whatever package issued it. It does not clear any stored entries itself.
                if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestDeleteOscillos)
                {
                    _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, e.ResponseDateTime);
                }
            }
            return ret;
        }
        /// <summary>
        /// Same flow as the other two oscillography handlers, bound to the OscilloG group and its
        /// G-specific storage calls.
        /// </summary>
        private int? GenResponseForOscilloG(CompletedAgentEventArgs e)
        {
            int? ret = null;
            if (e.Error)
            {
                _Error = true;
                // The error text is the fixed oscillography resource message; unlike the
                // configuration handlers, it never uses the device's response content.
                _Reponses.AddResponseError(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, Properties.Resources.ErrorOscillo, true, e.ResponseDateTime);
            }
            else
            {
                if (_SelectedRequestPackage.Name == General.IdentifierPackageOscillos)
                {
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloIndex && _SelectedRequestPackage.SelectedRequest.Position == 0)
                    {
                        // Removemos todas las respuestas anteriores del osgrafo.
                        _Reponses.RemoveAll(x => x.Group == DefinitionGroup.OscilloG);
                    }
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloReport)
                    {
                        // The halved slot pairs consecutive report positions, as in the other
                        // oscillography handlers.
                        _Reponses.AddResponseDataOscilloG(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, (_SelectedRequestPackage.SelectedRequest.Position + 1) / 2, e.ResponseList, e.ResponseDateTime);
                        ret = (_SelectedRequestPackage.SelectedRequest.Position + 1) / 2;
                    }
                }
                if (_SelectedRequestPackage.Name == General.IdentifierPackageOscilloFeatures)
                {
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloIndex)
                    {
                        if (_Reponses.Where(x => x.PackageName == General.IdentifierPackageOscilloFeatures).ToList().Count > 0)
                            _Reponses.RemoveAll(x => x.PackageName == General.IdentifierPackageOscilloFeatures);
                        _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, e.ResponseDateTime);
                    }
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloFeatureIndex)
                    {
                        _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, e.ResponseDateTime);
                    }
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloFeature)
                    {
                        _Reponses.AddResponseDataOscilloFeature(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, _SelectedRequestPackage.ActualPosition, e.ResponseList, e.ResponseDateTime);
                        ret = _SelectedRequestPackage.ActualPosition;
                    }
                }
                if (_SelectedRequestPackage.Name == General.IdentifierPackageOscilloDataRows)
                {
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloIndex)
                    {
                        if (_Reponses.Where(x => x.PackageName == General.IdentifierPackageOscilloDataRows).ToList().Count > 0)
                            _Reponses.RemoveAll(x => x.PackageName == General.IdentifierPackageOscilloDataRows);
                        _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, e.ResponseDateTime);
                    }
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloDataRowIndex)
                    {
                        _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, e.ResponseDateTime);
                    }
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloDataRow)
                    {
                        // Data rows for G are stored under ActualPosition, and that value becomes
                        // the return value below.
                        _Reponses.AddResponseDataOscilloDataRowG(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, _SelectedRequestPackage.ActualPosition, e.ResponseList, e.ResponseDateTime);
                        ret = _SelectedRequestPackage.ActualPosition;
                    }
                }
                // Accepted from any package, as in the E and F handlers.
                if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestDeleteOscillos)
                {
                    _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, e.ResponseDateTime);
                }
            }
            // Null unless a report, feature or data row was stored on this call.
            return ret;
        }
        /// <summary>
        /// Handles a finished request for ConfigurationA. A description request clears the group
        /// and stores a list of unsigned values. A read stores a configuration block under the
        /// request's own position. Init, write and write-confirm store only an entry with the flag
        /// false.
        /// </summary>
        private int? GenResponseForConfigurationA(CompletedAgentEventArgs e)
        {
            int? ret = null;
            if (e.Error)
            {
                _Error = true;
                // On failure, the first response item, if there is one, becomes the error text; an
                // empty response list gives a null message. The indexed access happens only after
                // the count check, so an empty list never reaches it.
                if (e.ResponseList.Count > 0)
                {
                    _Reponses.AddResponseError(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, e.ResponseList[0].ToString(), true, e.ResponseDateTime);
                }
                else
                {
                    _Reponses.AddResponseError(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, null, true, e.ResponseDateTime);
                }
            }
            else
            {
                // The description request starts a ConfigurationA run: every earlier entry of the
                // group is removed before the new list is added, so the list survives the
                // clearing.
                if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestConfigurationDescription)
                {
                    _Reponses.RemoveAll(x => x.Group == DefinitionGroup.ConfigurationA);
                    // Stored with a null slot; the description is not indexed and returns no
                    // position.
                    _Reponses.AddResponseDataListUInt32(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, null, e.ResponseList, e.ResponseDateTime);
                }
                if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestConfigurationInit)
                {
                    // Init is recorded through the error call with a null message and the flag
                    // false, the reverse of the true passed on the failure path.
                    _Reponses.AddResponseError(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, null, false, e.ResponseDateTime);
                }
                // The request names are built by joining a read or write identifier, a separator,
                // and the request name, so comparisons need that exact combined string.
                if (_SelectedRequestPackage.SelectedRequest.Name == General.IdentifierRead + General.SeparatorForName + General.RequestConfiguration)
                {
                    // Unlike the oscillography reports, the request's Position is used unchanged
                    // as the slot. For example, position 3 stores and returns 3.
                    _Reponses.AddResponseDataConfiguration(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, _SelectedRequestPackage.SelectedRequest.Position, e.ResponseList, e.ResponseDateTime);
                    ret = _SelectedRequestPackage.SelectedRequest.Position;
                }
                // Write and write-confirm store only a flagged entry with no data and return null.
                if (_SelectedRequestPackage.SelectedRequest.Name == General.IdentifierWrite + General.SeparatorForName + General.RequestConfigurationWrite)
                {
                    _Reponses.AddResponseError(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, null, false, e.ResponseDateTime);
                }
                if (_SelectedRequestPackage.SelectedRequest.Name == General.IdentifierWrite + General.SeparatorForName + General.RequestConfigurationWriteConfirm)
                {
                    _Reponses.AddResponseError(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, null, false, e.ResponseDateTime);
                }
            }
            // Non-null only after a configuration read stored a block.
            return ret;
        }
        /// <summary>
        /// Handles a finished request for ConfigurationB. It differs from the A handler in where
        /// clearing happens: a description is appended without clearing, and the memory read wipes
        /// the group instead.
        /// </summary>
        private int? GenResponseForConfigurationB(CompletedAgentEventArgs e)
        {
            int? ret = null;
            if (e.Error)
            {
                _Error = true;
                if (e.ResponseList.Count > 0)
                {
                    // As in the A handler, the first response item becomes the error text when
                    // present.
                    _Reponses.AddResponseError(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, e.ResponseList[0].ToString(), true, e.ResponseDateTime);
                }
                else
                {
                    _Reponses.AddResponseError(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, null, true, e.ResponseDateTime);
                }
            }
            else
            {
                // No clearing here, so descriptions from earlier runs stay until a memory read
                // clears the group.
                if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestConfigurationDescription)
                {
                    _Reponses.AddResponseDataListUInt32(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, null, e.ResponseList, e.ResponseDateTime);
                }
                if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestConfigurationInit)
                {
                    _Reponses.AddResponseError(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, null, false, e.ResponseDateTime);
                }
                // A memory read removes every ConfigurationB entry and then stores signed values.
                // Its slot is the request position, and the request Id is also passed to storage.
                if (_SelectedRequestPackage.SelectedRequest.Name == General.IdentifierRead + General.SeparatorForName + General.IdentifierPackageConfigurationMemory)
                {
                    _Reponses.RemoveAll(x => x.Group == DefinitionGroup.ConfigurationB);
                    _Reponses.AddResponseDataInt32(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, _SelectedRequestPackage.SelectedRequest.Position, e.ResponseList, e.ResponseDateTime, _SelectedRequestPackage.SelectedRequest.Id);
                    // Returns the raw request position; a later configuration read in the same
                    // call sequence returns its own position the same way.
                    ret = _SelectedRequestPackage.SelectedRequest.Position;
                }
                // A configuration read replaces only the block at its position; blocks at other
                // positions from earlier runs stay until the next memory read.
                if (_SelectedRequestPackage.SelectedRequest.Name == General.IdentifierRead + General.SeparatorForName + General.RequestConfiguration)
                {
                    _Reponses.AddResponseDataConfiguration(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, _SelectedRequestPackage.SelectedRequest.Position, e.ResponseList, e.ResponseDateTime);
                    ret = _SelectedRequestPackage.SelectedRequest.Position;
                }
                // Write and write-confirm record only a flag-false entry, as in the A handler.
                if (_SelectedRequestPackage.SelectedRequest.Name == General.IdentifierWrite + General.SeparatorForName + General.RequestConfigurationWrite)
                {
                    _Reponses.AddResponseError(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, null, false, e.ResponseDateTime);
                }
                if (_SelectedRequestPackage.SelectedRequest.Name == General.IdentifierWrite + General.SeparatorForName + General.RequestConfigurationWriteConfirm)
                {
                    _Reponses.AddResponseError(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, null, false, e.ResponseDateTime);
                }
            }
            // Non-null after either a memory read or a configuration read; null for descriptions,
            // init, writes and failures.
            return ret;
        }
    }
}
