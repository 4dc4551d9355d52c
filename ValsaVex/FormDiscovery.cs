/*
 * Finds units on serial ports and, unless IP addresses are ignored, over UDP, then lists them in a
 * grid and returns the rows the user picks. On load it subscribes to DiscoveryResponse messages,
 * opens a probing service on each serial port that has none, starts UDP discovery and starts a
 * 2-second timer. Each tick sends discovery over UDP and through every serial service whose port
 * is not yet listed; services whose send fails are closed and dropped. Responses are moved onto
 * the UI thread and filtered by connection name before they go into the static collections.
 * Closing stops the timer, unsubscribes and closes the UDP client and all serial services.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using GalaSoft.MvvmLight.Messaging;
using Model;
using Model.Commands;
using Model.DataService;

namespace ValsaVex
{
    public partial class FormDiscovery : Form
    {
        /// <summary>
        /// Baud rate passed to every serial port's probing service.
        /// </summary>
        private readonly int _baudRate;
        /// <summary>
        /// Becomes true once the first discovery response has been handled; until then, selection
        /// changes leave Connect disabled.
        /// </summary>
        private bool _formLoaded;
        /// <summary>
        /// Static, so units found in one showing of the dialog stay listed the next time it is
        /// opened. The ports' services are closed and dropped when it closes.
        /// </summary>
        private static readonly BindingList<DiscoveredConnection> BindingList = new BindingList<DiscoveredConnection>();
        private static readonly List<DiscoveredConnection> ConnectionsToAdd = new List<DiscoveredConnection>();
        /// <summary>
        /// The list and the dictionary hold the same open serial services, keyed by port name, and
        /// every removal updates both.
        /// </summary>
        private static readonly List<SentryDataService> SerialDataServiceList = new List<SentryDataService>();
        private static readonly Dictionary<string, SentryDataService> SerialDataServiceDictionary = new Dictionary<string, SentryDataService>();
        /// <summary>
        /// Keyed by ConnectionName, so a unit that answers on every tick is listed once and later
        /// answers are ignored.
        /// </summary>
        private static readonly Dictionary<string, DiscoveredConnection> ConnectionDictionary = new Dictionary<string, DiscoveredConnection>();

        /// <summary>
        /// Filled by the Connect click; the caller reads it after the dialog returns
        /// DialogResult.OK.
        /// </summary>
        public List<DiscoveredConnection> SelectedConnections { get; private set; }

        public FormDiscovery(int baudRate)
        {
            InitializeComponent();
            _baudRate = baudRate;
            SelectedConnections = new List<DiscoveredConnection>();
        }

        private void FormDiscovery_Load(object sender, EventArgs e)
        {
            // Subscribes before any port or UDP discovery starts, so no early response arrives
            // while the form is not listening.
            Messenger.Default.Register<DiscoveryResponse>(this, ProcessDiscovery);

            // Rebinding to the static list shows units found in earlier showings at once.
            bindingSourceDiscovery.DataSource = BindingList;

            GetSerialPorts(_baudRate);

            if (!SentryDataService.IgnoreIpAddress)
            {
                UdpDiscoveryClient.StartDiscoveryThread();
            }

            // Replaces the designer's 1000 ms interval, so the first timed discovery goes out 2
            // seconds after load.
            timer1.Interval = 2000;
            timer1.Enabled = true;

        }

        private void ProcessDiscovery(DiscoveryResponse discovery)
        {
            // The handler can run off the UI thread, and changing BindingList updates the bound
            // grid, so the call is requeued onto the UI thread.
            if (InvokeRequired)
            {
                BeginInvoke(new Action<DiscoveryResponse>(ProcessDiscovery), discovery);
                return;
            }

            AddNewConnection(discovery);
        }


        private void AddNewConnection(DiscoveryResponse discovery)
        {
            var isSerial = false;

            DiscoveredConnection conection = null;

            // A name containing "COM", such as "COM3", counts as serial; any other name becomes a
            // socket entry, but only when IP addresses are not ignored, otherwise the response is
            // dropped.
            if (discovery.CommChannelName.Contains("COM"))
            {
                SentryDebug.WriteLine("Add serial port " + discovery.CommChannelName);

                conection = new DiscoveredConnection(
                    DiscoveredConnection.ConnectionType.Serial,
                    discovery.CommChannelName,
                    discovery.HostName,
                    discovery.Version, discovery.UnitSerialNumber);

                isSerial = true;
            }
            else if(!SentryDataService.IgnoreIpAddress)
            {
                conection = new DiscoveredConnection(
                    DiscoveredConnection.ConnectionType.Socket,
                    discovery.IPAddress,
                    discovery.IPPortNumber,
                    discovery.HostName,
                    discovery.Version,
                    discovery.UnitSerialNumber);
                
            }

           
            if (conection != null)
            {
                if (!ConnectionDictionary.ContainsKey(conection.ConnectionName))
                {
                    ConnectionsToAdd.Add(conection);
                    
                    ConnectionDictionary.Add(conection.ConnectionName, conection);
                    
                    BindingList.Add(conection);

                    if (isSerial)
                    {
                        // Once a unit has answered on this port, its probing service is no longer
                        // needed and is closed.
                        RemoveSerialPortDataService(conection.ConnectionName);
                    }
                }
            }


            // Set even when the response was a duplicate or was dropped.
            _formLoaded = true;
        }


        private void RemoveSerialPortDataService(string portName)
        {
            if (SerialDataServiceDictionary.ContainsKey(portName))
            {
                SentryDebug.WriteLine("RemoveSerialPortDataService  " + portName);

                var dataService = SerialDataServiceDictionary[portName];

                dataService.CloseDataService();

                SerialDataServiceDictionary.Remove(portName);

                SerialDataServiceList.Remove(dataService);
            }
        }


        private void CloseAllSerialPortDataServices()
        {
            foreach (var service in SerialDataServiceList)
            {
                service.CloseDataService();
            }
            SerialDataServiceList.Clear();
            SerialDataServiceDictionary.Clear();
        }



        private void SendDiscovery()
        {
            if (!SentryDataService.IgnoreIpAddress)
            {
                UdpDiscoveryClient.SendDiscovery();
            }


            // Failed services are collected and removed after the loop, because removing items
            // from SerialDataServiceList while enumerating it would throw.
            var toRemove = new List<SentryDataService>();

            foreach (var service in SerialDataServiceList)
            {
                // Ports that already have a listed unit are not probed again.
                if (!ConnectionDictionary.ContainsKey(service.ConnectionName)) 
                {
                    if (!service.SendDiscovery(service.ConnectionName))
                    {
                        toRemove.Add(service);
                    }
                }
            }

            //Stop trying this serial port...the discovery failed so it probably isn't a unit
            if ( SerialDataServiceList != null && (SerialDataServiceList.Count > 0))
            {
                // Each failed port's service is closed and dropped until the dialog opens again.
                toRemove.ForEach(service => RemoveSerialPortDataService(service.ConnectionName));
            }
        }


        private void GetSerialPorts(int baudRate)
        {
            string[] ports = SerialPort.GetPortNames();

            foreach (var port in ports)
            {
                // A port that already has a service is not opened twice.
                if (!SerialDataServiceDictionary.ContainsKey(port))
                {
                    SentryDebug.WriteLine("StartSerialPortDataService  " + port);

                    var sentryTuple = SentryDataService.StartSerialPortDataService(port, baudRate, false);

                    // A null Item1 means the service did not start, so that port is not probed.
                    if (sentryTuple.Item1 != null)
                    {
                        SentryDebug.WriteLine("Add to SerialDataServiceList " + port);

                        SerialDataServiceList.Add(sentryTuple.Item1);
                        SerialDataServiceDictionary.Add(port, sentryTuple.Item1);
                    }
                }
            }
        }

        private void buttonConnect_Click(object sender, EventArgs e)
        {
            // Scans every row, so SelectedConnections follows grid order, not the order of
            // selection.
            foreach (DataGridViewRow row in dataGridViewDiscovery.Rows)
            {
                var connection = (DiscoveredConnection)row.DataBoundItem;

                if (row.Selected)
                {
                    SelectedConnections.Add(connection);
                }
            }

            this.DialogResult = DialogResult.OK;
            Close();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            SendDiscovery();
        }

        private void FormDiscovery_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The timer stops first so that no tick probes through services that are being closed.
            timer1.Enabled = false;
            Messenger.Default.Unregister<DiscoveryResponse>(this);
            UdpDiscoveryClient.Close();
            // Only the services are closed; the listed units and ConnectionDictionary remain, so
            // on the next load every port is reopened but listed ports are not probed.
            CloseAllSerialPortDataServices();
        }

        private void dataGridViewDiscovery_SelectionChanged(object sender, EventArgs e)
        {
            if (_formLoaded)
            {
                // The current row is forced into the selection, and Connect is enabled even when
                // there is no current row.
                var row = ((DataGridView)sender).CurrentRow;

                if (row != null)
                {
                    row.Selected = true;
                }

                buttonConnect.Enabled = true;

            }
        }
    }
}
