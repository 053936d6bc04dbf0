using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraTab;
using DevExpress.XtraVerticalGrid.Rows;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Types;
#if !COMPACT
using CALVETIX.Shared;
using CALVETIX.Visual.Controls;
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.SensorDatabase;
#else
using CALVETIX.CompactFramework.Shared;
using CALVETIX.Visual.Controls.CompactFramework;
#endif


namespace CALVETIX.Visual.Dialogs
{
    /// <summary>
    /// TEDS properties user control
    /// </summary>
    public partial class TEDSProperties : DevExpress.XtraEditors.XtraUserControl, CALVETIX.Visual.Controls.ISkinAdaption, IToolTipController
    {
        #region TEDS sensor properties
        private void UpdateTedsSensorProperties(ScalingChannelSettings sens, double rangeMin, double rangeMax)
        {
            // Remember actual grid values
            foreach (BaseRow row in ipevGridSensorProperties.Rows)
            {
                if (row.ChildRows.Count > 0)
                {
                    if (row.Properties.Caption.Equals(Properties.Resources.SENSOR_PHYSICAL_UNIT_TYPE_CAPTION))
                        physicalRangeExpanded = row.Expanded;
                    else if (row.Properties.Caption.Equals(Properties.Resources.SENSOR_OUTPUT_UNIT_TYPE_CAPTION))
                        outputRangeExpanded = row.Expanded;
                    else if (row.Properties.Caption.Equals(Properties.Resources.SENSOR_SUPPLY_CAPTION))
                        sensorSupplyExpanded = row.Expanded;
                    else if (row.Properties.Caption.Equals(Properties.Resources.SENSOR_DMS_PROPERTIES_CAPTION))
                        dmsPropertiesExpanded = row.Expanded;
                    else if (row.Properties.Caption.Equals(Properties.Resources.SENSOR_LINEARIZATION_TYPE_CAPTION))
                        linearizationExpanded = row.Expanded;
                    else if (row.Properties.Caption.Equals(Properties.Resources.SENSOR_USER_PROPERTIES_CAPTION))
                        userPropertiesExpanded = row.Expanded;
                    else if (row.Properties.Caption.Equals(Properties.Resources.SENSOR_CALIBRATION))
                        calibrationExpanded = row.Expanded;
                }
            }
            foreach (BaseRow row in ipevGridChannelName.Rows)
            {
                if (row.ChildRows.Count > 0)
                {
                    if (row.Properties.Caption.Equals(Properties.Resources.SENSOR_CHANNEL_NAME_CAPTION))
                        channelNameExpanded = row.Expanded;
                }
            }
            ipevGridSensorProperties.Rows.Clear();
            ipevGridChannelName.Rows.Clear();

            if (sens == null || sens.TedsId < 1)
            {
                ipeComboBoxEditManufacturer.Text = string.Empty;
                ipeTextEditSensorType.Text = string.Empty;
                ipeTextEditVersionLetter.Text = string.Empty;
                ipeTextEditVersionNumber.Text = string.Empty;
                ipeTextEditSerialnumber.Text = string.Empty;
                layoutControlGroup2.Text = Properties.Resources.TEDS_PROPERTIES_CAPTION;
            }
            else
            {
                ISpecificSensorSpec p = sens.TedsProperties;

                // Selection might not fail
                if (string.IsNullOrEmpty(p.Manufacturer))
                    ipeComboBoxEditManufacturer.SelectedIndex = -1;
                else
                    ipeComboBoxEditManufacturer.Text = p.Manufacturer;

                // Split value into different parts
                char versionletter;
                int sensorname, versionnum;

                SensorName2ModelLetterNumber(p.SensorName, out sensorname, out versionletter, out versionnum);

                ipeTextEditSensorType.Text = sensorname.ToString();
                ipeTextEditVersionLetter.Text = versionletter.ToString();
                ipeTextEditVersionNumber.Text = versionnum.ToString();

                ipeTextEditSerialnumber.Text = (p.SensorSerialNumber);

                // Get source
                ScalingChannelSettings s = sens;
                ITedsSensorChannel t = s?.SourceChannel as ITedsSensorChannel;
                TEDSPropertiesEdit.TedsChannel c = t as TEDSPropertiesEdit.TedsChannel;

                // Is output editable?
                bool outputEditable = false;

                // is physical range editable?
                bool physicalrangeEditable = false;

                if (c != null && c.TedsSensor != null)
                {
                    if (c.TedsSensor.TemplateManufacturerID == 0)
                    {
                        physicalrangeEditable = true;

                        switch (c.TedsSensor.TemplateID)
                        {
                            case 30:
                            case 31:
                            case 39:
                                outputEditable = true;  // templates 30, 31, and 39
                                break;
                            case 25:
                                outputEditable = true;  // template 25
                                physicalrangeEditable = false;
                                break;
                            case 33:
                                outputEditable = true;  // templates 33
                                break;
                            case 35:
                                outputEditable = true;  // template 35
                                break;
                            case 36:
                                outputEditable = true;  // template 36
                                break;
                            case 32:
                                break;
                            case 34:
                                break;
                            case 37:
                                break;
                            case 38:
                                break;
                        }
                    }
                }
                bool editable = this.Editable && AllEditable && outputEditable;
                bool editableSensorRange = editable && !sens.TedsProperties.SensorRangeFixed;
                physicalrangeEditable = PhysicalRangeEditable && physicalrangeEditable;

                // Add calibration information
                SensorProperties.AddCalibrationInformation(p, ipevGridSensorProperties, isTedsEditor, Editable && (CalibrationDateEditable || AllEditable), calibrationExpanded, calibrationWarningDays);


                var st = c?.TedsSensor;

                if (c != null && c.TedsSensor != null && c.TedsSensor.TemplateID == 36)
                {
                    string s_thermocouple = ThermocoupleTypeExtension.GetThermocoupleTypeName(c.TedsSensor.ThermocoupleType);
                    ThermocoupleType tt = ThermocoupleTypeExtension.GetThermocoupleType(s_thermocouple);

                    if (tt != ThermocoupleType.CustomUserDefined &&
                        tt != ThermocoupleType.Invalid)
                    {
                        physicalrangeEditable = false;
                        editableSensorRange = false;
                    }
                }

                // List of supported TEDS Physical units
                Dictionary<uint, String> physicalUnits = null;
                SpecificTedsSensorDataBaseEntry sDb = st as SpecificTedsSensorDataBaseEntry;

                if (sDb != null)
                    physicalUnits = sDb.SupportedTedsUnits;

                // Add physical range information
                if (c != null && c.TedsSensor != null && c.TedsSensor.TemplateID == 25)
                    SensorProperties.AddPhysicalRangeInformation(p, ipevGridSensorProperties, physicalRangeExpanded, p.SensorPhysicalUnit, isTedsEditor, Editable, physicalUnits);
                else
                    SensorProperties.AddPhysicalRangeInformation(p, ipevGridSensorProperties, physicalRangeExpanded, p.SensorPhysicalUnit, isTedsEditor, Editable, physicalrangeEditable, physicalUnits);

                BaseRow sensitivity;
                if (c != null && c.TedsSensor != null && c.TedsSensor.TemplateID == 25)
                    sensitivity = SensorProperties.AddSensitivityInformation(p, ipevGridSensorProperties, editableSensorRange, outputRangeExpanded, p.SensorPhysicalUnit, isTedsEditor);
                else if (c != null && c.TedsSensor != null && (c.TedsSensor.TemplateID == 33 || c.TedsSensor.TemplateID == 35) &&
                    c.TedsSensor.OutputProportionalToSupply)
                    sensitivity = SensorProperties.AddRelativeElectricalOutputRangeInformation(p, ipevGridSensorProperties, editableSensorRange, outputRangeExpanded, isTedsEditor);
                else
                    sensitivity = SensorProperties.AddElectricalOutputRangeInformation(p, ipevGridSensorProperties, editableSensorRange, outputRangeExpanded, isTedsEditor);

                if (sensitivity != null)
                {
                    // Add warning about too small sensor output
                    // when editor is not TEDS editor
                    if (!Editable && (p.SensorOutputRange.MinValue.Value < rangeMin || p.SensorOutputRange.MaxValue.Value > rangeMax))
                    {
                        // Error message
                        string message = Properties.Resources.WARNING_SENSOR_RANGE_TOO_SMALL;
                        // Value caption
                        string msg = Properties.Resources.WARNING_SENSOR_RANGE_TOO_SMALL_CAPTION;
                        // Create row
                        BaseRow message_row = SensorProperties.CreateRow(msg, message, false);
                        // Set red warning
                        message_row.Appearance.ForeColor = System.Drawing.Color.Red;
                        message_row.Appearance.Options.UseForeColor = true;
                        // Add row
                        sensitivity.ChildRows.Add(message_row);
                    }
                }

                // Get supply editable property
                IEditableTedsProperty e = sDb?.GetEditableProperty(TedsEditableProperty.ReferenceSensorSupply);

                SensorProperties.AddSensorSupplyInformation(p, ipevGridSensorProperties, editable,
                    sDb, sDb != null && e != null && sDb.ReferenceSensorSupplySpecified,
                    sensorSupplyExpanded, isTedsEditor);

                SensorProperties.AddDmsInformation(p, sDb, ipevGridSensorProperties, editable,
                    dmsPropertiesExpanded, isTedsEditor);

                SensorProperties.AddThermoCoupleInformation(p, sDb, ipevGridSensorProperties, editable,
                    dmsPropertiesExpanded, isTedsEditor);

                SensorProperties.AddAdditionalInformation(sens.TedsProperties, sDb, ipevGridSensorProperties, editable,
                    userPropertiesExpanded, isTedsEditor);

                var ret = SensorProperties.AddChannelNameInformation(sens.TedsProperties, sDb, ipevGridChannelName, editable,
                   channelNameExpanded, isTedsEditor);

                ipeTabTemplateTabs.TabPages[xtraTabPageChannelNameTemplate.TabIndex].PageVisible = ret;

                // Check visibility of tabs
                int count = 0;
                foreach (XtraTabPage page in ipeTabTemplateTabs.TabPages)
                {
                    if (page.PageVisible)
                        count++;
                }
                ipeTabTemplateTabs.ShowTabHeader = count > 1 ? DevExpress.Utils.DefaultBoolean.True : DefaultBoolean.False;

                string templatename = string.Empty;
                if (t?.TedsProperties != null)
                {
                    string tn = TemplateId2TemplateName(t.TedsProperties.TemplateManufacturerID, t.TedsProperties.TemplateID);
                    if (!string.IsNullOrEmpty(tn))
                        templatename = tn;
                }
                ipeTabTemplateTabs.TabPages[0].Text = string.IsNullOrEmpty(templatename) ? Properties.Resources.TEDS_MAIN_TEMPLATE_TAB_CAPTION : templatename;
                ipeTabTemplateTabs.TabPages[1].Text = Properties.Resources.TEDS_CHANNEL_NAME_TEMPLATE_TAB_CAPTION;

                layoutControlGroup2.Text = Properties.Resources.TEDS_PROPERTIES_CAPTION +
                    ((count <= 1 && !string.IsNullOrEmpty(templatename)) ? " - " + templatename : string.Empty);
            }
        }

