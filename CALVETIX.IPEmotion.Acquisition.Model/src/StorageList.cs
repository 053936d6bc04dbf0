/*
 * StorageList is an ArrayList with nothing added. BrokenStorageExtraInfo keeps a storage's list
 * index and compression, which Storage passes to AddBrokenLink when its channel goes away.
 */
using System;
using System.Collections;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
	public class StorageList : ArrayList
	{
		#region Instance creation
		public StorageList()
		{}
		#endregion
	}

	public class BrokenStorageExtraInfo
	{
		public BrokenStorageExtraInfo(Int32 index, Double compression)
		{
			Index = index;
			Compression = compression;
		}

		public Int32 Index { get; private set; }

		public Double Compression { get; private set; }
	}
}
