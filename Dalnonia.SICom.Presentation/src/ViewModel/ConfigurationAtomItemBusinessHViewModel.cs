/*
 * Wraps one configuration item of a piece of equipment for a WPF view and relays it between the
 * user, the device and a configuration file. The constructor reads the item's Type string and
 * builds the one sub view model that matches it: outputs, demand, event masks, channels,
 * name-value, relay model, DNP3, DNP3 analog or 103. LoadRead copies a device response into that
 * sub model, LoadWrite reflects the result of a write, and ImportConfigurationItem copies values
 * from a file model. The Data getters pack the sub model back into the fixed byte layouts sent to
 * the device. Sub model edit and drop-down events are forwarded through this class's own events,
 * and the IsSpin and Visibility properties drive the progress, content and error panels.
 */
using System.Linq;

namespace Dalnonia.SICom.Presentation.ViewModel
{
	/// <summary>
	/// Nearly every public method branches on SelectedConfigurationAtomItem.Type.ToString()
	/// compared against the General identifier strings, and an unmatched type simply falls through
	/// with no effect.
	/// </summary>
	public class ConfigurationAtomItemBusinessHViewModel : Dalnonia.SICom.Presentation.Core.ViewModelBase
	{
		/// <summary>
		/// Passed on to every sub view model the class builds; its Culture also picks the
		/// translated Name in the constructor.
		/// </summary>
		private Dalnonia.SICom.App.Engine.Dto.EquipmentData _EquipmentData;

		/// <summary>
		/// Starts true so the spinner shows until LoadRead, LoadWrite, LoadDefaultConfiguration,
		/// NotLoadDefaultConfiguration or LoadConfigurationItemError sets it to false; LoadProgress
		/// turns it back on.
		/// </summary>
		private bool _IsSpin = true;

		/// <summary>
		/// Starts collapsed; only a successful LoadRead with isVisible, LoadWrite or the two
		/// default-configuration methods make the content visible.
		/// </summary>
		private System.Windows.Visibility _VisibilityConfigurationItem = System.Windows.Visibility.Collapsed;

		/// <summary>
		/// Made visible only by the error branches of LoadRead; LoadWrite, LoadProgress and the
		/// default methods collapse it again.
		/// </summary>
		private System.Windows.Visibility _VisibilityConfigurationItemError = System.Windows.Visibility.Collapsed;

		private System.Windows.Visibility _VisibilityDebugInfo = System.Windows.Visibility.Collapsed;

		/// <summary>
		/// Starts true; changing it through the IsExpanded setter also raises
		/// ConfigurationItemExpanded.
		/// </summary>
		private bool _IsExpanded = true;

		/// <summary>
		/// Cleared while a sub model reports an open drop-down and set again when it closes.
		/// </summary>
		private bool _Fix = true;

		/// <summary>
		/// Only the sub model whose type matches the item is created in
		/// LoadConfigurationSubItemViewModels, so all but one of these nine fields stay null for
		/// the object's lifetime unless a setter assigns them.
		/// </summary>
		private ConfigurationAtomSubItemOutputBusinessGViewModel _ConfigurationAtomSubItemOutput;

		private Dalnonia.SICom.Presentation.Model.ConfigurationAtomSubItemDemandBusinessGViewModel _ConfigurationAtomSubItemDemand;

		private Dalnonia.SICom.Presentation.Model.ConfigurationAtomSubItemStateBusinessGViewModel _ConfigurationAtomSubItemState;

		private ConfigurationAtomSubItemChannelBusinessGViewModel _ConfigurationAtomSubItemChannel;

		private ConfigurationAtomItemDNP3BusinessGViewModel _ConfigurationAtomItemListDNP3;

		private ConfigurationAtomItemDNP3AnalogBusinessHViewModel _ConfigurationAtomItemListDNP3AnalogExtend;

		private ConfigurationAtomItem103BusinessHViewModel _ConfigurationAtomItemList103;

		private Dalnonia.SICom.Presentation.Model.ConfigurationAtomSubItemNameValueBusinessGViewModel _ConfigurationAtomSubItemNameValue;

		private Dalnonia.SICom.Presentation.Model.ConfigurationAtomSubItemRelayModelBusinessGViewModel _ConfigurationAtomSubItemRelayModel;

		private string _MessageProgress;

		/// <summary>
		/// Backing field for MessageError; assigning it directly skips the property change
		/// notification that the MessageError setter raises.
		/// </summary>
		public string _MessageError;

		private int _AmountErrors;

		/// <summary>
		/// Holds 0 or 1, recomputed in ConfigurationSubItem_UserUpdated from the active sub model's
		/// own update flag.
		/// </summary>
		private int _AmountUserUpdates;

		/// <summary>
		/// Given to each sub view model constructor except the event-mask one, which receives the
		/// item's Position instead.
		/// </summary>
		private bool _Offline;

		private string _Name;

		/// <summary>
		/// Written only at the end of LoadWrite, so it reports the outcome of the most recent write
		/// and stays true before any write.
		/// </summary>
		private bool _WhithoutError = true;

		/// <summary>
		/// Set by any import and by output edits that the output sub model marks as needing a
		/// reset; this class never sets it back to false.
		/// </summary>
		private bool _IsNeedReset;

		private Dalnonia.SICom.Presentation.Core.RelayCommand _CloseConfigurationCommand;

		/// <summary>
		/// Raised after a sub model reports a user edit, once IsUserUpdated and AmountUserUpdates
		/// have been refreshed.
		/// </summary>
		public event System.EventHandler ConfigurationItemUserUpdated;

		/// <summary>
		/// Carries the item Id and the new IsExpanded value.
		/// </summary>
		public event System.EventHandler<Dalnonia.SICom.Presentation.Helpers.ConfigurationAtomItemEventArgs> ConfigurationItemExpanded;

		/// <summary>
		/// Forwarded from a sub model's drop-down-open event after Fix has been cleared.
		/// </summary>
		public event System.EventHandler ConfigurationItemDropDownOpen;

		public event System.EventHandler ConfigurationItemDropDownClose;

		/// <summary>
		/// Raised by CloseConfigurationCommand with the item Id and false.
		/// </summary>
		public event System.EventHandler<Dalnonia.SICom.Presentation.Helpers.ConfigurationAtomItemEventArgs> ConfigurationItemClose;

		/// <summary>
		/// The order matters: SelectedConfigurationAtomItem must be assigned before
		/// LoadConfigurationSubItemViewModels, which reads its Type to decide which sub model to
		/// build. Both configurationAtomItem and equpimentData are dereferenced here, so neither
		/// may be null.
		/// </summary>
		public ConfigurationAtomItemBusinessHViewModel(Dalnonia.SICom.Domain.Equipment.Entities.ConfigurationAtomItem configurationAtomItem, Dalnonia.SICom.App.Engine.Dto.EquipmentData equpimentData, bool offline)
		{
			_Offline = offline;
			_EquipmentData = equpimentData;
			Name = configurationAtomItem.ConfigurationItemTranslated(_EquipmentData.Culture);
			Position = configurationAtomItem.Position;
			MessageProgress = Dalnonia.SICom.Presentation.Properties.Resources.XamlWindowConfigurationsProgress1;
			SelectedConfigurationAtomItem = configurationAtomItem;
			LoadConfigurationSubItemViewModels();
		}

		/// <summary>
		/// True while a request is pending; each public load method turns it off, and LoadProgress
		/// turns it on.
		/// </summary>
		public bool IsSpin
		{
			get
			{
				return _IsSpin;
			}
			set
			{
				_IsSpin = value;
				base.RaisePropertyChanged("IsSpin");
			}
		}

		public System.Windows.Visibility VisibilityConfigurationItem
		{
			get
			{
				return _VisibilityConfigurationItem;
			}
			set
			{
				_VisibilityConfigurationItem = value;
				base.RaisePropertyChanged("VisibilityConfigurationItem");
			}
		}

		public System.Windows.Visibility VisibilityConfigurationItemError
		{
			get
			{
				return _VisibilityConfigurationItemError;
			}
			set
			{
				_VisibilityConfigurationItemError = value;
				base.RaisePropertyChanged("VisibilityConfigurationItemError");
			}
		}

		/// <summary>
		/// A fixed value with no setter and no change notification; the status marker of this item
		/// never appears through this property.
		/// </summary>
		public System.Windows.Visibility VisibilityStatus
		{
			get
			{
				return System.Windows.Visibility.Hidden;
			}
		}

		/// <summary>
		/// The setter notifies and raises ConfigurationItemExpanded every time, even when the value
		/// does not change. When a handler is attached, it reads SelectedConfigurationAtomItem.Id.
		/// </summary>
		public bool IsExpanded
		{
			get
			{
				return _IsExpanded;
			}
			set
			{
				_IsExpanded = value;
				base.RaisePropertyChanged("IsExpanded");
				// Copying the delegate to a local before the null test keeps a handler removed on
				// another thread from being invoked as null.
				System.EventHandler<Dalnonia.SICom.Presentation.Helpers.ConfigurationAtomItemEventArgs> handler = ConfigurationItemExpanded;
				if (value)
				{
					if (handler != null)
					{
						handler(this, new Dalnonia.SICom.Presentation.Helpers.ConfigurationAtomItemEventArgs(SelectedConfigurationAtomItem.Id, true));
					}
				}
				else
				{
					if (handler != null)
					{
						handler(this, new Dalnonia.SICom.Presentation.Helpers.ConfigurationAtomItemEventArgs(SelectedConfigurationAtomItem.Id, false));
					}
				}
			}
		}