        private static BaseRow CreateRow(string caption, string propValue)
        {
            EditorRow r = new EditorRow();
            r.OptionsRow.AllowFocus = false;
            r.OptionsRow.AllowSize = false;
            r.Properties.Caption = caption;
            r.Properties.Value = propValue;
            r.Properties.ReadOnly = true;
            r.Properties.OptionsFilter.AllowFilter = false;
            return r;
        }

        private void DisableExtendedEditors()
        {
            // Disable editors
            ipeComboBoxEditManufacturer.Enabled = false;
            ipeComboBoxEditManufacturer.ReadOnly = true;
            ipeComboBoxEditManufacturer.TabStop = false;
            ipeComboBoxEditManufacturer.Properties.Buttons[0].Visible = false;
            ipeTextEditSensorType.Enabled = false;
            ipeTextEditSensorType.ReadOnly = true;
            ipeTextEditSensorType.TabStop = false;
            ipeTextEditVersionLetter.Enabled = false;
            ipeTextEditVersionLetter.ReadOnly = true;
            ipeTextEditVersionLetter.TabStop = false;
            ipeTextEditVersionNumber.Enabled = false;
            ipeTextEditVersionNumber.ReadOnly = true;
            ipeTextEditVersionNumber.TabStop = false;
            ipeTextEditSerialnumber.Enabled = false;
            ipeTextEditSerialnumber.ReadOnly = true;
            ipeTextEditSerialnumber.TabStop = false;
            // Remove masks
            ipeTextEditSensorType.Mask.MaskType = MaskType.None;
            ipeTextEditSensorType.Mask.UseMaskAsDisplayFormat = false;
            ipeTextEditVersionNumber.Mask.MaskType = MaskType.None;
            ipeTextEditVersionNumber.Mask.UseMaskAsDisplayFormat = false;
            ipeTextEditSerialnumber.Mask.MaskType = MaskType.None;
            ipeTextEditSerialnumber.Mask.UseMaskAsDisplayFormat = false;
        }

