using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using CALVETIX.Visual.Controls;

namespace CALVETIX.Visual.Dialogs
{
    /// <summary>
    /// TEDS Properties user control.
    /// </summary>    
    public partial class TEDSProperties : DevExpress.XtraEditors.XtraUserControl, ISkinAdaption, IToolTipController
    {
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TEDSProperties));
            this.ipevGridSensorProperties = new CALVETIX.Visual.Controls.IPEVGrid();
            this.ipeTextEditSerialnumber = new CALVETIX.Visual.Controls.IPETextEdit();
            this.ipeLayout1 = new CALVETIX.Visual.Controls.IPELayout();
            this.ipeTabTemplateTabs = new CALVETIX.Visual.Controls.IPETab();
            this.xtraTabPageMainTemplate = new DevExpress.XtraTab.XtraTabPage();
            this.xtraTabPageChannelNameTemplate = new DevExpress.XtraTab.XtraTabPage();
            this.ipeTextEditVersionNumber = new CALVETIX.Visual.Controls.IPETextEdit();
            this.ipeTextEditVersionLetter = new CALVETIX.Visual.Controls.IPETextEdit();
            this.ipeTextEditSensorType = new CALVETIX.Visual.Controls.IPETextEdit();
            this.ipeComboBoxEditManufacturer = new CALVETIX.Visual.Controls.IPEComboBoxEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemTemplateTabs = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.ipevGridChannelName = new CALVETIX.Visual.Controls.IPEVGrid();
            ((System.ComponentModel.ISupportInitialize)(this.ipevGridSensorProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeTextEditSerialnumber.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeLayout1)).BeginInit();
            this.ipeLayout1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ipeTabTemplateTabs)).BeginInit();
            this.ipeTabTemplateTabs.SuspendLayout();
            this.xtraTabPageMainTemplate.SuspendLayout();
            this.xtraTabPageChannelNameTemplate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ipeTextEditVersionNumber.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeTextEditVersionLetter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeTextEditSensorType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeComboBoxEditManufacturer.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemTemplateTabs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipevGridChannelName)).BeginInit();
            this.SuspendLayout();
            // 
            // ipevGridSensorProperties
            // 
            this.ipevGridSensorProperties.Appearance.HideSelectionRow.ForeColor = ((System.Drawing.Color)(resources.GetObject("ipevGridSensorProperties.Appearance.HideSelectionRow.ForeColor")));
            this.ipevGridSensorProperties.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.ipevGridSensorProperties.Appearance.RowHeaderPanel.Options.UseTextOptions = true;
            this.ipevGridSensorProperties.Appearance.RowHeaderPanel.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.ipevGridSensorProperties.CustomizationFormBounds = new System.Drawing.Rectangle(0, 0, 0, 0);
            resources.ApplyResources(this.ipevGridSensorProperties, "ipevGridSensorProperties");
            this.ipevGridSensorProperties.Name = "ipevGridSensorProperties";
            this.ipevGridSensorProperties.OptionsBehavior.Editable = false;
            // 
            // ipeTextEditSerialnumber
            // 
            resources.ApplyResources(this.ipeTextEditSerialnumber, "ipeTextEditSerialnumber");
            this.ipeTextEditSerialnumber.Name = "ipeTextEditSerialnumber";
            this.ipeTextEditSerialnumber.Properties.Mask.EditMask = resources.GetString("ipeTextEditSerialnumber.Properties.Mask.EditMask");
            this.ipeTextEditSerialnumber.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("ipeTextEditSerialnumber.Properties.Mask.MaskType")));
            this.ipeTextEditSerialnumber.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("ipeTextEditSerialnumber.Properties.Mask.UseMaskAsDisplayFormat")));
            this.ipeTextEditSerialnumber.Properties.ValidateOnEnterKey = true;
            this.ipeTextEditSerialnumber.StyleController = this.ipeLayout1;
            this.ipeTextEditSerialnumber.Validating += new System.ComponentModel.CancelEventHandler(this.ipeTextEditSerialnumber_Validating);
            // 
            // ipeLayout1
            // 
            this.ipeLayout1.Controls.Add(this.ipeTabTemplateTabs);
            this.ipeLayout1.Controls.Add(this.ipeTextEditVersionNumber);
            this.ipeLayout1.Controls.Add(this.ipeTextEditVersionLetter);
            this.ipeLayout1.Controls.Add(this.ipeTextEditSerialnumber);
            this.ipeLayout1.Controls.Add(this.ipeTextEditSensorType);
            this.ipeLayout1.Controls.Add(this.ipeComboBoxEditManufacturer);
            resources.ApplyResources(this.ipeLayout1, "ipeLayout1");
            this.ipeLayout1.Name = "ipeLayout1";
            this.ipeLayout1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(-1082, 130, 414, 471);
            this.ipeLayout1.Root = this.layoutControlGroup1;
            // 
            // ipeTabTemplateTabs
            // 
            this.ipeTabTemplateTabs.Controls.Add(this.xtraTabPageMainTemplate);
            this.ipeTabTemplateTabs.Controls.Add(this.xtraTabPageChannelNameTemplate);
            resources.ApplyResources(this.ipeTabTemplateTabs, "ipeTabTemplateTabs");
            this.ipeTabTemplateTabs.Name = "ipeTabTemplateTabs";
            this.ipeTabTemplateTabs.SelectedTabPage = this.xtraTabPageMainTemplate;
            this.ipeTabTemplateTabs.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPageMainTemplate,
            this.xtraTabPageChannelNameTemplate});
            // 
            // xtraTabPageMainTemplate
            // 
            this.xtraTabPageMainTemplate.Controls.Add(this.ipevGridSensorProperties);
            this.xtraTabPageMainTemplate.Name = "xtraTabPageMainTemplate";
            resources.ApplyResources(this.xtraTabPageMainTemplate, "xtraTabPageMainTemplate");
            // 
            // xtraTabPageChannelNameTemplate
            // 
            this.xtraTabPageChannelNameTemplate.Controls.Add(this.ipevGridChannelName);
            this.xtraTabPageChannelNameTemplate.Name = "xtraTabPageChannelNameTemplate";
            resources.ApplyResources(this.xtraTabPageChannelNameTemplate, "xtraTabPageChannelNameTemplate");
            // 
            // ipeTextEditVersionNumber
            // 
            resources.ApplyResources(this.ipeTextEditVersionNumber, "ipeTextEditVersionNumber");
            this.ipeTextEditVersionNumber.Name = "ipeTextEditVersionNumber";
            this.ipeTextEditVersionNumber.Properties.Mask.EditMask = resources.GetString("ipeTextEditVersionNumber.Properties.Mask.EditMask");
            this.ipeTextEditVersionNumber.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("ipeTextEditVersionNumber.Properties.Mask.MaskType")));
            this.ipeTextEditVersionNumber.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("ipeTextEditVersionNumber.Properties.Mask.UseMaskAsDisplayFormat")));
            this.ipeTextEditVersionNumber.StyleController = this.ipeLayout1;
            this.ipeTextEditVersionNumber.Validating += new System.ComponentModel.CancelEventHandler(this.ipeTextEditVersionNumber_Validating);
            // 
            // ipeTextEditVersionLetter
            // 
            resources.ApplyResources(this.ipeTextEditVersionLetter, "ipeTextEditVersionLetter");
            this.ipeTextEditVersionLetter.Name = "ipeTextEditVersionLetter";
            this.ipeTextEditVersionLetter.Properties.Mask.EditMask = resources.GetString("ipeTextEditVersionLetter.Properties.Mask.EditMask");
            this.ipeTextEditVersionLetter.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("ipeTextEditVersionLetter.Properties.Mask.MaskType")));
            this.ipeTextEditVersionLetter.StyleController = this.ipeLayout1;
            this.ipeTextEditVersionLetter.Validating += new System.ComponentModel.CancelEventHandler(this.ipeTextEditVersionLetter_Validating);
            // 
            // ipeTextEditSensorType
            // 
            resources.ApplyResources(this.ipeTextEditSensorType, "ipeTextEditSensorType");
            this.ipeTextEditSensorType.Name = "ipeTextEditSensorType";
            this.ipeTextEditSensorType.Properties.Mask.EditMask = resources.GetString("ipeTextEditSensorType.Properties.Mask.EditMask");
            this.ipeTextEditSensorType.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("ipeTextEditSensorType.Properties.Mask.MaskType")));
            this.ipeTextEditSensorType.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("ipeTextEditSensorType.Properties.Mask.UseMaskAsDisplayFormat")));
            this.ipeTextEditSensorType.StyleController = this.ipeLayout1;
            this.ipeTextEditSensorType.Validating += new System.ComponentModel.CancelEventHandler(this.ipeTextEditSensorType_Validating);
            // 
            // ipeComboBoxEditManufacturer
            // 
            resources.ApplyResources(this.ipeComboBoxEditManufacturer, "ipeComboBoxEditManufacturer");
            this.ipeComboBoxEditManufacturer.Name = "ipeComboBoxEditManufacturer";
            this.ipeComboBoxEditManufacturer.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ipeComboBoxEditManufacturer.Properties.Buttons"))))});
            this.ipeComboBoxEditManufacturer.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.ipeComboBoxEditManufacturer.StyleController = this.ipeLayout1;
            this.ipeComboBoxEditManufacturer.SelectedIndexChanged += new System.EventHandler(this.ipeComboBoxEditManufacturer_SelectedIndexChanged);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlGroup2,
            this.layoutControlItem4,
            this.layoutControlItem6});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(434, 434);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem1.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem1.Control = this.ipeComboBoxEditManufacturer;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip");
            this.layoutControlItem1.Size = new System.Drawing.Size(434, 24);
            resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
            this.layoutControlItem1.TextSize = new System.Drawing.Size(69, 13);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem2.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem2.Control = this.ipeTextEditSensorType;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip1");
            this.layoutControlItem2.Size = new System.Drawing.Size(276, 24);
            resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
            this.layoutControlItem2.TextSize = new System.Drawing.Size(69, 13);
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem3.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem3.Control = this.ipeTextEditSerialnumber;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 48);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip2");
            this.layoutControlItem3.Size = new System.Drawing.Size(434, 30);
            this.layoutControlItem3.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 6);
            resources.ApplyResources(this.layoutControlItem3, "layoutControlItem3");
            this.layoutControlItem3.TextSize = new System.Drawing.Size(69, 13);
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.AllowCustomizeChildren = false;
            this.layoutControlGroup2.AllowHide = false;
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemTemplateTabs});
            this.layoutControlGroup2.Location = new System.Drawing.Point(0, 78);
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup2.Size = new System.Drawing.Size(434, 356);
            this.layoutControlGroup2.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            resources.ApplyResources(this.layoutControlGroup2, "layoutControlGroup2");
            // 
            // layoutControlItemTemplateTabs
            // 
            this.layoutControlItemTemplateTabs.Control = this.ipeTabTemplateTabs;
            this.layoutControlItemTemplateTabs.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemTemplateTabs.Name = "layoutControlItemTemplateTabs";
            this.layoutControlItemTemplateTabs.Size = new System.Drawing.Size(432, 336);
            this.layoutControlItemTemplateTabs.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemTemplateTabs.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.ipeTextEditVersionLetter;
            this.layoutControlItem4.Location = new System.Drawing.Point(276, 24);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(54, 24);
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.ipeTextEditVersionNumber;
            this.layoutControlItem6.Location = new System.Drawing.Point(330, 24);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new System.Drawing.Size(104, 24);
            this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem6.TextVisible = false;
            // 
            // ipevGridChannelName
            // 
            this.ipevGridChannelName.Appearance.HideSelectionRow.ForeColor = ((System.Drawing.Color)(resources.GetObject("ipevGridChannelName.Appearance.HideSelectionRow.ForeColor")));
            this.ipevGridChannelName.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.ipevGridChannelName.Appearance.RowHeaderPanel.Options.UseTextOptions = true;
            this.ipevGridChannelName.Appearance.RowHeaderPanel.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.ipevGridChannelName.CustomizationFormBounds = new System.Drawing.Rectangle(0, 0, 0, 0);
            resources.ApplyResources(this.ipevGridChannelName, "ipevGridChannelName");
            this.ipevGridChannelName.Name = "ipevGridChannelName";
            this.ipevGridChannelName.OptionsMenu.EnableContextMenu = false;
            // 
            // TEDSProperties
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ipeLayout1);
            this.Name = "TEDSProperties";
            ((System.ComponentModel.ISupportInitialize)(this.ipevGridSensorProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeTextEditSerialnumber.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeLayout1)).EndInit();
            this.ipeLayout1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ipeTabTemplateTabs)).EndInit();
            this.ipeTabTemplateTabs.ResumeLayout(false);
            this.xtraTabPageMainTemplate.ResumeLayout(false);
            this.xtraTabPageChannelNameTemplate.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ipeTextEditVersionNumber.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeTextEditVersionLetter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeTextEditSensorType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeComboBoxEditManufacturer.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemTemplateTabs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipevGridChannelName)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// This dictionary maps properties of type TEDSAvailableProperty to those used in the SBuilderSmall for TEDS
        /// </summary>
        private static readonly Dictionary<string, CALVETIX.Shared.SensorDatabase.TedsEditableProperty> propName2Enum =
            new Dictionary<string, CALVETIX.Shared.SensorDatabase.TedsEditableProperty>()
            { 
               {"SensorPhysicalMax", CALVETIX.Shared.SensorDatabase.TedsEditableProperty.SensorPhysicalMax},
               {"SensorPhysicalMin", CALVETIX.Shared.SensorDatabase.TedsEditableProperty.SensorPhysicalMin},
               {"SensorOutputMax", CALVETIX.Shared.SensorDatabase.TedsEditableProperty.SensorOutputMax},
               {"SensorOutputMin", CALVETIX.Shared.SensorDatabase.TedsEditableProperty.SensorOutputMin},
               {"SensorSupplyMax", CALVETIX.Shared.SensorDatabase.TedsEditableProperty.SensorSupplyMax},
               {"SensorSupplyMin", CALVETIX.Shared.SensorDatabase.TedsEditableProperty.SensorSupplyMin},
               {"ReferenceSensorSupply", CALVETIX.Shared.SensorDatabase.TedsEditableProperty.ReferenceSensorSupply},
               {"SensorSupplyCurrentMax", CALVETIX.Shared.SensorDatabase.TedsEditableProperty.SensorSupplyCurrentMax},
               {"Resistance", CALVETIX.Shared.SensorDatabase.TedsEditableProperty.InputResistance},
               {"SensorSensitivity", CALVETIX.Shared.SensorDatabase.TedsEditableProperty.SensorSensitivity},
               {"ACDCCoupling", CALVETIX.Shared.SensorDatabase.TedsEditableProperty.CouplingACDC},

               {"HighPassCutoffFrequency", CALVETIX.Shared.SensorDatabase.TedsEditableProperty.CutoffFrequencyHighPass},
               {"MassBelow", CALVETIX.Shared.SensorDatabase.TedsEditableProperty.GageMassBelowGage},
               {"Polarity", CALVETIX.Shared.SensorDatabase.TedsEditableProperty.SensorPolarity},
               {"ReferenceFrequency", CALVETIX.Shared.SensorDatabase.TedsEditableProperty.ReferenceFrequency},
               {"ReferenceTemperature", CALVETIX.Shared.SensorDatabase.TedsEditableProperty.ReferenceTemperature},
               {"ResponseTime", CALVETIX.Shared.SensorDatabase.TedsEditableProperty.ResponseTime},
               {"SensitivityDirection", CALVETIX.Shared.SensorDatabase.TedsEditableProperty.SensitivityDirection},
               {"Stiffness", CALVETIX.Shared.SensorDatabase.TedsEditableProperty.Stiffness},
               {"Weight", CALVETIX.Shared.SensorDatabase.TedsEditableProperty.Weight},
               {"LowPassFrequency", CALVETIX.Shared.SensorDatabase.TedsEditableProperty.CutoffFrequencyLowPass},
               {"ResonanceFrequency", CALVETIX.Shared.SensorDatabase.TedsEditableProperty.ResonanceFrequency},
               {"QualityFactor", CALVETIX.Shared.SensorDatabase.TedsEditableProperty.QualityFactor}, 
               {"AmplitudeSlope", CALVETIX.Shared.SensorDatabase.TedsEditableProperty.AmplitudeSlope},
               {"TemperatureCoefficient", CALVETIX.Shared.SensorDatabase.TedsEditableProperty.TemperatureCoefficient}, 

               {"KFactor", CALVETIX.Shared.SensorDatabase.TedsEditableProperty.GageKFactor},
               {"GageTransverseSensitivity", CALVETIX.Shared.SensorDatabase.TedsEditableProperty.GageTransverseSensitivity},
               {"GageOffset", CALVETIX.Shared.SensorDatabase.TedsEditableProperty.GageOffset},
               {"YoungsModulus", CALVETIX.Shared.SensorDatabase.TedsEditableProperty.GageYoungsModulus},
               {"GageArea", CALVETIX.Shared.SensorDatabase.TedsEditableProperty.GageArea},
               {"LateralStrainFactor", CALVETIX.Shared.SensorDatabase.TedsEditableProperty.GageLateralStrainFactor}
            };

        /// <summary>
        /// This dictionary maps property names to the descriptions shown to the user.
        /// </summary>
        private static readonly Dictionary<string, string> propertyName2UserPropertyDescription =
            new Dictionary<string, string>()
            { 
               {"ACDCCoupling", "AC or DC Coupling"},

               {"HighPassCutoffFrequency", "High pass cut-off frequency (F hp)"},
               {"MassBelow", "Mass below gage"},
               {"Polarity", "Polarity (Sign)"},
               {"ReferenceFrequency", "Reference frequency (F ref)"},
               {"ReferenceTemperature", "Reference temperature (T ref)"},
               {"ResponseTime", "Response Time"},
               {"SensitivityDirection", "Sensitivity direction (x,y,z)"},
               {"Stiffness", "Stiffness of transducer"},
               {"Weight", "Transducer weight"},
               {"LowPassFrequency", "Low pass cut-off frequency (F lp)"},
               {"ResonanceFrequency", "Resonance frequency (F res)"},
               {"QualityFactor", "Quality factor @ F res (Q)"},
               {"AmplitudeSlope", "Amplitude slope (a)"},
               {"TemperatureCoefficient", "Temperature coefficient (b)"},

               {"GageTransverseSensitivity", "Transverse Sensitivity"},
               {"GageOffset", "Gage bridge offset"},
               {"YoungsModulus", "Young's Modulus"},
               {"GageArea", "Area of each gage element"}
            };
    }
}