		/// <summary>
		/// Cleared by ConfigurationSubItem_DropDownOpen and set by
		/// ConfigurationSubItem_DropDownClose.
		/// </summary>
		public bool Fix
		{
			get
			{
				return _Fix;
			}
			set
			{
				_Fix = value;
				base.RaisePropertyChanged("Fix");
			}
		}

		public System.Windows.Visibility VisibilityDebugInfo
		{
			get
			{
				return _VisibilityDebugInfo;
			}
			set
			{
				_VisibilityDebugInfo = value;
				base.RaisePropertyChanged("VisibilityDebugInfo");
			}
		}

		/// <summary>
		/// Read-only and without change notification; it mirrors _WhithoutError as left by the last
		/// LoadWrite.
		/// </summary>
		public bool WhithoutError
		{
			get
			{
				return _WhithoutError;
			}
		}

		public string Name
		{
			get
			{
				return _Name;
			}
			set
			{
				_Name = value;
				base.RaisePropertyChanged("Name");
			}
		}

		/// <summary>
		/// Assigned once in the constructor; every type test in this class reads its Type.
		/// </summary>
		public Dalnonia.SICom.Domain.Equipment.Entities.ConfigurationAtomItem SelectedConfigurationAtomItem
		{
			get;
			private set;
		}

		public bool IsLoaded
		{
			get;
			set;
		}

		/// <summary>
		/// This class only ever sets it to true, from a sub model edit event or a state import; it
		/// has no change notification.
		/// </summary>
		public bool IsUserUpdated
		{
			get;
			set;
		}

		/// <summary>
		/// Packs the output sub model into a 64-byte record: name in bytes 0 to 18, byte 19 left
		/// zero, the logic gate result at 20, SemiPeriod at 24, Period at 28, and then four 8-byte
		/// criterion blocks at 32, 40, 48 and 56. Each block holds a 4-byte memory value, a 2-byte
		/// criterion and a 2-byte bit word. Only valid when this item is the outputs type, because
		/// the output sub model is read without a null check.
		/// </summary>
		public object Data
		{
			get
			{
				ConfigurationAtomSubItemOutputBusinessGViewModel output = ConfigurationAtomSubItemOutputBusinessG;
				byte[] data = new byte[64];
				byte[] bytes4;
				byte[] bytes2;
				// A null name is packed as all zeros. Each character becomes one byte, so "OUT1"
				// fills bytes 0 to 3 and leaves 4 to 19 at zero; Convert.ToByte throws
				// OverflowException for any character above 255.
				char[] name = (output.Name ?? "").ToCharArray();
				// Stops after 19 characters, so longer names are cut and byte 19 always stays zero
				// after the name.
				for (int index = 0; index < 19; index++)
				{
					if (name.Length > index)
					{
						data[index] = System.Convert.ToByte(name[index]);
					}
				}
				bytes4 = System.BitConverter.GetBytes(output.SelectedLogicGateResult.Value);
				System.Array.Copy(bytes4, 0, data, 20, 4);
				bytes4 = System.BitConverter.GetBytes(output.SemiPeriod);
				System.Array.Copy(bytes4, 0, data, 24, 4);
				bytes4 = System.BitConverter.GetBytes(output.Period);
				System.Array.Copy(bytes4, 0, data, 28, 4);

				bytes4 = System.BitConverter.GetBytes(output.FirstMemory);
				System.Array.Copy(bytes4, 0, data, 32, 4);
				// First criterion block: bytes 32 to 35 hold the memory, 36 and 37 the criterion,
				// and 38 and 39 the bit word.
				bytes2 = System.BitConverter.GetBytes(output.SelectedFirstState.Criterion);
				System.Array.Copy(bytes2, 0, data, 36, 2);
				// Adding 32768 sets the top bit of the 16-bit bit word when negation is both
				// checked and shown. For example, bit 5 becomes 32773, which is 0x8005, and
				// Array.Copy keeps the first two bytes of the conversion, 05 80 on a little-endian
				// machine.
				if (output.NotEnableInputLogic1 && output.VisibilityNotEnableInputLogic1 == System.Windows.Visibility.Visible)
				{
					bytes2 = System.BitConverter.GetBytes(output.SelectedFirstStateItem.Bit.Value + 32768);
				}
				else
				{
					bytes2 = System.BitConverter.GetBytes(output.SelectedFirstStateItem.Bit.Value);
				}
				System.Array.Copy(bytes2, 0, data, 38, 2);

				// Second block at 40 to 47, with the same memory, criterion and bit layout and the
				// same negation rule.
				bytes4 = System.BitConverter.GetBytes(output.SecondMemory);
				System.Array.Copy(bytes4, 0, data, 40, 4);
				bytes2 = System.BitConverter.GetBytes(output.SelectedSecondState.Criterion);
				System.Array.Copy(bytes2, 0, data, 44, 2);
				if (output.NotEnableInputLogic2 && output.VisibilityNotEnableInputLogic2 == System.Windows.Visibility.Visible)
				{
					bytes2 = System.BitConverter.GetBytes(output.SelectedSecondStateItem.Bit.Value + 32768);
				}
				else
				{
					bytes2 = System.BitConverter.GetBytes(output.SelectedSecondStateItem.Bit.Value);
				}
				System.Array.Copy(bytes2, 0, data, 46, 2);

				// Third block at 48 to 55.
				bytes4 = System.BitConverter.GetBytes(output.ThirdMemory);
				System.Array.Copy(bytes4, 0, data, 48, 4);
				bytes2 = System.BitConverter.GetBytes(output.SelectedThirdState.Criterion);
				System.Array.Copy(bytes2, 0, data, 52, 2);
				if (output.NotEnableInputLogic3 && output.VisibilityNotEnableInputLogic3 == System.Windows.Visibility.Visible)
				{
					bytes2 = System.BitConverter.GetBytes(output.SelectedThirdStateItem.Bit.Value + 32768);
				}
				else
				{
					bytes2 = System.BitConverter.GetBytes(output.SelectedThirdStateItem.Bit.Value);
				}
				System.Array.Copy(bytes2, 0, data, 54, 2);

				// Fourth block at 56 to 63; it fills the record exactly, so no trailing bytes
				// remain.
				bytes4 = System.BitConverter.GetBytes(output.FourthMemory);
				System.Array.Copy(bytes4, 0, data, 56, 4);
				bytes2 = System.BitConverter.GetBytes(output.SelectedFourthState.Criterion);
				System.Array.Copy(bytes2, 0, data, 60, 2);
				if (output.NotEnableInputLogic4 && output.VisibilityNotEnableInputLogic4 == System.Windows.Visibility.Visible)
				{
					bytes2 = System.BitConverter.GetBytes(output.SelectedFourthStateItem.Bit.Value + 32768);
				}
				else
				{
					bytes2 = System.BitConverter.GetBytes(output.SelectedFourthStateItem.Bit.Value);
				}
				System.Array.Copy(bytes2, 0, data, 62, 2);
				return data;
			}
		}

		/// <summary>
		/// An 8-byte record: LevelDemand in bytes 0 to 3 and TimeDemand in bytes 4 to 7. LoadRead
		/// stores both through Convert.ToByte, so values read from the device are at most 255.
		/// </summary>
		public object DataDemand
		{
			get
			{
				if (SelectedConfigurationAtomItem == null)
				{
					return null;
				}
				byte[] data = new byte[8];
				byte[] bytes = System.BitConverter.GetBytes(ConfigurationAtomSubItemDemandBusinessG.LevelDemand);
				System.Array.Copy(bytes, 0, data, 0, 4);
				bytes = System.BitConverter.GetBytes(ConfigurationAtomSubItemDemandBusinessG.TimeDemand);
				System.Array.Copy(bytes, 0, data, 4, 4);
				return data;
			}
		}

		/// <summary>
		/// Returns the two event masks as 8 bytes, up mask first. The getter has a side effect:
		/// WriteFlags runs first, so the masks are rebuilt from the per-item checkboxes before they
		/// are packed; without that call the bytes would reflect the last masks read or imported
		/// rather than the user's current ticks.
		/// </summary>
		public object DataMaskEvent
		{
			get
			{
				if (SelectedConfigurationAtomItem == null)
				{
					return null;
				}
				byte[] data = new byte[8];
				WriteFlags();
				byte[] bytes = System.BitConverter.GetBytes(ConfigurationAtomSubItemStateBusinessG.MaskEventsUp);
				System.Array.Copy(bytes, 0, data, 0, 4);
				bytes = System.BitConverter.GetBytes(ConfigurationAtomSubItemStateBusinessG.MaskEventsDown);
				System.Array.Copy(bytes, 0, data, 4, 4);
				return data;
			}
		}

		/// <summary>
		/// An 8-byte record: Address in bytes 0 to 3, the criterion in 4 and 5, and the bit in 6
		/// and 7. Unlike the DNP3 and 103 layouts, the bit is written even when the criterion is
		/// zero, so SelectedStateItem must be set.
		/// </summary>
		public object DataChannel
		{
			get
			{
				byte[] data = new byte[8];
				byte[] bytes4 = System.BitConverter.GetBytes(ConfigurationAtomSubItemChannelBusinessG.Address);
				System.Array.Copy(bytes4, 0, data, 0, 4);
				byte[] bytes2 = System.BitConverter.GetBytes(ConfigurationAtomSubItemChannelBusinessG.SelectedState.Criterion);
				System.Array.Copy(bytes2, 0, data, 4, 2);
				bytes2 = System.BitConverter.GetBytes(ConfigurationAtomSubItemChannelBusinessG.SelectedStateItem.Bit.Value);
				System.Array.Copy(bytes2, 0, data, 6, 2);
				return data;
			}
		}

