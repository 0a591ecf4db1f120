/*
 * Builds and maintains one equipment node of a navigation tree and the child nodes beneath it. The
 * group (or node selector) given to the constructor decides what each UpdateNode overload loads,
 * and overloads that do not match that group do nothing. Loaders fed with command responses merge
 * by name: a child with the same NameNode is told to update itself, otherwise a new child is
 * created. Other loaders build children from the shared EquipmentData. Every child's SelectedItem
 * is subscribed to a relay, so selections anywhere below surface through this node's own
 * SelectedItem event.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Presentation.Properties;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Equipment.Services;
using Dalnonia.SICom.Infrastructure.CrossCutting.IoC;
using Dalnonia.SICom.Infrastructure.Resources;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Helpers;
using State = Dalnonia.SICom.Domain.Equipment.Entities.State;

namespace Dalnonia.SICom.Presentation.ViewModelNode
{
    public class EquipmentNodeViewModel : WorkspaceViewModel, INode
    {
        #region Private Fields

        bool _IsExpanded;
        bool _IsSelected;
        /// <summary>
        /// Chooses which loader the list-based, parameterless and name-based UpdateNode overloads
        /// run; groups not listed in those switches leave the node unchanged.
        /// </summary>
        readonly DefinitionGroup _Group;
        private string _ToolTipImage = string.Empty;
        /// <summary>
        /// Only set by the three-argument constructor and read only by the id-based UpdateNode
        /// overloads; with the two-argument constructor it keeps the enum's default value.
        /// </summary>
        readonly NodeSelector _Node;
        ObservableCollection<INode> _Children;
        /// <summary>
        /// Shared with every child node created here, so children read the same equipment state as
        /// this node.
        /// </summary>
        readonly EquipmentData _EquipmentData;

        #endregion

        #region Public Events
        /// <summary>
        /// Raised when this node becomes selected, and re-raised for every selection relayed up
        /// from a child.
        /// </summary>
        public event EventHandler<NodeSelectorEventArgs> SelectedItem;
        #endregion

        #region Constructor

        /// <summary>
        /// Use this constructor for group-driven loading. The Id is a fresh GUID per instance, so
        /// it is not stable across rebuilds of the tree.
        /// </summary>
        public EquipmentNodeViewModel(DefinitionGroup group, EquipmentData equipmentData)
        {
            _Group = group;
            _EquipmentData = equipmentData;
            ChildLoaded = 0;
            Id = Guid.NewGuid().ToString();
            _Children = new ObservableCollection<INode>();
        }

        public EquipmentNodeViewModel(DefinitionGroup group, NodeSelector node, EquipmentData equipmentData)
        {
            _Group = group;
            _Node = node;
            _EquipmentData = equipmentData;
            ChildLoaded = 0;
            Id = Guid.NewGuid().ToString();
            _Children = new ObservableCollection<INode>();
        }

        #endregion
        #region INode Members
        public string Id { get; set; }
        /// <summary>
        /// Returns the alias when it is non-null and otherwise the full name; an empty alias is
        /// still returned because only null falls back. The setter discards values, so the name can
        /// only change through EquipmentData.
        /// </summary>
        public string NameNode
        {
            get
            {
                if (_EquipmentData.EquipmentFullNameAlias == null)
                    return _EquipmentData.EquipmentFullName;
                return _EquipmentData.EquipmentFullNameAlias; ;
            }
            set
            {
            }
        }
        /// <summary>
        /// Fixed pack URI to the equipment icon, the same for every instance.
        /// </summary>
        public string ImageNode
        {
            get
            {
                return "/SICom;component/Images/16x16/Equipment.png";
            }
        }

        public int Position { get; set; }

        public bool IsExpanded
        {
            get { return _IsExpanded; }
            set
            {
                // Returning early on an unchanged value keeps bindings from receiving redundant
                // IsExpanded notifications.
                if (value == _IsExpanded) return;
                _IsExpanded = value;
                RaisePropertyChanged("IsExpanded");
            }
        }

        public bool IsSelected
        {

            get { return _IsSelected; }
            set
            {
                if (value == _IsSelected) return;
                _IsSelected = value;
                RaisePropertyChanged("IsSelected");

                // Only selection raises SelectedItem, not deselection, and it carries
                // NodeSelector.Equipment with a null payload because the equipment node has no
                // item of its own.
                if (!_IsSelected) return;
                var handler = SelectedItem;
                if (handler == null) return;
                handler(this, new NodeSelectorEventArgs(NodeSelector.Equipment, null));
            }
        }

        /// <summary>
        /// Entry point for groups filled from device command responses (states, fault reports,
        /// oscillos); any other group ignores the call.
        /// </summary>
        public void UpdateNode(ObservableCollection<CommandResponse> responses)
        {
            switch (_Group)
            {
                case DefinitionGroup.State:
                    LoadStates(responses);
                    break;

                case DefinitionGroup.FaultReportA:
                    LoadFaultReports(responses);
                    break;
                case DefinitionGroup.FaultReportF:
                    LoadFaultReportsF(responses);
                    break;
                case DefinitionGroup.FaultReportH:
                    LoadFaultReportsH(responses);
                    break;

                case DefinitionGroup.OscilloA:
                case DefinitionGroup.OscilloB:
                case DefinitionGroup.OscilloC:
                case DefinitionGroup.OscilloD:
                case DefinitionGroup.OscilloE:
                case DefinitionGroup.OscilloF:
                case DefinitionGroup.OscilloG:
                    LoadOscillos(responses);
                    break;
            }
        }

        /// <summary>
        /// Entry point for groups built from data already held in EquipmentData; groups missing
        /// from the switch ignore the call.
        /// </summary>
        public void UpdateNode()
        {
            switch (_Group)
            {
                case DefinitionGroup.SettingA:
                case DefinitionGroup.SettingF:
                case DefinitionGroup.SettingG:
                    LoadSettings();
                    break;

                case DefinitionGroup.ConfigurationA:
                case DefinitionGroup.ConfigurationB:
                case DefinitionGroup.ConfigurationC:
                case DefinitionGroup.ConfigurationD:
                case DefinitionGroup.ConfigurationE:
                    LoadConfigurations();
                    break;

                case DefinitionGroup.ConfigurationF:
                    LoadConfigurationsAtom();
                    break;

                case DefinitionGroup.ConfigurationF_Access:
                    LoadHybrids_Access();
                    break;

                case DefinitionGroup.ConfigurationFHMISetup:
                    LoadHybrids_HMISetup();
                    break;

                case DefinitionGroup.EventA:
                case DefinitionGroup.EventB:
                case DefinitionGroup.EventG:
                    LoadEvents();
                    break;
                case DefinitionGroup.CurveHelpASetting:
                case DefinitionGroup.CurveHelpBSetting:
                    LoadCurveHelpSettings();
                    break;
            }
        }

        /// <summary>
        /// Demand groups add at most one child per distinct name; other groups ignore the call.
        /// </summary>
        public void UpdateNode(string name)
        {
            switch (_Group)
            {
                case DefinitionGroup.DemandA:
                case DefinitionGroup.DemandF:
                case DefinitionGroup.DemandG:
                    LoadDemands(name);
                    break;
            }
        }

        /// <summary>
        /// Switches on the node selector rather than the group, forwarding a response to the
        /// configuration-atom grandchild whose Id matches.
        /// </summary>
        public void UpdateNode(CommandResponse response, int id)
        {
            switch (_Node)
            {
                case NodeSelector.ConfigurationAtom:
                    LoadConfigurations(response, id);
                    break;
            }
        }

        public void UpdateNode(int id)
        {
            switch (_Node)
            {
                case NodeSelector.ConfigurationAtom:
                    LoadConfigurations(id);
                    break;
            }
        }

        /// <summary>
        /// Replacing the collection notifies bindings, whereas the loaders below change _Children
        /// in place and raise the notification themselves.
        /// </summary>
        public ObservableCollection<INode> Children
        {
            get { return _Children; }
            set
            {
                _Children = value;
                RaisePropertyChanged("Children");
            }
        }

        /// <summary>
        /// Counts only newly created fault-report and oscillo children whose IsInValid is false;
        /// DeleteNodes does not reset it, so the count accumulates for the life of this instance.
        /// </summary>
        public int ChildLoaded { get; private set; }
        public System.Windows.FontWeight FontWeightNode { get { return System.Windows.FontWeights.Bold; } }
        public string ToolTipNodeImage
        {
            get
            {
                return _ToolTipImage;
            }
            set
            {
                _ToolTipImage = value;
                RaisePropertyChanged("ToolTipNodeImage");
            }
        }

        public void DeleteNodes()
        {
            // Invoke runs the clear synchronously on the UI dispatcher, so the collection is
            // already empty by the time the notification below is raised.
            System.Windows.Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
                                                                                                    (Action)delegate
                                                                                                    {
                                                                                                        _Children.Clear();
                                                                                                    });

            RaisePropertyChanged("Children");

        }

        #endregion
        #region Private Methods

        /// <summary>
        /// One response per state child, matched on NameTranslated. A match is handed the whole
        /// responses collection rather than the single response, and the cast assumes every
        /// existing child is a StateNodeViewModel.
        /// </summary>
        private void LoadStates(ObservableCollection<CommandResponse> responses)
        {
            INode newNode;

            foreach (var response in responses)
            {
                INode node = _Children.Where(x => x.NameNode == response.NameTranslated).FirstOrDefault();
                if (node == null)
                {
                    newNode = new StateNodeViewModel(response, _EquipmentData);
                    ((StateNodeViewModel)newNode).SelectedItem += EquipmentNodeViewModel_SelectedItem;
                    _Children.Add(newNode);
                }
                else
                    ((StateNodeViewModel)node).UpdateNode(responses);
            }

            RaisePropertyChanged("Children");
        }

        /// <summary>
        /// Appends one setting child per main setting in Position order, labelled with its
        /// translated name. Nothing checks for existing children, so calling it twice duplicates
        /// them.
        /// </summary>
        private void LoadSettings()
        {
            INode newNode;

            foreach (var settingData in _EquipmentData.SettingsMain.OrderBy(x => x.Position))
            {
                newNode = new SettingNodeViewModel(settingData.Id, settingData.NameTranslated, _EquipmentData);
                ((SettingNodeViewModel)newNode).SelectedItem += EquipmentNodeViewModel_SelectedItem;
                _Children.Add(newNode);
            }
            RaisePropertyChanged("Children");
        }

        /// <summary>
        /// Creates at most one hybrid child per configuration atom: the first visible item of type
        /// Access in a visible atom that has items. Appends without a duplicate check.
        /// </summary>
        private void LoadHybrids_Access()
        {
            INode newNode;
            ConfigurationAtom _item = null;


            foreach (var configurationAtom in _EquipmentData.ConfigurationsAtom)
            {
                // Looks the atom up again by Id in the same collection, so the first atom with
                // that Id wins; only a null result falls back to the service resolved for this
                // equipment's name.
                _item =
                    _EquipmentData.ConfigurationsAtom.Where(x => x.Id == configurationAtom.Id).FirstOrDefault();

                if (_item == null)
                {
                    var configurationService = IoCFactory.Resolve<IConfigurationAtomService>(_EquipmentData.EquipmentName);
                    _item = configurationService.FindConfigurationAtomById(configurationAtom.Id);
                }

                // Atoms whose item list is null are skipped before the Count test below can run on
                // them.
                if (_item.ConfigurationAtomItems == null) continue;

                if (!_item.IsHidden && _item.ConfigurationAtomItems.Count > 0)
                {
                    var item = _item.ConfigurationAtomItems.Where(x => x.Type == (int)DataType.Access).Where(x => !x.IsHidden).FirstOrDefault();
                    if (item == null) continue;

                    newNode = new HybridNodeViewModel(item, null, _EquipmentData);
                    ((HybridNodeViewModel)newNode).SelectedItem += EquipmentNodeViewModel_SelectedItem;
                    _Children.Add(newNode);
                }
            }

            RaisePropertyChanged("Children");
        }

        /// <summary>
        /// Same pass as LoadHybrids_Access, but it takes the first visible item of type
        /// HMI_ACCESS_CONTROL from each visible atom.
        /// </summary>
        private void LoadHybrids_HMISetup()
        {
            INode newNode;
            ConfigurationAtom _item = null;


            foreach (var configurationAtom in _EquipmentData.ConfigurationsAtom)
            {
                _item =
                    _EquipmentData.ConfigurationsAtom.Where(x => x.Id == configurationAtom.Id).FirstOrDefault();

                if (_item == null)
                {
                    var configurationService = IoCFactory.Resolve<IConfigurationAtomService>(_EquipmentData.EquipmentName);
                    _item = configurationService.FindConfigurationAtomById(configurationAtom.Id);
                }

                if (_item.ConfigurationAtomItems == null) continue;

                if (!_item.IsHidden && _item.ConfigurationAtomItems.Count > 0)
                {
                    var item = _item.ConfigurationAtomItems.Where(x => x.Type == (int)DataType.HMI_ACCESS_CONTROL).Where(x => !x.IsHidden).FirstOrDefault();
                    if (item == null) continue;

                    newNode = new HybridNodeViewModel(item, null, _EquipmentData);
                    ((HybridNodeViewModel)newNode).SelectedItem += EquipmentNodeViewModel_SelectedItem;
                    _Children.Add(newNode);
                }
            }

            RaisePropertyChanged("Children");
        }

        /// <summary>
        /// Adds an event child for each state flagged IsEventId, skipping names already present, so
        /// repeated calls add only new names.
        /// </summary>
        private void LoadEvents()
        {
            INode newNode;
            var states = _EquipmentData.AllStates.Where(x => x.IsEventId);

            foreach (var stateData in states)
            {
                newNode = _Children.Where(x => x.NameNode == stateData.NameTranlated).FirstOrDefault();
                if (newNode == null)
                {
                    newNode = new EventNodeViewModel(stateData.Id, stateData.NameTranlated, _EquipmentData.EquipmentName);
                    ((EventNodeViewModel)newNode).SelectedItem += EquipmentNodeViewModel_SelectedItem;
                    _Children.Add(newNode);
                }
            }

            RaisePropertyChanged("Children");
        }

        /// <summary>
        /// Null responses are skipped, and children are matched on the untranslated Name. Example:
        /// with responses [null, an existing name, a new valid one], the first is skipped, the
        /// second updates its child and the third adds a child and raises ChildLoaded by one.
        /// </summary>
        private void LoadFaultReports(ObservableCollection<CommandResponse> responses)
        {
            foreach (var item in responses)
            {
                if (item == null) continue;

                var node = Children.Where(x => x.NameNode == item.Name).FirstOrDefault();
                if (node == null)
                {
                    var newNode = new FaultNodeAViewModel(item, _EquipmentData);
                    newNode.SelectedItem += EquipmentNodeViewModel_SelectedItem;
                    _Children.Add(newNode);
                    if (!newNode.IsInValid)
                        ChildLoaded++;
                }
                else
                    ((FaultNodeAViewModel)node).UpdateNode(responses);
            }
            RaisePropertyChanged("Children");
        }

        /// <summary>
        /// Same merge as LoadFaultReports, but it creates FaultNodeFViewModel children and casts
        /// existing matches to that type.
        /// </summary>
        private void LoadFaultReportsF(ObservableCollection<CommandResponse> responses)
        {
            foreach (var item in responses)
            {
                if (item == null) continue;

                var node = Children.Where(x => x.NameNode == item.Name).FirstOrDefault();
                if (node == null)
                {
                    var newNode = new FaultNodeFViewModel(item, _EquipmentData);
                    newNode.SelectedItem += EquipmentNodeViewModel_SelectedItem;
                    _Children.Add(newNode);
                    if (!newNode.IsInValid)
                        ChildLoaded++;
                }
                else
                    ((FaultNodeFViewModel)node).UpdateNode(responses);
            }
            RaisePropertyChanged("Children");
        }

        /// <summary>
        /// Same merge as LoadFaultReports, but it creates FaultNodeHViewModel children and casts
        /// existing matches to that type.
        /// </summary>
        private void LoadFaultReportsH(ObservableCollection<CommandResponse> responses)
        {
            foreach (var item in responses)
            {
                if (item == null) continue;

                var node = Children.Where(x => x.NameNode == item.Name).FirstOrDefault();
                if (node == null)
                {
                    var newNode = new FaultNodeHViewModel(item, _EquipmentData);
                    newNode.SelectedItem += EquipmentNodeViewModel_SelectedItem;
                    _Children.Add(newNode);
                    if (!newNode.IsInValid)
                        ChildLoaded++;
                }
                else
                    ((FaultNodeHViewModel)node).UpdateNode(responses);
            }
            RaisePropertyChanged("Children");
        }

        /// <summary>
        /// Same merge as the fault-report loaders for every oscillo group; existing matches must be
        /// OscilloNodeViewModel.
        /// </summary>
        private void LoadOscillos(ObservableCollection<CommandResponse> responses)
        {
            foreach (var item in responses)
            {
                if (item == null) continue;

                var node = Children.Where(x => x.NameNode == item.Name).FirstOrDefault();
                if (node == null)
                {
                    var newNode = new OscilloNodeViewModel(item, _EquipmentData);
                    newNode.SelectedItem += EquipmentNodeViewModel_SelectedItem;
                    _Children.Add(newNode);
                    if (!newNode.IsInValid)
                        ChildLoaded++;
                }
                else
                    ((OscilloNodeViewModel)node).UpdateNode(responses);
            }
            RaisePropertyChanged("Children");
        }

        /// <summary>
        /// Raises no Children notification; the view is updated only through the collection's own
        /// change notification.
        /// </summary>
        private void LoadDemands(string name)
        {
            var node = _Children.Where(x => x.NameNode == name).FirstOrDefault();
            if (node == null)
            {
                var newNode = new DemandNodeViewModel(name);
                newNode.SelectedItem += EquipmentNodeViewModel_SelectedItem;
                _Children.Add(newNode);
            }
        }

        /// <summary>
        /// A configuration is shown when it is visible and its access level, null treated as 0,
        /// does not exceed the equipment's. Example: with equipment LevelAccess 1, a null level
        /// gives 0 ≤ 1 and is shown, while level 2 is left out.
        /// </summary>
        private void LoadConfigurations()
        {
            INode newNode;
            int level = 0;

            foreach (var configuration in _EquipmentData.Configurations)
            {
                level = configuration.LevelAcces ?? 0;

                if (configuration.Visibility && (level <= _EquipmentData.LevelAccess))
                {
                    // The node is built and subscribed before the checks, so rejected nodes are
                    // simply dropped. It is added only when no child has the same name and its
                    // LoadFatherNode is true.
                    newNode = new ConfigurationNodeViewModel(configuration.Id, configuration.Name, _EquipmentData, configuration.Type);
                    ((ConfigurationNodeViewModel)newNode).SelectedItem += EquipmentNodeViewModel_SelectedItem;
                    if (_Children.Where(x => x.NameNode == configuration.Name).FirstOrDefault() == null
                        && ((ConfigurationNodeViewModel)newNode).LoadFatherNode)
                        _Children.Add(newNode);
                }
            }

            RaisePropertyChanged("Children");

        }

        /// <summary>
        /// Walks atoms in Position order with the same access-level rule as LoadConfigurations, and
        /// additionally requires a non-null, non-empty item list on a visible atom. Appends without
        /// a duplicate check.
        /// </summary>
        private void LoadConfigurationsAtom()
        {
            INode newNode;
            int level = 0;

            foreach (var configuration in _EquipmentData.ConfigurationsAtom.OrderBy(x => x.Position))
            {
                level = configuration.LevelAcces ?? 0;

                if ((configuration.ConfigurationAtomItems != null) && !configuration.IsHidden && (level <= _EquipmentData.LevelAccess) && configuration.ConfigurationAtomItems.Count > 0)
                {
                    // Item types are compared as strings against the General identifiers, so an
                    // item counts only if its numeric Type's text equals one of those values; the
                    // first visible match decides the atom.
                    var item = configuration.ConfigurationAtomItems.Where(x =>
                                                                           x.Type.ToString() == General.IdentifierConfigurationAtomDemand ||
                                                                           x.Type.ToString() == General.IdentifierConfigurationAtomOutputs ||
                                                                           x.Type.ToString() == General.IdentifierConfigurationAtomMaskEvents ||
                                                                           x.Type.ToString() == General.IdentifierConfigurationAtomChannels ||
                                                                           x.Type.ToString() == General.IdentifierConfigurationAtomNameValue ||
                                                                           x.Type.ToString() == General.IdentifierConfigurationAtomRelayModel ||
                                                                           x.Type.ToString() == General.IdentifierConfigurationAtomDNP3 ||
                                                                           x.Type.ToString() == General.IdentifierConfigurationAtomDNP3Analog ||
                                                                           x.Type.ToString() == General.IdentifierConfigurationAtomDNP3AnalogExtend ||
                                                                           x.Type.ToString() == General.IdentifierConfigurationAtom103 ||
                                                                           x.Type.ToString() == General.IdentifierConfigurationAtom104Binary ||
                                                                           x.Type.ToString() == General.IdentifierConfigurationAtom104Mesaurement ||
                                                                           x.Type.ToString() == General.IdentifierConfigurationAtom104Counter ||
                                                                           x.Type.ToString() == General.IdentifierConfigurationAtom104Maneuver ||
                                                                           x.Type.ToString() == General.IdentifierConfigurationAtomMeasure ||
                                                                           x.Type.ToString() == General.IdentifierConfigurationAtomDNP3AnalogMultiplier).Where(x => !x.IsHidden).FirstOrDefault();
                    if (item != null)
                    {
                        // The name tested is that of the item's own atom; atoms under any other
                        // protocol are added directly. An IEC60870-5-104 item is added only when
                        // it has at least one sub-item, and both branches build the node from the
                        // outer configuration.
                        if (item.ConfigurationAtom.Name != "IEC60870-5-104")
                        {
                            newNode = new ConfigurationAtomNodeViewModel(configuration, _EquipmentData);
                            ((ConfigurationAtomNodeViewModel)newNode).SelectedItem += EquipmentNodeViewModel_SelectedItem;

                            _Children.Add(newNode);
                        }
                        else if (item.ConfigurationAtomSubItems.Count() > 0)
                        {
                            newNode = new ConfigurationAtomNodeViewModel(configuration, _EquipmentData);
                            ((ConfigurationAtomNodeViewModel)newNode).SelectedItem += EquipmentNodeViewModel_SelectedItem;

                            _Children.Add(newNode);
                        }
                    }
                }
            }

            RaisePropertyChanged("Children");
        }

        /// <summary>
        /// Assumes every child is a ConfigurationAtomNodeViewModel, as produced by
        /// LoadConfigurationsAtom. In each child it refreshes the first grandchild whose Id equals
        /// the number's text, so several atoms can be refreshed by one call.
        /// </summary>
        private void LoadConfigurations(int id)
        {
            foreach (var child in _Children)
            {
                var item = ((ConfigurationAtomNodeViewModel)child).Children.Where(x => x.Id == id.ToString()).FirstOrDefault();
                if (item != null)
                {
                    ((ConfigurationAtomItemNodeViewModel)item).UpdateNode();
                }
            }
        }

        /// <summary>
        /// Same search as the id-only overload, but each matching grandchild is given the response
        /// to apply.
        /// </summary>
        private void LoadConfigurations(CommandResponse response, int id)
        {
            foreach (var child in _Children)
            {
                var item = ((ConfigurationAtomNodeViewModel)child).Children.Where(x => x.Id == id.ToString()).FirstOrDefault();
                if (item != null)
                {
                    ((ConfigurationAtomItemNodeViewModel)item).UpdateNode(response);
                }
            }
        }

        /// <summary>
        /// Like LoadSettings but over the curve-helper settings, and it labels children with Name
        /// rather than NameTranslated.
        /// </summary>
        private void LoadCurveHelpSettings()
        {
            INode newNode;
            foreach (var settingData in _EquipmentData.SettingsCurveHelper.OrderBy(x => x.Position))
            {
                newNode = new SettingNodeViewModel(settingData.Id, settingData.Name, _EquipmentData);
                ((SettingNodeViewModel)newNode).SelectedItem += EquipmentNodeViewModel_SelectedItem;
                _Children.Add(newNode);
            }
            RaisePropertyChanged("Children");
        }

        /// <summary>
        /// Replaces the sender with this node while passing the child's event args through
        /// unchanged, so the selector and payload chosen by the child reach subscribers above.
        /// </summary>
        void EquipmentNodeViewModel_SelectedItem(object sender, NodeSelectorEventArgs e)
        {
            SelectedItem?.Invoke(this, e);
        }



        #endregion
    }
}
