using DevExpress.LookAndFeel;
using DevExpress.Skins;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Every Padding and Size is exposed as an expression-bodied property, so each read returns a
    /// fresh value built from the current field values. Callers cannot change the shared defaults
    /// through the returned struct.
    /// </summary>
    public static class IPEStyleGuide
    {
        /// <summary>
        /// default margin for all controls
        /// </summary>
        private static int MarginLeft = 3;
        private static int MarginRight = 3;
        private static int MarginTop = 3;
        private static int MarginBottom = 3;
        /// <summary>
        /// Padding takes its arguments in the order left, top, right, bottom, which differs from
        /// the field declaration order. Keep that order when adding new padding properties.
        /// </summary>
        public static Padding DefaultMargin => new Padding( MarginLeft, MarginTop, MarginRight, MarginBottom );

        /// <summary>
        /// default margin for panels docked with style DockStyle.Top
        /// </summary>
        public static Padding RibbonMargin => new Padding( 0, 0, 0, MarginBottom );

        /// <summary>
        /// default margin for panels docked with style DockStyle.Bottom
        /// </summary>
        public static Padding RibbonStatusBarMargin => new Padding( 0, MarginTop, 0, 0 );

        public static Padding ZeroMargin => new Padding( 0, 0, 0, 0 );


        /// <summary>
        /// default padding for buttons
        /// </summary>
        private static int ButtonPaddingLeft = 0;
        private static int ButtonPaddingRight = 0;
        private static int ButtonPaddingTop = 0;
        private static int ButtonPaddingBottom = 0;
        public static Padding ButtonDefaultPadding => new Padding( ButtonPaddingLeft, ButtonPaddingTop, ButtonPaddingRight, ButtonPaddingBottom );

        /// <summary>
        /// default padding for dialog forms
        /// </summary>
        private static int FormPaddingLeft = 3;
        private static int FormPaddingRight = 3;
        private static int FormPaddingTop = 3;
        private static int FormPaddingBottom = 3;
        public static Padding FormDefaultPadding => new Padding( FormPaddingLeft, FormPaddingTop, FormPaddingRight, FormPaddingBottom );

        /// <summary>
        /// default padding for visible text rendering of edit controls
        /// </summary>
        private static int TextEditPaddingLeft = 4;
        private static int TextEditPaddingRight = 4;
        private static int TextEditPaddingTop = 3;
        private static int TextEditPaddingBottom = 2;
        /// <summary>
        /// The padding is uneven, 3 on top and 2 at the bottom, for a total of 5. With
        /// TextEditHeight 20, that leaves 15 pixels for the text line.
        /// </summary>
        public static Padding TextEditDefaultPadding => new Padding( TextEditPaddingLeft, TextEditPaddingTop, TextEditPaddingRight, TextEditPaddingBottom );

        private static int LabelPaddingLeft = 0;
        private static int LabelPaddingRight = 0;
        private static int LabelPaddingTop = 0;
        private static int LabelPaddingBottom = 0;
        public static Padding LabelDefaultPadding => new Padding( LabelPaddingLeft, LabelPaddingTop, LabelPaddingRight, LabelPaddingBottom );

        /// <summary>
        /// default padding for textual representation of checkboxes
        /// </summary>
        private static int CheckEditPaddingLeft = 0;
        private static int CheckEditPaddingRight = 0;
        private static int CheckEditPaddingTop = 3;
        private static int CheckEditPaddingBottom = 4;
        /// <summary>
        /// The vertical padding is the mirror of TextEditDefaultPadding (3 and 4 instead of 3 and
        /// 2).
        /// </summary>
        public static Padding CheckEditDefaultPadding => new Padding( CheckEditPaddingLeft, CheckEditPaddingTop, CheckEditPaddingRight, CheckEditPaddingBottom );

        public static Padding ZeroPadding => new Padding( 0, 0, 0, 0 );


        /// <summary>
        /// edit controls
        /// value in pixels, if set to 0 the control uses autosizing
        /// </summary>
        private static int TextEditMaxWidth = 2048;
        private static int TextEditMinWidth = 20;
        /// <summary>
        /// Reads TextEditMaxHeight, which is 0, so the default maximum is 2048 x 0. A zero
        /// dimension leaves that axis unbounded in Windows Forms.
        /// </summary>
        public static Size TextEditDefaultMaximumSize => new Size( TextEditMaxWidth, TextEditMaxHeight );
        /// <summary>
        /// Public and mutable, unlike the other size fields. Every minimum size built on it (text,
        /// popup, list box, radio group, check box, measure value, BinDec) follows a change,
        /// because each property builds a new Size on every read.
        /// </summary>
        public static int TextEditHeight = 20;
        public static int TextEditMaxHeight = 0;

        /// <summary>
        /// button controls
        /// value in pixels, if set to 0 the control uses autosizing
        /// </summary>
        private static int ButtonMaxWidth = 0;
        private static int ButtonMinWidth = 20;
        private static int ButtonMaxHeight = 0;
        private static int ButtonMinHeight = 20;
        /// <summary>
        /// Both parts are 0, so buttons have no maximum in either direction. The result equals
        /// ZeroSize.
        /// </summary>
        public static Size ButtonDefaultMaximumSize => new Size( ButtonMaxWidth, ButtonMaxHeight );
        private static int ButtonDefaultWidth = 78;
        private static int ButtonDefaultHeight = 25;

        /// <summary>
        /// navbar control
        /// value in pixels, if set to 0 the control uses autosizing
        /// </summary>
        private static int NavBarMinWidth = 40;
        private static int NavBarMinHeight = 40;
        private static int NavBarDefaultWidth = 140;
        private static int NavBarDefaultHeight = 300;
        
        /// <summary>
        /// default maximum size for controls
        /// </summary>
        public static Size ZeroSize => new Size( 0, 0 );

        /// <summary>
        /// default minimum size for controls
        /// </summary>
        public static Size BinDecEditDefaultMinimumSize => new Size( 200, TextEditHeight );
        public static Size ButtonDefaultMinimumSize => new Size( ButtonMinWidth, ButtonMinHeight );
        /// <summary>
        /// This shares width and height with TextEditDefaultMinimumSize, so both stay aligned if
        /// TextEditMinWidth or TextEditHeight changes.
        /// </summary>
        public static Size CheckBoxDefaultMinimumSize => new Size( TextEditMinWidth, TextEditHeight ); // we want the checkbox to look like an textedit if reaonly
        public static Size FormDefaultMinimumSize => new Size( 50, 50 );
        public static Size GridDefaultMinimumSize => new Size( 50, 40 );
        public static Size GroupDefaultMinimumSize => new Size( 20, 20 );
        public static Size LabelDefaultMinimumSize => new Size( 2, 13 ); //utilizes a hard-coded height to accommodate the case when the system fonts are changed 
        public static Size ListBoxDefaultMinimumSize => new Size( 40, TextEditHeight );
        public static Size MeasureValueDefaultMinimumSize => new Size( 50, TextEditHeight );
        public static Size PanelDefaultMinimumSize => new Size( 5, 5 );
        private static int PopupEditMinWidth = 40;
        public static Size PopupEditDefaultMinimumSize => new Size( PopupEditMinWidth, TextEditHeight );
        public static Size PropertyGridDefaultMinimumSize => new Size( 40, 40 );
        public static Size RadioGroupDefaultMinimumSize => new Size( TextEditMinWidth, TextEditHeight );
        public static Size SplitContainerDefaultMinimumSize => new Size( 10, 10 );
        public static Size TabDefaultMinimumSize => new Size( 20, 20 );
        public static Size TextEditDefaultMinimumSize => new Size( TextEditMinWidth, TextEditHeight );
        public static Size TreeListDefaultMinimumSize => new Size( 40, 40 );
        public static Size NavBarDefaultMinimumSize => new Size( NavBarMinWidth, NavBarMinHeight );
        /// <summary>
        /// Default 78 x 25, which is above the 20 x 20 minimum from ButtonDefaultMinimumSize.
        /// </summary>
        public static Size ButtonDefaultSize => new Size( ButtonDefaultWidth, ButtonDefaultHeight );
        public static Size NavBarDefaultSize => new Size( NavBarDefaultWidth, NavBarDefaultHeight );
        
        public static Color GetControlBackColor( Skin currentSkin )
        {
            // Colour lookup order: "EmptyArea" first, then "ControlBackground", then "Control".
            // The final lookup is not guarded by Contains, so a skin lacking all three names falls
            // through to the indexer for "Control".
            return currentSkin.Colors.Contains( "EmptyArea" ) ? currentSkin.Colors["EmptyArea"] : currentSkin.Colors.Contains( "ControlBackground" ) ? currentSkin.Colors["ControlBackground"] : currentSkin.Colors["Control"];
        }

        public static Color GetInfoBackColor( Skin currentSkin )
        {
            // Same order as GetControlBackColor, but with "Info" as the middle fallback. Both
            // methods share the "EmptyArea" preference, so on skins that define it, info and
            // control backgrounds come out identical.
            return currentSkin.Colors.Contains( "EmptyArea" ) ? currentSkin.Colors["EmptyArea"] : currentSkin.Colors.Contains( "Info" ) ? currentSkin.Colors["Info"] : currentSkin.Colors["Control"];
        }
    }
}