		/// <summary>
		/// Packs each DNP3 entry into 8 bytes inside a 2048-byte buffer, which gives room for 256
		/// entries; Array.Copy throws once a 257th entry would pass the end. Entry n starts at n*8,
		/// so entry 3 uses bytes 24 to 31. Unused trailing entries stay zero.
		/// </summary>
		public object DataDNP3
		{
			get
			{
				byte[] data = new byte[2048];
				int offset = 0;
				foreach (ConfigurationAtomSubItemDNP3BusinessGViewModel item in ConfigurationAtomItemListDNP3BusinessG.ConfigurationAtomSubItemListDNP3BusinessG)
				{
					byte[] bytes4 = System.BitConverter.GetBytes(item.Address);
					System.Array.Copy(bytes4, 0, data, offset, 4);
					byte[] bytes2 = System.BitConverter.GetBytes(item.SelectedState.Criterion);
					System.Array.Copy(bytes2, 0, data, offset + 4, 2);
					// A zero criterion means no state item applies, so the bit word is written as
					// zero instead of reading SelectedStateItem.
					if (item.SelectedState.Criterion != 0)
					{
						bytes2 = System.BitConverter.GetBytes(item.SelectedStateItem.Bit.Value);
						System.Array.Copy(bytes2, 0, data, offset + 6, 2);
					}
					else
					{
						data[offset + 6] = 0;
						data[offset + 7] = 0;
					}
					offset += 8;
				}
				return data;
			}
		}

		/// <summary>
		/// Writes one byte per entry, the first byte of the measure index (the low byte on a
		/// little-endian machine), and then the pair 1, 0 right after the last entry. With 32
		/// entries these fill bytes 0 to 31 and the pair lands at 32 and 33, which is the full
		/// 34-byte buffer, so 32 entries is the most that fit.
		/// </summary>
		public object DataDNP3Analog
		{
			get
			{
				byte[] data = new byte[34];
				int offset = 0;
				foreach (ConfigurationAtomSubItemDNP3AnalogBusinessHViewModel item in ConfigurationAtomItemListDNP3AnalogBusinessH.ConfigurationAtomSubItemListDNP3AnalogBusinessH)
				{
					byte[] bytes = System.BitConverter.GetBytes(item.SelectedMeasure.Index);
					data[offset] = bytes[0];
					offset++;
				}
				data[offset] = 1;
				data[offset + 1] = 0;
				return data;
			}
		}

		/// <summary>
		/// Packs each analog entry into 12 bytes inside a 3072-byte buffer, which holds 256
		/// entries: the first two bytes of the measure index, two zero bytes, the 4-byte DeadBand
		/// and the 4-byte MultiPlayer. Entry 2, for example, uses bytes 24 to 35.
		/// </summary>
		public object DataDNP3AnalogExtend
		{
			get
			{
				byte[] data = new byte[3072];
				int offset = 0;
				foreach (ConfigurationAtomSubItemDNP3AnalogBusinessHViewModel item in ConfigurationAtomItemListDNP3AnalogBusinessH.ConfigurationAtomSubItemListDNP3AnalogBusinessH)
				{
					byte[] bytes = System.BitConverter.GetBytes(item.SelectedMeasure.Index);
					data[offset] = bytes[0];
					data[offset + 1] = bytes[1];
					data[offset + 2] = 0;
					data[offset + 3] = 0;
					bytes = System.BitConverter.GetBytes(item.DeadBand);
					System.Array.Copy(bytes, 0, data, offset + 4, 4);
					bytes = System.BitConverter.GetBytes(item.MultiPlayer);
					System.Array.Copy(bytes, 0, data, offset + 8, 4);
					offset += 12;
				}
				return data;
			}
		}

		/// <summary>
		/// Packs each 103 entry into 16 bytes inside a 4096-byte buffer, which holds 256 entries.
		/// Bytes 0 to 3 hold the address, 4 and 5 the criterion, 6 and 7 the bit (zero when the
		/// criterion is zero), 8 and 9 the COT value, and 10 to 14 hold single low bytes for
		/// function, information, type, on command and off command. Byte 15 is left zero.
		/// </summary>
		public object Data103
		{
			get
			{
				byte[] data = new byte[4096];
				byte[] bytes;
				int offset = 0;
				foreach (ConfigurationAtomSubItem103BusinessHViewModel item in ConfigurationAtomItemList103BusinessH.ConfigurationAtomSubItemList103BusinessH)
				{
					bytes = System.BitConverter.GetBytes(item.Address);
					System.Array.Copy(bytes, 0, data, offset, 4);
					bytes = System.BitConverter.GetBytes(item.SelectedState.Criterion);
					System.Array.Copy(bytes, 0, data, offset + 4, 2);
					if (item.SelectedState.Criterion != 0)
					{
						bytes = System.BitConverter.GetBytes(item.SelectedStateItem.Bit.Value);
						System.Array.Copy(bytes, 0, data, offset + 6, 2);
					}
					else
					{
						data[offset + 6] = 0;
						data[offset + 7] = 0;
					}
					bytes = System.BitConverter.GetBytes(item.SelectedCotSettingEnumItem.Value.Value);
					System.Array.Copy(bytes, 0, data, offset + 8, 2);
					bytes = System.BitConverter.GetBytes(item.Function);
					data[offset + 10] = bytes[0];
					bytes = System.BitConverter.GetBytes(item.Information);
					data[offset + 11] = bytes[0];
					// An entry with no type selection packs a type byte of zero rather than
					// failing.
					if (item.SelectedTypeSettingEnumItem != null)
					{
						bytes = System.BitConverter.GetBytes(item.SelectedTypeSettingEnumItem.Value.Value);
						data[offset + 12] = bytes[0];
					}
					else
					{
						data[offset + 12] = 0;
					}
					bytes = System.BitConverter.GetBytes(item.SelectedOnCommand.Key);
					data[offset + 13] = bytes[0];
					bytes = System.BitConverter.GetBytes(item.SelectedOffCommand.Key);
					data[offset + 14] = bytes[0];
					data[offset + 15] = 0;
					offset += 16;
				}
				return data;
			}
		}

		/// <summary>
		/// Passes the sub model's value through unchanged rather than packing it into bytes.
		/// </summary>
		public object DataNameValue
		{
			get
			{
				if (SelectedConfigurationAtomItem != null)
				{
					return ConfigurationAtomSubItemNameValueBusinessG.NameValue;
				}
				return null;
			}
		}

		/// <summary>
		/// Like DataNameValue, returns the sub model's RelayModel object as is.
		/// </summary>
		public object DataRelayModel
		{
			get
			{
				if (SelectedConfigurationAtomItem != null)
				{
					return ConfigurationAtomSubItemRelayModelBusinessG.RelayModel;
				}
				return null;
			}
		}

		/// <summary>
		/// LoadRead and ImportConfigurationItem write through the backing field, so this setter's
		/// notification fires only when the property itself is assigned.
		/// </summary>
		public ConfigurationAtomSubItemOutputBusinessGViewModel ConfigurationAtomSubItemOutputBusinessG
		{
			get
			{
				return _ConfigurationAtomSubItemOutput;
			}
			set
			{
				_ConfigurationAtomSubItemOutput = value;
				base.RaisePropertyChanged("ConfigurationSubItemOutput");
			}
		}

		public Dalnonia.SICom.Presentation.Model.ConfigurationAtomSubItemDemandBusinessGViewModel ConfigurationAtomSubItemDemandBusinessG
		{
			get
			{
				return _ConfigurationAtomSubItemDemand;
			}
			set
			{
				_ConfigurationAtomSubItemDemand = value;
				base.RaisePropertyChanged("ConfigurationSubItemDemand");
			}
		}

		public Dalnonia.SICom.Presentation.Model.ConfigurationAtomSubItemStateBusinessGViewModel ConfigurationAtomSubItemStateBusinessG
		{
			get
			{
				return _ConfigurationAtomSubItemState;
			}
			set
			{
				_ConfigurationAtomSubItemState = value;
				base.RaisePropertyChanged("ConfigurationSubItemState");
			}
		}

		public ConfigurationAtomSubItemChannelBusinessGViewModel ConfigurationAtomSubItemChannelBusinessG
		{
			get
			{
				return _ConfigurationAtomSubItemChannel;
			}
			set
			{
				_ConfigurationAtomSubItemChannel = value;
				base.RaisePropertyChanged("ConfigurationSubItemChannel");
			}
		}

		public Dalnonia.SICom.Presentation.Model.ConfigurationAtomSubItemNameValueBusinessGViewModel ConfigurationAtomSubItemNameValueBusinessG
		{
			get
			{
				return _ConfigurationAtomSubItemNameValue;
			}
			set
			{
				_ConfigurationAtomSubItemNameValue = value;
				base.RaisePropertyChanged("ConfigurationSubItemNameValue");
			}
		}

		public ConfigurationAtomItemDNP3BusinessGViewModel ConfigurationAtomItemListDNP3BusinessG
		{
			get
			{
				return _ConfigurationAtomItemListDNP3;
			}
			set
			{
				_ConfigurationAtomItemListDNP3 = value;
				base.RaisePropertyChanged("ConfigurationAtomItemListDNP3BusinessG");
			}
		}

