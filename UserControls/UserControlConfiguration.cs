using System.Threading;
using UserControls;

namespace UserControls
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.ComponentModel;
    using System.Linq;
    using System.Threading;
    using System.Windows.Forms;
    using GalaSoft.MvvmLight.Messaging;
    using Model;
    using Model.Configurations;
    using Model.DataService;
    using Model.MvvmMessages;
    using CommonLibrary;
    using Model.Commands;

    public partial class UserControlConfiguration : UserControl
    {
        //list of all configurations retrieved from database
        private static readonly List<Configuration> ConfigurationList = new List<Configuration>();

        //dictionary of configurations - allows lookup by name
        private static readonly Dictionary<string,Configuration > ConfigurationDictionary = new Dictionary<string,Configuration>(); 

       //object to allow external access to class
        public static UserControlConfiguration Instance;

        //service to access model
        private readonly SentryDataService _dataService;

        private Configuration _selectedConfiguration;

        //current selection in the list
        private static string _selectedType;

        //flag indicating if unit is in factory mode - factory only configurations will be shown
        private readonly bool _factoryMode;

        //flag indicate form loaded - event handlers won't process events until this is true
        private readonly bool _formLoaded;

        //modal wait dialog display
        FormWaitMessage _waitDialog;

        //saved cursor used to restore actual cursor after updating database
        Cursor _savedCursor;

        //configurations not sent or not taken by the unit since a restore began
        int _restoreFailures;

        /// <summary>
        /// The combo items are added only after _formLoaded is set, so setting SelectedIndex to 0
        /// at the end fires the selection handler and runs FilterList on the lists as they stand.
        /// </summary>
        public UserControlConfiguration(SentryDataService dataService, bool factoryMode )
        {
            InitializeComponent();
            // Only the most recently constructed control is reachable through Instance.
            Instance = this;
            _dataService = dataService;
            _selectedType = "All";
            toolStripComboBoxType.SelectedItem = _selectedType;
            toolStripButtonUpdate.Enabled = false;
            _formLoaded = true;
            _factoryMode = factoryMode;

            toolStripComboBoxType.Items.Add("All");
            toolStripComboBoxType.Items.Add("ScalarMeasurement");
            toolStripComboBoxType.Items.Add("CompositeMeasurement");
            toolStripComboBoxType.Items.Add("Event");
            toolStripComboBoxType.Items.Add("AlarmEvent");
            toolStripComboBoxType.Items.Add("Serial");
            toolStripComboBoxType.Items.Add("System");
            toolStripComboBoxType.SelectedIndex = 0;

            //attach handlers to mvvm messages
            Messenger.Default.Register<mvvmCommandStatusResponse>(this, CommandStatusResponseHandler);
            Messenger.Default.Register<mvvmGetAllConfigurationsResponse>(this, ProcessConfigurationList);
            Messenger.Default.Register<mvvmSentryMessage>(this, HandleSentryMessage);
            Messenger.Default.Register<mvvmConnectionMessage>(this, ProcessConnectionMessage);

            //add type description provider - used to customize property list
            TypeDescriptor.AddProvider(new FieldsToPropertiesTypeDescriptionProvider(typeof(Configuration)),typeof(Configuration));
           

        }

        //clear out local stored configuratons if disconnected
        private void ProcessConnectionMessage(mvvmConnectionMessage msg)
        {
            // Messenger messages can arrive on a worker thread, so the handler re-posts itself to
            // the UI thread and returns.
            if (InvokeRequired)
            {
                BeginInvoke(new Action<mvvmConnectionMessage>(ProcessConnectionMessage), new object[] {msg});
                return;
            }

            if( msg.Status == mvvmConnectionMessage.ConnectedStatus.Error ||
                msg.Status == mvvmConnectionMessage.ConnectedStatus.Disconnected )
            {
                ConfigurationDictionary.Clear();
                ConfigurationList.Clear();
                // The grid is bound to the filtered copy made by FilterList, not to
                // ConfigurationList, so that copy must be emptied as well before the grid is
                // reset.
                var list = bindingSourceConfiguration.DataSource as List<Configuration>;
                if (list != null)
                {
                    list.Clear();
                }
                bindingSourceConfiguration.ResetBindings(false);
            }

        }

        /// <summary>
        /// Retrieve response from database command
        /// </summary>
        /// <param name="msg"></param>
        private void CommandStatusResponseHandler(mvvmCommandStatusResponse msg)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<mvvmCommandStatusResponse>(CommandStatusResponseHandler),new object[]{msg});
                return;
            }

            // Only SetConfiguration responses close the wait dialog opened by the Update button.
            // On success the entry is stamped with local time in memory only.
            if (msg.Response.Command == "SetConfiguration")
            {
                DisplayWaitStatus(false);
                if (!msg.Response.Status)
                {
                    _restoreFailures++;
                }
                if (msg.Response.Status && _selectedConfiguration!=null)
                {
                    _selectedConfiguration.DateModified = DateTime.Now;
                    updateConfigrationDisplay();
                    dataGridViewConfiguration.Refresh();
                    propertyGridConfiguration.Refresh();
                    
                }
            }
        }

        // Update list box items based on new filter type
        private void FilterList()
        {
            // A row is shown only if it is display-enabled and, outside factory mode, not
            // factory-only. "All" skips the type test, and other types must match the combo text
            // exactly.
            List<Configuration> list;

            if( _selectedType==("All"))
            {
                list = ConfigurationList.FindAll(config => config.DisplayEnabled && (_factoryMode || !config.FactoryUseOnly));
            }
            else
            {
                list = ConfigurationList.FindAll(config=>config.DisplayEnabled && config.Type == _selectedType && (_factoryMode || !config.FactoryUseOnly));
            }
            
            // Assigning a new list rebinds the grid, so the current row and selection are reset.
            bindingSourceConfiguration.DataSource = list;

        }

       
        /// <summary>
        /// Process retrieved list of configurations for this unit
        /// </summary>
        /// <param name="resp"></param>
        private void ProcessConfigurationList(mvvmGetAllConfigurationsResponse resp)
        {
            ProcessConfigurationList(resp.ConfigurationList, false);
        }

        //make a copy of all the configurations and add them to list
        //param sendUpdate indicates if description should also be sent to unit
        // - used when restoring configuration
        private void ProcessConfigurationList(List<Configuration> configList, bool sendUpdate )
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<List<Configuration>,bool>(ProcessConfigurationList), new object[] { configList, sendUpdate});
                return;
            }

            //Release old lists from memory
            ConfigurationList.Clear();
            // Both collections are cleared first so a refresh or restore replaces the old entries
            // instead of adding to them.
            ConfigurationDictionary.Clear();

            foreach (Configuration config in configList)
            {
                ConfigurationList.Add(config);
                // Dictionary.Add throws on a repeated Name, so every configuration name must be
                // unique. The lookup in updateConfigrationDisplay depends on this.
                ConfigurationDictionary.Add(config.Name, config);
            }

            //Display only all configurations on delivery
            FilterList();

            // When restoring, every entry is sent to the unit. Otherwise this is a refresh
            // response, and the wait dialog opened by the Refresh button is closed here.
            if (sendUpdate)
            {
                SendAllConfigurationsUpdate(ConfigurationList);
            }
            else
            {
                DisplayWaitStatus(false);
            }
        }

        /// <summary>
        /// This runs on the UI thread, so the pause between sends blocks the screen; for example,
        /// 40 configurations hold it for about 2 seconds. The wait dialog is opened first so the
        /// user sees why.
        /// </summary>
        private void SendAllConfigurationsUpdate(List<Configuration> configList)
        {
            DisplayWaitStatus(true);
            _restoreFailures = 0;
            foreach (Configuration config in configList)
            {
                if (!_dataService.SetConfiguration(config))
                {
                    _restoreFailures++;
                }
                // Paces the sends to the unit so they go out 50 ms apart.
                Thread.Sleep(50);
             }
            // Takes the unit's replies, which count the configurations it did not take.
            Application.DoEvents();

            updateConfigrationDisplay();
            DisplayWaitStatus(false);
            if (_restoreFailures > 0)
            {
                MessageBox.Show("Unit Configuration not fully restored: " + _restoreFailures + " of " + configList.Count + " configurations failed.", "Restore Configuration Error", MessageBoxButtons.OK);
            }
            else
            {
                MessageBox.Show("Unit Configuration successfully restored...","Restore Configuration Complete",MessageBoxButtons.OK);
            }
        }

        /// Handle Sentry Messages
        public void HandleSentryMessage(mvvmSentryMessage msg)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<mvvmSentryMessage>(HandleSentryMessage), new object[] { msg });
                return;
            }

            if (msg.Message == "Resize")
            {
                ResizeUserControl();
            }
        }

        public void ResizeUserControl()
        {
            //autosize 
            if( ParentForm.WindowState == FormWindowState.Normal ||
                ParentForm.WindowState == FormWindowState.Maximized)
            {
                // Leaves a 10 pixel margin inside the parent. Minimized windows are skipped so the
                // size is not taken from a collapsed parent.
                Width = Parent.ClientSize.Width-10;
                Height = Parent.ClientSize.Height-10;
                // Puts the splitter at half the width in integer math; for example, a width of 815
                // gives 3260/8 = 407.
                splitContainer1.SplitterDistance = 4*Width/8;
            }
        }

        //process a property change on the configuration
        private void propertyGridConfiguration_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // DoEvents lets the grid repaint the edited value before Update is enabled.
            propertyGridConfiguration.Refresh();
            Application.DoEvents();
            toolStripButtonUpdate.Enabled = true;
        }

        //handle selection change in combo box
        private void toolStripComboBoxType_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            if (_formLoaded)
            {
                _selectedType = (string) toolStripComboBoxType.SelectedItem;
                FilterList();
            }
        }

      

        // Update unit  configuration - send to unit
        private void toolStripButtonUpdate_Click_1(object sender, EventArgs e)
        {
            if(_selectedConfiguration!=null)
            {
                // If the send fails, no wait dialog is opened. If it succeeds, the dialog stays
                // until the SetConfiguration response closes it.
                if(!_dataService.SetConfiguration(_selectedConfiguration))
                {
                    MessageBox.Show("Error setting configuration.Check debug log for message", "Configuration error", MessageBoxButtons.OK);
                    return;
                }
                DisplayWaitStatus(true);
            }

        }

        //refresh list of configurations from selected unit
        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            // The dialog is closed by ProcessConfigurationList once the configuration list
            // response arrives.
            DisplayWaitStatus(true);
            _dataService.GetAllConfigurations();
        }

        //save unit configuration to text file
        public void SaveUnitConfiguration(UnitInfo unitInfo,String defaultFolder)
        {
            SaveFileDialog dlg = new SaveFileDialog
                                     {
                                         Filter = "XML Text File|*.xml|All|*.*",
                                         Title = "Save Unit Configuration",
                                         FileName="ValsaVex.xml",
                                         InitialDirectory = defaultFolder
                                     };
            var result = dlg.ShowDialog();
            // Any non-OK result other than Cancel, or OK with an empty name, reports an error.
            if(result == DialogResult.OK && dlg.FileName != String.Empty)
            {
                //Well... serialize it
                using (StreamWriter writer = new StreamWriter(dlg.FileName))
                {
                    //Wrap up the configurationlist, along with some extra stuff in the SavedConfiguration class
                    SavedConfiguration savedConfiguration = new SavedConfiguration(ConfigurationList)
                                                     {
                                                         UnitSerialNumber = unitInfo.UnitSerialNumber,
                                                         FirmwareRevision = unitInfo.FirmwareRevision,
                                                         DaqSerialNumber = unitInfo.DaqSerialNumber,
                                                         ElectrometerSerialNumber = unitInfo.ElectrometerSerialNumber
                                                     };
                    writer.Write(Serializers.Serializer<SavedConfiguration>(savedConfiguration));
                    MessageBox.Show("Configuration written successfully");
                }
            }
            else if (result != DialogResult.Cancel)
            {
                MessageBox.Show("Error writting configuration");
            }
        }

        //restore unit configuration from textfile - opens file and sends
        //record for each to UUTdb app
        public void RestoreUnitConfiguration(string defaultFolder)
        {
            var dialog = new OpenFileDialog
                         {
                             Filter = "XML Text File|*.xml|All|*.*",
                             FilterIndex = 1,
                             Title = "Restore Unit Configuration",
                             FileName="ValsaVex.xml",
                             InitialDirectory = defaultFolder
                         };
            if(dialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    using (var stream = new StreamReader(dialog.FileName))
                    {
                        //Handle deserialization:
                        // The loaded list replaces the local lists and is then sent to the unit
                        // entry by entry.
                        SavedConfiguration savedConfiguration = Serializers.Deserialize<SavedConfiguration>(stream.ReadToEnd());

                        //Send each configuration in the list to the unit
                        ProcessConfigurationList(savedConfiguration.ConfigurationList, true);
                    }
                    // Returning here skips the error messages below. A failed read shows the
                    // exception text first, then the general error.
                    return;
                }
                catch(Exception ex)
                {
                    MessageBox.Show("Error: Could not read file from disk. Original error: " + ex.Message);
                }
                MessageBox.Show("Error reading configuration");
            }

        }

        //display modal wait dialog
        private void DisplayWaitStatus(bool enable)
        {
            if (enable && _waitDialog == null)
            {
                _waitDialog = new FormWaitMessage("Updating Configuration\r\nPlease Wait");
                _waitDialog.Show();
                // Paints the dialog at once, because the UI thread may be busy right after, as in
                // SendAllConfigurationsUpdate.
                _waitDialog.Refresh();
                // The current cursor is saved so it can be restored when the dialog closes. A call
                // with false while no dialog is open changes nothing.
                _savedCursor = Cursor;
                Cursor = Cursors.WaitCursor;
            }
            else
            {
                if (_waitDialog != null)
                {
                    Cursor = _savedCursor;
                    _waitDialog.Close();
                    _waitDialog = null;
                }
            }
        }

        //handle new selection in list - send all configuration values
        //to propertygrid
        private void dataGridViewConfiguration_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            updateConfigrationDisplay();
        }

        private void updateConfigrationDisplay()
        {
            var row = dataGridViewConfiguration.CurrentRow;
            // An empty grid has no current row, so the property grid and selection stay as they
            // are.
            if (row == null)
            {
                return;
            }
            // The name is taken from the row's configuration: under Mono a grid on a tab not shown
            // has no cell values. A name missing from the dictionary throws KeyNotFoundException.
            var name = ((Configuration)row.DataBoundItem).Name;
            _selectedConfiguration = ConfigurationDictionary[name];
            toolStripButtonUpdate.Enabled = true;
                var configuration = ConfigurationDictionary[name];
                propertyGridConfiguration.SelectedObject = configuration;

                //implement property converter to update list of units from unit db
                FieldsToPropertiesTypeDescriptionProvider.SelectedConfiguration = configuration;

                // Only ScalarMeasurement entries give the unit converter a configuration. The cast
                // relies on that Type text always belonging to a ScalarMeasurementConfiguration.
                if(configuration.Type=="ScalarMeasurement")
                {
                    UnitTypeConverter.SelectedConfiguration = (ScalarMeasurementConfiguration) configuration;
                }
                else
                {
                    UnitTypeConverter.SelectedConfiguration = null;
                }
        }
    }
}
