/*
 * Backs a connection window where the user picks one of three links (a wireless address and port,
 * a wired TCP/IP address and port, or a serial port and speed), plus a Modbus address and a
 * password. The constructor picks the starting link from the stored DefaultCommunication setting.
 * InitWindow must then run: it probes serial ports and Wi-Fi and Ethernet interfaces, fills the
 * port, speed and address lists, and starts a 3000 ms timer that repeats the probe until FreeData
 * stops it. Every property that affects the choice calls CheckButton, which sets IsEnabled from
 * the validators of the active link. Several setters write straight back to the user settings, and
 * the Modbus address also goes to the app configuration.
 */
using Dalnonia.SICom.Domain.MainModule.Entities;
using Dalnonia.SICom.Infrastructure;
using Dalnonia.SICom.Infrastructure.Hardware.SerialPorts;
using Dalnonia.SICom.Infrastructure.Hardware.Wifi;
using Dalnonia.SICom.Infrastructure.Resources;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.Presentation.Model;
using Dalnonia.SICom.Presentation.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading;
using System.Timers;
using System.Windows;

namespace Dalnonia.SICom.Presentation.ViewModel
{
	/// <summary>
	/// Implements IDataErrorInfo so the bound address, port and password fields show validation
	/// messages; the same validators also gate IsEnabled through CheckButton.
	/// </summary>
	public class KeyWindowViewModel : ViewModelBase, IDataErrorInfo
	{
		#region Fields

		/// <summary>
		/// Holds the exception caught by InitWindow, exposed through InitError, so the caller can
		/// report why initialisation returned false.
		/// </summary>
		private Exception _InitException = null;

		/// <summary>
		/// Both network selection flags start true. The constructor and InitWindow rely on this to
		/// tell that no network link was explicitly chosen.
		/// </summary>
		private bool _IsTcp = true;
		private bool _IsTcpIp = true;
		private bool _IsSerial = false;
		/// <summary>
		/// Availability flags, separate from the selection flags above; CheckConnections sets them
		/// from the hardware it finds.
		/// </summary>
		private bool _IsTcpEnabled = false;
		private bool _IsTcpIpEnabled = false;

		private string _AddressIP = null;
		private string _AddressTcpIP = null;
		private string _PortTcp = null;
		private bool _IsSerialEnabled = false;

		private string _Password;

		private List<ModbusAdress> _ModbusAdresses;
		private ModbusAdress _SelectedModbusAddress;

		private PortsName _PortsName;
		private Infrastructure.Hardware.TcpIpPorts.PortsName _TcpIpPortsName;

		private PortItem _SelectedPortItem;
		private String _TcpIpPort;

		private PortsSpeed _PortsSpeed;
		private PortItem _SelectedPortSpeed;

		/// <summary>
		/// Created and started in InitWindow, and unhooked and disposed in FreeData.
		/// </summary>
		private System.Timers.Timer _ConnectionsRefresh;

		private UserSettingHelper _UserSettingHelper;

		private string _MessageWirelessStatus;
		private string _MessageWiredStatus;
		private string _MessageTcpIpStatus;
		private String _Quality;
		private bool _IsEnabled = false;
		private System.Windows.Visibility _VisibilityWirelessStatus;
		private System.Windows.Visibility _VisibilityWiredStatus;
		private System.Windows.Visibility _VisibilityTcpIpStatus;
		/// <summary>
		/// Directory passed to every StaticLog.WriteLine call; the constructor sets it to the
		/// process's current directory.
		/// </summary>
		private string _PathLog = "";
		/// <summary>
		/// Receives the return value of each log write, overwriting the previous one.
		/// </summary>
		private string _ResultLog;
		private AppConfigurationService _ConfigurationService;
		/// <summary>
		/// Kept from InitWindow so that timer-driven refreshes log with the same flavour.
		/// </summary>
		private SiComFlavourCompany _SiComFlavour;

		#endregion Fields

		#region Constructors