		/// <summary>
		/// Backs both the DNP3 analog packers and LoadRead for the DNP3 analog extend type.
		/// </summary>
		public ConfigurationAtomItemDNP3AnalogBusinessHViewModel ConfigurationAtomItemListDNP3AnalogBusinessH
		{
			get
			{
				return _ConfigurationAtomItemListDNP3AnalogExtend;
			}
			set
			{
				_ConfigurationAtomItemListDNP3AnalogExtend = value;
				base.RaisePropertyChanged("ConfigurationAtomItemListDNP3AnalogBusinessH");
			}
		}

		public ConfigurationAtomItem103BusinessHViewModel ConfigurationAtomItemList103BusinessH
		{
			get
			{
				return _ConfigurationAtomItemList103;
			}
			set
			{
				_ConfigurationAtomItemList103 = value;
				base.RaisePropertyChanged("ConfigurationAtomItemList103");
			}
		}

		public Dalnonia.SICom.Presentation.Model.ConfigurationAtomSubItemRelayModelBusinessGViewModel ConfigurationAtomSubItemRelayModelBusinessG
		{
			get
			{
				return _ConfigurationAtomSubItemRelayModel;
			}
			set
			{
				_ConfigurationAtomSubItemRelayModel = value;
				base.RaisePropertyChanged("ConfigurationSubItemRelayModel");
			}
		}

		public string MessageProgress
		{
			get
			{
				return _MessageProgress;
			}
			set
			{
				_MessageProgress = value;
				base.RaisePropertyChanged("MessageProgress");
			}
		}

		public string MessageError
		{
			get
			{
				return _MessageError;
			}
			set
			{
				_MessageError = value;
				base.RaisePropertyChanged("MessageError");
			}
		}

		public int Position
		{
			get;
			private set;
		}

		/// <summary>
		/// Read-only with no change notification.
		/// </summary>
		public int AmountErrors
		{
			get
			{
				return _AmountErrors;
			}
		}

		/// <summary>
		/// 0 or 1 rather than a running count; it is recomputed on each sub model edit event and
		/// has no change notification.
		/// </summary>
		public int AmountUserUpdates
		{
			get
			{
				return _AmountUserUpdates;
			}
		}

		/// <summary>
		/// Set to true on every import and on output edits that the output sub model flags; nothing
		/// in this class clears it.
		/// </summary>
		public bool IsNeedReset
		{
			get
			{
				return _IsNeedReset;
			}
			set
			{
				_IsNeedReset = value;
				base.RaisePropertyChanged("IsNeedReset");
			}
		}

		/// <summary>
		/// The command is created on the first get and reused after that; it ignores its parameter
		/// and only raises ConfigurationItemClose.
		/// </summary>
		public Dalnonia.SICom.Presentation.Core.RelayCommand CloseConfigurationCommand
		{
			get
			{
				if (_CloseConfigurationCommand == null)
				{
					_CloseConfigurationCommand = new Dalnonia.SICom.Presentation.Core.RelayCommand(x => CloseConfiguration());
				}
				return _CloseConfigurationCommand;
			}
		}

		/// <summary>
		/// Copies the two event masks into the per-item FlagUp and FlagDown checkboxes, the reverse
		/// of WriteFlags. BitArray index i holds bit i of the mask bytes, so a MaskEventsUp of 5
		/// sets FlagUp on the items at Positions 0 and 2 and clears it at Position 1. Items whose
		/// Position has no matching bit keep their flags, but every item ends with
		/// IsReadingFromEquipment set to false. Only valid for the event-mask type, because the
		/// state sub model is read without a null check.
		/// </summary>
		public void ActiveFlags()
		{
			System.Collections.BitArray flagsUp = new System.Collections.BitArray(System.BitConverter.GetBytes(ConfigurationAtomSubItemStateBusinessG.MaskEventsUp));
			System.Collections.BitArray flagsDown = new System.Collections.BitArray(System.BitConverter.GetBytes(ConfigurationAtomSubItemStateBusinessG.MaskEventsDown));
			for (int itemIndex = 0; itemIndex < _ConfigurationAtomSubItemState.StateItems.Count(); itemIndex++)
			{
				// Scans every bit to find the one equal to the item's Position, which gives the
				// same result as indexing the BitArray directly by Position.
				for (int bit = 0; bit < flagsUp.Count; bit++)
				{
					if (_ConfigurationAtomSubItemState.StateItems[itemIndex].Position == bit)
					{
						_ConfigurationAtomSubItemState.StateItems[itemIndex].FlagUp = flagsUp[bit];
						_ConfigurationAtomSubItemState.StateItems[itemIndex].FlagDown = flagsDown[bit];
					}
				}
				_ConfigurationAtomSubItemState.StateItems[itemIndex].IsReadingFromEquipment = false;
			}
		}

