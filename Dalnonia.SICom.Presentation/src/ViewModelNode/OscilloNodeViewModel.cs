/*
 * Tree node for one oscillography record held in a CommandResponse. CheckOscillo compares the
 * report's analog-channel, digital-channel and samples-per-cycle counts with the equipment's
 * production version. On a match, it names the node from the record's date text and fault number
 * and marks it valid. Otherwise it names the node "-" and marks it invalid. Selecting the node
 * raises SelectedItem carrying the response and the invalid flag. UpdateNode swaps in a newer
 * response with the same name and checks it again.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Infrastructure.CrossCutting.IoC;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.Presentation.Properties;

namespace Dalnonia.SICom.Presentation.ViewModelNode
{
    public partial class OscilloNodeViewModel : WorkspaceViewModel, INode
    {
        private bool _IsExpanded;
        private bool _IsSelected;
        private CommandResponse _Response;
        private ObservableCollection<INode> _Children;
        private EquipmentData _EquipmentData;
        /// <summary>
        /// Result of the last CheckOscillo; exposed as IsInValid and sent with every selection.
        /// </summary>
        private bool _IsInvalid;

        public event EventHandler<NodeSelectorEventArgs> SelectedItem;

        public OscilloNodeViewModel(CommandResponse response, EquipmentData equipmentData)
        {
            // Checked here because CheckOscillo dereferences the response straight away.
            // equipmentData gets no check, although CheckOscillo reads it as well.
            if (response == null)
            {
                throw new ArgumentNullException("response");
            }
            // A fresh GUID, so the Id is unique per instance and unrelated to the record's
            // content.
            Id = Guid.NewGuid().ToString();
            _EquipmentData = equipmentData;
            _Response = response;
            _Children = new ObservableCollection<INode>();
            // Must run after _EquipmentData and _Response are assigned; it sets NameNode and
            // _IsInvalid.
            CheckOscillo();
            RaisePropertyChanged("ImageNode");
        }

        #region INode Members

        public string Id { get; set; }

        public string NameNode { get; set; }
        
        public string ImageNode
        {
            get
            {
                return @"/SICom;component/Images/16x16/Oscillo.png";
            }
        }

        public bool IsExpanded
        {
            get
            {
                return _IsExpanded;
            }
            set
            {
                if (value != _IsExpanded)
                {
                    _IsExpanded = value;
                    RaisePropertyChanged("IsExpanded");
                }
            }
        }

        public bool IsSelected
        {
            get { return _IsSelected; }
            set
            {
                if (value != _IsSelected)
                {
                    _IsSelected = value;
                    RaisePropertyChanged("IsSelected");

                    if (_IsSelected)
                    {
                        if (SelectedItem != null)
                        {
                            // Sends the whole response and the invalid flag, so the receiver can
                            // handle a mismatched record.
                            SelectedItem(this, new NodeSelectorEventArgs(NodeSelector.Oscillo, _Response,_IsInvalid));
                        }
                    }
                }
            }
        }
        
        #endregion

        public ObservableCollection<INode> Children
        {
            get
            {
                return _Children;
            }
            set
            {
                _Children = value;
                RaisePropertyChanged("Children");
            }
        }

        public CommandResponse Response
        {
            get { return _Response; }
            private set { _Response = value; }
        }

        public bool IsInValid
        {
            get { return _IsInvalid; }
        }

        /// <summary>
        /// Takes the reply of this record from the new replies and checks it again.
        /// </summary>
        public void UpdateNode(ObservableCollection<CommandResponse> responses)
        {
            // Null entries are skipped, and the first response whose Name equals the current
            // NameNode is taken. An invalid node is named "-", so it matches only a response named
            // "-".
            CommandResponse response = responses.Where(x => x != null && x.Name == NameNode).FirstOrDefault();
            // With no match, the node keeps its old response and state.
            if (response != null)
            {
                _Response = response;
                // May rename the node. NameNode is an auto-property, so the new name is not
                // announced through RaisePropertyChanged.
                CheckOscillo();
            }
        }

        private void CheckOscillo()
        {
            // All three counts must match. Example: a version with 8 analog channels, 16 digital
            // channels and 32 samples per cycle accepts only a report with exactly 8, 16 and 32. A
            // report with fault 3 then gets the name "<date text> #:3".
            if (_EquipmentData.ProductionEquipmentVersion.AnalogChannels == _Response.DataOscilloReport.AnalogChannels &&
                _EquipmentData.ProductionEquipmentVersion.DigitalChannels == _Response.DataOscilloReport.DigialChannels &&
                _EquipmentData.ProductionEquipmentVersion.SamplesCycles == _Response.DataOscilloReport.SamplesCycles)
            {
                NameNode = _Response.DataOscilloReport.OscilloDateTimeCulture + " #:" + _Response.DataOscilloReport.Fault.ToString();
                _IsInvalid = false;
            }
            else {
                // A mismatched record is marked invalid and given the placeholder name "-" instead
                // of its date and fault.
                NameNode = "-";
                _IsInvalid = true;
            }
        }
    }
}