		/// <summary>
		/// Only stores its dependencies and picks the initial link; no hardware is probed until
		/// InitWindow. A DefaultCommunication equal to the wired value sets IsSerial but leaves
		/// IsTcp and IsTcpIp at their true defaults. The fallback branches for missing settings do
		/// the same, and InitWindow later clears those two flags. A TcpIp value selects the wired
		/// network link, and any other value selects the wireless one.
		/// </summary>
		public KeyWindowViewModel(UserSettingHelper userSettingHelper, AppConfigurationService configurationService, SiComFlavourCompany siComFlavour = null)
		{
			_PathLog = Directory.GetCurrentDirectory();

			_ResultLog = StaticLog.WriteLine(_PathLog, "Constructor In", siComFlavour);

			_UserSettingHelper = userSettingHelper;

			_ConfigurationService = configurationService;

			if (_UserSettingHelper != null)
			{
				if (_UserSettingHelper.UserSettings != null)
				{
					if (_UserSettingHelper.UserSettings.Count > 0)
					{
						_ResultLog = StaticLog.WriteLine(_PathLog, "Constructor UserSettings > 0 in --> OK", siComFlavour);
						if (_UserSettingHelper.UserSettings.FirstOrDefault(x => x.Key == "DefaultCommunication").Value == General.CommunicationWired)
						{
							IsSerial = true;
						}
						else if (_UserSettingHelper.UserSettings.FirstOrDefault(x => x.Key == "DefaultCommunication").Value == General.CommunicationTcpIp)
						{
							IsTcp = false;
							IsTcpIp = true;
						}
						else
						{
							IsTcpIp = false;
							IsTcp = true;
						}
					}
					else
					{
						_ResultLog = StaticLog.WriteLine(_PathLog, "Constructor UserSettings is 0 in --> NOK", siComFlavour);
						IsSerial = true;
					}
				}
				else
				{
					_ResultLog = StaticLog.WriteLine(_PathLog, "Constructor UserSettings is null in --> NOK", siComFlavour);
					IsSerial = true;
				}
			}
			else
			{
				_ResultLog = StaticLog.WriteLine(_PathLog, "Constructor UserSettingHelper is null in --> NOK", siComFlavour);
				IsSerial = true;
			}

			_ResultLog = StaticLog.WriteLine(_PathLog, "Constructor Finish", siComFlavour);
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// Name of the selected serial port, kept in step by the SelectedPortItem setter; null when
		/// no port is selected.
		/// </summary>
		public string Port { get; private set; }

		/// <summary>
		/// Each selection flag setter recomputes IsEnabled, because CheckButton's rules depend on
		/// which link is active.
		/// </summary>
		public bool IsTcp
		{
			get { return _IsTcp; }
			set
			{
				_IsTcp = value;
				RaisePropertyChanged("IsTcp");
				CheckButton();
			}
		}

		public bool IsTcpIp
		{
			get { return _IsTcpIp; }
			set
			{
				_IsTcpIp = value;
				RaisePropertyChanged("IsTcpIp");
				CheckButton();
			}
		}

		public bool IsTcpEnabled
		{
			get { return _IsTcpEnabled; }
			set
			{
				_IsTcpEnabled = value;
				RaisePropertyChanged("IsTcpEnabled");
			}
		}

		public bool IsTcpIpEnabled
		{
			get { return _IsTcpIpEnabled; }
			set
			{
				_IsTcpIpEnabled = value;
				RaisePropertyChanged("IsTcpIpEnabled");
			}
		}

		public bool IsSerialEnabled
		{
			get { return _IsSerialEnabled; }
			set
			{
				_IsSerialEnabled = value;
				RaisePropertyChanged("IsSerialEnabled");
			}
		}

		public bool IsSerial
		{
			get { return _IsSerial; }
			set
			{
				_IsSerial = value;
				RaisePropertyChanged("IsSerial");
				CheckButton();
			}
		}

		/// <summary>
		/// Every assignment, including the reload in CheckNetworkIntefaces, is saved under
		/// DefaultIp. The timed reload therefore reads back the value the user last typed.
		/// </summary>
		public string AddressIP
		{
			get { return _AddressIP; }
			set
			{
				_AddressIP = value;
				RaisePropertyChanged("AddressIP");
				_UserSettingHelper.UpdateUserSetting("DefaultIp", value);
				CheckButton();
			}
		}

		/// <summary>
		/// Saved under DefaultTcpIp on every assignment and reloaded from it by each connection
		/// check.
		/// </summary>
		public string AddressTcpIP
		{
			get { return _AddressTcpIP; }
			set
			{
				_AddressTcpIP = value;
				RaisePropertyChanged("AddressTcpIP");
				_UserSettingHelper.UpdateUserSetting("DefaultTcpIp", value);
				CheckButton();
			}
		}

		public string PortTCP
		{
			get { return _PortTcp; }
			set
			{
				_PortTcp = value;
				RaisePropertyChanged("PortTCP");
				CheckButton();
			}
		}

		/// <summary>
		/// Reads the list built by CheckPorts, so it is usable only after InitWindow has run
		/// CheckConnections; CheckPorts raises PortNames each time it rebuilds the list.
		/// </summary>
		public List<PortItem> PortNames
		{
			get { return _PortsName.Items; }
		}

		public List<Infrastructure.Hardware.TcpIpPorts.PortItem> TcpIpPortNames
		{
			get { return _TcpIpPortsName.Items; }
		}

		public PortItem SelectedPortItem
		{
			get { return _SelectedPortItem; }
			set
			{
				_SelectedPortItem = value;
				if (value != null)
				{
					Port = value.Name;
				}
				else
				{
					Port = null;
				}

				RaisePropertyChanged("SelectedPortItem");
				CheckButton();
			}
		}

		public string TcpIpPort
		{
			get { return _TcpIpPort; }
			set
			{
				_TcpIpPort = value;
				RaisePropertyChanged("TcpIpPort");
				CheckButton();
			}
		}

		/// <summary>
		/// _PortsSpeed is created in InitWindow, so this list exists only after that call.
		/// </summary>
		public List<PortItem> PortSpeeds
		{
			get { return _PortsSpeed.Items; }
		}

		public PortItem SelectedPortSpeed
		{
			get { return _SelectedPortSpeed; }
			set
			{
				_SelectedPortSpeed = value;
				RaisePropertyChanged("SelectedPortSpeed");
				CheckButton();
			}
		}

		/// <summary>
		/// Each assignment persists the choice three ways: the in-memory app configuration, the
		/// DefaultAddress user setting and a configuration save. Selecting the default in
		/// LoadModBusAddress therefore also triggers a save.
		/// </summary>
		public ModbusAdress SelectedModbusAddress
		{
			get { return _SelectedModbusAddress; }
			set
			{
				_SelectedModbusAddress = value;
				RaisePropertyChanged("SelectedModbusAddress");
				((App)App.Current).ModelConfiguration.DefaultAddress = value.Name;
				_UserSettingHelper.UpdateUserSetting("DefaultAddress", value.Name);
				_ConfigurationService.SaveConfig();
				CheckButton();
			}
		}

		public List<ModbusAdress> ModbusAdresses
		{
			get { return _ModbusAdresses; }
			set
			{
				_ModbusAdresses = value;
				RaisePropertyChanged("ModbusAdresses");
			}
		}

		public string Password
		{
			get { return _Password; }
			set
			{
				_Password = value;
				RaisePropertyChanged("Password");
				CheckButton();
			}
		}

		/// <summary>
		/// Pads the password on the right with NUL characters up to the length parsed from
		/// General.LengthPasswordEncryt. For example, with a length of 8, "abc" becomes "abc"
		/// followed by five NULs. PadRight never shortens, so a longer password is returned
		/// unchanged.
		/// </summary>
		public string PasswordFormatted
		{
			get { return _Password.PadRight(Int32.Parse(General.LengthPasswordEncryt), (char) 0); }
		}

		public string MessageWirelessStatus
		{
			get { return _MessageWirelessStatus; }
			set
			{
				_MessageWirelessStatus = value;
				RaisePropertyChanged("MessageWirelessStatus");
			}
		}

		public string MessageWiredStatus
		{
			get { return _MessageWiredStatus; }
			set
			{
				_MessageWiredStatus = value;
				RaisePropertyChanged("MessageWiredStatus");
			}
		}

		public string MessageTcpIpStatus
		{
			get { return _MessageTcpIpStatus; }
			set
			{
				_MessageTcpIpStatus = value;
				RaisePropertyChanged("MessageTcpIpStatus");
			}
		}

		public String Quality
		{
			get { return _Quality; }
			set
			{
				_Quality = value;
				RaisePropertyChanged("Quality");
			}
		}

		/// <summary>
		/// Set only by InitWindow's catch block.
		/// </summary>
		public Exception InitError
		{
			get { return _InitException; }
			private set { _InitException = value; }
		}

		/// <summary>
		/// Written only by CheckButton in the shown code.
		/// </summary>
		public bool IsEnabled
		{
			get { return _IsEnabled; }
			set
			{
				_IsEnabled = value;
				RaisePropertyChanged("IsEnabled");
			}
		}

		public System.Windows.Visibility VisibilityWirelessStatus
		{
			get { return _VisibilityWirelessStatus; }
			set
			{
				this._VisibilityWirelessStatus = value;
				RaisePropertyChanged("VisibilityWirelessStatus");
				;
			}
		}

		public System.Windows.Visibility VisibilityWiredStatus
		{
			get { return _VisibilityWiredStatus; }
			set
			{
				this._VisibilityWiredStatus = value;
				RaisePropertyChanged("VisibilityWiredStatus");
				;
			}
		}

		public System.Windows.Visibility VisibilityTcpIpStatus
		{
			get { return _VisibilityTcpIpStatus; }
			set
			{
				_VisibilityTcpIpStatus = value;
				RaisePropertyChanged("VisibilityTcpIpStatus");
				;
			}
		}

		#endregion Properties

		#region public methods

		/// <summary>
		/// The order of steps matters. CheckConnections creates the serial and TCP/IP port lists
		/// that the following blocks read, and _PortsSpeed must exist before SelectedPortSpeed is
		/// looked up. Any exception is logged, stored in InitError and turned into a false return.
		/// If it is thrown before the end, the timer is never started.
		/// </summary>
		public bool InitWindow(SiComFlavourCompany siComFlavour = null)
		{
			try
			{
				_SiComFlavour = siComFlavour;
				//Ponemos el log
				_ResultLog = StaticLog.WriteLine(_PathLog, "InitWindow  In", siComFlavour);

				// Both network links start out set to true, so unless the stored default picked
				// one of them, serial becomes the default until CheckConnections decides which
				// links are actually available.
				if (!IsTcpEnabled && !IsTcpIpEnabled && IsTcp && IsTcpIp)
				{
					IsTcp = false;
					IsTcpIp = false;
					IsSerial = true;
				}

				CheckConnections(siComFlavour);

				//Serial Configurrations
				if (_PortsName != null)
				{
					if (_PortsName.Items != null)
					{
						// Picks the first port found, replacing any selection CheckPorts kept; the
						// result is null when no ports exist.
						SelectedPortItem = _PortsName.Items.FirstOrDefault();
					}
					_ResultLog = StaticLog.WriteLine(_PathLog, "InitWindow PortsName is not null in --> OK", siComFlavour);
				}
				else
				{
					_ResultLog = StaticLog.WriteLine(_PathLog, "InitWindow PortsName is null in --> NOK", siComFlavour);
				}

				if (_TcpIpPortsName != null)
				{
					_ResultLog = StaticLog.WriteLine(_PathLog, "InitWindow TcpIpPorstName is not null in --> OK", siComFlavour);
					if (_TcpIpPortsName.Items != null)
					{
						// DefaultTcpIpPort comes from the list that CheckTcpIpPorts built during
						// CheckConnections.
						TcpIpPort = _TcpIpPortsName.DefaultTcpIpPort.Name;
					}
				}
				else
				{
					_ResultLog = StaticLog.WriteLine(_PathLog, "InitWindow TcpIpPorstName is null in --> NOK", siComFlavour);
				}

				_PortsSpeed = new PortsSpeed();

				//Tcp Enternet Configurations 
				if (_UserSettingHelper != null)
				{
					if (_UserSettingHelper.UserSettings != null)
					{
						if (_UserSettingHelper.UserSettings.Count > 0)
						{
							_ResultLog = StaticLog.WriteLine(_PathLog, "UserSettings in InitWindow is > 0 --> OK", siComFlavour);
							// Written to the field rather than through PortTCP, so neither a
							// change notification nor CheckButton runs for this value here.
							_PortTcp = _UserSettingHelper.UserSettings.Where(x => x.Key == "DefaultTcpPort")
								.FirstOrDefault().Value;

							// Matches the stored DefaultSpeed by name. An unknown name leaves no
							// speed selected, which keeps the serial link disabled in CheckButton.
							SelectedPortSpeed = _PortsSpeed.Items.Where(x => x.Name == _UserSettingHelper.UserSettings.Where(y => y.Key == "DefaultSpeed").FirstOrDefault().Value).FirstOrDefault();
						}
						else
						{
							_ResultLog = StaticLog.WriteLine(_PathLog, "UserSettings in InitWindow is 0 --> NOK", siComFlavour);
							_PortTcp = string.Empty;
							SelectedPortSpeed = _PortsSpeed.Items.FirstOrDefault();
						}
					}
					else
					{
						_ResultLog = StaticLog.WriteLine(_PathLog, "UserSettings in InitWindow is null --> NOK", siComFlavour);
						_PortTcp = string.Empty;
						SelectedPortSpeed = _PortsSpeed.Items.FirstOrDefault();
					}
				}
				else
				{
					_ResultLog = StaticLog.WriteLine(_PathLog, "InitWindow UserSettingHelper is null in --> NOK ", siComFlavour);
					_PortTcp = string.Empty;
					SelectedPortSpeed = _PortsSpeed.Items.FirstOrDefault();
				}

				LoadModBusAddress();

				_ResultLog = StaticLog.WriteLine(_PathLog, "InitWindow LoadModBusAddress in  --> OK ", siComFlavour);
				//Declaramos el reloj para comprobar el estado de las conexiones
				_ConnectionsRefresh = new System.Timers.Timer(3000);
				_ConnectionsRefresh.Elapsed += _ConnectionsRefresh_Elapsed;
				_ConnectionsRefresh.Start();

				_ResultLog = StaticLog.WriteLine(_PathLog, "InitWindow Finish ", siComFlavour);
				return true;
			}
			catch (Exception ex)
			{
				_ResultLog = StaticLog.WriteLine(_PathLog, "InitWindow Exception: " + ex, siComFlavour);
				InitError = ex;
				return false;
			}
		}

		/// <summary>
		/// Stops the periodic refresh by unhooking and disposing the timer; it does nothing if
		/// InitWindow never created one.
		/// </summary>
		public void FreeData()
		{
			if (_ConnectionsRefresh != null)
			{
				_ConnectionsRefresh.Elapsed -= _ConnectionsRefresh_Elapsed;
				_ConnectionsRefresh.Dispose();
			}
		}

		#endregion public methods

		#region Private methods

		/// <summary>
		/// Rules follow the flag priority IsTcp, then IsTcpIp, then serial, so with both network
		/// flags true only the wireless rules apply. Network links need a valid address, port and
		/// password. Serial needs a password, a port and a speed. Every link also needs a Modbus
		/// address.
		/// </summary>
		private void CheckButton()
		{
			//Check Type of Connection
			if (IsTcp)
			{
				if (String.IsNullOrEmpty(ValidateAddressIP()) && String.IsNullOrEmpty(ValidatePortTCP()) && String.IsNullOrEmpty(ValidatePassword())
					&& SelectedModbusAddress != null)
				{
					IsEnabled = true;
				}
				else
				{
					IsEnabled = false;
				}
			}
			else
			{
				if (IsTcpIp)
				{
					if (String.IsNullOrEmpty(ValidateAddressTcpIP()) && String.IsNullOrEmpty(ValidatePortTcpIp()) && String.IsNullOrEmpty(ValidatePassword())
						&& SelectedModbusAddress != null)
					{
						IsEnabled = true;
					}
					else
					{
						IsEnabled = false;
					}
				}
				else
				{
					if (
						String.IsNullOrEmpty(ValidatePassword())
						&& SelectedModbusAddress != null && SelectedPortItem != null && SelectedPortSpeed != null)
					{
						IsEnabled = true;
					}
					else
					{
						IsEnabled = false;
					}
				}
			}
		}

		private void CheckConnections(SiComFlavourCompany siComFlavour = null)
		{
			// Sets the culture on whichever thread runs the check, timer threads included, so the
			// resource messages below come out in the configured language.
			System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo(((App)App.Current).ModelConfiguration.DefaultLanguage);
			Thread.CurrentThread.CurrentCulture = ci;
			Thread.CurrentThread.CurrentUICulture = ci;

			bool bSerial = CheckPorts();

			bool bWireless = false;
			bool bWired = true;
			try
			{
				bWireless = CheckNetworkIntefaces();
			}
			catch (Exception ex)
			{
				bWireless = false;
				_ResultLog = StaticLog.WriteLine(_PathLog, "CheckNetworkInterfaces Exception: " + ex, siComFlavour);
			}
			// bWired is cleared only when this call throws.
			try
			{
				CheckNetworkTcpIpInterfaces();
				bWired = true;
			}
			catch (Exception ex)
			{
				bWired = false;
				_ResultLog = StaticLog.WriteLine(_PathLog, "CheckNetworkTcpIpInterfaces Exception: " + ex, siComFlavour);
			}
			int count = 0;
			if (bSerial == true)
				count = count + 1;
			if (bWireless == true)
				count = count + 1;
			if (bWired == true)
				count = count + 1;
			// The number of available links decides how much changes. With 0 or 1, both the
			// enabled and the selected flags copy the availability, so a single available link is
			// forced on. For example, if serial ports are found, Wi-Fi is absent and the wired
			// check completes, count is 2: IsTcpEnabled becomes false, the other two become true,
			// and the current selection is kept. With all three available, every link is enabled
			// and serial is picked only when nothing is selected.
			switch (count)
			{
				case 0:
					IsSerialEnabled = bSerial;
					IsTcpEnabled = bWireless;
					IsTcpIpEnabled = bWired;
					IsSerial = bSerial;
					IsTcp = bWireless;
					IsTcpIp = bWired;
					break;

				case 1:
					IsSerialEnabled = bSerial;
					IsTcpEnabled = bWireless;
					IsTcpIpEnabled = bWired;
					IsSerial = bSerial;
					IsTcp = bWireless;
					IsTcpIp = bWired;
					break;

				case 2:
					IsSerialEnabled = bSerial;
					IsTcpEnabled = bWireless;
					IsTcpIpEnabled = bWired;
					break;

				default:
					IsSerialEnabled = true;
					IsTcpEnabled = true;
					IsTcpIpEnabled = true;

					if (IsSerial == false && IsTcp == false && IsTcpIp == false)
						IsSerial = true;
					break;
			}
		}

		/// <summary>
		/// Returns true when at least one Wi-Fi interface is up. For each such interface it hides
		/// the status message, enables the link and sets Quality from the WLAN signal quality of
		/// the interface with the matching GUID; with several interfaces, the last one's quality
		/// wins. The visibility field is written directly, hence the explicit notification at the
		/// end.
		/// </summary>
		private bool CheckNetworkIntefaces()
		{
			bool b = false;
			// Reloads the wireless address from the DefaultIp setting on every check.
			AddressIP = _UserSettingHelper.UserSettings.Where(x => x.Key == "DefaultIp").FirstOrDefault().Value.ToString();
			//Get the network interface list:
			List<NetworkInterface> listNetworkInterfaces = NetworkInterface.GetAllNetworkInterfaces().Where(
				x => x.NetworkInterfaceType == NetworkInterfaceType.Wireless80211).Where(x => x.OperationalStatus == OperationalStatus.Up).ToList();
			//Check Wireless interfaces:
			_VisibilityWirelessStatus = Visibility.Visible; //Anotamos el estado Visible
			if (listNetworkInterfaces.Count > 0)
			{
				//If exits interfaces
				foreach (NetworkInterface networkInterface in listNetworkInterfaces)
				{
					IPInterfaceProperties properties = networkInterface.GetIPProperties();
					//Changes Visibility Status

					_VisibilityWirelessStatus = Visibility.Collapsed;
					IsTcpEnabled = true;
					WlanClient client = new WlanClient();
					// NetworkInterface.Id is parsed as a GUID to find the matching WLAN interface.
					WlanClient.WlanInterface wiface = client.Interfaces.Where(x => x.InterfaceGuid == Guid.Parse(networkInterface.Id)).FirstOrDefault();
					if (wiface != null)
					{
						Quality = Properties.Resources.XamlWindowKeyLabel12 + wiface.CurrentConnection.wlanAssociationAttributes.wlanSignalQuality.ToString() + General.PerCent;
					}
					else
					{
						Quality = Properties.Resources.XamlWindowKeyLabel12 + Properties.Resources.XamlWindowKeyLabel13;
					}

					b = true;
				}
			}
			else
			{
				//If not exist interfaces            
				MessageWirelessStatus = Properties.Resources.XamlWindowKeyError4;
			}
			RaisePropertyChanged("VisibilityWirelessStatus");
			return b;
		}

		/// <summary>
		/// Succeeds only when the TCP/IP port list is non-empty and some Ethernet interface that is
		/// up has a unicast address. CheckTcpIpPorts runs first and sets VisibilityTcpIpStatus
		/// through its setter. The field is then reset to Visible and collapsed only when an
		/// address is found, so the Ethernet result decides the final visibility.
		/// </summary>
		private bool CheckNetworkTcpIpInterfaces()
		{
			bool b = false;
			//Get Ip from the database.
			bool connectionPorts = CheckTcpIpPorts();
			AddressTcpIP = _UserSettingHelper.UserSettings.Where(x => x.Key == "DefaultTcpIp").FirstOrDefault().Value.ToString();
			//Get Network Interface list:
			List<NetworkInterface> listNetworkInterfaces = NetworkInterface.GetAllNetworkInterfaces().Where(
				x => x.NetworkInterfaceType == NetworkInterfaceType.Ethernet).Where(x => x.OperationalStatus == OperationalStatus.Up).ToList();
			_VisibilityTcpIpStatus = Visibility.Visible;
			if (listNetworkInterfaces.Count > 0)
			{
				//If exist any connection
				foreach (NetworkInterface networkInterface in listNetworkInterfaces)
				{
					IPInterfaceProperties properties = networkInterface.GetIPProperties();

					if (properties.UnicastAddresses.Count > 0)
					{
						b = true;
					}
					else
					{
						MessageTcpIpStatus = Properties.Resources.XamlWindowKeyError6;
					}
				}
				if (b == false)
				{
					MessageTcpIpStatus = Properties.Resources.XamlWindowKeyError6;
				}
				else
				{
					//Status visibility
					_VisibilityTcpIpStatus = Visibility.Collapsed;
				}
			}
			else
			{
				//If not exits connection.
				MessageTcpIpStatus = Properties.Resources.XamlWindowKeyError6;
			}
			RaisePropertyChanged("VisibilityTcpIpStatus");
			return b && connectionPorts;
		}

		/// <summary>
		/// Rebuilds the serial port list on each call and re-selects the previous port by name in
		/// the new list. A port that has disappeared becomes null, and Port with it. Returns true
		/// when any port exists.
		/// </summary>
		private bool CheckPorts()
		{
			bool connectionOk = false;

			_PortsName = new PortsName();
			if (_SelectedPortItem != null)
			{
				if (!string.IsNullOrEmpty(_SelectedPortItem.Name))
				{
					SelectedPortItem = _PortsName.Items.Where(x => x.Name == _SelectedPortItem.Name).FirstOrDefault();
				}
				else
				{
					SelectedPortItem = null;
				}
			}
			else
			{
				SelectedPortItem = null;
			}

			// The list object is new, so bindings must be told to re-read PortNames.
			RaisePropertyChanged("PortNames");

			if (_PortsName.Items.Count > 0)
			{
				VisibilityWiredStatus = Visibility.Hidden;
				connectionOk = true;
			}
			else
			{
				MessageWiredStatus = Properties.Resources.XamlWindowKeyError6;
				VisibilityWiredStatus = Visibility.Visible;
			}
			return connectionOk;
		}

		private bool CompareTcpIpSubnet(string Ip1, string Ip2, int SubTypeNet)
		{
			int j = 0;
			int k = 0;
			int F = 0;
			string IptoWork = Ip1;
			bool val = true;
			for (; j < SubTypeNet && val; j++)
			{
				F = IptoWork.IndexOf(".");
				if (string.Compare(IptoWork, 0, Ip2, k, F) == 0)
				{
					val = true;
				}
				else
				{
					val = false;
				}
				F = F + 1;
				IptoWork = IptoWork.Substring(F);
				k = k + F;
			}

			return val;
		}

		/// <summary>
		/// Builds the TCP/IP port list from the stored DefaultTcpIpPort and TcpIpPort settings and
		/// returns true when it has any entry. The visibility it sets is later overwritten by
		/// CheckNetworkTcpIpInterfaces.
		/// </summary>
		private bool CheckTcpIpPorts()
		{
			bool b = false;

			string defaultTcpIpPort = _UserSettingHelper.UserSettings.Where(x => x.Key == "DefaultTcpIpPort").FirstOrDefault().Value;

			string port = _UserSettingHelper.UserSettings.Where(x => x.Key == "TcpIpPort").FirstOrDefault().Value;
			_TcpIpPortsName = new Infrastructure.Hardware.TcpIpPorts.PortsName(defaultTcpIpPort, port);

			if (_TcpIpPortsName.Items.Count > 0)
			{
				VisibilityTcpIpStatus = Visibility.Hidden;
				b = true;
			}
			else
			{
				MessageTcpIpStatus = Properties.Resources.XamlWindowKeyError6;
				VisibilityTcpIpStatus = Visibility.Visible;
			}

			return b;
		}

		/// <summary>
		/// Creates addresses numbered 1 up to General.ModbusMaxAdresses and selects the one whose
		/// Name equals the configured default. With no match, nothing is selected and CheckButton
		/// keeps every link disabled. The list is assigned through the field, so no ModbusAdresses
		/// notification is raised.
		/// </summary>
		private void LoadModBusAddress()
		{
			//Create Addresses
			_ModbusAdresses = new List<ModbusAdress>();
			for (int i = 1; i <= Int32.Parse(General.ModbusMaxAdresses); i++)
			{
				ModbusAdresses.Add(new ModbusAdress(i));
			}
			ModbusAdress address = ModbusAdresses.Where(x => x.Name == ((App)App.Current).ModelConfiguration.DefaultAddress).FirstOrDefault();
			if (address != null)
			{
				SelectedModbusAddress = ModbusAdresses.Where(x => x.Name == address.Name).FirstOrDefault();
			}
		}

		/// <summary>
		/// Repeats the availability probe with the flavour stored by InitWindow.
		/// </summary>
		private void _ConnectionsRefresh_Elapsed(object sender, ElapsedEventArgs e)
		{
			CheckConnections(_SiComFlavour);
		}

		#endregion Private methods

		#region IDataErrorInfo

		/// <summary>
		/// There is no object-level error; validation is per property.
		/// </summary>
		public string Error
		{
			get { return null; }
		}

		/// <summary>
		/// Only AddressIP, PortTCP and Password are validated for the view. The TCP/IP address and
		/// port validators are used only by CheckButton.
		/// </summary>
		public string this[string columnName]
		{
			get
			{
				string result = null;
				switch (columnName)
				{
					case "AddressIP":
						result = ValidateAddressIP();
						break;

					case "PortTCP":
						result = ValidatePortTCP();
						break;

					case "Password":
						result = ValidatePassword();
						break;

					default:
						result = null;
						break;
				}
				return result;
			}
		}

		private string ValidateAddressIP()
		{
			if (IsTcp)
			{
				if (String.IsNullOrEmpty(AddressIP))
				{
					return Properties.Resources.XamlWindowKeyError1;
				}
				IPAddress address;
				if (IPAddress.TryParse(AddressIP, out address))
				{
					return null;
				}
				else
				{
					return Properties.Resources.XamlWindowKeyError1;
				}
			}
			else
				return null;
		}

		private string ValidateAddressTcpIP()
		{
			if (IsTcpIp)
			{
				if (String.IsNullOrEmpty(AddressTcpIP))
				{
					return Properties.Resources.XamlWindowKeyError1;
				}
				IPAddress address;
				if (IPAddress.TryParse(AddressTcpIP, out address))
				{
					return null;
				}
				else
				{
					return Properties.Resources.XamlWindowKeyError1;
				}
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Any text that parses as an Int32 passes, with no range check; compare ValidatePortTcpIp.
		/// </summary>
		private string ValidatePortTCP()
		{
			if (IsTcp)
			{
				if (String.IsNullOrEmpty(PortTCP))
				{
					return Properties.Resources.XamlWindowKeyError2;
				}
				int port = 0;
				if (Int32.TryParse(PortTCP, out port))
				{
					return null;
				}
				return Properties.Resources.XamlWindowKeyError2;
			}
			return null;
		}

		/// <summary>
		/// Also requires a value from 0 to 65535. For example, "70000" parses as a number but is
		/// rejected.
		/// </summary>
		private string ValidatePortTcpIp()
		{
			if (IsTcpIp)
			{
				if (String.IsNullOrEmpty(TcpIpPort))
				{
					return Properties.Resources.XamlWindowKeyError2;
				}
				int port = 0;
				if (Int32.TryParse(TcpIpPort, out port))
				{
					if (Convert.ToInt32(TcpIpPort) >= 0 && Convert.ToInt32(TcpIpPort) <= 65535)
					{
						return null;
					}
					return Properties.Resources.XamlWindowKeyError2;
				}
				return Properties.Resources.XamlWindowKeyError2;
			}
			return null;
		}

		/// <summary>
		/// Applies to every link: null, empty or whitespace-only passwords are rejected.
		/// </summary>
		private string ValidatePassword()
		{
			if (String.IsNullOrWhiteSpace(Password))
			{
				return Properties.Resources.XamlWindowKeyError3;
			}
			return null;
		}

		#endregion IDataErrorInfo
	}
}
