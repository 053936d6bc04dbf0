/*
 * Flattens a tree of lists into signal arrays. Direct ISignal children are taken as they are, and
 * child ISignalList objects contribute their own flattened signals in child order.
 */
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Model;

namespace CALVETIX.Import.Dialog
{
	class DummySignalList : DummyParamObjectList, ISignalList
	{
		public ISignalArray GetSignalList()
		{
			ISignalArray array = new DummySignalArray();

			foreach (IParamObject child in childList)
			{
				if (child is ISignal)
					array.Add(child as ISignal);
				else if (child is ISignalList)
					array.AddRange((child as ISignalList).GetSignalList());
			}

			return array;
		}

		/// <summary>
		/// Builds the full flattened list first, then keeps only the signals whose Active is true,
		/// in a new array on each call.
		/// </summary>
		public ISignalArray GetActiveSignalList()
		{
			ISignalArray array = new DummySignalArray();

			foreach (ISignal signal in GetSignalList())
			{
				if (signal.Active)
					array.Add(signal);
			}

			return array;
		}
	}

	class DummySignalArray : System.Collections.Generic.List<ISignal>, ISignalArray
	{
		#region ISignalArray Members

		void ISignalArray.AddRange(System.Collections.Generic.IEnumerable<ISignal> collection)
		{
			base.AddRange(collection);
		}
		#endregion
	}
}
