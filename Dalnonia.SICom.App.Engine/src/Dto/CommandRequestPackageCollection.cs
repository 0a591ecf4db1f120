/*
 * Builds ordered lists of equipment command requests, one list per package, from an EquipmentData
 * description. Each builder names the package, records the once flag and resets the current repeat
 * to 1. It then creates CommandRequest objects for date-time, maneuver, info, measures, states,
 * simulation or configuration commands, appending only those whose MapCommandFound is true
 * (maneuver requests excepted). Every appended request takes the next value of a shared running
 * key, so keys follow insertion order across all calls on the same instance. A successful builder
 * points _SelectedCommandRequest at the element at _PositionRequest and sets IsEnabled, except
 * that configuration write packages stay disabled until an update call with isConfirm true. Bool
 * builders report whether every expected request mapped, and int builders return the resulting
 * count.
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
		/// Set only by the two-argument constructor; the builders below work from the EquipmentData
		/// passed to each call instead.
		/// </summary>
		private EquipmentData _EquipmentData;
		/// <summary>
		/// Running key handed to each request as it is appended, then incremented; on a fresh
		/// instance the first request gets 0, the next 1, and so on. None of the builders here
		/// reset it, so two builder calls on one instance keep numbering on from where the first
		/// stopped.
		/// </summary>
		private int _Key;
		/// <summary>
		/// Request the package currently points at; each builder or update that reaches its
		/// selection branch sets it to the element at _PositionRequest.
		/// </summary>
		private CommandRequest _SelectedCommandRequest;
		/// <summary>
		/// Index used to pick _SelectedCommandRequest. It must be below Count when a builder
		/// reaches its selection step, or the list indexer throws ArgumentOutOfRangeException.
		/// </summary>
		private int _PositionRequest;
		/// <summary>
		/// Copy of the once argument from the latest builder call; each builder overwrites it.
		/// </summary>
		private bool _IsOnce;
		/// <summary>
		/// Starts at 1, the same value every builder gives RequestCurrentRepeat.
		/// </summary>
		private int _RequestTotalRepeat = 1;
		private int _ActualPosition;

		/// <summary>
		/// Starts false in both constructors and becomes true when a builder finishes with a
		/// selectable request; the configuration write add builders set it false and their update
		/// counterparts set it to isConfirm.
		/// </summary>
		public bool IsEnabled { get; set; }
		public bool Stop { get; set; }
		public DefinitionGroup Group { get; set; }

		/// <summary>
		/// Creates an empty, disabled, not-stopped package for the given group; the builders then
		/// fill it.
		/// </summary>
		public CommandRequestPackageCollection(DefinitionGroup group)
		{
			IsEnabled = false;
			Stop = false;
			Group = group;
		}

		public CommandRequestPackageCollection(DefinitionGroup group, EquipmentData equipmentData)
		{
			_EquipmentData = equipmentData;
			IsEnabled = false;
			Stop = false;
			Group = group;
		}

		/// <summary>
		/// Builds a single read request for the equipment date and time, named from the read
		/// identifier, the separator and the date-time request name. Returns true only when that
		/// request mapped and is the sole element, so calling it on a collection that already holds
		/// requests returns false even though the new request was appended.
		/// </summary>
		public bool AddPackageReadDateTime(string packageName, EquipmentData equipmentData, bool once)
		{
			if (equipmentData == null) { throw new ArgumentNullException("equipmentData"); }
			bool returnValue = true;
			// Shared prologue of every builder: the package name, the once flag and a current
			// repeat of 1 are overwritten before any request is created, so they hold even when
			// nothing maps.
			this.Name = packageName;
			this._IsOnce = once;
			this.RequestCurrentRepeat = 1;

			//----DATE-TIME
			CommandRequest dateTime = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.DateTime,
	General.IdentifierRead + General.SeparatorForName + General.RequestDateTime, General.CommandDateTimeRead,
	equipmentData.MapModbusVersionId, false, equipmentData);
			// A request whose command is absent from the equipment's Modbus map is dropped instead
			// of appended, and it consumes no key.
			if (dateTime.MapCommandFound)
			{
				dateTime.Key = this._Key;
				this._Key++;
				this.Add(dateTime);
			}

			// On failure neither the selection nor IsEnabled is touched, leaving whatever an
			// earlier call set.
			if (this.Count == 1)
			{
				this._SelectedCommandRequest = this[this._PositionRequest];
				this.IsEnabled = true;
			}
			else { returnValue = false; }

			return returnValue;
		}
		/// <summary>
		/// Builds a single write request that sets the equipment clock, using customDateTime when
		/// given and the local current time otherwise. Success follows the same one-element rule as
		/// the read variant.
		/// </summary>
		public bool AddPackageWriteDateTime(string packageName, EquipmentData equipmentData, bool once, DateTime? customDateTime)
		{
			if (equipmentData == null) { throw new ArgumentNullException("equipmentData"); }
			bool returnValue = true;
			this.Name = packageName;
			this._IsOnce = once;
			this.RequestCurrentRepeat = 1;
			DateTime dt = customDateTime ?? DateTime.Now;

			// Formats as year/month/day#hour:minute:second with no zero padding, so a time of
			// 9:07:03 contributes 9:7:3 after the #.
			string dateTimeString = dt.Year.ToString() + "/" + dt.Month.ToString() + "/" + dt.Day.ToString() + "#" + dt.Hour.ToString() + ":" + dt.Minute.ToString() + ":" + dt.Second.ToString();

			//----DATE-TIME
			CommandRequest dateTime = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.DateTime,
	General.IdentifierWrite + General.SeparatorForName + General.RequestDateTime, General.CommandDateTimeWrite,
	equipmentData.MapModbusVersionId, true, dateTimeString, equipmentData);
			if (dateTime.MapCommandFound)
			{
				dateTime.Key = this._Key;
				this._Key++;
				this.Add(dateTime);
			}

			if (this.Count == 1)
			{
				this._SelectedCommandRequest = this[this._PositionRequest];
				this.IsEnabled = true;
			}
			else { returnValue = false; }

			return returnValue;
		}

		/// <summary>
		/// Builds a select request followed by a confirm request, both carrying the maneuver number
		/// as data, and returns the resulting count. The select request is appended first, so it
		/// takes the lower key and sits ahead of the confirm request.
		/// </summary>
		public int AddPackageManeuver(string packageName, EquipmentData equipmentData, bool once, int maneuver)
		{
			if (equipmentData == null) { throw new ArgumentNullException("equipmentData"); }
			this.Name = packageName;
			this._IsOnce = once;
			this.RequestCurrentRepeat = 1;
			//----MANEUVER - SELECT
			CommandRequest maneuverSelect = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.Maneuver,
	General.RequestSelectManeuver, General.CommandSelectManeuver, equipmentData.MapModbusVersionId, true,(object)maneuver,equipmentData);
			// Unlike the other builders, these two requests are appended without checking
			// MapCommandFound, so the count grows by two on every call.
			maneuverSelect.Key = this._Key;
			this._Key++;
			this.Add(maneuverSelect);
			//----MANEUVER - CONFIRM
			CommandRequest maneuverConfirm = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.Maneuver,
	General.RequestConfirmManeuver, General.CommandConfirmManeuver, equipmentData.MapModbusVersionId, true, (object)maneuver, equipmentData);
			maneuverConfirm.Key = this._Key;
			this._Key++;
			this.Add(maneuverConfirm);

			// Always true here after the two appends; selection and enabling happen even if
			// neither command mapped.
			if (this.Count > 0)
			{
				this._SelectedCommandRequest = this[this._PositionRequest];
				this.IsEnabled = true;
			}
			return this.Count;
		}
		/// <summary>
		/// Builds one request for the equipment name in the GeneralInfo group, with the same
		/// single-element success rule as the date-time builders.
		/// </summary>
		public bool AddPackageGeneralInfo(string packageName, EquipmentData equipmentData, bool once)
		{
			if (equipmentData == null) { throw new ArgumentNullException("equipmentData"); }
			bool returnValue = true;
			this.Name = packageName;
			this._IsOnce = once;
			this.RequestCurrentRepeat = 1;
			//----EQUIPMENT NAME
			CommandRequest generalInfoEquipmentName = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.GeneralInfo,
  General.RequestEquipmentName, General.CommandEquipmentName, equipmentData.MapModbusVersionId, true, equipmentData);
			if (generalInfoEquipmentName.MapCommandFound)
			{
				generalInfoEquipmentName.Key = this._Key;
				this._Key++;
				this.Add(generalInfoEquipmentName);
			}

			if (this.Count == 1)
			{
				this._SelectedCommandRequest = this[this._PositionRequest];
				this.IsEnabled = true;
			}
			else { returnValue = false; }

			return returnValue;
		}
		/// <summary>
		/// Same shape as AddPackageGeneralInfo, but requests the equipment alias under the
		/// GeneralInfoAlias group.
		/// </summary>
		public bool AddPackageGeneralInfoAlias(string packageName, EquipmentData equipmentData, bool once)
		{
			if (equipmentData == null) { throw new ArgumentNullException("equipmentData"); }
			bool returnValue = true;
			this.Name = packageName;
			this._IsOnce = once;
			this.RequestCurrentRepeat = 1;
			//----EQUIPMENT ALIAS
			CommandRequest generalInfoEquipmentAlias = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.GeneralInfoAlias,
	General.RequestEquipmentAlias, General.CommandEquipmentAlias, equipmentData.MapModbusVersionId, true, equipmentData);
			if (generalInfoEquipmentAlias.MapCommandFound)
			{
				generalInfoEquipmentAlias.Key = this._Key;
				this._Key++;
				this.Add(generalInfoEquipmentAlias);
			}

			if (this.Count == 1)
			{
				this._SelectedCommandRequest = this[this._PositionRequest];
				this.IsEnabled = true;
			}
			else { returnValue = false; }

			return returnValue;
		}
		/// <summary>
		/// Same single-request pattern for the serial number under the Serial group.
		/// </summary>
		public bool AddPackageSerial(string packageName, EquipmentData equipmentData, bool once)
		{
			if (equipmentData == null) { throw new ArgumentNullException("equipmentData"); }
			bool returnValue = true;
			this.Name = packageName;
			this._IsOnce = once;
			this.RequestCurrentRepeat = 1;

			//----SERIAL
			CommandRequest informationSerial = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.Serial,
	General.RequestSerialNumber, General.CommandSerialNumber, equipmentData.MapModbusVersionId, true, equipmentData);
			if (informationSerial.MapCommandFound)
			{
				informationSerial.Key = this._Key;
				this._Key++;
				this.Add(informationSerial);
			}

			if (this.Count == 1)
			{
				this._SelectedCommandRequest = this[this._PositionRequest];
				this.IsEnabled = true;
			}
			else { returnValue = false; }

			return returnValue;
		}
		/// <summary>
		/// Single identifier request whose command comes from the equipment's IdentifierSettingItem
		/// rather than a fixed constant, and which passes once through as the constructor flag
		/// where the info builders pass true.
		/// </summary>
		public bool AddPackageIdentifier(string packageName, EquipmentData equipmentData, bool once)
		{
			if (equipmentData == null) { throw new ArgumentNullException("equipmentData"); }
			bool returnValue = true;
			this.Name = packageName;
			this._IsOnce = once;
			this.RequestCurrentRepeat = 1;
			//----IDENTIFIER
			CommandRequest locationIdentifier = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.Identifier,
  General.RequestEquipmentIdentifier, equipmentData.IdentifierSettingItem,
  equipmentData.MapModbusVersionId, once, equipmentData);
			if (locationIdentifier.MapCommandFound)
			{
				locationIdentifier.Key = this._Key;
				this._Key++;
				this.Add(locationIdentifier);
			}

			if (this.Count == 1)
			{
				this._SelectedCommandRequest = this[this._PositionRequest];
				this.IsEnabled = true;
			}
			else { returnValue = false; }

			return returnValue;
		}
		/// <summary>
		/// Builds one read request per entry of equipmentData.Measures, in that order, keeping only
		/// mapped ones. Returns true only when every measure mapped.
		/// </summary>
		public bool AddPackageMeasures(string packageName, EquipmentData equipmentData, bool once)
		{
			if (equipmentData == null) { throw new ArgumentNullException("equipmentData"); }
			bool returnValue = true;
			this.Name = packageName;
			this._IsOnce = once;
			this.RequestCurrentRepeat = 1;
			foreach (var measure in equipmentData.Measures)
			{
				//----MEASURE
				CommandRequest measureCommandRequest = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.Measure, measure, equipmentData.MapModbusVersionId, false, equipmentData);
				if (measureCommandRequest.MapCommandFound)
				{
					measureCommandRequest.Key = this._Key;
					this._Key++;
					this.Add(measureCommandRequest);
				}
			}

			// Example: 3 measures with one unmapped give Count 2, not 3, so it returns false while
			// keeping the 2 requests. On an empty collection with no measures, Count 0 equals 0
			// and indexing the empty list throws ArgumentOutOfRangeException.
			if (this.Count == equipmentData.Measures.Count)
			{
				this._SelectedCommandRequest = this[this._PositionRequest];
				this.IsEnabled = true;
			}
			else { returnValue = false; }

			return returnValue;

		}
		/// <summary>
		/// Same as AddPackageMeasures over equipmentData.MeasuresGroup under the MeasureB group;
		/// success needs one mapped request per group entry.
		/// </summary>
		public bool AddPackageMeasuresB(string packageName, EquipmentData equipmentData, bool once)
		{
			if (equipmentData == null) { throw new ArgumentNullException("equipmentData"); }
			bool returnValue = true;
			this.Name = packageName;
			this._IsOnce = once;
			this.RequestCurrentRepeat = 1;

			foreach (var measureGroup in equipmentData.MeasuresGroup)
			{
				//----MEASURE GROUP
				CommandRequest measureGroupCommandRequest = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.MeasureB,
	measureGroup, equipmentData.MapModbusVersionId, false, equipmentData);
				if (measureGroupCommandRequest.MapCommandFound)
				{
					measureGroupCommandRequest.Key = this._Key;
					this._Key++;
					this.Add(measureGroupCommandRequest);
				}
			}

			if (this.Count == equipmentData.MeasuresGroup.Count)
			{
				this._SelectedCommandRequest = this[this._PositionRequest];
				this.IsEnabled = true;
			}
			else { returnValue = false; }

			return returnValue;

		}
		/// <summary>
		/// Builds one read request per state, skipping states whose CommandName is "-".
		/// </summary>
		public bool AddPackageStates(string packageName, EquipmentData equipmentData, bool once)
		{
			if (equipmentData == null) { throw new ArgumentNullException("equipmentData"); }
			bool returnValue = true;
			this.Name = packageName;
			this._IsOnce = once;
			this.RequestCurrentRepeat = 1;
			foreach (var state in equipmentData.States)
			{
				// A "-" command name marks a state that is neither requested nor counted in the
				// success check below.
				if (state.CommandName != "-")
				{
					//----STATE
					CommandRequest stateCommandRequest = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.State, state, equipmentData.MapModbusVersionId, false, equipmentData);
					if (stateCommandRequest.MapCommandFound)
					{
						stateCommandRequest.Key = this._Key;
						this._Key++;
						this.Add(stateCommandRequest);
					}
				}
			}

			// Expected size is the number of non-"-" states, so 5 states with one "-" need 4
			// mapped requests for true.
			if (this.Count == equipmentData.States.Where(x => x.CommandName != "-").Count())
			{
				this._SelectedCommandRequest = this[this._PositionRequest];
				this.IsEnabled = true;
			}
			else { returnValue = false; }

			return returnValue;
		}
		/// <summary>
		/// Mirror of AddPackageStates over equipmentData.StatesGroup under the StateB group, with
		/// the same "-" skip and count rule.
		/// </summary>
		public bool AddPackageStatesB(string packageName, EquipmentData equipmentData, bool once)
		{
			if (equipmentData == null) { throw new ArgumentNullException("equipmentData"); }
			bool returnValue = true;
			this.Name = packageName;
			this._IsOnce = once;
			this.RequestCurrentRepeat = 1;
			foreach (var stateGroup in equipmentData.StatesGroup)
			{
				if (stateGroup.CommandName != "-")
				{

					//----STATE GROUP
					CommandRequest stateGroupCommandRequest = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.StateB, stateGroup, equipmentData.MapModbusVersionId, false, equipmentData);
					if (stateGroupCommandRequest.MapCommandFound)
					{
						stateGroupCommandRequest.Key = this._Key;
						this._Key++;
						this.Add(stateGroupCommandRequest);
					}
				}
			}

			if (this.Count == equipmentData.StatesGroup.Where(x => x.CommandName != "-").Count())
			{
				this._SelectedCommandRequest = this[this._PositionRequest];
				this.IsEnabled = true;
			}
			else { returnValue = false; }

			return returnValue;

		}
		

		//---------------------------------------------------------------
		//----------------------SIMULACION SOLO A------------------------
		//---------------------------------------------------------------

		public int AddPackageWriteMeasureSimulationA(string packageName, EquipmentData equipmentData, Measure measure, bool once, object data)
		{
			// Builds a write request for simulating one measure under SimulationMeasureA, carrying
			// data. The request is created only when the measure has both a simulation write
			// command and a simulation Modbus address. The measure itself must not be null,
			// because it is dereferenced without a check. Returns the count, so 0 on an empty
			// collection means nothing was queued.
			if (equipmentData == null) { throw new ArgumentNullException("equipmentData"); }
			this.Name = packageName;
			this._IsOnce = once;
			this.RequestCurrentRepeat = 1;
			if (measure.CommandWriteSimulation != null)
			{
				if (measure.ModbusAdressSimulation != null)
				{
					CommandRequest simulationMeasureWrite = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.SimulationMeasureA,
		measure, equipmentData.MapModbusVersionId, once, data, equipmentData);
					if (simulationMeasureWrite.MapCommandFound)
					{
						simulationMeasureWrite.Key = this._Key;
						this._Key++;
						this.Add(simulationMeasureWrite);
					}
				}
			}

			if (this.Count > 0)
			{
				this._SelectedCommandRequest = this[this._PositionRequest];
				this.IsEnabled = true;
			}
			return this.Count();
		}

		/// <summary>
		/// Adds or refreshes the simulation write for one measure without resetting the package
		/// name, once flag or repeat. A request whose Id equals measure.Id gets its Data replaced
		/// in place and keeps its key. Otherwise a new request is built and appended as in
		/// AddPackageWriteMeasureSimulationA; equipmentData is dereferenced only on that path and
		/// must then be non-null.
		/// </summary>
		public int UpdatePackageWriteMeasureSimulationA(EquipmentData equipmentData, Measure measure, bool once, object data)
		{
			if (measure.CommandWriteSimulation != null)
			{
				if (measure.ModbusAdressSimulation != null)
				{
					CommandRequest requestFound = this.Where(x => x.Id == measure.Id).FirstOrDefault();
					if (requestFound == null)
					{
						CommandRequest cr = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.SimulationMeasureA,
							measure, equipmentData.MapModbusVersionId, once, data, equipmentData);
						if (cr.MapCommandFound)
						{
							cr.Key = this._Key;
							this._Key++;
							this.Add(cr);
						}
					}
					else
					{
						// Only Data changes, so repeated calls for the same measure never add a
						// second entry once the first one mapped.
						requestFound.Data = data;
					}
				}
			}

			if (this.Count > 0)
			{
				this._SelectedCommandRequest = this[this._PositionRequest];
				this.IsEnabled = true;
			}

			return this.Count();

		}

		/// <summary>
		/// State counterpart of AddPackageWriteMeasureSimulationA: requires the state's simulation
		/// write command and simulation address, builds under SimulationStateA and returns the
		/// count.
		/// </summary>
		public int AddPackageWriteStateSimulationA(string packageName, EquipmentData equipmentData, State state, bool once, object data)
		{
			if (equipmentData == null) { throw new ArgumentNullException("equipmentData"); }
			this.Name = packageName;
			this._IsOnce = once;
			this.RequestCurrentRepeat = 1;
			if (state.CommandWriteSimulation != null)
			{
				if (state.ModbusAdressSimulation != null)
				{
					CommandRequest simulationStatesWrite = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.SimulationStateA,
		state, equipmentData.MapModbusVersionId, once, data, equipmentData);
					if (simulationStatesWrite.MapCommandFound)
					{
						simulationStatesWrite.Key = this._Key;
						this._Key++;
						this.Add(simulationStatesWrite);
					}
				}
			}

			if (this.Count > 0)
			{
				this._SelectedCommandRequest = this[this._PositionRequest];
				this.IsEnabled = true;
			}
			return this.Count();
		}

		/// <summary>
		/// State counterpart of UpdatePackageWriteMeasureSimulationA: replaces Data on a request
		/// whose Id equals state.Id, or appends a new mapped one.
		/// </summary>
		public int UpdatePackageWriteStateSimulationA(EquipmentData equipmentData, State state, bool once, object data)
		{
			if (state.CommandWriteSimulation != null)
			{
				if (state.ModbusAdressSimulation != null)
				{
					CommandRequest requestFound = this.Where(x => x.Id == state.Id).FirstOrDefault();
					if (requestFound == null)
					{
						CommandRequest cr = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.SimulationStateA,
							state, equipmentData.MapModbusVersionId, once, data, equipmentData);
						if (cr.MapCommandFound)
						{
							cr.Key = this._Key;
							this._Key++;
							this.Add(cr);
						}
					}
					else
					{
						requestFound.Data = data;
					}
				}
			}

			if (this.Count > 0)
			{
				this._SelectedCommandRequest = this[this._PositionRequest];
				this.IsEnabled = true;
			}

			return this.Count();
		}

		/// <summary>
		/// Builds the single request that stops simulation, carrying data and the once flag; on an
		/// empty collection it returns 1 when the command mapped and 0 when not.
		/// </summary>
		public int AddPackageWriteStopSimulation(string packageName, EquipmentData equipmentData, bool once, object data)
		{
			if (equipmentData == null) { throw new ArgumentNullException("equipmentData"); }
			this.Name = packageName;
			this._IsOnce = once;
			this.RequestCurrentRepeat = 1;
			//----STOP SIMULATION
			CommandRequest simulationStopRequest = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.SimulationStop,
	General.RequestStopSimulation, General.CommandStopSimulation, equipmentData.MapModbusVersionId, once, data, equipmentData);
			if (simulationStopRequest.MapCommandFound)
			{
				simulationStopRequest.Key = this._Key;
				this._Key++;
				this.Add(simulationStopRequest);
			}

			if (this.Count > 0)
			{
				this._SelectedCommandRequest = this[this._PositionRequest];
				this.IsEnabled = true;
			}
			return this.Count();
		}

		//-------------------------------------------------------------
		//-----------------CONFIGURACION SOLO A------------------------
		//-------------------------------------------------------------

		public int AddPackageReadLogicConfigurationsA(string packageName, EquipmentData equipmentData, bool once)
		{
			// Builds read requests for the logic configuration items of every atom configuration
			// under ConfigurationLogicA, walking the configurations and then their items in order.
			if (equipmentData == null) { throw new ArgumentNullException("equipmentData"); }
			this.Name = packageName;
			this._IsOnce = once;
			this.RequestCurrentRepeat = 1;

			foreach (var config in equipmentData.ConfigurationsAtom)
			{
				foreach (var atomItem in config.ConfigurationAtomItems)
				{
					// Items without a read command name, or with address 0, are skipped before any
					// request is built.
					if (atomItem.CommandNameRead != null && atomItem.Address !=0)
					{
						//--config.ConfigurationAtomItems
						CommandRequest confRequest = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.ConfigurationLogicA,
							atomItem, equipmentData.MapModbusVersionId, once, equipmentData);

						if (confRequest.MapCommandFound)
						{
							confRequest.Key = this._Key;
							this._Key++;
							this.Add(confRequest);
						}
					}
				}
				
			}

			if (this.Count > 0)
			{
				this._SelectedCommandRequest = this[this._PositionRequest];
				this.IsEnabled = true;
			}
			

			return this.Count();

		}

		/// <summary>
		/// Builds the write request for one logic configuration item, passing false as the
		/// constructor's final flag, and leaves the package disabled. equipmentData and logic are
		/// both dereferenced directly and must be non-null.
		/// </summary>
		public int AddPackageWriteLogicConfigurationsA(string packageName, EquipmentData equipmentData, ConfigurationAtomItem logic, bool once, object data)
		{
			this.Name = packageName;
			this._IsOnce = once;
			this.RequestCurrentRepeat = 1;
			
			if (logic.CommandNameWrite != null && logic.Address != 0)
			{
				//--config.ConfigurationAtomItems
				CommandRequest confRequest = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.ConfigurationLogicA,
					logic, equipmentData.MapModbusVersionId, once, data, equipmentData,false);

				if (confRequest.MapCommandFound)
				{
					confRequest.Key = this._Key;
					this._Key++;
					this.Add(confRequest);
				}
			}
			

			if (this.Count > 0)
			{
				this._SelectedCommandRequest = this[this._PositionRequest];
				// Write packages stay disabled here; UpdatePackageWriteLogicConfigurationsA with
				// isConfirm true is the call in this class that enables one.
				this.IsEnabled = false;
			}
			

			return this.Count();

		}

		/// <summary>
		/// Appends another logic write request built with isConfirm as the constructor's final
		/// flag, then sets IsEnabled to isConfirm whenever the collection is non-empty. After
		/// AddPackageWriteLogicConfigurationsA leaves the package disabled, calling this with
		/// isConfirm true appends the request and enables the package.
		/// </summary>
		public int UpdatePackageWriteLogicConfigurationsA(EquipmentData equipmentData, ConfigurationAtomItem logic, bool once, object data, bool isConfirm)
		{

			// Stricter than the add variant: it also requires a confirm command name and non-null
			// data. If this check fails on a non-empty collection, IsEnabled still follows
			// isConfirm below.
			if (logic.CommandNameWrite != null && logic.CommandNameConfirm != null && logic.Address != 0 && data != null)
			{
				//--config.ConfigurationAtomItems
				CommandRequest confRequest = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.ConfigurationLogicA,
					logic, equipmentData.MapModbusVersionId, once, data, equipmentData,isConfirm);

				if (confRequest.MapCommandFound)
				{
					confRequest.Key = this._Key;
					this._Key++;
					this.Add(confRequest);
				}
			}

			if (this.Count > 0)
			{
				this._SelectedCommandRequest = this[this._PositionRequest];
				if (!isConfirm)
				{this.IsEnabled = false;}
				else { this.IsEnabled = true; }
				
			}


			return this.Count();

		}

		//-------------------------------------------------------------
		//-----------------CONFIGURACION SOLO B------------------------
		//-------------------------------------------------------------

		public int AddPackageReadLogicConfigurationsB(string packageName, EquipmentData equipmentData, bool once)
		{
			// Same traversal and skip rule as AddPackageReadLogicConfigurationsA over the same
			// ConfigurationsAtom items, but the requests are built under ConfigurationLogicB.
			if (equipmentData == null) { throw new ArgumentNullException("equipmentData"); }
			this.Name = packageName;
			this._IsOnce = once;
			this.RequestCurrentRepeat = 1;

			foreach (var config in equipmentData.ConfigurationsAtom)
			{
				foreach (var atomItem in config.ConfigurationAtomItems)
				{
					if (atomItem.CommandNameRead != null && atomItem.Address != 0)
					{
						//--config.ConfigurationAtomItems
						CommandRequest confRequest = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.ConfigurationLogicB,
							atomItem, equipmentData.MapModbusVersionId, once, equipmentData);

						if (confRequest.MapCommandFound)
						{
							confRequest.Key = this._Key;
							this._Key++;
							this.Add(confRequest);
						}
					}
				}

			}

			if (this.Count > 0)
			{
				this._SelectedCommandRequest = this[this._PositionRequest];
				this.IsEnabled = true;
			}


			return this.Count();

		}

		/// <summary>
		/// ConfigurationLogicB counterpart of AddPackageWriteLogicConfigurationsA; the package is
		/// left disabled.
		/// </summary>
		public int AddPackageWriteLogicConfigurationsB(string packageName, EquipmentData equipmentData, ConfigurationAtomItem logic, bool once, object data)
		{
			this.Name = packageName;
			this._IsOnce = once;
			this.RequestCurrentRepeat = 1;

			if (logic.CommandNameWrite != null && logic.Address != 0)
			{
				//--config.ConfigurationAtomItems
				CommandRequest confRequest = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.ConfigurationLogicB,
					logic, equipmentData.MapModbusVersionId, once, data, equipmentData, false);

				if (confRequest.MapCommandFound)
				{
					confRequest.Key = this._Key;
					this._Key++;
					this.Add(confRequest);
				}
			}


			if (this.Count > 0)
			{
				this._SelectedCommandRequest = this[this._PositionRequest];
				this.IsEnabled = false;
			}


			return this.Count();

		}

		/// <summary>
		/// ConfigurationLogicB counterpart of UpdatePackageWriteLogicConfigurationsA, with the same
		/// guard and the same rule that IsEnabled follows isConfirm.
		/// </summary>
		public int UpdatePackageWriteLogicConfigurationsB(EquipmentData equipmentData, ConfigurationAtomItem logic, bool once, object data, bool isConfirm)
		{

			if (logic.CommandNameWrite != null && logic.CommandNameConfirm != null && logic.Address != 0 && data != null)
			{
				//--config.ConfigurationAtomItems
				CommandRequest confRequest = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.ConfigurationLogicB,
					logic, equipmentData.MapModbusVersionId, once, data, equipmentData, isConfirm);

				if (confRequest.MapCommandFound)
				{
					confRequest.Key = this._Key;
					this._Key++;
					this.Add(confRequest);
				}
			}

			if (this.Count > 0)
			{
				this._SelectedCommandRequest = this[this._PositionRequest];
				if (!isConfirm)
				{ this.IsEnabled = false; }
				else { this.IsEnabled = true; }

			}


			return this.Count();

		}

		//-------------------------------------------------------------
		//-----------------CONFIGURACION DE ESTADOS--------------------
		//-------------------------------------------------------------


		public int AddPackageReadStateConfigurationsA(string packageName, EquipmentData equipmentData, bool once)
		{
			// Builds one read request under ConfigurationStateA for each state that has both a
			// configuration read command name and a configuration Modbus address, and returns the
			// count.
			if (equipmentData == null) { throw new ArgumentNullException("equipmentData"); }
			this.Name = packageName;
			this._IsOnce = once;
			this.RequestCurrentRepeat = 1;

			foreach (var state in equipmentData.States)
			{
				if (state.CommandReadConfigName != null)
				{
					if (state.ModbusAdressConfig != null)
					{
						CommandRequest confRequest = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.ConfigurationStateA,
							state, equipmentData.MapModbusVersionId, once, equipmentData);

						if (confRequest.MapCommandFound)
						{
							confRequest.Key = this._Key;
							this._Key++;
							this.Add(confRequest);
						}
					}
				}
			}

			if (this.Count > 0)
			{
				this._SelectedCommandRequest = this[this._PositionRequest];
				this.IsEnabled = true;
			}


			return this.Count();

		}

		/// <summary>
		/// Builds the configuration write request for one state under ConfigurationStateA, with
		/// false as the final flag, and leaves the package disabled until an update with isConfirm
		/// true.
		/// </summary>
		public int AddPackageWriteStateConfigurationsA(string packageName, EquipmentData equipmentData, State state, bool once, object data)
		{
			this.Name = packageName;
			this._IsOnce = once;
			this.RequestCurrentRepeat = 1;

			if (state.CommandWriteConfigName != null)
			{
				if (state.ModbusAdressConfig != null)
				{
					CommandRequest confRequest = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.ConfigurationStateA,
						state, equipmentData.MapModbusVersionId, once, data, equipmentData,false);

					if (confRequest.MapCommandFound)
					{
						confRequest.Key = this._Key;
						this._Key++;
						this.Add(confRequest);
					}
				}
			}


			if (this.Count > 0)
			{
				this._SelectedCommandRequest = this[this._PositionRequest];
				this.IsEnabled = false;
			}


			return this.Count();

		}

		/// <summary>
		/// Appends another state configuration write built with isConfirm, now also requiring
		/// non-null data, and sets IsEnabled to isConfirm when the collection is non-empty.
		/// </summary>
		public int UpdatePackageWriteStateConfigurationsA(EquipmentData equipmentData, State state, bool once, object data, bool isConfirm)
		{

			if (state.CommandWriteConfigName != null)
			{
				if (state.ModbusAdressConfig != null && data != null)
				{
					CommandRequest confRequest = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.ConfigurationStateA,
						state, equipmentData.MapModbusVersionId, once, data, equipmentData, isConfirm);

					if (confRequest.MapCommandFound)
					{
						confRequest.Key = this._Key;
						this._Key++;
						this.Add(confRequest);
					}
				}
			}

			if (this.Count > 0)
			{
				this._SelectedCommandRequest = this[this._PositionRequest];
				if (!isConfirm) { this.IsEnabled = false; }
				else { this.IsEnabled = true; }

			}


			return this.Count();

		}

		//-------------------------------------------------------------
		//-----------------CONFIGURACION DE CANALES--------------------
		//-------------------------------------------------------------


		public int AddPackageReadChannelConfigurationsA(string packageName, EquipmentData equipmentData, bool once)
		{
			// Builds a channel-index request followed by one configuration read per type "D"
			// channel, ordered by Position.
			if (equipmentData == null) { throw new ArgumentNullException("equipmentData"); }
			this.Name = packageName;
			this._IsOnce = once;
			this.RequestCurrentRepeat = 1;
			// The index request takes the CommandIndexName of the first channel of type "D". With
			// no such channel the package stays empty.
			var channel = equipmentData.Channels.Where(x => x.Type == "D").FirstOrDefault();
			if (channel == null) { return this.Count(); }
			//----CHANNEL INDEX
			CommandRequest idxRequest = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.ConfigurationChannelA,
  "R:Index", channel.CommandIndexName, equipmentData.MapModbusVersionId, once, (object)1, equipmentData);
			// The index request is appended ahead of all channel reads with the fixed data value
			// 1; if it does not map, the channel reads are still built.
			if (idxRequest.MapCommandFound)
			{
				idxRequest.Key = this._Key;
				this._Key++;
				this.Add(idxRequest);
			}



			// Ordering by Position fixes request and key order regardless of the order of
			// equipmentData.Channels. Channels lacking a read command name or a configuration
			// address are skipped.
			foreach (var c in equipmentData.Channels.Where(x=> x.Type == "D").OrderBy(x=> x.Position))
			{
				if (c.CommandReadConfigName != null)
				{
					if (c.ModbusAddressConfig != null)
					{
						CommandRequest confRequest = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.ConfigurationChannelA,
	c, equipmentData.MapModbusVersionId, once, equipmentData);

						if (confRequest.MapCommandFound)
						{
							confRequest.Key = this._Key;
							this._Key++;
							this.Add(confRequest);
						}
					}
				}
			}

			
			if (this.Count > 0)
			{
				this._SelectedCommandRequest = this[this._PositionRequest];
				this.IsEnabled = true;
			}


			return this.Count();

		}

		/// <summary>
		/// Builds an index write carrying channel.Index, followed by the configuration write for
		/// that channel; both are built only when the channel has a write command name and a
		/// configuration address. The package is left disabled. For a channel with Index 3, the
		/// index request is named W:Index3 and carries 3 as data.
		/// </summary>
		public int AddPackageWriteChannelConfigurationsA(string packageName, EquipmentData equipmentData, Channel channel, bool once, object data)
		{
			this.Name = packageName;
			this._IsOnce = once;
			this.RequestCurrentRepeat = 1;

			if (channel.CommandWriteConfigName != null)
			{
				if (channel.ModbusAddressConfig != null)
				{
					//----CHANNEL INDEX
					CommandRequest idxRequest = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.ConfigurationChannelA,
				  "W:Index"+channel.Index.ToString(), channel.CommandIndexName, equipmentData.MapModbusVersionId, once, (object)channel.Index, equipmentData);
					if (idxRequest.MapCommandFound)
					{
						idxRequest.Key = this._Key;
						this._Key++;
						this.Add(idxRequest);
					}

					//----CHANNEL CONFIGURATION
					CommandRequest confRequest = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.ConfigurationChannelA,
						channel, equipmentData.MapModbusVersionId, once, data, equipmentData, false);

					// Built and appended after the index request, so it takes the next key; each
					// of the two is kept or dropped on its own mapping result.
					if (confRequest.MapCommandFound)
					{
						confRequest.Key = this._Key;
						this._Key++;
						this.Add(confRequest);
					}
				}
			}


			if (this.Count > 0)
			{
				this._SelectedCommandRequest = this[this._PositionRequest];
				this.IsEnabled = false;
			}


			return this.Count();

		}



	}
}
