using System;
using CALVETIX.Shared.Types;

namespace CALVETIX.Shared
{
	/// <summary>
	/// ModelWriter can write data objects.
	/// </summary>
	public interface IModelWriter
	{
		/// <summary>
		/// Version of the file that is written with the ModelWriter
		/// </summary>
		int Version{get;}
		/// <summary>
		/// Write object obj with the modelWriter and serialize it.
		/// </summary>
		/// <param name="obj">Object that should be written with the ModelWriter</param>
		void Write(ISerializable obj);
		/// <summary>
		/// Writes a Model File as Template.
		///</summary>
		/// <param name="templateName">Name of the Template</param>
		/// <param name="templateDescription">Description of the Template</param>
		/// <param name="templateImage">File of the Image that should be attached to the Template.</param>
		/// <param name="obj">The Model Object that should be written.</param>
		void WriteTemplate(string templateName,string templateDescription,string templateImage, ISerializable obj);
		/// <summary>
		/// Closes the Document and Releases Resources
		/// </summary>
		void Close();
	}
}
