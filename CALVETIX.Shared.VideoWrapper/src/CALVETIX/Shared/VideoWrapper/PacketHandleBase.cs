/*
 * Holds a raw library packet pointer and provides the dispose pattern. The base Cleanup only marks
 * the object cleaned, and AvPacket overrides it to free the packet's data and then the packet.
 */
using System;

namespace CALVETIX.Shared.VideoWrapper
{
	public class PacketHandleBase : IDisposable
	{
		protected bool Cleaned;
		private unsafe AVPacket* handle;

		internal unsafe PacketHandleBase(AVPacket* ptr)
		{
			handle = ptr;
		}

		internal unsafe AVPacket* op_Explicit()
		{
			return handle;
		}

		internal unsafe AVPacket* Handle
		{
			get
			{
				return handle;
			}
		}

		protected virtual void Cleanup(bool disposing)
		{
			Cleaned = true;
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				Cleanup(true);
				GC.SuppressFinalize(this);
			}
			else
			{
				Cleanup(false);
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
