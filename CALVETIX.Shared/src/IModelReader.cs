using System;
using System.Security.Cryptography;

using CALVETIX.Shared.Types;

namespace CALVETIX.Shared
{    
	/// <summary>
	/// ModelReader can read data objects that were serialized with a ModelWriter.
	/// </summary>
	public interface IModelReader
	{
		/// <summary>
		/// Read the object returned from the ModelReader.
		/// </summary>
		/// <param name="factory">factory that is used to create new objects</param>
		/// <returns></returns>
		ISerializable Read(IFactory factory);
		/// <summary>
		/// Current version of the saved data format
		/// </summary>
		int Version{get;}
		/// <summary>
		/// The Maximum ID of all objects in the Model that was written to the Modelwriter.
		/// </summary>
		int MaxID{get;}
		/// <summary>
		/// Number of objects that were stored in the data source
		/// </summary>
		int Count{get;}
		/// <summary>
		/// Has the Model Template Fag Set
		/// </summary>
		bool IsTemplate{get;}
		/// <summary>
		/// Get or set the Version of the File to e.g. load a "old" file.
		/// </summary>
		int CurrentVersion{get;set;}
		/// <summary>
		/// Return the Template information for the object stored at the specified index
		/// </summary>
		/// <param name="index">Index of the Template</param>
		/// <param name="templateName">Name of the template</param>
		/// <param name="templateImage">Filename of the Image attached to the template</param>
		/// <param name="templateDescription">Description of the template</param>
		/// <param name="modelObject">Reference to the model Object stored at the Index</param>
		void GetTemplate(int index, out string templateName, out string templateImage, out string templateDescription, out ISerializable modelObject);

	}
}
