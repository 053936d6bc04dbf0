/*
 * Maps paper-size layout kinds to four fixed standard layout files in the template directory and
 * lists whichever layout files that directory currently holds. It also offers small report
 * helpers: raising the static layout-change event, building a font style from three flags, and
 * logging a print error. The fixed paths are built once, when the type is first initialized, so
 * GetLayout and IsIpeLayout do not follow later changes to the template directory. LoadIpeLayouts
 * reads the directory again on every call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Base
{
    public static class LayoutHelper
    {
        public static readonly string LayoutExtensionOld = ".repx";
        public static readonly string LayoutExtensionNew = ".irl";

        /// <summary>
        /// GetLayout picks entries by position 0 to 3, so inserting or reordering entries changes
        /// which file each layout kind returns. The template directory string is joined to the file
        /// name with no separator added.
        /// </summary>
        private static string[] layouts =
        {
            string.Format( "{0}StandardLayout_A4_Landscape.irl", ApplicationSettings.GetTemplateDataDirectory("Template") ),
            string.Format( "{0}StandardLayout_A4_Portrait.irl", ApplicationSettings.GetTemplateDataDirectory("Template") ),
            string.Format( "{0}StandardLayout_Letter_Landscape.irl", ApplicationSettings.GetTemplateDataDirectory("Template") ),
            string.Format( "{0}StandardLayout_Letter_Portrait.irl", ApplicationSettings.GetTemplateDataDirectory("Template") )
        };

        /// <summary>
        /// Must be static for event handling QA tests, cannot use instances to subscribe ...
        /// </summary>
        public static event LayoutChangedEventHandler LayoutChanged;

        public static string GetLayout( IPELayoutKind layoutKind )
        {
            int index = 0;

            // For example, LETTER_LANDSCAPE selects index 2, the Letter landscape file; any kind
            // not listed returns an empty string at once.
            switch ( layoutKind )
            {
                case IPELayoutKind.A4_LANDSCAPE:
                    index = 0;
                    break;

                case IPELayoutKind.A4_PORTRAIT:
                    index = 1;
                    break;

                case IPELayoutKind.LETTER_LANDSCAPE:
                    index = 2;
                    break;

                case IPELayoutKind.LETTER_PORTRAIT:
                    index = 3;
                    break;

                default:
                    return string.Empty;
            }

            // An empty string also comes back when the mapped file is not on disk, so callers must
            // treat empty as "no layout" in both cases.
            return File.Exists( layouts[ index ] ) ? layouts[ index ] : string.Empty;
        }

        public static bool IsIpeLayout( string filename )
        {
            // Only a full path equal to an entry, apart from letter case, matches; a bare file
            // name or a path written another way does not.
            for ( int i = 0; i < layouts.Length; i++ )
                if ( layouts[ i ].Equals( filename, StringComparison.OrdinalIgnoreCase ) )
                    return true;

            return false;
        }

        /// <summary>
        /// Returns a list containing all available Ipe layouts
        /// </summary>
        public static List<string> LoadIpeLayouts()
        {
            // This local list hides the static array of the same name, so the result comes from
            // scanning the directory, not from the fixed entries.
            List<string> layouts = new List<string>();
            // DirectoryInfo.GetFiles throws if the template directory does not exist.
            DirectoryInfo di = new DirectoryInfo( ApplicationSettings.GetTemplateDataDirectory("Template") );
            var fileList = di.GetFiles( "*.irl" );
            for ( int i = 0; i < fileList.Length; i++ )
            {
                layouts.Add( fileList[ i ].FullName );
            }
            return layouts;
        }


        /// <summary>
        /// Fires report layout event, fired by the report instances
        /// </summary>
        /// <remarks>PRQA_S 4211 2</remarks>
        public static void FireStandardLayoutChanged( object sender, string layoutFilename, bool isStandardLayout )
        {
            // Nothing is raised when no handler is subscribed.
            if ( LayoutChanged != null )
                LayoutChanged( sender, new LayoutChangeEventArgs( layoutFilename, isStandardLayout ) );
        }


        /// <summary>
        /// Retrieve the FontStyle as enumeration value based on the single parameters
        /// </summary>
        /// <param name="underline">font has underline</param>
        /// <param name="bold">font has bold lettering</param>
        /// <param name="italic">font is italic</param>
        /// <returns>enum value of style</returns>
        public static FontStyle GetFontStyle( bool underline, bool bold, bool italic )
        {
            // Regular is the empty flag set, so all three flags false returns Regular. Underline
            // plus italic returns Underline | Italic.
            FontStyle fStyle = FontStyle.Regular;
            if ( underline )
            {
                fStyle |= FontStyle.Underline;
            }
            if ( bold )
            {
                fStyle |= FontStyle.Bold;
            }
            if ( italic )
            {
                fStyle |= FontStyle.Italic;
            }
            return fStyle;
        }

        /// <summary>
        /// Adds an error message to logging window.
        /// </summary>
        public static void SetReportErrorMessage()
        {
            // Each call adds a separate error entry with the current local time and the fixed
            // identifier below.
            LogMessageHandler.AddMessage(Shared.Base.ErrorHandling.MsgSink.MsgSinkOutputWindow, DateTime.Now, MessageType.Error,
                Properties.Resources.ERROR_WHILE_PRINTING,
                ApplicationSettings.ApplicationName, new Guid("D2A7CC78-D047-481D-B340-603D098A61AF"));
        }
    }
}