		/// <summary>
		/// Applies a device read response to the active sub model. On an error, it shows the error
		/// panel, hides the content and stores the error description. On success, it hands the data
		/// to the sub model and shows the content only when isVisible is true, which lets a caller
		/// load values without revealing the panel. Every matched branch ends with IsSpin false; an
		/// unmatched type leaves the spinner on.
		/// </summary>
		public void LoadRead(Dalnonia.SICom.App.Engine.Dto.CommandResponse response, bool isVisible = true)
		{
			string type = SelectedConfigurationAtomItem.Type.ToString();
			if (type == Dalnonia.SICom.Infrastructure.Resources.General.IdentifierConfigurationAtom103)
			{
				if (response.Error)
				{
					VisibilityConfigurationItemError = System.Windows.Visibility.Visible;
					VisibilityConfigurationItem = System.Windows.Visibility.Collapsed;
					MessageError = response.DataConfigurationItem.ErrorDescription;
					LoadConfigurationItemError(response.DataConfigurationItem.ErrorDescription);
				}
				else
				{
					// The list sub model receives its current entry count, or 0 when the list has
					// not been built yet, converted to ushort.
					if (_ConfigurationAtomItemList103.ConfigurationAtomSubItemList103BusinessH != null)
					{
						_ConfigurationAtomItemList103.LoadRead(response, (ushort)_ConfigurationAtomItemList103.ConfigurationAtomSubItemList103BusinessH.Count());
					}
					else
					{
						_ConfigurationAtomItemList103.LoadRead(response, 0);
					}
					if (isVisible)
					{
						VisibilityConfigurationItem = System.Windows.Visibility.Visible;
					}
					base.RaisePropertyChanged("ConfigurationAtomItemList103BusinessH");
				}
				IsSpin = false;
			}
			else if (type == Dalnonia.SICom.Infrastructure.Resources.General.IdentifierConfigurationAtomDNP3AnalogExtend)
			{
				if (response.Error)
				{
					VisibilityConfigurationItemError = System.Windows.Visibility.Visible;
					VisibilityConfigurationItem = System.Windows.Visibility.Collapsed;
					MessageError = response.DataConfigurationItem.ErrorDescription;
					LoadConfigurationItemError(response.DataConfigurationItem.ErrorDescription);
				}
				else
				{
					if (_ConfigurationAtomItemListDNP3AnalogExtend.ConfigurationAtomSubItemListDNP3AnalogBusinessH != null)
					{
						_ConfigurationAtomItemListDNP3AnalogExtend.LoadRead(response, (ushort)_ConfigurationAtomItemListDNP3AnalogExtend.ConfigurationAtomSubItemListDNP3AnalogBusinessH.Count());
					}
					else
					{
						_ConfigurationAtomItemListDNP3AnalogExtend.LoadRead(response, 0);
					}
					if (isVisible)
					{
						VisibilityConfigurationItem = System.Windows.Visibility.Visible;
					}
					base.RaisePropertyChanged("ConfigurationAtomItemListDNP3AnalogBusinessH");
				}
				IsSpin = false;
			}
			else if (type == Dalnonia.SICom.Infrastructure.Resources.General.IdentifierConfigurationAtomDNP3)
			{
				if (response.Error)
				{
					VisibilityConfigurationItemError = System.Windows.Visibility.Visible;
					VisibilityConfigurationItem = System.Windows.Visibility.Collapsed;
					MessageError = response.DataConfigurationItem.ErrorDescription;
					LoadConfigurationItemError(response.DataConfigurationItem.ErrorDescription);
				}
				else
				{
					if (_ConfigurationAtomItemListDNP3.ConfigurationAtomSubItemListDNP3BusinessG != null)
					{
						_ConfigurationAtomItemListDNP3.LoadRead(response, (ushort)_ConfigurationAtomItemListDNP3.ConfigurationAtomSubItemListDNP3BusinessG.Count());
					}
					else
					{
						_ConfigurationAtomItemListDNP3.LoadRead(response, 0);
					}
					if (isVisible)
					{
						VisibilityConfigurationItem = System.Windows.Visibility.Visible;
					}
					// For DNP3, a property change for the list is raised only when the list holds
					// 256 or more entries after the load.
					if (_ConfigurationAtomItemListDNP3.ConfigurationAtomSubItemListDNP3BusinessG.Count() >= 256)
					{
						base.RaisePropertyChanged("ConfigurationAtomItemListDNP3BusinessG");
					}
				}
				IsSpin = false;
			}
			else if (type == Dalnonia.SICom.Infrastructure.Resources.General.IdentifierConfigurationAtomRelayModel)
			{
				if (response.Error)
				{
					VisibilityConfigurationItemError = System.Windows.Visibility.Visible;
					VisibilityConfigurationItem = System.Windows.Visibility.Collapsed;
					MessageError = response.DataConfigurationItem.ErrorDescription;
					LoadConfigurationItemError(response.DataConfigurationItem.ErrorDescription);
				}
				else
				{
					// Sets IsReadingFromEquipment to true only while the device value is assigned,
					// and then clears it again.
					_ConfigurationAtomSubItemRelayModel.IsReadingFromEquipment = true;
					_ConfigurationAtomSubItemRelayModel.RelayModel = response.DataConfigurationItem.DataRelayModel.RelayModel;
					_ConfigurationAtomSubItemRelayModel.IsReadingFromEquipment = false;
					if (isVisible)
					{
						VisibilityConfigurationItem = System.Windows.Visibility.Visible;
					}
				}
				IsSpin = false;
			}
			else if (type == Dalnonia.SICom.Infrastructure.Resources.General.IdentifierConfigurationAtomNameValue)
			{
				if (response.Error)
				{
					VisibilityConfigurationItemError = System.Windows.Visibility.Visible;
					VisibilityConfigurationItem = System.Windows.Visibility.Collapsed;
					MessageError = response.DataConfigurationItem.ErrorDescription;
					LoadConfigurationItemError(response.DataConfigurationItem.ErrorDescription);
				}
				else
				{
					_ConfigurationAtomSubItemNameValue.IsReadingFromEquipment = true;
					_ConfigurationAtomSubItemNameValue.NameValue = response.DataConfigurationItem.DataNameValue.NameValue;
					_ConfigurationAtomSubItemNameValue.IsReadingFromEquipment = false;
					if (isVisible)
					{
						VisibilityConfigurationItem = System.Windows.Visibility.Visible;
					}
				}
				IsSpin = false;
			}
			else if (type == Dalnonia.SICom.Infrastructure.Resources.General.IdentifierConfigurationAtomChannels)
			{
				if (response.Error)
				{
					VisibilityConfigurationItemError = System.Windows.Visibility.Visible;
					VisibilityConfigurationItem = System.Windows.Visibility.Collapsed;
					MessageError = response.DataConfigurationItem.ErrorDescription;
					LoadConfigurationItemError(response.DataConfigurationItem.ErrorDescription);
				}
				else
				{
					_ConfigurationAtomSubItemChannel.IsReadingFromEquipment = true;
					_ConfigurationAtomSubItemChannel.Address = response.DataConfigurationItem.DataChannel.Address;
					// The channel is loaded through LoadCriterion with the address, criterion and
					// bit, after Address has already been set directly.
					_ConfigurationAtomSubItemChannel.LoadCriterion(response.DataConfigurationItem.DataChannel.Address, response.DataConfigurationItem.DataChannel.Criterion, response.DataConfigurationItem.DataChannel.BitCriterion);
					_ConfigurationAtomSubItemChannel.IsReadingFromEquipment = false;
					if (isVisible)
					{
						VisibilityConfigurationItem = System.Windows.Visibility.Visible;
					}
				}
				IsSpin = false;
			}
			else if (type == Dalnonia.SICom.Infrastructure.Resources.General.IdentifierConfigurationAtomMaskEvents)
			{
				if (response.Error)
				{
					VisibilityConfigurationItemError = System.Windows.Visibility.Visible;
					VisibilityConfigurationItem = System.Windows.Visibility.Collapsed;
					MessageError = response.DataConfigurationItem.ErrorDescription;
					LoadConfigurationItemError(response.DataConfigurationItem.ErrorDescription);
				}
				else
				{
					// Both masks are set before ActiveFlags runs, because ActiveFlags reads them
					// to tick the item checkboxes. ActiveFlags also clears each item's own reading
					// flag before the sub model's flag is cleared.
					_ConfigurationAtomSubItemState.IsReadingFromEquipment = true;
					_ConfigurationAtomSubItemState.MaskEventsUp = response.DataConfigurationItem.DataMaskEvents.MaskEventsUp;
					_ConfigurationAtomSubItemState.MaskEventsDown = response.DataConfigurationItem.DataMaskEvents.MaskEventsDown;
					ActiveFlags();
					_ConfigurationAtomSubItemState.IsReadingFromEquipment = false;
					if (isVisible)
					{
						VisibilityConfigurationItem = System.Windows.Visibility.Visible;
					}
				}
				IsSpin = false;
			}
			else if (type == Dalnonia.SICom.Infrastructure.Resources.General.IdentifierConfigurationAtomOutputs)
			{
				if (response.Error)
				{
					VisibilityConfigurationItemError = System.Windows.Visibility.Visible;
					VisibilityConfigurationItem = System.Windows.Visibility.Collapsed;
					MessageError = response.DataConfigurationItem.ErrorDescription;
					LoadConfigurationItemError(response.DataConfigurationItem.ErrorDescription);
				}
				else
				{
					var output = response.DataConfigurationItem.DataOutput;
					_ConfigurationAtomSubItemOutput.IsReadingFromEquipment = true;
					_ConfigurationAtomSubItemOutput.Name = output.Name;
					_ConfigurationAtomSubItemOutput.Period = output.Period;
					_ConfigurationAtomSubItemOutput.SemiPeriod = output.SemiPeriod;
					// The device response carries the gate as Door and needs an int cast; the file
					// import passes LogicGate directly.
					_ConfigurationAtomSubItemOutput.LoadLogicGate((int)output.Door);
					_ConfigurationAtomSubItemOutput.LoadFirstCriterion(output.FirstMemory, output.FirstCriterion, output.FirstBitCriterion);
					_ConfigurationAtomSubItemOutput.LoadSecondCriterion(output.SecondMemory, output.SecondCriterion, output.SecondBitCriterion);
					_ConfigurationAtomSubItemOutput.LoadThirdCriterion(output.ThirdMemory, output.ThirdCriterion, output.ThirdBitCriterion);
					_ConfigurationAtomSubItemOutput.LoadFourthCriterion(output.FourthMemory, output.FourthCriterion, output.FourthBitCriterion);
					_ConfigurationAtomSubItemOutput.IsReadingFromEquipment = false;
					if (isVisible)
					{
						VisibilityConfigurationItem = System.Windows.Visibility.Visible;
					}
				}
				IsSpin = false;
			}
			else if (type == Dalnonia.SICom.Infrastructure.Resources.General.IdentifierConfigurationAtomDemand)
			{
				if (response.Error)
				{
					VisibilityConfigurationItemError = System.Windows.Visibility.Visible;
					VisibilityConfigurationItem = System.Windows.Visibility.Collapsed;
					MessageError = response.DataConfigurationItem.ErrorDescription;
					LoadConfigurationItemError(response.DataConfigurationItem.ErrorDescription);
				}
				else
				{
					// Demand data arrives as an untyped list: element 0 is the level and element 1
					// is the time. The cast throws InvalidCastException if DataList is not a
					// List<object>, and Convert.ToByte throws OverflowException for values above
					// 255.
					System.Collections.Generic.List<object> dataList = (System.Collections.Generic.List<object>)response.DataConfigurationItem.Data.DataList;
					_ConfigurationAtomSubItemDemand.IsReadingFromEquipment = true;
					_ConfigurationAtomSubItemDemand.LevelDemand = System.Convert.ToByte(dataList[0]);
					_ConfigurationAtomSubItemDemand.TimeDemand = System.Convert.ToByte(dataList[1]);
					_ConfigurationAtomSubItemDemand.IsReadingFromEquipment = false;
					if (isVisible)
					{
						VisibilityConfigurationItem = System.Windows.Visibility.Visible;
					}
				}
				IsSpin = false;
			}
		}

		/// <summary>
		/// Rebuilds MaskEventsUp and MaskEventsDown from the item checkboxes. It starts from the
		/// current masks, so bits with no matching item Position keep their old values, and then
		/// overwrites each matched bit with the item's flags. For example, with a starting mask of
		/// 0 and FlagUp ticked on the items at Positions 0 and 3, maskUp becomes 1 + 8 = 9.
		/// </summary>
		public void WriteFlags()
		{
			uint maskUp = 0u;
			uint maskDown = 0u;
			System.Collections.BitArray flagsUp = new System.Collections.BitArray(System.BitConverter.GetBytes(ConfigurationAtomSubItemStateBusinessG.MaskEventsUp));
			System.Collections.BitArray flagsDown = new System.Collections.BitArray(System.BitConverter.GetBytes(ConfigurationAtomSubItemStateBusinessG.MaskEventsDown));
			for (int itemIndex = 0; itemIndex < _ConfigurationAtomSubItemState.StateItems.Count(); itemIndex++)
			{
				for (int bit = 0; bit < flagsUp.Count; bit++)
				{
					if (_ConfigurationAtomSubItemState.StateItems[itemIndex].Position == bit)
					{
						flagsUp[bit] = _ConfigurationAtomSubItemState.StateItems[itemIndex].FlagUp;
						flagsDown[bit] = _ConfigurationAtomSubItemState.StateItems[itemIndex].FlagDown;
					}
				}
			}
			// Each set bit adds 2^bit, computed as a double, turned into text and parsed back to
			// uint; for bit 31 that adds 2147483648.
			for (int bit = 0; bit < flagsUp.Count; bit++)
			{
				if (flagsUp[bit])
				{
					maskUp += uint.Parse(System.Math.Pow(2d, bit).ToString());
				}
				if (flagsDown[bit])
				{
					maskDown += uint.Parse(System.Math.Pow(2d, bit).ToString());
				}
			}
			ConfigurationAtomSubItemStateBusinessG.MaskEventsUp = maskUp;
			ConfigurationAtomSubItemStateBusinessG.MaskEventsDown = maskDown;
		}

