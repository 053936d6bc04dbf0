/*
 * Holds one named double operand whose current value lives in 8 bytes of unmanaged memory, so that
 * its address can be handed out through pActualValue. Each constructor fills in the descriptive
 * fields and then calls AllocateActualValue, which seeds the value with NaN. ActualValue reads and
 * writes through that pointer. Dispose or the finalizer frees the block once and clears the
 * pointer, so ActualValue must not be used after disposal.
 */
namespace CALVETIX.GarleVia.Wrapper
{
    using CALVETIX.GarleVia.Wrapper.Properties;
    using System;
    using System.Runtime.InteropServices;

    public class VariableDouble:
        FormulaElement,
        IDisposable
    {
        private int id;
        
        private string name;

        private string reference;

        private string description;

        private double sampleRate;

        private bool disposed = false;
   
        /// <summary>
        /// This public pointer into the unmanaged block is valid only until disposal, when it is
        /// set to null.
        /// </summary>
        public unsafe double* pActualValue = null;

        IntPtr pMem = IntPtr.Zero;   
   
        /// <summary>
        /// Constructors without a name leave it empty, and those without a rate use 1.0.
        /// </summary>
        public unsafe VariableDouble(int id, double sampleRate)
            : base()
        {
            this.id = id;
            name = String.Empty;
            reference = String.Empty;
            description = String.Empty;
            
            this.sampleRate = sampleRate;
            AllocateActualValue();
        }

        public unsafe VariableDouble(int id, string name)
            : base()
        {
            this.id = id;
            this.name = name;
            reference = String.Empty;
            description = String.Empty;
            sampleRate = 1.0;
            AllocateActualValue();
        }
   
        public unsafe VariableDouble(int id, string name, double sampleRate)
            :base()
        {
            this.id = id;
            this.name = name;
            reference = String.Empty;
            description = String.Empty;
            this.sampleRate = sampleRate;
            AllocateActualValue();
        }

        public unsafe VariableDouble(int id, string name, string reference)
            : base()
        {
            this.id = id;
            this.name = name;
            this.reference = reference;
            description = String.Empty;
            sampleRate = 1.0;
            AllocateActualValue();
        }
   
        public unsafe VariableDouble(int id, string name, string reference, double sampleRate)
            :base()
        {
            this.id = id;
            this.name = name;
            this.reference = reference;
            description = String.Empty;
            this.sampleRate = sampleRate;
            AllocateActualValue();
        }

        private unsafe void AllocateActualValue()
        {
            // Eight bytes is the size of one double, and NaN marks a value that has not yet been
            // written.
            pMem = Marshal.AllocHGlobal(8);
            pActualValue = (double*)pMem.ToPointer();
            *pActualValue = Double.NaN;
         }   
   
        public override ElementType GetElementType()

        {
            return ElementType.OperandVariableDouble;
        }
   
        public int Id
        {
            get { return id; }
            set { id = value; }
        }
   
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string Reference
        {
            get { return reference; }
            set { reference = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }
   
        public double SampleRate
        {
            get { return sampleRate; }
            set { sampleRate = value; }
        }
   
        public unsafe double ActualValue
        {
            get { return *pActualValue; }
            set
            {
                *pActualValue = value;
            }
        }
   
        /// <summary>
        /// Reference is cleared only when disposing is true, since the finalizer path should not
        /// depend on other managed objects. The unmanaged block is freed on both paths, and the
        /// disposed flag makes any repeated call do nothing.
        /// </summary>
        protected unsafe void Dispose(bool disposing)
   
        {    
            if (!disposed)
            {
                if (disposing)
                {
                    Reference = null;
                }
                
                // deallocate memory
                if (this.pMem != IntPtr.Zero)
                {
                    this.pActualValue = null;
                    Marshal.FreeHGlobal(this.pMem);
                    this.pMem = IntPtr.Zero;
                }

                disposed = true;
            }
        }

        /// <summary>
        /// This runs only if Dispose() was never called, and it releases the unmanaged block
        /// without touching managed state.
        /// </summary>
        ~VariableDouble()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            // Suppressing finalization avoids a second, redundant pass through Dispose(false)
            // after an explicit dispose.
            GC.SuppressFinalize(this);
        }
    }
}
