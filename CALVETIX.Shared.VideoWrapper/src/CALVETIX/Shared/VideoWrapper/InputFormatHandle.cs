/*
 * Wraps a pointer to a native input format description in a disposable handle. Its Cleanup only
 * sets the Cleaned flag, so disposing the handle never releases native memory. AvInputFormat adds
 * a public constructor over that pointer.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Resources;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security;
using System.Security.Permissions;
using msclr;

namespace CALVETIX.Shared.VideoWrapper
{
	public class InputFormatHandle : IDisposable
	{
		void OnFinalize()
		{
			this.Cleanup(false);
		}

		void OnDestroy()
		{
			this.Cleanup(true);
			GC.SuppressFinalize(this);
		}

		internal unsafe AVInputFormat* Handle
		{
			get
			{
				return this.handle;
			}
		}

		protected virtual void Cleanup([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			this.Cleaned = true;
		}

		/// <summary>
		/// Both branches only mark the handle cleaned; the disposing branch also suppresses
		/// finalization.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				this.Cleanup(true);
				GC.SuppressFinalize(this);
			}
			else
			{
				this.Cleanup(false);
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		internal unsafe InputFormatHandle(AVInputFormat* ptr)
		{
			this.handle = ptr;
		}

		protected bool Cleaned;

		private unsafe AVInputFormat* handle;
	}

	public class AvInputFormat : InputFormatHandle
	{
		public unsafe AvInputFormat(AVInputFormat* format) : base(format)
		{
		}

		public static AvInputFormat GuessInputFormat(string fname)
		{
			Module1.av_register_all();
			return null;
		}
	}
}