		/// <summary>
		/// Reflects the result of a write to the device. For every known type it stops the spinner,
		/// shows the content, hides the error panel and restores the first progress text. The sub
		/// model's status marker is collapsed only on success. _WhithoutError is updated once at
		/// the end, so an unknown type leaves it true.
		/// </summary>
		public void LoadWrite(Dalnonia.SICom.App.Engine.Dto.CommandResponse response)
		{
			bool withoutError = true;
			string type = SelectedConfigurationAtomItem.Type.ToString();
			if (type == Dalnonia.SICom.Infrastructure.Resources.General.IdentifierConfigurationAtom103)
			{
				IsSpin = false;
				VisibilityConfigurationItem = System.Windows.Visibility.Visible;
				VisibilityConfigurationItemError = System.Windows.Visibility.Collapsed;
				MessageProgress = Dalnonia.SICom.Presentation.Properties.Resources.XamlWindowConfigurationsProgress1;
				if (response.Error)
				{
					withoutError = false;
				}
				else
				{
					_ConfigurationAtomItemList103.VisibilityStatus = System.Windows.Visibility.Collapsed;
				}
			}
			else if (type == Dalnonia.SICom.Infrastructure.Resources.General.IdentifierConfigurationAtomDNP3AnalogExtend)
			{
				IsSpin = false;
				VisibilityConfigurationItem = System.Windows.Visibility.Visible;
				VisibilityConfigurationItemError = System.Windows.Visibility.Collapsed;
				MessageProgress = Dalnonia.SICom.Presentation.Properties.Resources.XamlWindowConfigurationsProgress1;
				if (response.Error)
				{
					withoutError = false;
				}
				else
				{
					_ConfigurationAtomItemListDNP3AnalogExtend.VisibilityStatus = System.Windows.Visibility.Collapsed;
				}
			}
			else if (type == Dalnonia.SICom.Infrastructure.Resources.General.IdentifierConfigurationAtomDNP3)
			{
				IsSpin = false;
				VisibilityConfigurationItem = System.Windows.Visibility.Visible;
				VisibilityConfigurationItemError = System.Windows.Visibility.Collapsed;
				MessageProgress = Dalnonia.SICom.Presentation.Properties.Resources.XamlWindowConfigurationsProgress1;
				if (response.Error)
				{
					withoutError = false;
				}
				else
				{
					_ConfigurationAtomItemListDNP3.VisibilityStatus = System.Windows.Visibility.Collapsed;
				}
			}
			else if (type == Dalnonia.SICom.Infrastructure.Resources.General.IdentifierConfigurationAtomRelayModel)
			{
				IsSpin = false;
				VisibilityConfigurationItem = System.Windows.Visibility.Visible;
				VisibilityConfigurationItemError = System.Windows.Visibility.Collapsed;
				MessageProgress = Dalnonia.SICom.Presentation.Properties.Resources.XamlWindowConfigurationsProgress1;
				if (response.Error)
				{
					withoutError = false;
				}
				else
				{
					_ConfigurationAtomSubItemRelayModel.VisibilityStatus = System.Windows.Visibility.Collapsed;
				}
			}
			else if (type == Dalnonia.SICom.Infrastructure.Resources.General.IdentifierConfigurationAtomNameValue)
			{
				IsSpin = false;
				VisibilityConfigurationItem = System.Windows.Visibility.Visible;
				VisibilityConfigurationItemError = System.Windows.Visibility.Collapsed;
				MessageProgress = Dalnonia.SICom.Presentation.Properties.Resources.XamlWindowConfigurationsProgress1;
				if (response.Error)
				{
					withoutError = false;
				}
				else
				{
					_ConfigurationAtomSubItemNameValue.VisibilityStatus = System.Windows.Visibility.Collapsed;
				}
			}
			else if (type == Dalnonia.SICom.Infrastructure.Resources.General.IdentifierConfigurationAtomChannels)
			{
				IsSpin = false;
				VisibilityConfigurationItem = System.Windows.Visibility.Visible;
				VisibilityConfigurationItemError = System.Windows.Visibility.Collapsed;
				MessageProgress = Dalnonia.SICom.Presentation.Properties.Resources.XamlWindowConfigurationsProgress1;
				if (response.Error)
				{
					withoutError = false;
				}
				else
				{
					_ConfigurationAtomSubItemChannel.VisibilityStatus = System.Windows.Visibility.Collapsed;
				}
			}
			else if (type == Dalnonia.SICom.Infrastructure.Resources.General.IdentifierConfigurationAtomMaskEvents)
			{
				IsSpin = false;
				VisibilityConfigurationItem = System.Windows.Visibility.Visible;
				VisibilityConfigurationItemError = System.Windows.Visibility.Collapsed;
				MessageProgress = Dalnonia.SICom.Presentation.Properties.Resources.XamlWindowConfigurationsProgress1;
				if (response.Error)
				{
					withoutError = false;
				}
				else
				{
					_ConfigurationAtomSubItemState.VisibilityStatus = System.Windows.Visibility.Collapsed;
				}
			}
			else if (type == Dalnonia.SICom.Infrastructure.Resources.General.IdentifierConfigurationAtomOutputs)
			{
				IsSpin = false;
				VisibilityConfigurationItem = System.Windows.Visibility.Visible;
				VisibilityConfigurationItemError = System.Windows.Visibility.Collapsed;
				MessageProgress = Dalnonia.SICom.Presentation.Properties.Resources.XamlWindowConfigurationsProgress1;
				if (response.Error)
				{
					withoutError = false;
				}
				else
				{
					_ConfigurationAtomSubItemOutput.VisibilityStatus = System.Windows.Visibility.Collapsed;
				}
			}
			else if (type == Dalnonia.SICom.Infrastructure.Resources.General.IdentifierConfigurationAtomDemand)
			{
				IsSpin = false;
				VisibilityConfigurationItem = System.Windows.Visibility.Visible;
				VisibilityConfigurationItemError = System.Windows.Visibility.Collapsed;
				MessageProgress = Dalnonia.SICom.Presentation.Properties.Resources.XamlWindowConfigurationsProgress1;
				if (response.Error)
				{
					withoutError = false;
				}
				else
				{
					_ConfigurationAtomSubItemDemand.VisibilityStatus = System.Windows.Visibility.Collapsed;
				}
			}
			_WhithoutError = withoutError;
		}

		/// <summary>
		/// Used after a default configuration is chosen: it shows the content and calls LoadDefault
		/// on whichever single sub model exists. The three list sub models get
		/// NotLoadDefaultConfiguration instead. The null checks are needed because only one sub
		/// model is ever built.
		/// </summary>
		public void LoadDefaultConfiguration()
		{
			IsSpin = false;
			VisibilityConfigurationItem = System.Windows.Visibility.Visible;
			VisibilityConfigurationItemError = System.Windows.Visibility.Collapsed;
			MessageProgress = Dalnonia.SICom.Presentation.Properties.Resources.XamlWindowConfigurationsProgress1;
			if (_ConfigurationAtomSubItemOutput != null)
			{
				_ConfigurationAtomSubItemOutput.LoadDefault();
			}
			if (_ConfigurationAtomSubItemDemand != null)
			{
				_ConfigurationAtomSubItemDemand.LoadDefault();
			}
			if (_ConfigurationAtomSubItemState != null)
			{
				_ConfigurationAtomSubItemState.LoadDefault();
			}
			if (_ConfigurationAtomSubItemChannel != null)
			{
				_ConfigurationAtomSubItemChannel.LoadDefault();
			}
			if (_ConfigurationAtomSubItemNameValue != null)
			{
				_ConfigurationAtomSubItemNameValue.LoadDefault();
			}
			if (_ConfigurationAtomItemListDNP3 != null)
			{
				_ConfigurationAtomItemListDNP3.NotLoadDefaultConfiguration();
			}
			if (_ConfigurationAtomItemListDNP3AnalogExtend != null)
			{
				_ConfigurationAtomItemListDNP3AnalogExtend.NotLoadDefaultConfiguration();
			}
			if (_ConfigurationAtomItemList103 != null)
			{
				_ConfigurationAtomItemList103.NotLoadDefaultConfiguration();
			}
		}

		/// <summary>
		/// Performs only the panel and spinner reset from LoadDefaultConfiguration and leaves every
		/// sub model's values as they are.
		/// </summary>
		public void NotLoadDefaultConfiguration()
		{
			IsSpin = false;
			VisibilityConfigurationItem = System.Windows.Visibility.Visible;
			VisibilityConfigurationItemError = System.Windows.Visibility.Collapsed;
			MessageProgress = Dalnonia.SICom.Presentation.Properties.Resources.XamlWindowConfigurationsProgress1;
		}

