/*
 * Presents one hybrid item that is built from a ConfigurationAtomItem, from a Setting, or from
 * both, and owns one HybridSubItemBusinessFViewModel per visible sub-item or setting item. The
 * constructor builds the children and subscribes to their events. LoadProgress turns on the
 * spinner, and LoadRead, LoadWrite, LoadDefaultHybrid or LoadHybridItemError then turn it off and
 * pass a CommandResponse to the children: by stream position for configuration items and by
 * response Id for settings. Child events are raised again at item level after this view model
 * updates its user-update and error counters and its Fix flag. Data puts the children's current
 * values back into the list from the last successful read.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Dalnonia.SICom.App.Engine;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Data.File;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.Presentation.Properties;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    /// <summary>
    /// When both sources are given, the configuration item decides Name, Position and Id. The
    /// setting still builds its own children, and those children still receive responses.
    /// </summary>
    public class HybridItemBusinessFViewModel : ViewModelBase
    {
        #region Declare events

        /// <summary>
        /// Each event except HybridItemClose is raised from the matching sub-item handler. The
        /// sub-item's EventArgs is passed on unchanged, but this view model is the sender.
        /// </summary>
        public event EventHandler HybridItemLoaded;
        public event EventHandler HybridItemUserUpdated;
        public event EventHandler HybridItemOutRange;
        public event EventHandler HybridItemInRange;
        public event EventHandler HybridItemDropDownOpen;
        public event EventHandler HybridItemDropDownClose;
        public event EventHandler<HybridEventArgs> HybridItemClose;

        #endregion

        #region Declare variables

        /// <summary>
        /// Starts true, so the spinner shows until a load, a child load or an error call clears it.
        /// </summary>
        private bool _IsSpin = true;
        /// <summary>
        /// The item content stays collapsed until a load call or a child's Loaded event makes it
        /// visible.
        /// </summary>
        private Visibility _VisibilityHybridItem = Visibility.Collapsed;
        private Visibility _VisibilityHybridItemError = Visibility.Collapsed;
        private Visibility _VisibilityDebugInfo = Visibility.Collapsed;
        private bool _IsExpanded = true;
        /// <summary>
        /// Cleared while any sub-item drop-down is open and set again when a drop-down closes.
        /// </summary>
        private bool _Fix = true;
        /// <summary>
        /// Holds the AND of the configuration children's LoadWrite results from the last write and
        /// is reset to true at the start of each write. It has no setter and raises no change
        /// notification.
        /// </summary>
        private bool _WhithoutError = true;

        private EquipmentData _EquipmentData;
        private ObservableCollection<HybridSubItemBusinessFViewModel> _HybridSubItemBusinessFViewModels;
        /// <summary>
        /// Holds the list received by the last successful configuration read. Data writes child
        /// values into this same list by stream position, so it is null until such a read has
        /// happened.
        /// </summary>
        private List<object> _DataList;


        private string _MessageProgress;
        public string _MessageError;

        /// <summary>
        /// Goes up on each OutRange event and down on each InRange event, and never drops below
        /// zero.
        /// </summary>
        private int _AmountErrors;
        /// <summary>
        /// Recounted from the children's UserUpdate flags on every user-update event and zeroed
        /// after a write.
        /// </summary>
        private int _AmountUserUpdates;

        /// <summary>
        /// Passed to every child when it is created.
        /// </summary>
        private bool _Offline;
        #endregion

        #region Declare properties

        public bool IsSpin
        {
            get { return _IsSpin; }
            set
            {
                _IsSpin = value;
                RaisePropertyChanged("IsSpin");
            }
        }
        public Visibility VisibilityHybridItem
        {
            get { return _VisibilityHybridItem; }
            set
            {
                _VisibilityHybridItem = value;
                RaisePropertyChanged("VisibilityHybridItem");
            }
        }
        public Visibility VisibilityHybridItemError
        {
            get { return _VisibilityHybridItemError; }
            set
            {
                _VisibilityHybridItemError = value;
                RaisePropertyChanged("VisibilityHybridItemError");
            }
        }
        /// <summary>
        /// Always Hidden and has no backing field.
        /// </summary>
        public Visibility VisibilityStatus
        {
            get { return Visibility.Hidden; }
        }
        public bool IsExpanded
        {
            get { return _IsExpanded; }
            set
            {
                _IsExpanded = value;
                RaisePropertyChanged("IsExpanded");
            }
        }
        public bool Fix
        {
            get { return _Fix; }
            set
            {
                _Fix = value;
                RaisePropertyChanged("Fix");
            }
        }
        public Visibility VisibilityDebugInfo
        {
            get { return _VisibilityDebugInfo; }
            set
            {
                _VisibilityDebugInfo = value;
                RaisePropertyChanged("VisibilityDebugInfo");
            }
        }

        /// <summary>
        /// Changes only inside LoadWrite, and no PropertyChanged is raised for it.
        /// </summary>
        public bool WhithoutError
        {
            get { return _WhithoutError; }
        }

        /// <summary>
        /// Uses the configuration item's Id when one is set, and otherwise the setting's Id.
        /// </summary>
        public int Id
        {
            get
            {
                if (SelectedConfigurationAtomItem != null)
                {
                    return SelectedConfigurationAtomItem.Id;
                }
                return SelectedSetting.Id;
            }
        }
        public int Position { get; private set; }

        public string Name { get; private set; }
        public string SubGroupName { get; private set; }

        public ConfigurationAtomItem SelectedConfigurationAtomItem { get; private set; }
        public Setting SelectedSetting { get; private set; }
        public bool IsLoaded { get; set; }
        public bool IsUserUpdated { get; set; }

        /// <summary>
        /// For configuration items, each child with a sub-item definition copies its Data into
        /// _DataList at its StreamPosition. For example, a child at StreamPosition 2 overwrites
        /// element 2. The method then returns that same list instance, so the read list is changed
        /// in place. It needs a prior successful LoadRead to have set _DataList. For a setting on
        /// its own it returns null.
        /// </summary>
        public object Data
        {
            get
            {
                if (SelectedConfigurationAtomItem != null)
                {
                    foreach (var x in _HybridSubItemBusinessFViewModels.Where(x => x.SelectedConfigurationAtomSubItem != null))
                    {
                        _DataList[x.SelectedConfigurationAtomSubItem.StreamPosition.Value] = x.Data;
                    }
                    return _DataList;
                }
                return null;
            }
        }

        public ObservableCollection<HybridSubItemBusinessFViewModel> HybridSubItems
        {
            get { return _HybridSubItemBusinessFViewModels; }
            set
            {
                _HybridSubItemBusinessFViewModels = value;
                RaisePropertyChanged("HybridSubItems");
            }
        }

        public string MessageProgress
        {
            get { return _MessageProgress; }
            set
            {
                _MessageProgress = value;
                RaisePropertyChanged("MessageProgress");
            }
        }

        public string MessageError
        {
            get { return _MessageError; }
            set
            {
                _MessageError = value;
                RaisePropertyChanged("MessageError");
            }
        }

        /// <summary>
        /// Read-only, and changes raise no notification. It is set by the user-update handler and
        /// zeroed by LoadWrite.
        /// </summary>
        public int AmountUserUpdates
        {
            get { return _AmountUserUpdates; }
        }

        public int AmountErrors
        {
            get { return _AmountErrors; }
        }

        /// <summary>
        /// Created on first access and reused on later accesses.
        /// </summary>
        RelayCommand _CloseHybridCommand;
        public RelayCommand CloseHybridCommand
        {
            get
            {
                if (_CloseHybridCommand == null)
                {
                    _CloseHybridCommand = new RelayCommand(x => { CloseHybrid(); });
                }
                return _CloseHybridCommand;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// For a configuration item, the name is translated using the equipment culture and the
        /// position comes from its atom. Otherwise the setting's name is used, and the position
        /// comes from the first configuration whose Criterion equals the setting's. The children
        /// are built here, so HybridSubItems is filled before any load call.
        /// </summary>
        public HybridItemBusinessFViewModel(ConfigurationAtomItem configurationAtomItem, Setting setting, EquipmentData equipmentData, bool offline)
        {
            _EquipmentData = equipmentData;
            _Offline = offline;
            if (configurationAtomItem != null)
            {
                Name = configurationAtomItem.ConfigurationItemTranslated(_EquipmentData.Culture);
                Position = configurationAtomItem.ConfigurationAtom.Position;
            }
            else
            {
                Name = setting.Name.ToString();
                Position = equipmentData.Configurations.Where(x => x.Criterion == setting.Criterion).FirstOrDefault().Position;
            }


            SelectedConfigurationAtomItem = configurationAtomItem;
            SelectedSetting = setting;

            _HybridSubItemBusinessFViewModels = new ObservableCollection<HybridSubItemBusinessFViewModel>();
            LoadHybridSubItemViewModels();
        }

        #endregion

        /// <summary>
        /// Ends the spinner and shows the item, then sends read results to the matching children. A
        /// null DataConfigurationItem changes no configuration child. The setting branch that
        /// follows is not an else, so it runs as well when both sources are set.
        /// </summary>
        public void LoadRead(CommandResponse response)
        {
            IsSpin = false;
            VisibilityHybridItem = Visibility.Visible;
            if (SelectedConfigurationAtomItem != null)
            {
                if (response.DataConfigurationItem != null)
                {
                    if (!response.Error)
                    {
                        _DataList = response.DataConfigurationItem.Data.DataList;
                        // Each index i stands for a stream position. For example, with three
                        // values and definitions at positions 0 and 2, two children get values and
                        // index 1 is skipped. Values of hidden sub-items have no child, so they
                        // stay only in _DataList.
                        for (int i = 0; i < response.DataConfigurationItem.Data.DataList.Count; i++)
                        {
                            // Finds the definition at this stream position, then the child with
                            // the same Id, because children are keyed by Id and not by position.
                            var configurationAtomSubItem = SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.StreamPosition == i).FirstOrDefault();
                            if (configurationAtomSubItem != null)
                            {
                                var subItem = _HybridSubItemBusinessFViewModels.Where(x => x.Id == configurationAtomSubItem.Id).FirstOrDefault();
                                if (subItem != null)
                                {
                                    subItem.LoadRead(response.DataConfigurationItem.Data.DataList[i], response);
                                }
                            }
                        }
                    }
                    else
                    {
                        // On error, each configuration-backed child gets a null value together
                        // with the response, so the child handles the failure itself.
                        foreach (var subItem in _HybridSubItemBusinessFViewModels.Where(x => x.SelectedConfigurationAtomSubItem != null))
                        {
                            subItem.LoadRead(null, response);
                        }
                    }
                }
            }
            if (SelectedSetting != null)
            {
                // Only the setting child whose Id equals the response Id gets the response.
                var subItem = _HybridSubItemBusinessFViewModels.Where(x => x.Id == response.Id).FirstOrDefault();
                if (subItem != null)
                {
                    subItem.LoadRead(response);
                }
            }
        }

        /// <summary>
        /// Hides the error panel, sets the progress message, and ANDs the configuration children's
        /// write results into _WhithoutError. For example, results true, false, true leave it
        /// false. The setting child's result is not used. Afterwards the user-update count is
        /// zeroed.
        /// </summary>
        public void LoadWrite(CommandResponse response)
        {
            // Overwritten by each child, so only _WhithoutError keeps the combined outcome.
            bool error = true;
            IsSpin = false;
            VisibilityHybridItem = Visibility.Visible;
            VisibilityHybridItemError = Visibility.Collapsed;
            _WhithoutError = true;
            MessageProgress = Resources.XamlWindowConfigurationsProgress1;

            if (SelectedConfigurationAtomItem != null)
            {
                if (response.DataWriteOperationConfiguration != null)
                {
                    foreach (var x in _HybridSubItemBusinessFViewModels.Where(x => x.SelectedConfigurationAtomSubItem != null))
                    {
                        error = x.LoadWrite(response);
                        _WhithoutError &= error;
                    }
                }
            }
            if (SelectedSetting != null)
            {
                var subItem = _HybridSubItemBusinessFViewModels.Where(w => w.Id == response.Id).FirstOrDefault();
                if (subItem != null)
                {
                    subItem.LoadWrite(response);
                }
            }

            _AmountUserUpdates = 0;
        }

        /// <summary>
        /// Every child is reset, both configuration-backed and setting-backed.
        /// </summary>
        public void LoadDefaultHybrid()
        {
            IsSpin = false;
            VisibilityHybridItem = Visibility.Visible;
            foreach (var subItem in _HybridSubItemBusinessFViewModels)
            {
                subItem.LoadDefault();
            }

        }

        public void ImportConfigurationItem(ConfigurationAtomItemFileModel configurationItemFileModel)
        {
            foreach (var x in configurationItemFileModel.ConfigurationsSubItems)
            {

            }
        }

        public void ImportSetting(SettingFileModel settingFileModel)
        {
            foreach (var x in settingFileModel.Items)
            {

            }
        }

        /// <summary>
        /// Hides the content and shows the error panel with the given message.
        /// </summary>
        public void LoadHybridItemError(string error)
        {
            IsSpin = false;
            VisibilityHybridItem = Visibility.Collapsed;
            VisibilityHybridItemError = Visibility.Visible;
            MessageError = error;
        }

        /// <summary>
        /// The opposite of the load calls: the spinner turns on and both the content and error
        /// panels collapse.
        /// </summary>
        public void LoadProgress()
        {
            IsSpin = true;
            MessageProgress = Resources.XamlConfigurationUpLoad;
            VisibilityHybridItem = Visibility.Collapsed;
            VisibilityHybridItemError = Visibility.Collapsed;
        }

        /// <summary>
        /// Each child restores its own status. This view model keeps no status of its own to
        /// restore.
        /// </summary>
        public void RestoreStatus()
        {
            foreach (var x in _HybridSubItemBusinessFViewModels)
            {
                x.RestoreStatus();
            }
        }

        #region Private methods

        /// <summary>
        /// Builds the children and skips any Id already present, so calling it again creates no
        /// duplicates. Setting children follow the Position order of the setting items.
        /// </summary>
        private void LoadHybridSubItemViewModels()
        {
            if (SelectedSetting != null)
            {
                foreach (var x in SelectedSetting.SettingItems.OrderBy(x => x.Position))
                {
                    var subItem = _HybridSubItemBusinessFViewModels.Where(w => w.Id == x.Id).FirstOrDefault();
                    if (subItem == null)
                    {
                        subItem = new HybridSubItemBusinessFViewModel(null, x, _EquipmentData, _Offline);

                        subItem.HybridSubItemLoaded += HybridSubItem_Loaded;
                        subItem.HybridSubItemUserUpdated += HybridSubItem_UserUpdated;
                        subItem.HybridSubItemInRange += HybridSubItem_InRange;
                        subItem.HybridSubItemOutRange += HybridSubItem_OutRange;
                        subItem.HybridSubItemDropDownOpen += HybridSubItem_DropDownOpen;
                        subItem.HybridSubItemDropDownClose += HybridSubItem_DropDownClose;

                        _HybridSubItemBusinessFViewModels.Add(subItem);
                        RaisePropertyChanged("HybridSubItems");

                    }
                }
            }
            if (SelectedConfigurationAtomItem != null)
            {
                // Visible sub-items are ordered by Position and then grouped by SubGroupName.
                // GroupBy keeps the order in which groups first appear, so each group stands where
                // its lowest-positioned member stands.
                List<ConfigurationAtomSubItemSubGroupName> information = SelectedConfigurationAtomItem
                    .ConfigurationAtomSubItems.Where(p => !p.IsHidden)
                    .OrderBy(p => p.Position).GroupBy(p => p.SubGroupName).Select(g =>

                                        new ConfigurationAtomSubItemSubGroupName
                                        {
                                            Id = g.Select(c => c.Id).ToList(),
                                            SubGroupName = g.Key
                                        }).ToList();

                foreach (var subGroup in information)
                {
                    if (subGroup.SubGroupName != null)
                    {
                        // After the loop this holds the last non-null group name.
                        SubGroupName = subGroup.SubGroupName;
                    }
                    // Within a named group, only the first newly created child shows the group
                    // header. For example, A and B in group g1 followed by C with no group give A
                    // a visible header and collapse B and C.
                    bool first = true;
                    foreach (var id in subGroup.Id)
                    {
                        var subItem = _HybridSubItemBusinessFViewModels.Where(w => w.Id == id).FirstOrDefault();
                        if (subItem == null)
                        {
                            var configurationAtomSubItem = SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Id == id).FirstOrDefault();
                            subItem = new HybridSubItemBusinessFViewModel(configurationAtomSubItem, null, _EquipmentData, _Offline);
                            // The flag is cleared only when a child is created, so if the group's
                            // first Id already has a child, the next new child gets the header.
                            if (first)
                            {
                                if (subGroup.SubGroupName != null)
                                {
                                    subItem.VisibilityHybridSubItemSubGroup = Visibility.Visible;
                                }
                                else
                                {
                                    subItem.VisibilityHybridSubItemSubGroup = Visibility.Collapsed;
                                }
                                first = false;
                            }
                            else {
                                subItem.VisibilityHybridSubItemSubGroup = Visibility.Collapsed;
                            }
                            // Only Special templates with an Image screen type and a name
                            // containing ".png" get an image. The path points into the
                            // application's Images/Special resource folder.
                            if (SelectedConfigurationAtomItem.Type == (int)TemplateType.Special && configurationAtomSubItem.ScreenType == (int)ScreenType.Image
                                        && configurationAtomSubItem.Name.Contains(".png"))
                            {
                                subItem.ImageSource = "/SICom;component/Images/Special/" + configurationAtomSubItem.Name;
                            }
                            // These are the same six handlers that setting children receive, so
                            // both kinds report to the item in the same way.
                            subItem.HybridSubItemLoaded += HybridSubItem_Loaded;
                            subItem.HybridSubItemUserUpdated += HybridSubItem_UserUpdated;
                            subItem.HybridSubItemInRange += HybridSubItem_InRange;
                            subItem.HybridSubItemOutRange += HybridSubItem_OutRange;
                            subItem.HybridSubItemDropDownOpen += HybridSubItem_DropDownOpen;
                            subItem.HybridSubItemDropDownClose += HybridSubItem_DropDownClose;
                            _HybridSubItemBusinessFViewModels.Add(subItem);
                            RaisePropertyChanged("HybridSubItems");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sends the setting's Id when a setting is present, and otherwise the configuration item's
        /// Id. This is the reverse of the order the Id property uses.
        /// </summary>
        private void CloseHybrid()
        {
            var handler = HybridItemClose;
            if (SelectedSetting != null)
            {
                if (handler != null)
                {
                    handler(this, new HybridEventArgs(SelectedSetting.Id));
                }
            }
            else
            {
                if (handler != null)
                {
                    handler(this, new HybridEventArgs(SelectedConfigurationAtomItem.Id));
                }
            }
        }

        /// <summary>
        /// The first child that finishes loading is enough to hide the spinner and show the item.
        /// </summary>
        private void HybridSubItem_Loaded(Object sender, EventArgs e)
        {
            IsSpin = false;
            VisibilityHybridItem = Visibility.Visible;
            EventHandler handler = HybridItemLoaded;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void HybridSubItem_UserUpdated(Object sender, EventArgs e)
        {

            // Recounting instead of incrementing means repeated updates from one child count only
            // once.
            _AmountUserUpdates = _HybridSubItemBusinessFViewModels.Where(x => x.UserUpdate).Count();

            var handler = HybridItemUserUpdated;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Counts events, not children. For example, one child going out of range twice and back in
        /// range once leaves the count at 1.
        /// </summary>
        private void HybridSubItem_InRange(Object sender, EventArgs e)
        {
            if (_AmountErrors > 0)
            {
                _AmountErrors--;
            }
            EventHandler handler = HybridItemInRange;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void HybridSubItem_OutRange(Object sender, EventArgs e)
        {
            _AmountErrors++;
            var handler = HybridItemOutRange;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Clearing Fix while a list is open lets bound views react, for example by not collapsing
        /// the item during selection.
        /// </summary>
        private void HybridSubItem_DropDownOpen(object sender, EventArgs e)
        {
            Fix = false;
            var handler = HybridItemDropDownOpen;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void HybridSubItem_DropDownClose(object sender, EventArgs e)
        {
            
            Fix = true;
            var handler = HybridItemDropDownClose;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        #endregion
    }
}
