using ValsaVex.Properties;

namespace ValsaVex
{
    partial class FormElectometerTest
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uploadApplicationFTPToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.applicationConfigurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.saveUnitConfigurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.restoreUnitConfigurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.databaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statisticsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.measurementCountToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.clearMeasurementsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearEventsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearCompositeMeasurementsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.generateTestDatabaseDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.generateTestDataOnRecordingIntervalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyDatabaseFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cleanDatabaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.compactDatabaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.utilityToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setHVToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setUnitTimeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setUnitIDToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setElectrometerConfigurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.restartUnitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.diagnosticsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.enableMeasurementDiagnosticsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setElectometerConfigurationToDefaultToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteDebugLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sendTestCommandToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.closeUnitConnectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reconnectWithUnitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewUnitErrorLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.debugLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.transferLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.watchDogLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.configXMLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorLogs = new System.Windows.Forms.ToolStripSeparator();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.timerClose = new System.Windows.Forms.Timer(this.components);
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 24);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(933, 545);
            this.tabControl.TabIndex = 0;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.databaseToolStripMenuItem,
            this.utilityToolStripMenuItem,
            this.diagnosticsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(933, 24);
            this.menuStrip1.TabIndex = 6;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.uploadApplicationFTPToolStripMenuItem,
            this.applicationConfigurationToolStripMenuItem,
            this.toolStripSeparator2,
            this.saveUnitConfigurationToolStripMenuItem,
            this.restoreUnitConfigurationToolStripMenuItem,
            this.toolStripSeparator4,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Enabled = false;
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // uploadApplicationFTPToolStripMenuItem
            // 
            this.uploadApplicationFTPToolStripMenuItem.Name = "uploadApplicationFTPToolStripMenuItem";
            this.uploadApplicationFTPToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
            this.uploadApplicationFTPToolStripMenuItem.Text = "Upload Unit Firmware";
            this.uploadApplicationFTPToolStripMenuItem.Click += new System.EventHandler(this.uploadApplicationFTPToolStripMenuItem_Click);
            // 
            // applicationConfigurationToolStripMenuItem
            // 
            this.applicationConfigurationToolStripMenuItem.Name = "applicationConfigurationToolStripMenuItem";
            this.applicationConfigurationToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
            this.applicationConfigurationToolStripMenuItem.Text = "Application Configuration";
            this.applicationConfigurationToolStripMenuItem.Click += new System.EventHandler(this.applicationConfigurationToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(212, 6);
            // 
            // saveUnitConfigurationToolStripMenuItem
            // 
            this.saveUnitConfigurationToolStripMenuItem.Name = "saveUnitConfigurationToolStripMenuItem";
            this.saveUnitConfigurationToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
            this.saveUnitConfigurationToolStripMenuItem.Text = "Save Unit Configuration";
            this.saveUnitConfigurationToolStripMenuItem.Click += new System.EventHandler(this.saveUnitConfigurationToolStripMenuItem_Click);
            // 
            // restoreUnitConfigurationToolStripMenuItem
            // 
            this.restoreUnitConfigurationToolStripMenuItem.Name = "restoreUnitConfigurationToolStripMenuItem";
            this.restoreUnitConfigurationToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
            this.restoreUnitConfigurationToolStripMenuItem.Text = "Restore Unit Configuration";
            this.restoreUnitConfigurationToolStripMenuItem.Click += new System.EventHandler(this.restoreUnitConfigurationToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(212, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // databaseToolStripMenuItem
            // 
            this.databaseToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statisticsToolStripMenuItem,
            this.measurementCountToolStripMenuItem,
            this.toolStripSeparator1,
            this.clearMeasurementsToolStripMenuItem,
            this.clearEventsToolStripMenuItem,
            this.clearCompositeMeasurementsToolStripMenuItem,
            this.generateTestDatabaseDataToolStripMenuItem,
            this.generateTestDataOnRecordingIntervalToolStripMenuItem,
            this.copyDatabaseFileToolStripMenuItem,
            this.cleanDatabaseToolStripMenuItem,
            this.compactDatabaseToolStripMenuItem});
            this.databaseToolStripMenuItem.Enabled = false;
            this.databaseToolStripMenuItem.Name = "databaseToolStripMenuItem";
            this.databaseToolStripMenuItem.Size = new System.Drawing.Size(67, 20);
            this.databaseToolStripMenuItem.Text = "Database";
            // 
            // statisticsToolStripMenuItem
            // 
            this.statisticsToolStripMenuItem.Name = "statisticsToolStripMenuItem";
            this.statisticsToolStripMenuItem.Size = new System.Drawing.Size(271, 22);
            this.statisticsToolStripMenuItem.Text = "Statistics";
            this.statisticsToolStripMenuItem.Click += new System.EventHandler(this.statisticsToolStripMenuItem_Click);
            // 
            // measurementCountToolStripMenuItem
            // 
            this.measurementCountToolStripMenuItem.Name = "measurementCountToolStripMenuItem";
            this.measurementCountToolStripMenuItem.Size = new System.Drawing.Size(271, 22);
            this.measurementCountToolStripMenuItem.Text = "Measurement Count";
            this.measurementCountToolStripMenuItem.Click += new System.EventHandler(this.measurementCountToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(268, 6);
            // 
            // clearMeasurementsToolStripMenuItem
            // 
            this.clearMeasurementsToolStripMenuItem.Name = "clearMeasurementsToolStripMenuItem";
            this.clearMeasurementsToolStripMenuItem.Size = new System.Drawing.Size(271, 22);
            this.clearMeasurementsToolStripMenuItem.Text = "Delete Measurements";
            this.clearMeasurementsToolStripMenuItem.Click += new System.EventHandler(this.clearMeasurementsToolStripMenuItem_Click);
            // 
            // clearEventsToolStripMenuItem
            // 
            this.clearEventsToolStripMenuItem.Name = "clearEventsToolStripMenuItem";
            this.clearEventsToolStripMenuItem.Size = new System.Drawing.Size(271, 22);
            this.clearEventsToolStripMenuItem.Text = "Delete Events";
            this.clearEventsToolStripMenuItem.Click += new System.EventHandler(this.clearEventsToolStripMenuItem_Click);
            // 
            // clearCompositeMeasurementsToolStripMenuItem
            // 
            this.clearCompositeMeasurementsToolStripMenuItem.Name = "clearCompositeMeasurementsToolStripMenuItem";
            this.clearCompositeMeasurementsToolStripMenuItem.Size = new System.Drawing.Size(271, 22);
            this.clearCompositeMeasurementsToolStripMenuItem.Text = "Delete Composite Measurements";
            this.clearCompositeMeasurementsToolStripMenuItem.Click += new System.EventHandler(this.clearCompositeMeasurementsToolStripMenuItem_Click);
            // 
            // generateTestDatabaseDataToolStripMenuItem
            // 
            this.generateTestDatabaseDataToolStripMenuItem.Name = "generateTestDatabaseDataToolStripMenuItem";
            this.generateTestDatabaseDataToolStripMenuItem.Size = new System.Drawing.Size(271, 22);
            this.generateTestDatabaseDataToolStripMenuItem.Text = "Generate Test Data";
            this.generateTestDatabaseDataToolStripMenuItem.Click += new System.EventHandler(this.generateTestDatabaseDataToolStripMenuItem_Click);
            // 
            // generateTestDataOnRecordingIntervalToolStripMenuItem
            // 
            this.generateTestDataOnRecordingIntervalToolStripMenuItem.Name = "generateTestDataOnRecordingIntervalToolStripMenuItem";
            this.generateTestDataOnRecordingIntervalToolStripMenuItem.Size = new System.Drawing.Size(271, 22);
            this.generateTestDataOnRecordingIntervalToolStripMenuItem.Text = "Generate Test Data All Measurements";
            this.generateTestDataOnRecordingIntervalToolStripMenuItem.Click += new System.EventHandler(this.generateTestDataOnRecordingIntervalToolStripMenuItem_Click);
            // 
            // copyDatabaseFileToolStripMenuItem
            // 
            this.copyDatabaseFileToolStripMenuItem.Name = "copyDatabaseFileToolStripMenuItem";
            this.copyDatabaseFileToolStripMenuItem.Size = new System.Drawing.Size(271, 22);
            this.copyDatabaseFileToolStripMenuItem.Text = "Copy Database File";
            this.copyDatabaseFileToolStripMenuItem.Click += new System.EventHandler(this.copyDatabaseFileToolStripMenuItem_Click);
            // 
            // cleanDatabaseToolStripMenuItem
            // 
            this.cleanDatabaseToolStripMenuItem.Name = "cleanDatabaseToolStripMenuItem";
            this.cleanDatabaseToolStripMenuItem.Size = new System.Drawing.Size(271, 22);
            this.cleanDatabaseToolStripMenuItem.Text = "Clean Database";
            this.cleanDatabaseToolStripMenuItem.ToolTipText = "Reduces the size of the database by reclaiming memory that is no longer being used" +
                ".";
            this.cleanDatabaseToolStripMenuItem.Click += new System.EventHandler(this.cleanDatabaseToolStripMenuItem_Click);
            // 
            // compactDatabaseToolStripMenuItem
            // 
            this.compactDatabaseToolStripMenuItem.Name = "compactDatabaseToolStripMenuItem";
            this.compactDatabaseToolStripMenuItem.Size = new System.Drawing.Size(271, 22);
            this.compactDatabaseToolStripMenuItem.Text = "Compact Database";
            this.compactDatabaseToolStripMenuItem.ToolTipText = "Reclaims all wasted space within a database after a \"Clean Database\" has been run" +
                ".";
            this.compactDatabaseToolStripMenuItem.Click += new System.EventHandler(this.compactDatabaseToolStripMenuItem_Click);
            // 
            // utilityToolStripMenuItem
            // 
            this.utilityToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.setHVToolStripMenuItem,
            this.setUnitTimeToolStripMenuItem,
            this.setUnitIDToolStripMenuItem,
            this.setElectrometerConfigurationToolStripMenuItem,
            this.toolStripSeparator5,
            this.restartUnitToolStripMenuItem});
            this.utilityToolStripMenuItem.Enabled = false;
            this.utilityToolStripMenuItem.Name = "utilityToolStripMenuItem";
            this.utilityToolStripMenuItem.Size = new System.Drawing.Size(58, 20);
            this.utilityToolStripMenuItem.Text = "Utilities";
            // 
            // setHVToolStripMenuItem
            // 
            this.setHVToolStripMenuItem.Name = "setHVToolStripMenuItem";
            this.setHVToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.setHVToolStripMenuItem.Text = "Set HV";
            this.setHVToolStripMenuItem.Click += new System.EventHandler(this.setHVToolStripMenuItem_Click);
            // 
            // setUnitTimeToolStripMenuItem
            // 
            this.setUnitTimeToolStripMenuItem.Name = "setUnitTimeToolStripMenuItem";
            this.setUnitTimeToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.setUnitTimeToolStripMenuItem.Text = "Get/Set Unit Time";
            this.setUnitTimeToolStripMenuItem.Click += new System.EventHandler(this.getsetUnitTimeToolStripMenuItem_Click);
            // 
            // setUnitIDToolStripMenuItem
            // 
            this.setUnitIDToolStripMenuItem.Name = "setUnitIDToolStripMenuItem";
            this.setUnitIDToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.setUnitIDToolStripMenuItem.Text = "Get/Set Unit ID";
            this.setUnitIDToolStripMenuItem.Click += new System.EventHandler(this.setUnitIDToolStripMenuItem_Click);
            // 
            // setElectrometerConfigurationToolStripMenuItem
            // 
            this.setElectrometerConfigurationToolStripMenuItem.Name = "setElectrometerConfigurationToolStripMenuItem";
            this.setElectrometerConfigurationToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.setElectrometerConfigurationToolStripMenuItem.Text = "Edit HPIC Configuration";
            this.setElectrometerConfigurationToolStripMenuItem.Click += new System.EventHandler(this.setElectrometerConfigurationToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(198, 6);
            // 
            // restartUnitToolStripMenuItem
            // 
            this.restartUnitToolStripMenuItem.Name = "restartUnitToolStripMenuItem";
            this.restartUnitToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.restartUnitToolStripMenuItem.Text = "Restart Unit";
            this.restartUnitToolStripMenuItem.Click += new System.EventHandler(this.restartUnitToolStripMenuItem_Click);
            // 
            // diagnosticsToolStripMenuItem
            // 
            this.diagnosticsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.enableMeasurementDiagnosticsToolStripMenuItem,
            this.setElectometerConfigurationToDefaultToolStripMenuItem,
            this.deleteDebugLogToolStripMenuItem,
            this.sendTestCommandToolStripMenuItem,
            this.toolStripSeparator3,
            this.closeUnitConnectionToolStripMenuItem,
            this.reconnectWithUnitToolStripMenuItem});
            this.diagnosticsToolStripMenuItem.Name = "diagnosticsToolStripMenuItem";
            this.diagnosticsToolStripMenuItem.Size = new System.Drawing.Size(80, 20);
            this.diagnosticsToolStripMenuItem.Text = "Diagnostics";
            // 
            // enableMeasurementDiagnosticsToolStripMenuItem
            // 
            this.enableMeasurementDiagnosticsToolStripMenuItem.Name = "enableMeasurementDiagnosticsToolStripMenuItem";
            this.enableMeasurementDiagnosticsToolStripMenuItem.Size = new System.Drawing.Size(291, 22);
            this.enableMeasurementDiagnosticsToolStripMenuItem.Text = "Enable Measurement Diagnostics";
            this.enableMeasurementDiagnosticsToolStripMenuItem.Click += new System.EventHandler(this.enableMeasurementDiagnosticsToolStripMenuItem_Click);
            // 
            // setElectometerConfigurationToDefaultToolStripMenuItem
            // 
            this.setElectometerConfigurationToDefaultToolStripMenuItem.Name = "setElectometerConfigurationToDefaultToolStripMenuItem";
            this.setElectometerConfigurationToDefaultToolStripMenuItem.Size = new System.Drawing.Size(291, 22);
            this.setElectometerConfigurationToDefaultToolStripMenuItem.Text = "Set Electometer Configuration To Default";
            this.setElectometerConfigurationToDefaultToolStripMenuItem.Click += new System.EventHandler(this.setElectometerConfiguraionToDefaultToolStripMenuItem_Click);
            // 
            // deleteDebugLogToolStripMenuItem
            // 
            this.deleteDebugLogToolStripMenuItem.Name = "deleteDebugLogToolStripMenuItem";
            this.deleteDebugLogToolStripMenuItem.Size = new System.Drawing.Size(291, 22);
            this.deleteDebugLogToolStripMenuItem.Text = "Delete Debug Log";
            this.deleteDebugLogToolStripMenuItem.Click += new System.EventHandler(this.deleteDebugLogToolStripMenuItem_Click);
            // 
            // sendTestCommandToolStripMenuItem
            // 
            this.sendTestCommandToolStripMenuItem.Name = "sendTestCommandToolStripMenuItem";
            this.sendTestCommandToolStripMenuItem.Size = new System.Drawing.Size(291, 22);
            this.sendTestCommandToolStripMenuItem.Text = "Send Test Command";
            this.sendTestCommandToolStripMenuItem.Click += new System.EventHandler(this.sendTestCommandToolStripMenuItem_Click_1);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(288, 6);
            // 
            // closeUnitConnectionToolStripMenuItem
            // 
            this.closeUnitConnectionToolStripMenuItem.Name = "closeUnitConnectionToolStripMenuItem";
            this.closeUnitConnectionToolStripMenuItem.Size = new System.Drawing.Size(291, 22);
            this.closeUnitConnectionToolStripMenuItem.Text = "Close Unit Connection";
            this.closeUnitConnectionToolStripMenuItem.Click += new System.EventHandler(this.closeUnitConnectionToolStripMenuItem_Click);
            // 
            // reconnectWithUnitToolStripMenuItem
            // 
            this.reconnectWithUnitToolStripMenuItem.Enabled = false;
            this.reconnectWithUnitToolStripMenuItem.Name = "reconnectWithUnitToolStripMenuItem";
            this.reconnectWithUnitToolStripMenuItem.Size = new System.Drawing.Size(291, 22);
            this.reconnectWithUnitToolStripMenuItem.Text = "Reconnect with Unit";
            this.reconnectWithUnitToolStripMenuItem.Click += new System.EventHandler(this.reconnectWithUnitToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.viewUnitErrorLogToolStripMenuItem,
            this.toolStripSeparatorLogs,
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // viewUnitErrorLogToolStripMenuItem
            // 
            this.viewUnitErrorLogToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.debugLogToolStripMenuItem,
            this.transferLogToolStripMenuItem,
            this.watchDogLogToolStripMenuItem,
            this.configXMLToolStripMenuItem});
            this.viewUnitErrorLogToolStripMenuItem.Name = "viewUnitErrorLogToolStripMenuItem";
            this.viewUnitErrorLogToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.viewUnitErrorLogToolStripMenuItem.Text = "View Unit Logs";
            // 
            // debugLogToolStripMenuItem
            // 
            this.debugLogToolStripMenuItem.Name = "debugLogToolStripMenuItem";
            this.debugLogToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.debugLogToolStripMenuItem.Text = "Debug Log";
            this.debugLogToolStripMenuItem.Click += new System.EventHandler(this.debugLogToolStripMenuItem_Click);
            // 
            // transferLogToolStripMenuItem
            // 
            this.transferLogToolStripMenuItem.Name = "transferLogToolStripMenuItem";
            this.transferLogToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.transferLogToolStripMenuItem.Text = "Transfer Log";
            this.transferLogToolStripMenuItem.Click += new System.EventHandler(this.transferLogToolStripMenuItem_Click);
            // 
            // watchDogLogToolStripMenuItem
            // 
            this.watchDogLogToolStripMenuItem.Name = "watchDogLogToolStripMenuItem";
            this.watchDogLogToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.watchDogLogToolStripMenuItem.Text = "Watchdog Log";
            this.watchDogLogToolStripMenuItem.Click += new System.EventHandler(this.watchDogLogToolStripMenuItem_Click);
            // 
            // configXMLToolStripMenuItem
            // 
            this.configXMLToolStripMenuItem.Name = "configXMLToolStripMenuItem";
            this.configXMLToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.configXMLToolStripMenuItem.Text = "Config XML";
            this.configXMLToolStripMenuItem.Click += new System.EventHandler(this.configXMLToolStripMenuItem_Click);
            // 
            // toolStripSeparatorLogs
            // 
            this.toolStripSeparatorLogs.Name = "toolStripSeparatorLogs";
            this.toolStripSeparatorLogs.Size = new System.Drawing.Size(149, 6);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // timerClose
            // 
            this.timerClose.Tick += new System.EventHandler(this.timerClose_Tick);
            // 
            // FormElectometerTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(933, 569);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "FormElectometerTest";
            this.Text = "ElectrometerTest";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormElectometerTest_FormClosing);
            this.Load += new System.EventHandler(this.FormElectometerTest_Load);
            this.Resize += new System.EventHandler(this.FormElectometerTest_Resize);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uploadApplicationFTPToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem databaseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem statisticsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem measurementCountToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearMeasurementsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearEventsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem applicationConfigurationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem utilityToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setHVToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem setUnitTimeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem diagnosticsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setUnitIDToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeUnitConnectionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem reconnectWithUnitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem enableMeasurementDiagnosticsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.Timer timerClose;
        private System.Windows.Forms.ToolStripMenuItem setElectometerConfigurationToDefaultToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem saveUnitConfigurationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem restoreUnitConfigurationToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem sendTestCommandToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearCompositeMeasurementsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem generateTestDatabaseDataToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteDebugLogToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyDatabaseFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem generateTestDataOnRecordingIntervalToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem compactDatabaseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setElectrometerConfigurationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem restartUnitToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem cleanDatabaseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewUnitErrorLogToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem debugLogToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem transferLogToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem watchDogLogToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem configXMLToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparatorLogs;
    }
}