		/// <summary>
		/// Copies a file section into the active sub model. IsNeedReset becomes true for any
		/// import, even one that matches no section. The sections are tested in a fixed order and
		/// only the first non-null one is applied before returning, so the file section must match
		/// this item's type or the null sub model field will throw.
		/// </summary>
		public void ImportConfigurationItem(Dalnonia.SICom.Infrastructure.Data.File.ConfigurationAtomItemFileModel configurationAtomItemFileModel)
		{
			IsNeedReset = true;
			if (configurationAtomItemFileModel.ConfigurationSubItemNameValue != null)
			{
				_ConfigurationAtomSubItemNameValue.NameValue = configurationAtomItemFileModel.ConfigurationSubItemNameValue.NameValue;
				return;
			}
			if (configurationAtomItemFileModel.ConfigurationSubItemDemand != null)
			{
				_ConfigurationAtomSubItemDemand.LevelDemand = configurationAtomItemFileModel.ConfigurationSubItemDemand.LevelDemand;
				_ConfigurationAtomSubItemDemand.TimeDemand = configurationAtomItemFileModel.ConfigurationSubItemDemand.TimeDemand;
				return;
			}
			if (configurationAtomItemFileModel.ConfigurationSubItemOutput != null)
			{
				var output = configurationAtomItemFileModel.ConfigurationSubItemOutput;
				_ConfigurationAtomSubItemOutput.Name = output.Name;
				_ConfigurationAtomSubItemOutput.Period = output.Period;
				_ConfigurationAtomSubItemOutput.SemiPeriod = output.SemiPeriod;
				_ConfigurationAtomSubItemOutput.LoadLogicGate(output.LogicGate);
				_ConfigurationAtomSubItemOutput.LoadFirstCriterion(output.FirstMemory, output.FirstCriterion, output.FirstBitCriterion);
				_ConfigurationAtomSubItemOutput.LoadSecondCriterion(output.SecondMemory, output.SecondCriterion, output.SecondBitCriterion);
				_ConfigurationAtomSubItemOutput.LoadThirdCriterion(output.ThirdMemory, output.ThirdCriterion, output.ThirdBitCriterion);
				_ConfigurationAtomSubItemOutput.LoadFourthCriterion(output.FourthMemory, output.FourthCriterion, output.FourthBitCriterion);
				return;
			}
			// Only the state import sets IsReadingFromEquipment to false, marks UserUpdate and
			// IsUserUpdated, and calls ChangeStatus. ActiveFlags then runs last so the checkboxes
			// show the imported masks.
			if (configurationAtomItemFileModel.ConfigurationSubItemState != null)
			{
				_ConfigurationAtomSubItemState.MaskEventsDown = configurationAtomItemFileModel.ConfigurationSubItemState.MaskEventsDown;
				_ConfigurationAtomSubItemState.MaskEventsUp = configurationAtomItemFileModel.ConfigurationSubItemState.MaskEventsUp;
				_ConfigurationAtomSubItemState.IsReadingFromEquipment = false;
				_ConfigurationAtomSubItemState.UserUpdate = true;
				IsUserUpdated = true;
				_ConfigurationAtomSubItemState.ChangeStatus();
				ActiveFlags();
				return;
			}
			if (configurationAtomItemFileModel.ConfigurationSubItemChannel != null)
			{
				// Channel values go through LoadCriterion, which takes the address, criterion and
				// bit together.
				_ConfigurationAtomSubItemChannel.LoadCriterion(configurationAtomItemFileModel.ConfigurationSubItemChannel.Address, configurationAtomItemFileModel.ConfigurationSubItemChannel.Criterion, configurationAtomItemFileModel.ConfigurationSubItemChannel.BitCriterion);
				return;
			}
			if (configurationAtomItemFileModel.ConfigurationAtomSubItemDNP3 != null)
			{
				// If the list already exists, entries are updated in place by index, so the file
				// must not hold more entries than the list; otherwise the list is built from the
				// file model.
				if (_ConfigurationAtomItemListDNP3.ConfigurationAtomSubItemListDNP3BusinessG != null)
				{
					for (int index = 0; index < configurationAtomItemFileModel.ConfigurationAtomSubItemDNP3.Count(); index++)
					{
						var fileItem = configurationAtomItemFileModel.ConfigurationAtomSubItemDNP3[index];
						_ConfigurationAtomItemListDNP3.ConfigurationAtomSubItemListDNP3BusinessG[index].LoadCriterionDNP3(fileItem.Address, fileItem.Criterion, fileItem.BitCriterion);
					}
					return;
				}
				_ConfigurationAtomItemListDNP3.LoadConfigurationSubItemDNP3ViewModels(configurationAtomItemFileModel);
				return;
			}
			if (configurationAtomItemFileModel.ConfigurationAtomSubItemDNP3AnalogExtend != null)
			{
				// Same rule as DNP3: update by index when the list exists, build from the file
				// when it does not.
				if (_ConfigurationAtomItemListDNP3AnalogExtend.ConfigurationAtomSubItemListDNP3AnalogBusinessH != null)
				{
					for (int index = 0; index < configurationAtomItemFileModel.ConfigurationAtomSubItemDNP3AnalogExtend.Count(); index++)
					{
						var fileItem = configurationAtomItemFileModel.ConfigurationAtomSubItemDNP3AnalogExtend[index];
						var subItem = _ConfigurationAtomItemListDNP3AnalogExtend.ConfigurationAtomSubItemListDNP3AnalogBusinessH[index];
						subItem.LoadMeasureDNP3Analog(fileItem.Index);
						subItem.DeadBand = fileItem.DeadBand;
						subItem.MultiPlayer = fileItem.MultiPlayer;
					}
					return;
				}
				_ConfigurationAtomItemListDNP3AnalogExtend.LoadConfigurationSubItemDNP3AnalogViewModels(configurationAtomItemFileModel);
				return;
			}
			if (configurationAtomItemFileModel.ConfigurationAtomSubItem103 != null)
			{
				if (_ConfigurationAtomItemList103.ConfigurationAtomSubItemList103BusinessH != null)
				{
					for (int index = 0; index < configurationAtomItemFileModel.ConfigurationAtomSubItem103.Count(); index++)
					{
						var fileItem = configurationAtomItemFileModel.ConfigurationAtomSubItem103[index];
						var subItem = _ConfigurationAtomItemList103.ConfigurationAtomSubItemList103BusinessH[index];
						subItem.LoadCriterion103(fileItem.Address, fileItem.Criterion, fileItem.BitCriterion);
						// The second argument is passed as a null ushort?, here and in LoadType.
						subItem.LoadCot(fileItem.Address, default(ushort?), fileItem.Cot);
						subItem.Function = fileItem.Function;
						subItem.Information = fileItem.Information;
						subItem.LoadType(fileItem.Address, default(ushort?), fileItem.Type);
						subItem.LoadOnCommand103(fileItem.OnCommand);
						subItem.LoadOffCommand103(fileItem.OffCommand);
					}
					return;
				}
				_ConfigurationAtomItemList103.LoadConfigurationSubItem103ViewModels(configurationAtomItemFileModel);
			}
		}

		/// <summary>
		/// Stops the spinner and stores the message but leaves panel visibility to the caller, as
		/// the LoadRead error branches do.
		/// </summary>
		public void LoadConfigurationItemError(string error)
		{
			IsSpin = false;
			MessageError = error;
		}

		/// <summary>
		/// Called before a request: it turns the spinner on, shows the second progress text and
		/// hides both the content and the error panels until a load method answers.
		/// </summary>
		public void LoadProgress()
		{
			IsSpin = true;
			MessageProgress = Dalnonia.SICom.Presentation.Properties.Resources.XamlWindowConfigurationsProgress2;
			VisibilityConfigurationItem = System.Windows.Visibility.Collapsed;
			VisibilityConfigurationItemError = System.Windows.Visibility.Collapsed;
		}

		/// <summary>
		/// Collapses the status marker on the name-value, output, demand, state and channel sub
		/// models when they exist; the list sub models are not touched.
		/// </summary>
		public void RestoreStatus()
		{
			if (_ConfigurationAtomSubItemNameValue != null)
			{
				_ConfigurationAtomSubItemNameValue.VisibilityStatus = System.Windows.Visibility.Collapsed;
			}
			if (_ConfigurationAtomSubItemOutput != null)
			{
				_ConfigurationAtomSubItemOutput.VisibilityStatus = System.Windows.Visibility.Collapsed;
			}
			if (_ConfigurationAtomSubItemDemand != null)
			{
				_ConfigurationAtomSubItemDemand.VisibilityStatus = System.Windows.Visibility.Collapsed;
			}
			if (_ConfigurationAtomSubItemState != null)
			{
				_ConfigurationAtomSubItemState.VisibilityStatus = System.Windows.Visibility.Collapsed;
			}
			if (_ConfigurationAtomSubItemChannel != null)
			{
				_ConfigurationAtomSubItemChannel.VisibilityStatus = System.Windows.Visibility.Collapsed;
			}
		}

