namespace CALVETIX.Import.Dialog
{
	partial class MissingSignalsDialog
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( MissingSignalsDialog ) );
			this.ipeMemoEditMissingSignals = new CALVETIX.Visual.Controls.IPEMemoEdit();
			this.ipeLabelCsvFileName = new CALVETIX.Visual.Controls.IPELabel();
			this.ipeButtonSaveAsCsv = new CALVETIX.Visual.Controls.IPEButton();
			this.ipeLayout1 = new CALVETIX.Visual.Controls.IPELayout();
			this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
			this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
			( (System.ComponentModel.ISupportInitialize)( this.ipeMemoEditMissingSignals.Properties ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)( this.ipeLayout1 ) ).BeginInit();
			this.ipeLayout1.SuspendLayout();
			( (System.ComponentModel.ISupportInitialize)( this.layoutControlGroup1 ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)( this.layoutControlItem1 ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)( this.layoutControlItem2 ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)( this.layoutControlItem3 ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)( this.emptySpaceItem1 ) ).BeginInit();
			this.SuspendLayout();
			// 
			// ipeMemoEditMissingSignals
			// 
			resources.ApplyResources( this.ipeMemoEditMissingSignals, "ipeMemoEditMissingSignals" );
			this.ipeMemoEditMissingSignals.Name = "ipeMemoEditMissingSignals";
			this.ipeMemoEditMissingSignals.StyleController = this.ipeLayout1;
			// 
			// ipeLabelCsvFileName
			// 
			this.ipeLabelCsvFileName.Appearance.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.ipeLabelCsvFileName.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisWord;
			resources.ApplyResources( this.ipeLabelCsvFileName, "ipeLabelCsvFileName" );
			this.ipeLabelCsvFileName.Name = "ipeLabelCsvFileName";
			this.ipeLabelCsvFileName.StyleController = this.ipeLayout1;
			// 
			// ipeButtonSaveAsCsv
			// 
			resources.ApplyResources( this.ipeButtonSaveAsCsv, "ipeButtonSaveAsCsv" );
			this.ipeButtonSaveAsCsv.Name = "ipeButtonSaveAsCsv";
			this.ipeButtonSaveAsCsv.StyleController = this.ipeLayout1;
			this.ipeButtonSaveAsCsv.Click += new System.EventHandler( this.ipeButtonSaveAsCsv_Click );
			// 
			// ipeLayout1
			// 
			this.ipeLayout1.AllowCustomization = false;
			this.ipeLayout1.Controls.Add( this.ipeLabelCsvFileName );
			this.ipeLayout1.Controls.Add( this.ipeButtonSaveAsCsv );
			this.ipeLayout1.Controls.Add( this.ipeMemoEditMissingSignals );
			resources.ApplyResources( this.ipeLayout1, "ipeLayout1" );
			this.ipeLayout1.Name = "ipeLayout1";
			this.ipeLayout1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle( -1153, 233, 250, 350 );
			this.ipeLayout1.OptionsPrint.AppearanceGroupCaption.BackColor = ( (System.Drawing.Color)( resources.GetObject( "ipeLayout1.OptionsPrint.AppearanceGroupCaption.BackColor" ) ) );
			this.ipeLayout1.OptionsPrint.AppearanceGroupCaption.Font = ( (System.Drawing.Font)( resources.GetObject( "ipeLayout1.OptionsPrint.AppearanceGroupCaption.Font" ) ) );
			this.ipeLayout1.OptionsPrint.AppearanceGroupCaption.Options.UseBackColor = true;
			this.ipeLayout1.OptionsPrint.AppearanceGroupCaption.Options.UseFont = true;
			this.ipeLayout1.OptionsPrint.AppearanceGroupCaption.Options.UseTextOptions = true;
			this.ipeLayout1.OptionsPrint.AppearanceGroupCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.ipeLayout1.OptionsPrint.AppearanceGroupCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.ipeLayout1.OptionsPrint.AppearanceItemCaption.Options.UseTextOptions = true;
			this.ipeLayout1.OptionsPrint.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.ipeLayout1.OptionsPrint.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.ipeLayout1.Root = this.layoutControlGroup1;
			// 
			// layoutControlGroup1
			// 
			this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.layoutControlGroup1.GroupBordersVisible = false;
			this.layoutControlGroup1.Items.AddRange( new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.emptySpaceItem1} );
			this.layoutControlGroup1.Location = new System.Drawing.Point( 0, 0 );
			this.layoutControlGroup1.Name = "Root";
			this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding( 0, 0, 0, 0 );
			this.layoutControlGroup1.Size = new System.Drawing.Size( 278, 256 );
			this.layoutControlGroup1.TextVisible = false;
			// 
			// layoutControlItem1
			// 
			this.layoutControlItem1.AppearanceItemCaption.Options.UseTextOptions = true;
			this.layoutControlItem1.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.layoutControlItem1.Control = this.ipeLabelCsvFileName;
			this.layoutControlItem1.Location = new System.Drawing.Point( 0, 0 );
			this.layoutControlItem1.Name = "layoutControlItem1";
			this.layoutControlItem1.Size = new System.Drawing.Size( 278, 27 );
			this.layoutControlItem1.Spacing = new DevExpress.XtraLayout.Utils.Padding( 0, 0, 0, 3 );
			resources.ApplyResources( this.layoutControlItem1, "layoutControlItem1" );
			this.layoutControlItem1.TextSize = new System.Drawing.Size( 40, 13 );
			// 
			// layoutControlItem2
			// 
			this.layoutControlItem2.Control = this.ipeMemoEditMissingSignals;
			this.layoutControlItem2.Location = new System.Drawing.Point( 0, 27 );
			this.layoutControlItem2.Name = "layoutControlItem2";
			this.layoutControlItem2.Size = new System.Drawing.Size( 278, 197 );
			this.layoutControlItem2.TextSize = new System.Drawing.Size( 0, 0 );
			this.layoutControlItem2.TextVisible = false;
			// 
			// layoutControlItem3
			// 
			this.layoutControlItem3.Control = this.ipeButtonSaveAsCsv;
			this.layoutControlItem3.Location = new System.Drawing.Point( 196, 224 );
			this.layoutControlItem3.Name = "layoutControlItem3";
			this.layoutControlItem3.Size = new System.Drawing.Size( 82, 32 );
			this.layoutControlItem3.Spacing = new DevExpress.XtraLayout.Utils.Padding( 0, 0, 6, 0 );
			this.layoutControlItem3.TextSize = new System.Drawing.Size( 0, 0 );
			this.layoutControlItem3.TextVisible = false;
			// 
			// emptySpaceItem1
			// 
			this.emptySpaceItem1.AllowHotTrack = false;
			this.emptySpaceItem1.Location = new System.Drawing.Point( 0, 224 );
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Size = new System.Drawing.Size( 196, 32 );
			this.emptySpaceItem1.TextSize = new System.Drawing.Size( 0, 0 );
			// 
			// MissingSignalsDialog
			// 
			resources.ApplyResources( this, "$this" );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add( this.ipeLayout1 );
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MissingSignalsDialog";
			( (System.ComponentModel.ISupportInitialize)( this.ipeMemoEditMissingSignals.Properties ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize)( this.ipeLayout1 ) ).EndInit();
			this.ipeLayout1.ResumeLayout( false );
			( (System.ComponentModel.ISupportInitialize)( this.layoutControlGroup1 ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize)( this.layoutControlItem1 ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize)( this.layoutControlItem2 ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize)( this.layoutControlItem3 ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize)( this.emptySpaceItem1 ) ).EndInit();
			this.ResumeLayout( false );

		}

		#endregion

		private CALVETIX.Visual.Controls.IPEMemoEdit ipeMemoEditMissingSignals;
		private Visual.Controls.IPELabel ipeLabelCsvFileName;
		private Visual.Controls.IPEButton ipeButtonSaveAsCsv;
		private Visual.Controls.IPELayout ipeLayout1;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
	}
}
