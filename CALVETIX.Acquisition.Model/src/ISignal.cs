using System;

using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;


namespace CALVETIX.Acquisition.Model
{
	/// <summary>
	/// Common signal contract: bit layout, data type, scaling, ranges and display settings.
	/// </summary>
	public interface ISignal : IParamObject
	{
        bool Active
        {
            get; 
            set;
        }
        
        int BitCount
        {
            get;
            set;
        }
        
        ByteOrder ByteOrder
        {
            get; 
            set;
        }
        
        string Comment
        {
            get; 
            set;
        }
        
        /// <summary>
        /// 64-bit mask, so up to 64 bits can be masked.
        /// </summary>
        ulong BitMask
        {
            get;
            set;
        }
        
        DataType DataType
        {
            get;
            set;
        }
        
        bool IsSigned
        {
            get; 
            set;
        } 

        /// <summary>
        /// Optional scaling; the Opt prefix marks it as possibly absent.
        /// </summary>
        IScaling OptScaling
        {
            get;
            set;
        }
        
        double PhysMax
        {
            get;
            set;
        }
        
        double PhysMin
        {
            get;
            set;
        }
        
        /// <summary>
        /// Start bit, read in the given ByteOrder.
        /// </summary>
        int StartBit
        {
            get; 
            set;
        }

		string Unit
		{
			get; 
			set;
		}

        /// <summary>
        /// Setter of Startvalue for Physical Range, for doubles. Co-setter of Endvalue 
        /// </summary>
        /// <param name="min">Startvalue of Physical Range</param>
        /// <param name="max">Endvalue of Physical Range</param>
        void SetPhysicalRange(double min, double max);

        /// <summary>
        /// Setter of Startvalue for Display Range, for doubles. Co-setter of Endvalue 
        /// </summary>
        /// <param name="min">Startvalue of Display Range</param>
        /// <param name="max">Endvalue of Display Range</param>
        void SetDisplayRange(double min, double max);

        /// <summary>
        /// If ≠0 number digits after the decimal point should be displayed
        /// </summary>
		int DigitsAfterDecimalPoint
		{
			get;
			set;
		}

        DataDirection DataDirection
        {
            get;
            set;
        }

		#region IEXOperator Overloads

        /// <summary>
        /// Sampling rate of the signal.
        /// </summary>
        double SamplingRate
        {
            get;
            set;
        }

		#endregion
	}
}