		/// <summary>
		/// Builds the single sub model matching the item type and subscribes to its events. The
		/// output, channel and three list models also forward drop-down open and close; demand,
		/// state, name-value and relay model forward only edits. The list models expose the same
		/// events under ConfigurationAtomItemList names.
		/// </summary>
		private void LoadConfigurationSubItemViewModels()
		{
			string type = SelectedConfigurationAtomItem.Type.ToString();
			if (type == Dalnonia.SICom.Infrastructure.Resources.General.IdentifierConfigurationAtomOutputs)
			{
				_ConfigurationAtomSubItemOutput = new ConfigurationAtomSubItemOutputBusinessGViewModel(_EquipmentData, SelectedConfigurationAtomItem, _Offline);
				_ConfigurationAtomSubItemOutput.ConfigurationAtomSubItemItemUserUpdated += ConfigurationSubItem_UserUpdated;
				_ConfigurationAtomSubItemOutput.ConfigurationAtomSubItemDropDownOpen += ConfigurationSubItem_DropDownOpen;
				_ConfigurationAtomSubItemOutput.ConfigurationAtomSubItemDropDownClose += ConfigurationSubItem_DropDownClose;
			}
			else if (type == Dalnonia.SICom.Infrastructure.Resources.General.IdentifierConfigurationAtomDemand)
			{
				_ConfigurationAtomSubItemDemand = new Dalnonia.SICom.Presentation.Model.ConfigurationAtomSubItemDemandBusinessGViewModel(SelectedConfigurationAtomItem, _EquipmentData, _Offline);
				_ConfigurationAtomSubItemDemand.ConfigurationAtomSubItemItemUserUpdated += ConfigurationSubItem_UserUpdated;
			}
			else if (type == Dalnonia.SICom.Infrastructure.Resources.General.IdentifierConfigurationAtomMaskEvents)
			{
				// The state sub model receives the item's Position where the others receive the
				// offline flag.
				_ConfigurationAtomSubItemState = new Dalnonia.SICom.Presentation.Model.ConfigurationAtomSubItemStateBusinessGViewModel(SelectedConfigurationAtomItem, _EquipmentData, SelectedConfigurationAtomItem.Position);
				_ConfigurationAtomSubItemState.ConfigurationAtomSubItemItemUserUpdated += ConfigurationSubItem_UserUpdated;
			}
			else if (type == Dalnonia.SICom.Infrastructure.Resources.General.IdentifierConfigurationAtomChannels)
			{
				_ConfigurationAtomSubItemChannel = new ConfigurationAtomSubItemChannelBusinessGViewModel(_EquipmentData, SelectedConfigurationAtomItem, _Offline);
				_ConfigurationAtomSubItemChannel.ConfigurationAtomSubItemItemUserUpdated += ConfigurationSubItem_UserUpdated;
				_ConfigurationAtomSubItemChannel.ConfigurationAtomSubItemDropDownOpen += ConfigurationSubItem_DropDownOpen;
				_ConfigurationAtomSubItemChannel.ConfigurationAtomSubItemDropDownClose += ConfigurationSubItem_DropDownClose;
			}
			else if (type == Dalnonia.SICom.Infrastructure.Resources.General.IdentifierConfigurationAtomNameValue)
			{
				_ConfigurationAtomSubItemNameValue = new Dalnonia.SICom.Presentation.Model.ConfigurationAtomSubItemNameValueBusinessGViewModel(SelectedConfigurationAtomItem, _EquipmentData, _Offline);
				_ConfigurationAtomSubItemNameValue.ConfigurationAtomSubItemItemUserUpdated += ConfigurationSubItem_UserUpdated;
			}
			else if (type == Dalnonia.SICom.Infrastructure.Resources.General.IdentifierConfigurationAtomRelayModel)
			{
				_ConfigurationAtomSubItemRelayModel = new Dalnonia.SICom.Presentation.Model.ConfigurationAtomSubItemRelayModelBusinessGViewModel(SelectedConfigurationAtomItem, _EquipmentData, _Offline);
				_ConfigurationAtomSubItemRelayModel.ConfigurationAtomSubItemItemUserUpdated += ConfigurationSubItem_UserUpdated;
			}
			else if (type == Dalnonia.SICom.Infrastructure.Resources.General.IdentifierConfigurationAtomDNP3)
			{
				_ConfigurationAtomItemListDNP3 = new ConfigurationAtomItemDNP3BusinessGViewModel(_EquipmentData, SelectedConfigurationAtomItem, _Offline);
				_ConfigurationAtomItemListDNP3.ConfigurationAtomItemListUserUpdated += ConfigurationSubItem_UserUpdated;
				_ConfigurationAtomItemListDNP3.ConfigurationAtomItemListDropDownOpen += ConfigurationSubItem_DropDownOpen;
				_ConfigurationAtomItemListDNP3.ConfigurationAtomItemListDropDownClose += ConfigurationSubItem_DropDownClose;
			}
			else if (type == Dalnonia.SICom.Infrastructure.Resources.General.IdentifierConfigurationAtomDNP3AnalogExtend)
			{
				_ConfigurationAtomItemListDNP3AnalogExtend = new ConfigurationAtomItemDNP3AnalogBusinessHViewModel(_EquipmentData, SelectedConfigurationAtomItem, _Offline);
				_ConfigurationAtomItemListDNP3AnalogExtend.ConfigurationAtomItemListUserUpdated += ConfigurationSubItem_UserUpdated;
				_ConfigurationAtomItemListDNP3AnalogExtend.ConfigurationAtomItemListDropDownOpen += ConfigurationSubItem_DropDownOpen;
				_ConfigurationAtomItemListDNP3AnalogExtend.ConfigurationAtomItemListDropDownClose += ConfigurationSubItem_DropDownClose;
			}
			else if (type == Dalnonia.SICom.Infrastructure.Resources.General.IdentifierConfigurationAtom103)
			{
				_ConfigurationAtomItemList103 = new ConfigurationAtomItem103BusinessHViewModel(_EquipmentData, SelectedConfigurationAtomItem, _Offline);
				_ConfigurationAtomItemList103.ConfigurationAtomItemListUserUpdated += ConfigurationSubItem_UserUpdated;
				_ConfigurationAtomItemList103.ConfigurationAtomItemListDropDownOpen += ConfigurationSubItem_DropDownOpen;
				_ConfigurationAtomItemList103.ConfigurationAtomItemListDropDownClose += ConfigurationSubItem_DropDownClose;
			}
		}

		/// <summary>
		/// Reports the close with the item Id and false, the same flag IsExpanded sends on
		/// collapse.
		/// </summary>
		private void CloseConfiguration()
		{
			System.EventHandler<Dalnonia.SICom.Presentation.Helpers.ConfigurationAtomItemEventArgs> handler = ConfigurationItemClose;
			if (handler != null)
			{
				handler(this, new Dalnonia.SICom.Presentation.Helpers.ConfigurationAtomItemEventArgs(SelectedConfigurationAtomItem.Id, false));
			}
		}

		/// <summary>
		/// Handles an edit in the active sub model. It sets IsUserUpdated, sets AmountUserUpdates
		/// to 1 or 0 from that sub model's own update flag, and for outputs also raises IsNeedReset
		/// when the edit needs it. It then forwards the original EventArgs through
		/// ConfigurationItemUserUpdated.
		/// </summary>
		private void ConfigurationSubItem_UserUpdated(object sender, System.EventArgs e)
		{
			IsUserUpdated = true;
			string type = SelectedConfigurationAtomItem.Type.ToString();
			if (type == Dalnonia.SICom.Infrastructure.Resources.General.IdentifierConfigurationAtomOutputs)
			{
				_AmountUserUpdates = _ConfigurationAtomSubItemOutput.UserUpdate ? 1 : 0;
				// IsNeedReset is only ever set here, never cleared, so a later edit that needs no
				// reset does not undo an earlier one.
				if (_AmountUserUpdates > 0 && _ConfigurationAtomSubItemOutput.IsNeedReset)
				{
					IsNeedReset = true;
				}
			}
			else if (type == Dalnonia.SICom.Infrastructure.Resources.General.IdentifierConfigurationAtomDemand)
			{
				_AmountUserUpdates = _ConfigurationAtomSubItemDemand.UserUpdate ? 1 : 0;
			}
			else if (type == Dalnonia.SICom.Infrastructure.Resources.General.IdentifierConfigurationAtomMaskEvents)
			{
				_AmountUserUpdates = _ConfigurationAtomSubItemState.UserUpdate ? 1 : 0;
			}
			else if (type == Dalnonia.SICom.Infrastructure.Resources.General.IdentifierConfigurationAtomChannels)
			{
				_AmountUserUpdates = _ConfigurationAtomSubItemChannel.UserUpdate ? 1 : 0;
			}
			else if (type == Dalnonia.SICom.Infrastructure.Resources.General.IdentifierConfigurationAtomNameValue)
			{
				_AmountUserUpdates = _ConfigurationAtomSubItemNameValue.UserUpdate ? 1 : 0;
			}
			else if (type == Dalnonia.SICom.Infrastructure.Resources.General.IdentifierConfigurationAtomRelayModel)
			{
				_AmountUserUpdates = _ConfigurationAtomSubItemRelayModel.UserUpdate ? 1 : 0;
			}
			else if (type == Dalnonia.SICom.Infrastructure.Resources.General.IdentifierConfigurationAtomDNP3)
			{
				_AmountUserUpdates = _ConfigurationAtomItemListDNP3.UserUpdated ? 1 : 0;
			}
			else if (type == Dalnonia.SICom.Infrastructure.Resources.General.IdentifierConfigurationAtomDNP3AnalogExtend)
			{
				_AmountUserUpdates = _ConfigurationAtomItemListDNP3AnalogExtend.UserUpdated ? 1 : 0;
			}
			else if (type == Dalnonia.SICom.Infrastructure.Resources.General.IdentifierConfigurationAtom103)
			{
				_AmountUserUpdates = _ConfigurationAtomItemList103.UserUpdated ? 1 : 0;
			}
			System.EventHandler handler = ConfigurationItemUserUpdated;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		/// <summary>
		/// Fix is cleared before ConfigurationItemDropDownOpen is raised, so handlers already see
		/// the new value.
		/// </summary>
		private void ConfigurationSubItem_DropDownOpen(object sender, System.EventArgs e)
		{
			Fix = false;
			System.EventHandler handler = ConfigurationItemDropDownOpen;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		/// <summary>
		/// Mirrors DropDownOpen: Fix is set back to true before ConfigurationItemDropDownClose is
		/// raised.
		/// </summary>
		private void ConfigurationSubItem_DropDownClose(object sender, System.EventArgs e)
		{
			Fix = true;
			System.EventHandler handler = ConfigurationItemDropDownClose;
			if (handler != null)
			{
				handler(this, e);
			}
		}
	}
}
