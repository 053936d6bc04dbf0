/*
 * Holds an ECU's descriptive values as plain properties and stores its protocols as children, so
 * adding and removing protocols goes through the inherited child list.
 */
using System;
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Model;

namespace CALVETIX.Import.Dialog
{
	class DummyEcu : DummySignalList, IEcu
	{
		public string EcuKey { get; set; }
		public string A2LFile { get; set; }
		public string SourcePath { get; set; }
		public DateTime SourceDate { get; set; }
		public string Version { get; set; }
		public string Epk { get; set; }
		public uint EpkAddress { get; set; }
		public string Sgbd { get; set; }
		public short EcuType { get; set; }

		public void AddProtocol(IProtocol protocol)
		{
			Add(protocol);
		}

		public IParamObjectList Protocols
		{
			// Builds a new list on each call from the direct children that implement IProtocol. A
			// protocol added later does not appear in a list already returned.
			get { return GetChildListWithType(typeof(IProtocol), false); }
		}

		public void RemoveProtocol(IProtocol protocol)
		{
			Remove(protocol);
		}
	}
}
