using System;
// ReSharper disable once RedundantUsingDirective
using System.Runtime.InteropServices;

namespace CALVETIX.GarleVia.Wrapper
{
	/// <summary>
	/// Variable double.
	/// </summary>
	public class VariableDouble : FormulaElement, IDisposable
	{
	    /// <summary>
	    /// The id.
	    /// </summary>
	    int id;

    	/// <summary>
	    /// The name.
    	/// </summary>
	    string name;

	    /// <summary>
	    /// The reference.
    	/// </summary>
	    string reference;

	    /// <summary>
	    /// The description.
    	/// </summary>
    	string description;

    	/// <summary>
	    /// The sample rate.
	    /// </summary>
	    double sampleRate;
		/// <summary>
		/// The actual value.
		/// </summary>
		public unsafe double* pActualValue = null;
		/// <summary>
		/// Flag: Has Dispose already been called?
		/// </summary>
		bool disposed;

	    /// <summary>
	    /// The pointer to memory.
	    /// </summary>
		IntPtr pMem = IntPtr.Zero;  // Dummy pointer for a later allocated memory area

		/// <summary>
		/// initializes a new instance of the <see cref="VariableDouble"/> class.
		/// </summary>
		/// <param name="id">Identifier.</param>
		/// <param name="sampleRate">Sample rate.</param>
		public VariableDouble(int id, double sampleRate)
		{
			this.id = id;

			name = string.Empty;
			reference = string.Empty;
			description = string.Empty;
			this.sampleRate = sampleRate;

			// Every constructor allocates the native value cell, so each instance must be disposed
			// or finalized to release it.
			AllocateActualValue();
		}

		/// <summary>
		/// initializes a new instance of the <see cref="VariableDouble"/> class.
		/// </summary>
		/// <param name="id">Identifier.</param>
		/// <param name="name">Name.</param>
		public VariableDouble(int id, string name)
		{
			this.id = id;

			this.name = name;
			reference = string.Empty;
			description = string.Empty;
			// Sample rate defaults to 1 when the caller does not give one.
			sampleRate = 1;

			AllocateActualValue();
		}

		/// <summary>
		/// initializes a new instance of the <see cref="VariableDouble"/> class.
		/// </summary>
		/// <param name="id">Identifier.</param>
		/// <param name="name">Name.</param>
		/// <param name="sampleRate">Sample rate.</param>
		public VariableDouble(int id, string name, double sampleRate)
		{
			this.id = id;

			this.name = name;
			reference = string.Empty;
			description = string.Empty;
			this.sampleRate = sampleRate;

			AllocateActualValue();
		}

		/// <summary>
		/// initializes a new instance of the <see cref="VariableDouble"/> class.
		/// </summary>
		/// <param name="id">Identifier.</param>
		/// <param name="name">Name.</param>
		/// <param name="reference">Reference.</param>
		public VariableDouble(int id, string name, string reference)
		{
			this.id = id;

			this.name = name;
			this.reference = reference;
			description = string.Empty;
			sampleRate = 1;

			AllocateActualValue();
		}

		/// <summary>
		/// initializes a new instance of the <see cref="VariableDouble"/> class.
		/// </summary>
		/// <param name="id">Identifier.</param>
		/// <param name="name">Name.</param>
		/// <param name="reference">Reference.</param>
		/// <param name="sampleRate">Sample rate.</param>
		public VariableDouble(int id, string name, string reference, double sampleRate)
		{
			this.id = id;

			this.name = name;
			this.reference = reference;
			description = string.Empty;
			this.sampleRate = sampleRate;

			AllocateActualValue();
		}

		/// <summary>
		/// Allocates the actual value.
		/// </summary>
		private unsafe void AllocateActualValue()
		{
			// 8 bytes is the size of one double. Unmanaged memory is not moved by the GC, so the
			// address in pActualValue stays valid for native evaluation until Dispose.
			pMem = Marshal.AllocHGlobal(8);

			// AllocHGlobal does not clear memory. The cell is set to NaN so that a variable never
			// written reads NaN rather than leftover bytes.
			pActualValue = (double*)((IntPtr)pMem).ToPointer();

			*pActualValue = double.NaN;
		}

		#region Methods

		/// <summary>
		/// Gets the type of the element.
		/// </summary>
		/// <returns>The element type.</returns>
		public override ElementType GetElementType()
		{
			return ElementType.OperandVariableDouble;
		}

		#endregion Methods

		#region Properties

		/// <summary>
		/// Gets or sets the identifier.
		/// </summary>
		/// <value>The identifier.</value>
		public int Id
		{
			get
			{
				return id;
			}
			set
			{
				id = value;
			}
		}

		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>The name.</value>
		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		/// <summary>
		/// Gets or sets the reference.
		/// </summary>
		/// <value>The reference.</value>
		public string Reference
		{
			get
			{
				return reference;
			}
			set
			{
				reference = value;
			}
		}

		/// <summary>
		/// Gets or sets the description.
		/// </summary>
		/// <value>The description.</value>
		public string Description
		{
			get
			{
				return description;
			}
			set
			{
				description = value;
			}
		}

		/// <summary>
		/// Gets or sets the sample rate.
		/// </summary>
		/// <value>The sample rate.</value>
		public double SampleRate
		{
			get
			{
				return sampleRate;
			}
			set
			{
				sampleRate = value;
			}
		}

		/// <summary>
		/// Gets or sets the actual value.
		/// </summary>
		/// <value>The actual value.</value>
		public unsafe double ActualValue
		{
			get
			{
				// Reads and writes go straight to the native cell. After Dispose the pointer is
				// null, so ActualValue must not be used. Any copies of pActualValue held elsewhere
				// are invalid from then on.
				return *pActualValue;
			}
			set
			{
				*pActualValue = value;
			}
		}

        #endregion Properties
        /// <summary>
		/// Releases unmanaged and - optionally - managed resources
		/// </summary>
		/// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
		protected unsafe void Dispose(bool disposing)
		{
			// Repeated calls, and a finalizer run after an explicit Dispose, do nothing.
			if (disposed)
			{
				return;
			}

			// Managed members are touched only on an explicit Dispose. During finalization other
			// managed objects may already be finalized.
			if (disposing)
			{
				// managed resources
			    Reference = null;
			}

			// unmanaged resources
			if (pMem != IntPtr.Zero)
			{
				// release our shared memory
				pActualValue = null;
				// The public pointer is cleared before the block is freed, and pMem is zeroed
				// afterwards, so a later call cannot free the same block twice.
				Marshal.FreeHGlobal(pMem);
				pMem = IntPtr.Zero;  // Change to zero
			}

			disposed = true;
		}

		// This code added to correctly implement the disposable pattern.
		/// <summary>
		/// Finalizes an instance of the <see cref="VariableDouble"/> class.
		/// </summary>
		~VariableDouble()    // The finalizer that makes sure that all unmanaged resources are properly removed
		{
			// Fallback for instances never disposed. Only the native cell is freed here.
			Dispose(false); // The object goes out of scope, finalize is called..
							// ... so we just free the unmanaged Memory.
		}

		/// <summary>
		/// Releases unmanaged and managed resources of the Variable Double object.
		/// </summary>
		public void Dispose()
		{
			// the user calls Dispose directly

			// Free the unmanaged memory and clear the reference
			Dispose(true);

			// tell the GC that the Finalize process no longer needs to be run for this object.
			GC.SuppressFinalize(this);
		}
	}
}
