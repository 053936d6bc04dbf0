/*
 * Pairs an original file with the file that is to replace it, so the pair can be shown and edited
 * as one object. Both files are wrapped in MyFileInfo, which shows only the file name when turned
 * into text. The constructor also derives a file filter from the original file's extension.
 */
using System.IO;

namespace CALVETIX.Visual.Controls
{
   #region nested helper types

   /// <summary>
   /// Diplayable and editable object to show the a file replacement
   /// </summary>
   internal class FileReplacement
   {
      private readonly MyFileInfo oldFile;
      private MyFileInfo newFile;
      private string filter = string.Empty;

      public FileReplacement( MyFileInfo originalFile, MyFileInfo replacementFile )
      {
         oldFile = originalFile;
         newFile = replacementFile;
         // Path.GetExtension keeps the leading dot, so an original file "C:\data\a.txt" gives
         // ".txt" and the filter "*.txt|*.txt"; a name with no extension leaves the filter empty.
         string extension = Path.GetExtension( originalFile.FullName );
         if ( !string.IsNullOrEmpty( extension ) )
         {
            filter = string.Format( @"*{0}|*{0}", extension );
         }
      }

      public MyFileInfo OldFileName
      {
         get { return oldFile; }
      }

      public MyFileInfo NewFileName
      {
         get { return newFile; }
         // Only the replacement can be changed after construction; the original stays fixed
         // because its field is readonly.
         set { newFile = value; }
      }

      public string Filter
      {
         get { return filter; }
         set { filter = value; }
      }
   }

   /// <summary>
   /// Wrapper for <see cref="FileInfo"/>, that displays only the name
   /// </summary>
   internal class MyFileInfo
   {
      private readonly FileInfo file;

      public MyFileInfo( string fileName )
      {
         file = new FileInfo( fileName );
      }

      /// <summary>
      /// Lists and grids show "a.txt" rather than the full path, while FullName and Exists still
      /// read the wrapped FileInfo.
      /// </summary>
      public override string ToString()
      {
         return file.Name;
      }

      public string FullName
      {
         get { return file.FullName; }
      }

      public bool Exists
      {
         get { return file.Exists; }
      }
   }

   #endregion // nested types
}
