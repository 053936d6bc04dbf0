/*
 * Copies a file into the current ZipOutputStream entry in chunks, with a 5 MB buffer by default.
 */
using System;
using System.IO;
using Ionic.Zip;

namespace CALVETIX.IPEmotion.Base
{
  public static class ZipOutputStreamExtension
  {
    public static void WriteFile(this ZipOutputStream zipStream, string sourceFile)
    {
      zipStream.WriteFile(sourceFile, 5 /* MB */ * 1024 * 1024);
    }

    public static void WriteFile(this ZipOutputStream zipStream, string sourceFile, int bufferSize)
    {
      int bytesRead;

      // FileShare.ReadWrite lets the file be read while another handle still writes it.
      using(var inputStream = new FileStream(sourceFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
      {
        if(inputStream.Length == 0)
        {
          return;
        }

        // The buffer is capped at the file length, so small files need no 5 MB allocation.
        var buffer = new byte[Math.Min(inputStream.Length, bufferSize)];

        // A 12 MB file with a 5 MB buffer reads 5, 5, 2 and then 0 bytes, and the final zero-byte
        // read ends the loop.
        do
        {
          bytesRead = inputStream.Read(buffer, 0, buffer.Length);

          zipStream.Write(buffer, 0, bytesRead);
        }
        while(bytesRead > 0);
      }
    }
  }
}
