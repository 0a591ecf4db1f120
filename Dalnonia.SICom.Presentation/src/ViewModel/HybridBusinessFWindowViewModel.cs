/*
 * Runs the dialog that reads and edits the hybrid items of one equipment. Selecting a tree node
 * creates or reuses an item view model and then either queues a read on the request queue or loads
 * setting defaults. The Send command queues one write package per edited item, then a closing send
 * package. Replies come back through the engine's ProgressChanged event, which hands ReadHybrid
 * replies to LoadReadHybrids and WriteHybrid replies to LoadWriteHybrids. Every use of the request
 * queue happens under a lock on that object, and FreeData must be called on close to remove the
 * handler the constructor attaches.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Dalnonia.SICom.App.Engine;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Resources;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.Presentation.Properties;
using Dalnonia.SICom.Presentation.View;
using Dalnonia.SICom.Presentation.ViewModelNode;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    /// <summary>
    /// Dialog model for the hybrid (HMI setup) items of a F equipment. The tree lists the hybrid
    /// items of the given group; selecting one reads it (ReadHybrid), the edited items are written
    /// back and stored in the equipment (WriteHybrid).
    /// </summary>
    public class HybridBusinessFWindowViewModel : ViewModelBase
    {
        #region Fields

        /// <summary>
        /// Resolved from the service locator rather than passed in; in this class it is used only
        /// to show the send confirmation dialog.
        /// </summary>
        private readonly IDialogService _DialogService;
        private RibbonStatus _RibbonStatus;
        private EquipmentData _EquipmentData;
        private SIComEngine _SiComEngine;
        private CommandRequests _Requests;
        private object _Parent;
        /// <summary>
        /// May be null; SendHybrids then always asks for confirmation.
        /// </summary>
        private UserSettingHelper _UserSettingHelper;
        private DefinitionGroup _Group;

        /// <summary>
        /// Holds one EquipmentNodeViewModel at index 0, and LoadReadHybrids and HybridItem_Close
        /// cast _Nodes[0] to that type.
        /// </summary>
        private ObservableCollection<INode> _Nodes;
        /// <summary>
        /// Items are looked up by Id, compared with the configuration item id or, when there is
        /// none, the setting id; they are added on node selection and removed on close.
        /// </summary>
        private ObservableCollection<HybridItemBusinessFViewModel> _HybridItems;
        /// <summary>
        /// Items whose write reply is still awaited; a send is complete once this list is empty.
        /// </summary>
        private List<HybridItemBusinessFViewModel> _HybridItemsSending;

        private RelayCommand _SendHybridsCommand;
        private RelayCommand _RefreshHybridsCommand;

        private bool _IsSpin;
        /// <summary>
        /// Starts true because no drop-down is open when the dialog opens.
        /// </summary>
        private bool _Fix = true;
        private bool _CanSend;
        /// <summary>
        /// Set only when every package of a send was queued, so write replies outside a successful
        /// send never produce the completion message.
        /// </summary>
        private bool _Sending;
        private string _Message;
        /// <summary>
        /// Count of items currently out of range: OutRange raises it, InRange lowers it, and any
        /// value above zero blocks sending.
        /// </summary>
        private int _AmountErrors;

        #endregion

        #region Constructor

        public HybridBusinessFWindowViewModel(RibbonStatus ribbon, EquipmentData equipmentData, SIComEngine engine, CommandRequests requests, object parent, UserSettingHelper userSettingHelper, DefinitionGroup group)
        {
            _DialogService = ServiceLocator.Resolve<IDialogService>();
            if (ribbon == null)
                throw new ArgumentNullException("ribbon");
            if (equipmentData == null)
                throw new ArgumentNullException("equipmentData");
            if (engine == null)
                throw new ArgumentNullException("engine");
            if (requests == null)
                throw new ArgumentNullException("requests");

            _RibbonStatus = ribbon;
            _EquipmentData = equipmentData;
            _Requests = requests;
            _Parent = parent;
            _UserSettingHelper = userSettingHelper;
            _Group = group;

            _SiComEngine = engine;
            // The handler stays attached until FreeData removes it; until then the engine holds a
            // reference to this view model and it keeps handling hybrid replies.
            _SiComEngine.ProgressChanged += SiComEngine_ProgressChanged;

            // InitData needs _Group and _EquipmentData, so it runs after they are stored.
            InitData();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Virtual, so a derived dialog can supply its own title and info text.
        /// </summary>
        public virtual string Title
        {
            get { return Resources.XamlWindowHMISetup; }
        }

        public virtual string Info
        {
            get { return Resources.XamlWindowHMISetupInfo; }
        }

        public ObservableCollection<INode> Nodes
        {
            get { return _Nodes; }
            set
            {
                _Nodes = value;
                RaisePropertyChanged("Nodes");
            }
        }

        public ObservableCollection<HybridItemBusinessFViewModel> HybridItems
        {
            get { return _HybridItems; }
            set
            {
                _HybridItems = value;
                RaisePropertyChanged("HybridItems");
            }
        }

        public bool IsSpin
        {
            get { return _IsSpin; }
            set
            {
                _IsSpin = value;
                RaisePropertyChanged("IsSpin");
            }
        }

        /// <summary>
        /// Cleared while a drop-down of an item is open.
        /// </summary>
        public bool Fix
        {
            get { return _Fix; }
            set
            {
                _Fix = value;
                RaisePropertyChanged("Fix");
            }
        }

        /// <summary>
        /// True while some item holds user edits and no value is out of range.
        /// </summary>
        public bool CanSend
        {
            get { return _CanSend; }
            set
            {
                _CanSend = value;
                RaisePropertyChanged("CanSend");
            }
        }

        public string Message
        {
            get { return _Message; }
            set
            {
                _Message = value;
                RaisePropertyChanged("Message");
            }
        }

        public RelayCommand SendHybridsCommand
        {
            get
            {
                if (_SendHybridsCommand == null) _SendHybridsCommand = new RelayCommand(x => SendHybrids());
                return _SendHybridsCommand;
            }
        }

        public RelayCommand RefreshHybridsCommand
        {
            get
            {
                if (_RefreshHybridsCommand == null) _RefreshHybridsCommand = new RelayCommand(x => RefreshHybrids());
                return _RefreshHybridsCommand;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Drops the hybrid packages still queued and stops listening to the engine. Called when
        /// the dialog is closed.
        /// </summary>
        public void FreeData()
        {
            // Under the queue lock, read packages are stopped and then deleted, and any queued
            // write packages are deleted as well.
            lock (_Requests)
            {
                _Requests.Stop(DefinitionGroup.ReadHybrid);
                _Requests.Delete(DefinitionGroup.ReadHybrid);
                _Requests.Delete(DefinitionGroup.WriteHybrid);
            }

            _SiComEngine.ProgressChanged -= SiComEngine_ProgressChanged;
            // Once these are null, any method that locks _Requests or uses the engine would throw,
            // so nothing may run on this instance after FreeData.
            _SiComEngine = null;
            _Requests = null;
            _EquipmentData = null;
        }

        #endregion

        #region Private Methods

        private void InitData()
        {
            _HybridItems = new ObservableCollection<HybridItemBusinessFViewModel>();
            _HybridItemsSending = new List<HybridItemBusinessFViewModel>();
            _Nodes = new ObservableCollection<INode>();
            // The group given by the caller chooses which hybrid items the tree lists.
            EquipmentNodeViewModel equipmentNode = new EquipmentNodeViewModel(_Group, _EquipmentData);
            equipmentNode.SelectedItem += Node_SelectedItem;
            _Nodes.Add(equipmentNode);
            // The root node builds its children before it is expanded.
            equipmentNode.UpdateNode();
            _Nodes[0].IsExpanded = true;
            // The collections were assigned to the fields, not through the properties, so both
            // notifications are raised by hand.
            RaisePropertyChanged("Nodes");
            RaisePropertyChanged("HybridItems");
        }

        private void RequestReadHybrid(HybridItemBusinessFViewModel item)
        {
            int requests;
            bool added;
            lock (_Requests)
            {
                // Callers pass only items whose SelectedConfigurationAtomItem is set; the out
                // value is the request count the queue reports.
                added = _Requests.AddPackageReadHybrid(item.SelectedConfigurationAtomItem, out requests);
            }
            // A refused add or a count of zero marks the item with an error at once, since no
            // reply will be waited for.
            if (!added || requests == 0)
            {
                item.LoadHybridItemError(Resources.XamlWindowHybridsError6);
            }
        }

        private void RefreshHybrids()
        {
            // The out-of-range count restarts at zero, so earlier OutRange events no longer block
            // sending.
            _AmountErrors = 0;
            // Items holding only setting defaults have nothing to read and are skipped.
            foreach (HybridItemBusinessFViewModel item in _HybridItems.Where(x => x.SelectedConfigurationAtomItem != null))
            {
                item.IsSpin = true;
                RequestReadHybrid(item);
            }
            CheckSendStatus();
        }

        /// <summary>
        /// Each edited configuration item is written as a whole; a final package makes the
        /// equipment store the new values.
        /// </summary>
        private void SendHybrids()
        {
            var selected = (_UserSettingHelper == null) ? null : _UserSettingHelper.UserSettings.Where(x => x.Key == "DefaultAskConfirmationConfigurations").FirstOrDefault().Value;
            // The dialog is shown when there is no setting helper, no stored value, or the value
            // is AskConfirmation; any other stored value sends without asking.
            if (selected == null || selected == General.AskConfirmation)
            {
                ConfirmWindowViewModel confirmWindowViewModel = new ConfirmWindowViewModel(Resources.XamlWindowHMISetup, Resources.MessageUploadConfiguration);
                bool? confirm = _DialogService.ShowDialog<ConfirmWindow>(this, confirmWindowViewModel);
                // The dialog view model is disposed as soon as the modal dialog returns, whatever
                // the answer.
                confirmWindowViewModel.Dispose();
                // Anything but an explicit true, such as false or null when the window is closed,
                // cancels the send.
                if (confirm != true) return;
            }

            // The pending list is rebuilt on each send from items that have user edits and a
            // configuration item, so nothing left from an earlier send carries over.
            _HybridItemsSending = _HybridItems.Where(x => x.AmountUserUpdates > 0 && x.SelectedConfigurationAtomItem != null).ToList();
            if (_HybridItemsSending.Count == 0) return;

            Mouse.OverrideCursor = Cursors.Wait;
            bool added = true;
            lock (_Requests)
            {
                // Earlier write packages are removed first so a resend does not queue them twice.
                _Requests.Delete(DefinitionGroup.WriteHybrid);
                foreach (HybridItemBusinessFViewModel item in _HybridItemsSending)
                {
                    item.LoadProgress();
                    // With &= every package is still attempted after a refusal; for example true,
                    // false, true leaves added false.
                    added &= _Requests.AddPackageWriteHybrid(item.SelectedConfigurationAtomItem, null, item.Data);
                }
                // Queued inside the same lock as the writes, so no other request can be placed
                // between them and the send package.
                added &= _Requests.AddPackageSendHybrids();
            }
            Mouse.OverrideCursor = Cursors.Arrow;

            // CanSend is cleared whatever the outcome and is recomputed only by a completed send,
            // a read reply, a refresh or an item event.
            CanSend = false;
            _Sending = added;
            // On failure each pending item shows the upload error and the list is emptied;
            // packages already queued stay in the queue.
            if (!added)
            {
                foreach (HybridItemBusinessFViewModel item in _HybridItemsSending)
                {
                    item.LoadHybridItemError(Resources.MessageUploadConfigurationError);
                }
                _HybridItemsSending.Clear();
            }
        }

        private void CheckSendStatus()
        {
            // Example: one item with two user updates and no errors gives true; the same with one
            // out-of-range item gives false.
            CanSend = _AmountErrors == 0 && _HybridItems.Any(x => x.AmountUserUpdates > 0);
        }

        /// <summary>
        /// A reply carries the id of its configuration item.
        /// </summary>
        private HybridItemBusinessFViewModel FindHybridItem(CommandResponse response)
        {
            return _HybridItems.Where(x => x.SelectedConfigurationAtomItem != null && x.Id == response.Id).FirstOrDefault();
        }

        private void LoadReadHybrids(string packageName, ObservableCollection<CommandResponse> responses)
        {
            // Only replies of the package named in the event are handled; each updates its item
            // and then the tree node for the same configuration item.
            foreach (CommandResponse response in responses.Where(x => x.PackageName == packageName))
            {
                HybridItemBusinessFViewModel item = FindHybridItem(response);
                if (item != null)
                {
                    item.LoadRead(response);
                    // Only direct children of the root node are searched for the matching hybrid
                    // node.
                    HybridNodeViewModel node = ((EquipmentNodeViewModel)_Nodes[0]).Children.OfType<HybridNodeViewModel>().Where(x => x.SelectedConfigurationAtomItem != null && x.SelectedConfigurationAtomItem.Id == item.Id).FirstOrDefault();
                    if (node != null)
                    {
                        node.UpdateNode(response);
                    }
                }
            }
            CheckSendStatus();
        }

        private void LoadWriteHybrids(string packageName, ObservableCollection<CommandResponse> responses)
        {
            foreach (CommandResponse response in responses.Where(x => x.PackageName == packageName))
            {
                HybridItemBusinessFViewModel item = FindHybridItem(response);
                if (item != null)
                {
                    item.LoadWrite(response);
                    // Remove does nothing for an item that is not pending, so stray replies do not
                    // shorten the list.
                    _HybridItemsSending.Remove(item);
                }
            }

            // The send ends once every written item has replied.
            if (_Sending && _HybridItemsSending.Count == 0)
            {
                _Sending = false;
                // Success checks every item in the dialog, not only those just sent, so an error
                // already shown on any item gives the partial-error message.
                bool withoutError = _HybridItems.All(x => x.WhithoutError);
                _HybridItemsSending.Clear();
                CheckSendStatus();
                Message = withoutError ? Resources.MessageUploadConfigurationSuccessfully : Resources.MessageUploadConfigurationPartialError;
            }
        }

        #endregion

        #region Event Handlers

        private void SiComEngine_ProgressChanged(ProgressChangedEventArgs e)
        {
            // Any other event args type makes this cast throw.
            SIComEngineProgressChangedEventArgs args = (SIComEngineProgressChangedEventArgs)e;

            // Replies of other groups are ignored here.
            switch (args.Group)
            {
                case DefinitionGroup.ReadHybrid:
                    LoadReadHybrids(args.ResponsePackageName, args.Responses.ResponsesReadHybrids);
                    break;

                case DefinitionGroup.WriteHybrid:
                    LoadWriteHybrids(args.ResponsePackageName, args.Responses.ResponsesWriteHybrids);
                    break;
            }
        }

        /// <summary>
        /// A hybrid node stands for a configuration item (Item) and, for items addressed through a
        /// setting, the setting (Filter). A node selected again is read again.
        /// </summary>
        private void Node_SelectedItem(object sender, NodeSelectorEventArgs e)
        {
            if (e.NodeTypeSelector != NodeSelector.Hybrid) return;

            ConfigurationAtomItem configurationAtomItem = e.Item as ConfigurationAtomItem;
            Setting setting = e.SelectedSetting;
            if (configurationAtomItem == null && setting == null) return;

            // The engine reads and writes hybrids by configuration item, so that one is preferred;
            // an item without one (address 0) only shows the defaults of its setting.
            int id = (configurationAtomItem != null) ? configurationAtomItem.Id : setting.Id;
            // An item already open for the same id is reused rather than added again.
            HybridItemBusinessFViewModel item = _HybridItems.Where(x => x.Id == id).FirstOrDefault();
            if (item == null)
            {
                // The setting is passed only when there is no configuration item, so each item has
                // a single source.
                item = new HybridItemBusinessFViewModel(configurationAtomItem, (configurationAtomItem == null) ? setting : null, _EquipmentData, false);
                item.HybridItemUserUpdated += HybridItem_UserUpdated;
                item.HybridItemOutRange += HybridItem_OutRange;
                item.HybridItemInRange += HybridItem_InRange;
                item.HybridItemDropDownOpen += HybridItem_DropDownOpen;
                item.HybridItemDropDownClose += HybridItem_DropDownClose;
                item.HybridItemClose += HybridItem_Close;
                _HybridItems.Add(item);
                // The collection is replaced by a copy sorted by Position and the field now refers
                // to that copy, so the list stays in Position order after each add.
                HybridItems = new ObservableCollection<HybridItemBusinessFViewModel>(_HybridItems.OrderBy(x => x.Position).ToList());
            }
            else
            {
                // A reselected item shows its spinner again before being reread or reloaded.
                item.IsSpin = true;
            }

            if (item.SelectedConfigurationAtomItem != null)
            {
                RequestReadHybrid(item);
            }
            else
            {
                // Setting-only items are filled from defaults at once, with no queued read.
                item.LoadDefaultHybrid();
            }
        }

        private void HybridItem_UserUpdated(object sender, EventArgs e)
        {
            CheckSendStatus();
        }

        private void HybridItem_OutRange(object sender, EventArgs e)
        {
            _AmountErrors++;
            CheckSendStatus();
        }

        private void HybridItem_InRange(object sender, EventArgs e)
        {
            // Guarded so an InRange with no earlier OutRange, or one after a refresh reset, cannot
            // make the count negative.
            if (_AmountErrors > 0) _AmountErrors--;
            CheckSendStatus();
        }

        private void HybridItem_DropDownOpen(object sender, EventArgs e)
        {
            Fix = false;
        }

        private void HybridItem_DropDownClose(object sender, EventArgs e)
        {
            Fix = true;
        }

        /// <summary>
        /// Closing an item removes it from the list and deselects its node, so selecting the node
        /// again reads it again.
        /// </summary>
        private void HybridItem_Close(object sender, HybridEventArgs e)
        {
            HybridItemBusinessFViewModel item = _HybridItems.Where(x => x.Id == e.Id).FirstOrDefault();
            if (item != null)
            {
                _HybridItems.Remove(item);
                // The removal already notifies through the collection; the property notification
                // is raised as well.
                RaisePropertyChanged("HybridItems");
            }
            foreach (INode node in ((EquipmentNodeViewModel)_Nodes[0]).Children)
            {
                HybridNodeViewModel hybridNode = node as HybridNodeViewModel;
                // A node matches on either its configuration item id or its setting id, since an
                // item's Id may come from either.
                if (hybridNode != null && ((hybridNode.SelectedConfigurationAtomItem != null && hybridNode.SelectedConfigurationAtomItem.Id == e.Id) || (hybridNode.SelectedSetting != null && hybridNode.SelectedSetting.Id == e.Id)))
                {
                    hybridNode.IsSelected = false;
                }
            }
            // Closing an item may remove the last edited one, so the send state is recomputed.
            CheckSendStatus();
        }

        #endregion
    }
}