        private void EnableExtendedEditors()
        {
            // Enable editors
            ipeComboBoxEditManufacturer.Enabled = true;
            ipeComboBoxEditManufacturer.ReadOnly = false;
            ipeComboBoxEditManufacturer.TabStop = true;
            ipeComboBoxEditManufacturer.Properties.Buttons[0].Visible = true;
            ipeTextEditSensorType.Enabled = true;
            ipeTextEditSensorType.ReadOnly = false;
            ipeTextEditSensorType.TabStop = true;
            ipeTextEditSensorType.ValidateOnEnterKey = true;
            ipeTextEditVersionLetter.Enabled = true;
            ipeTextEditVersionLetter.ReadOnly = false;
            ipeTextEditVersionLetter.TabStop = true;
            ipeTextEditVersionLetter.ValidateOnEnterKey = true;
            ipeTextEditVersionNumber.Enabled = true;
            ipeTextEditVersionNumber.ReadOnly = false;
            ipeTextEditVersionNumber.TabStop = true;
            ipeTextEditVersionNumber.ValidateOnEnterKey = true;
            ipeTextEditSerialnumber.Enabled = true;
            ipeTextEditSerialnumber.ReadOnly = false;
            ipeTextEditSerialnumber.TabStop = true;
            ipeTextEditSerialnumber.ValidateOnEnterKey = true;
            // Apply masks
            ipeTextEditSensorType.Mask.MaskType = MaskType.Numeric;
            ipeTextEditSensorType.Mask.UseMaskAsDisplayFormat = true;
            ipeTextEditSensorType.Mask.EditMask = @"####0";
            ipeTextEditVersionNumber.Mask.MaskType = MaskType.Numeric;
            ipeTextEditVersionNumber.Mask.UseMaskAsDisplayFormat = true;
            ipeTextEditVersionNumber.Mask.EditMask = @"#0";
            ipeTextEditSerialnumber.Mask.MaskType = MaskType.Numeric;
            ipeTextEditSerialnumber.Mask.UseMaskAsDisplayFormat = true;
            ipeTextEditSerialnumber.Mask.EditMask = @"#######0";
        }

