using System;
using System.Windows.Forms;
using DevExpress.Skins;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Switch between default windows open dialog and RALVAZA open dialog.
    /// </summary>
    /// <remarks>Switch between the windows standard open dialog and the RALVAZA file open dialog
    /// for the RALVAZA Windows applications. This is a wrapper that is equivalent to an
    /// application wide global state.
    /// </remarks>
    public static class RALVAZADefaultFileOpenDialog
    {
        #region public static members
        /// <summary>
        /// Use default Windows open dialog instead of RALVAZA open dialog (change setting).
        /// </summary>
        public static bool UseStandardDialog
        {
            // Shared by open and save, because RALVAZADefaultFileSaveDialog reads and writes this
            // same flag. It defaults to true, so the Windows dialogs are shown until it is set to
            // false.
            get
            {
                return useStandardDialog;
            }
            set
            {
                useStandardDialog = value;
            }
        }
        #endregion

        #region members
        /// <summary>
        /// True iff the Windows standard open dialog shall be used instead
        /// of the RALVAZA open dialog.
        /// </summary>
        private static bool useStandardDialog = true;
        #endregion

        #region methods
        /// <summary>
        /// Force specific implementation of the RALVAZA open file Dialog.
        /// </summary>
        public static bool ShowFileOpenDialog(
            Form mainForm
          , string appName
          , Skin actualSkin
          , string initalDirectory
          , string initialFileName
          , bool allowMultiSelect
          , bool checkFileExists
          , string filter
          , ref int filterIndex
          , out string[] fileNames
          , string dialogCaption
            )
        {
            // fileNames stays null and filterIndex stays unchanged unless the user confirms with
            // OK.
            fileNames = null;
            if (useStandardDialog)
            {
                // An empty Title lets Windows show its own caption; the initial name is trimmed of
                // surrounding white space.
                OpenFileDialog openRALVAZADialog = new OpenFileDialog
                {
                    InitialDirectory = initalDirectory,
                    Filter = filter,
                    FilterIndex = filterIndex,
                    Multiselect = allowMultiSelect,
                    CheckFileExists = checkFileExists,
                    FileName = string.IsNullOrEmpty(initialFileName) ? string.Empty : initialFileName.Trim(),
                    Title = string.IsNullOrEmpty(dialogCaption) ? string.Empty : dialogCaption
               };
               if (openRALVAZADialog.ShowDialog(mainForm) != DialogResult.OK)
               {
                  return false;
               }
               else
               {
                  fileNames = openRALVAZADialog.FileNames;
                  filterIndex = openRALVAZADialog.FilterIndex;
               }
            }
            else
            {
                RALVAZAFileOpenDialog openRALVAZADialog = new RALVAZAFileOpenDialog();
                {
                    // Without a skin, the custom dialog keeps its default look.
                    if (actualSkin != null)
                    {
                        openRALVAZADialog.AdaptToSkin(actualSkin);
                    }
                    openRALVAZADialog.ApplicationName = appName;
                    openRALVAZADialog.InitialDirectory = initalDirectory;
                    openRALVAZADialog.InitialFileName = initialFileName;
                    openRALVAZADialog.Filter = filter;
                    openRALVAZADialog.FilterIndex = filterIndex;
                    openRALVAZADialog.Multiselect = allowMultiSelect;
                    openRALVAZADialog.CheckFileExists = checkFileExists;
                    // An empty caption keeps DefaultDialogCaption from the constructor.
                    if (!string.IsNullOrEmpty(dialogCaption)) openRALVAZADialog.Title = dialogCaption;
                }
                if (openRALVAZADialog.ShowDialog(mainForm) != DialogResult.OK)
                {
                    return false;
                }
                else
                {
                    fileNames = openRALVAZADialog.FileNames;
                    filterIndex = openRALVAZADialog.FilterIndex;
                }
            }
            return true;
        }
        #endregion
    }

   /// <summary>
   /// Switch between default windows save dialog and RALVAZA save dialog.
   /// </summary>
   public static class RALVAZADefaultFileSaveDialog
   {
      #region public static members
      /// <summary>
      /// Use default Windows save dialog instead of RALVAZA open dialog (change setting).
      /// </summary>
      public static bool UseStandardDialog
      {
         get
         {
            // Delegates to the open dialog switch, so both dialog kinds always change together.
            return RALVAZADefaultFileOpenDialog.UseStandardDialog;
         }
         set
         {
            RALVAZADefaultFileOpenDialog.UseStandardDialog = value;
         }
      }
      #endregion

      #region methods
      /// <summary>
      /// Force specific file save dialog implementation (RALVAZA dialog).
      /// </summary>
      public static bool ShowFileSaveDialog(
            Form mainForm
          , string appName
          , Skin actualSkin
          , string initalDirectory
          , string initialFileName
          , bool checkFileExists
          , string filter
          , ref int filterIndex
          , out string fileName
          , string dialogCaption
            )
      {
         // On cancel, fileName is String.Empty and filterIndex is unchanged. On OK, fileName is
         // the first entry of FileNames.
         string[] fileNames = null;
         if (UseStandardDialog)
         {
            // RestoreDirectory puts the process working directory back after the dialog closes.
            // The Windows save dialog also asks before overwriting by default.
            SaveFileDialog saveRALVAZADialog = new SaveFileDialog
            {
               InitialDirectory = initalDirectory,
               Filter = filter,
               FilterIndex = filterIndex,
               CheckFileExists = checkFileExists,
               RestoreDirectory = true,
               FileName = string.IsNullOrEmpty(initialFileName) ? string.Empty : initialFileName.Trim(),

               Title = string.IsNullOrEmpty(dialogCaption) ? string.Empty : dialogCaption
            };
            if (saveRALVAZADialog.ShowDialog(mainForm) != DialogResult.OK)
            {
               fileName = string.Empty;
               return false;
            }
            else
            {
               fileNames = saveRALVAZADialog.FileNames;
               fileName = fileNames[0];
               filterIndex = saveRALVAZADialog.FilterIndex;
            }
         }
         else
         {
            RALVAZAFileSaveDialog saveRALVAZADialog = new RALVAZAFileSaveDialog();
            {
               if (actualSkin != null)
               {
                  saveRALVAZADialog.AdaptToSkin(actualSkin);
               }
               saveRALVAZADialog.ApplicationName = appName;
               saveRALVAZADialog.InitialDirectory = initalDirectory;
               saveRALVAZADialog.InitialFileName = initialFileName;
               saveRALVAZADialog.Filter = filter;
               saveRALVAZADialog.FilterIndex = filterIndex;
               saveRALVAZADialog.CheckFileExists = checkFileExists;
               if (!string.IsNullOrEmpty(dialogCaption)) saveRALVAZADialog.Title = dialogCaption;
            }
            if (saveRALVAZADialog.ShowDialog(mainForm) != DialogResult.OK)
            {
               fileName = string.Empty;
               return false;
            }
            else
            {
               fileNames = saveRALVAZADialog.FileNames;
               fileName = fileNames[0];
               filterIndex = saveRALVAZADialog.FilterIndex;
            }
         }
         return true;
      }
      #endregion
   }
}
