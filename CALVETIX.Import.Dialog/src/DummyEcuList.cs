/*
 * Keeps ECUs as children of an inherited signal list, with typed add and remove wrappers.
 */
using CALVETIX.Acquisition.Model;

namespace CALVETIX.Import.Dialog
{
	class DummyEcuList : DummySignalList, IEcuList
	{
		public void AddEcu(IEcu ecuToAdd)
		{
			Add(ecuToAdd);
		}

		public void RemoveEcu(IEcu ecuToRemove)
		{
			this.Remove(ecuToRemove);
		}
	}
}