        private void UpdateEditorSettings()
        {
            // Clear manufacturer and disable selection if
            // no sensor is connected or if not TEDS editor
            if (sourceChannel == null
                || sourceChannel.TedsProperties == null
                || !AllEditable)
            {
                ipeComboBoxEditManufacturer.Text = string.Empty;
                DisableExtendedEditors();
            }
            else
            {
                EnableExtendedEditors();
            }

            // Fill fixed amount of manufacturer items
            if (ipeComboBoxEditManufacturer.Items.Count < 1)
            {
                foreach (string s in CALVETIX.Shared.SensorDatabase.TedsParser.SensorManufacturerNames)
                    ipeComboBoxEditManufacturer.Items.Add(s);
            }
        }
        public void ChangePhysicalUnit(string unit)
        {
            if (sourceChannel == null)
                return;
            ValueWithUnit sensorPhysicalMin = sourceChannel.TedsProperties.SensorPhysicalRange.MinValue;
            ValueWithUnit sensorPhysicalMax = sourceChannel.TedsProperties.SensorPhysicalRange.MaxValue;
            // Calculate physical min and max in the new unit

            double physicalMin = sensorPhysicalMin.ValueAs(unit);
            double physicalMax = sensorPhysicalMax.ValueAs(unit);

            double outputMin = sourceChannel.TedsProperties.SensorOutputRange.MinValue.ValueAs(sourceChannel.TedsProperties.SensorOutputUnit);
            double outputMax = sourceChannel.TedsProperties.SensorOutputRange.MaxValue.ValueAs(sourceChannel.TedsProperties.SensorOutputUnit);

            double factor = (physicalMax - physicalMin) / (outputMax - outputMin);

            // Offset value is min
            double offset = physicalMin - outputMin * factor;

            sourceChannel.ScalingFactor = factor;
            sourceChannel.ScalingOffset = offset;
            sourceChannel.PhysicalUnit = unit;

            // Store new values
            sourceChannel.SensorPhysicalMin = sourceChannel.TedsProperties.SensorPhysicalRange.MinValue.ValueAs(unit);
            sourceChannel.SensorPhysicalMax = sourceChannel.TedsProperties.SensorPhysicalRange.MaxValue.ValueAs(unit);

            // Update grid with new values
            UpdateTedsSensorProperties(sourceChannel, outputMin, outputMax);
        }

        private void ipeTextEditSerialnumber_Validating(object sender, CancelEventArgs e)
        {
            int newserial;
            if (int.TryParse(ipeTextEditSerialnumber.Text, out newserial) && newserial >= 0 && newserial <= 0xFFFFFF)
            {
                if (sourceChannel.TedsProperties != null)
                    sourceChannel.TedsProperties.SensorSerialNumber = newserial.ToString();
                return;
            }

            ipeTextEditSerialnumber.ErrorText = Properties.Resources.ERROR_TEDS_SERIAL_NUMBER_INVALID;

            e.Cancel = true;
        }

        private string SensorName
        {
            get
            {
                string si = string.IsNullOrEmpty(ipeTextEditSensorType.Text) ?
                        "0" : ipeTextEditSensorType.Text;
                char vl = string.IsNullOrEmpty(ipeTextEditVersionLetter.Text) ?
                    ' ' : (ipeTextEditVersionLetter.Text.ToUpperInvariant()[0]);
                string vn = string.IsNullOrEmpty(ipeTextEditVersionNumber.Text) ?
                    "0" : ipeTextEditVersionNumber.Text;

                return si + vl + vn;
            }
        }
        private void ipeTextEditSensorType_Validating(object sender, CancelEventArgs e)
        {
            int modelNumber;
            if (int.TryParse(ipeTextEditSensorType.Text, out modelNumber) && modelNumber >= 0 && modelNumber <= 0x7FFF)
            {
                if (sourceChannel.TedsProperties != null)
                    sourceChannel.TedsProperties.SensorName = SensorName;
                return;
            }
            ipeTextEditSensorType.ErrorText = Properties.Resources.ERROR_TEDS_MODEL_NUMBER_INVALID;

            e.Cancel = true;
        }

        private void ipeTextEditVersionLetter_Validating(object sender, CancelEventArgs e)
        {
            // Get character to look up
            char c = string.IsNullOrEmpty(ipeTextEditVersionLetter.Text) ?
                        ' ' : (ipeTextEditVersionLetter.Text.ToUpperInvariant()[0]);

            if (EditableTedsProperty.Char5Array.Contains(c))
            {
                if (sourceChannel.TedsProperties != null)
                    sourceChannel.TedsProperties.SensorName = SensorName;
                return;
            }

            ipeTextEditVersionLetter.ErrorText = Properties.Resources.ERROR_TEDS_STRING_CONTAINS_INVALID_CHARACTER;

            e.Cancel = true;
        }

        private void ipeTextEditVersionNumber_Validating(object sender, CancelEventArgs e)
        {
            int versionNumber;
            if (int.TryParse(ipeTextEditVersionNumber.Text, out versionNumber) && versionNumber >= 0 && versionNumber <= 0x3F)
            {
                if (sourceChannel.TedsProperties != null)
                    sourceChannel.TedsProperties.SensorName = SensorName;
                return;
            }

            ipeTextEditVersionNumber.ErrorText = Properties.Resources.ERROR_TEDS_VERSION_NUMBER_INVALID;

            e.Cancel = true;
        }

        private void ipeComboBoxEditManufacturer_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(ipeComboBoxEditManufacturer.Text))
                return;  // Might not happen

            if (sourceChannel.TedsProperties != null)
                sourceChannel.TedsProperties.Manufacturer = ipeComboBoxEditManufacturer.Text;
        }
        public static string TemplateId2TemplateName(UInt16 templateManufacturerId, uint templateId)
        {
            if (templateManufacturerId != 0)
                return string.Empty;

            switch (templateId)
            {
                case 25: return Properties.Resources.TEDS_TEMPLATE_25_NAME;
                case 26: return Properties.Resources.TEDS_TEMPLATE_26_NAME;
                case 27: return "Microphones with Built-in Preamplifier";
                case 28: return "Microphone Preamplifier and Microphone";
                case 29: return "Capacitive Microphone";
                case 30: return Properties.Resources.TEDS_TEMPLATE_30_NAME;
                case 31: return Properties.Resources.TEDS_TEMPLATE_31_NAME;
                case 32: return Properties.Resources.TEDS_TEMPLATE_32_NAME;
                case 33: return Properties.Resources.TEDS_TEMPLATE_33_NAME;
                case 34: return Properties.Resources.TEDS_TEMPLATE_34_NAME;
                case 35: return Properties.Resources.TEDS_TEMPLATE_35_NAME;
                case 36: return Properties.Resources.TEDS_TEMPLATE_36_NAME;
                case 37: return "Resistive Temperature Detector";
                case 38: return "Thermistor";
                case 39: return Properties.Resources.TEDS_TEMPLATE_39_NAME;
                case 43: return Properties.Resources.TEDS_TEMPLATE_43_NAME;
                default: return string.Empty;
            }
        }
        #endregion

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
