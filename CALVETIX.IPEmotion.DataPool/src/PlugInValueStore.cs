/*
 * Holds numeric channel samples of one value type and exposes them as doubles through indexers and
 * forward enumerators. An abstract base keeps the no-value marker, a reference count and disposal.
 * It hands every conversion between the stored type, double, long and bytes to a per-type
 * operation object, which it finds once by reflection. Four variants derive from it: a fixed
 * array, a growable list, a read-only linear sequence built from a start and an increment, and a
 * read-only view that decodes elements from a stream at fixed byte offsets. Each variant gives its
 * enumerator the data, the no-value settings and the shared operation, and no-value elements come
 * back as NaN.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using CALVETIX.Shared.Base.IO;

namespace CALVETIX.IPEmotion.DataPool
{
    #region NumericValueStore
    #region CLASS: NumericValueStore<T>
    /// <summary>
    /// Base class for numeric data storages. A numeric storage holds typical channel data (Irms, grad(temp) etc.)
    /// as well as free data (primitive arrays).
    /// It can be read and written only in the INumericValueStore-format. <br/>
    /// refer also: NumericValueStore
    /// </summary>
    /// <typeparam name="T">Type parameter for the value store type.</typeparam>
    public abstract class NumericValueStore<T> : INumericValueStore where T : struct, IEquatable<T>
    {
        /// <summary>
        /// Parameter specifies if a no value value is used for this storage.
        /// If false, the noValueValue will not be used.
        /// </summary>
        protected bool isNoValueUsed;

        #region members for no value values
        /// <summary>
        /// Reading the BinaryNoValueValue the storage is much faster than 
        /// reading the actual T-typed noValueValue.
        /// All operations on the NoValueValue are done on the binary level which reduces 
        /// type conversions needed (from T to binary and vica versa) a lot. <br/>
        /// refer also: BinaryNoValueValue
        /// </summary>
        protected byte[] binaryNoValueValue;
        /// <summary>
        /// The NoValueValue is provided here for internal use and should not be changed after initialisation.
        /// The actual NoValueValue is hold in the T-typed member noValueValue.
        /// </summary>
        protected T noValueValue;
        #endregion

        /// <summary>
        /// Type operation declaration. The type of this member depends on T.
        /// </summary>
        protected static IStoreTypeOperation<T> typeOperation;

        #region CONSTRUCTOR: NumericValueStore()
        /// <summary>
        /// Runs the lookup only while the static operation for this T is unset. A static field of a
        /// generic class exists once per closed type, so the result is shared by every store of the
        /// same T.
        /// </summary>
        protected NumericValueStore()
        {
            if (typeOperation == null)
            {
                Type valueType = typeof(T);
                // Builds the closed interface type, for example IStoreTypeOperation<byte> when T
                // is byte, to match against the interfaces of every type in this assembly.
                Type baseStoreType = typeof(IStoreTypeOperation<>).MakeGenericType(new Type[] { valueType });

                Type[] typeInAssembly = System.Reflection.Assembly.GetExecutingAssembly().GetTypes();
                Type valueStoreType = null;
                // Takes the first type found that implements the interface. The inner break only
                // leaves the interface loop, so the check below ends the outer scan.
                foreach (Type derivedFromNumericalValueStoreType in typeInAssembly)
                {
                    Type[] interfaceOfDeriveType = derivedFromNumericalValueStoreType.GetInterfaces();
                    foreach (Type derivedType in interfaceOfDeriveType)
                    {
                        if (derivedType.Equals(baseStoreType))
                        {
                            valueStoreType = derivedFromNumericalValueStoreType;
                            break;
                        }
                    }
                    if (valueStoreType != null)
                        break;
                }
                // If no type implements the interface, typeOperation stays null and every later
                // conversion call throws. The next parameterless construction then repeats the
                // scan.
                if (valueStoreType != null)
                    typeOperation = Activator.CreateInstance(valueStoreType) as IStoreTypeOperation<T>;
            }
        }
        #endregion

        #region CONSTRUCTOR: NumericValueStore(NumericValueStore<T> source)
        /// <summary>
        /// Copies only the no-value settings and does not run the reflection lookup. It relies on
        /// the operation set when the first store of this T was built.
        /// </summary>
        protected NumericValueStore(NumericValueStore<T> source)
        {
            noValueValue = source.noValueValue;
            binaryNoValueValue = source.binaryNoValueValue;

            isNoValueUsed = source.isNoValueUsed;
        }
        #endregion

        #region DESTRUCTOR: ~NumericValueStore()
        /// <summary>
        /// Finalizer path: clears the storage unless Dispose has already done so.
        /// </summary>
        ~NumericValueStore()
        {
            Dispose(false);
        }
        #endregion


        #region METHOD implementation from INumericStore & IndexedCollection
        #region PROPERTY: IsFixedSize
        public virtual bool IsFixedSize
        {
            get { return true; }
        }
        #endregion

        #region PROPERTY: IsReadOnly
        public virtual bool IsReadOnly
        {
            get { return false; }
        }
        #endregion

        #region METHOD: RemoveAt(int index)
        /// <summary>
        /// In the base, RemoveAt, Add and Insert throw. Only the list-based store overrides them,
        /// in line with IsFixedSize being true here.
        /// </summary>
        public virtual void RemoveAt(int index)
        {
            throw new Exception("The method or operation is not implemented.");
        }
        #endregion

        #region METHOD: Add
        public virtual void Add(T item)
        {
            throw new Exception("The method or operation is not implemented.");
        }
        #endregion

        #region METHOD: Insert(int index, T item)
        public virtual void Insert(int index, T item)
        {
            throw new Exception("The method or operation is not implemented.");
        }
        #endregion

        #region METHOD: ToList()
        /// <summary>
        /// Copies every element through the virtual indexer into a list sized to Count, so it works
        /// for every variant. For a stream store, each element is read from the stream and decoded.
        /// </summary>
        public virtual List<T> ToList()
        {
            int count = Count;
            var resultList = new List<T>(count);
            for (int i = 0; i < count; i++)
                resultList.Add(this[i]);
            return resultList;
        }
        #endregion

        #region PROPERTY: CanCreateWritableInsertableCopy
        public virtual bool CanCreateWritableInsertableCopy
        {
            get { return false; }
        }
        #endregion

        #region METHOD: CreateWritableInsertableCopy()
        /// <summary>
        /// By default no copy is made. The array and stream byte stores override this to return a
        /// list store.
        /// </summary>
        public virtual INumericValueStore CreateWritableInsertableCopy()
        {
            return null;
        }
        #endregion
        #endregion

        #region PROPERTY implementation of IValueStore
        #region double PROPERTY: IValueStore<double>.this[int index]
        /// <summary>
        /// Double view of the store: a value equal to the active no-value marker reads as NaN, and
        /// any other value goes through the type operation.
        /// </summary>
        double IValueStore<double>.this[int index]
        {
            get
            {
                T measuredValue = this[index];

                if (this.IsNoValue(measuredValue))
                    return Double.NaN;
                else
                    return typeOperation.ConvertStoreTypeToDouble(measuredValue);
            }
            set
            {
                // Writing NaN stores the marker. When no marker is in use, SetNoValue does nothing
                // and the element keeps its old value.
                if (Double.IsNaN(value))
                {
                    SetNoValue(index);
                }
                else
                {
                    // For byte stores the conversion rounds half up, so 41.5 becomes 42, and it
                    // throws for values outside 0..255.
                    this[index] = typeOperation.ConvertDoubleToStoreType(value);
                }
            }
        }
        #endregion
        #endregion

        #region METHOD Add and Insert for doubles
        /// <summary>
        /// Converts first and then calls the typed Add or Insert, so on fixed-size stores these
        /// throw just as the typed overloads do.
        /// </summary>
        public void Add(double item)
        {
            Add(typeOperation.ConvertDoubleToStoreType(item));
        }

        public void Insert(int index, double item)
        {
            Insert(index, typeOperation.ConvertDoubleToStoreType(item));
        }
        #endregion

        #region PROPERTY: IsImplicit
        public virtual bool IsImplicit
        {
            get { return false; }
        }
        #endregion

        #region METHOD: byte[] GetBinaryElement(int index)
        /// <summary>
        /// Returns the element as encoded by the type operation, for bytes a one-element array. The
        /// no-value marker is not translated here.
        /// </summary>
        public virtual byte[] GetBinaryElement(int index)
        {
            T measuredValue = this[index];
            return typeOperation.ConvertStoreTypeToBinary(measuredValue);
        }
        #endregion

        #region METHOD: ConvertValueOfElementTobinary
        /// <summary>
        /// Round-trips the double through the store type, so the bytes reflect any rounding the
        /// conversion applies.
        /// </summary>
        public virtual byte[] ConvertDoubleValueToBinaryElement(double value)
        {
            T measuredValue = typeOperation.ConvertDoubleToStoreType(value);
            return typeOperation.ConvertStoreTypeToBinary(measuredValue);
        }
        #endregion

        #region METHOD: SetBinaryElement(int index, byte[] binaryValue)
        public virtual void SetBinaryElement(int index, byte[] binaryValue)
        {
            this[index] = typeOperation.ConvertBinaryToStoreType(binaryValue);
        }
        #endregion

        #region METHOD: long GetDiscreteValue(int index)
        /// <summary>
        /// Integer access goes past both the double path and the no-value check.
        /// </summary>
        public virtual long GetDiscreteValue(int index)
        {
            return typeOperation.ConvertStoreTypeToLong(this[index]);
        }
        #endregion

        #region METHOD: SetDiscreteValue(int index, long discreteValue)
        public virtual void SetDiscreteValue(int index, long discreteValue)
        {
            this[index] = typeOperation.ConvertLongToStoreType(discreteValue);
        }
        #endregion

        #region METHODS to manipulate the NoValueValue and the NoValues
        /// <summary>
        /// Provides the state of the parameter isNoValueUsed
        /// </summary>
        public bool IsNoValueUsed { get { return isNoValueUsed; } }
        /// <summary>
        /// Read the value from the store at the specified index.
        /// Determines if it is a NoValue (true) or not (false).
        /// </summary>
        /// <param name="index">The index of the location to search.</param>
        public virtual bool IsNoValue(int index)
        {
            // When no marker is in use, no element counts as no-value, even one equal to the
            // noValueValue field.
            if (isNoValueUsed)
            {
                if (this[index].Equals(noValueValue))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Determines if the given value is a NoValue (true) or not (false).
        /// </summary>
        protected virtual bool IsNoValue(T value)
        {
            if (isNoValueUsed && value.Equals(noValueValue))
                return true;

            return false;
        }

        /// <summary>
        /// Sets the value store at the specified index to the current noValueValue.
        /// </summary>
        /// <param name="index">The index of the store location to manipulate.</param>
        public virtual void SetNoValue(int index)
        {
            // Does nothing when no marker is in use.
            if (isNoValueUsed)
            {
                this[index] = noValueValue;
            }
        }

        /// <summary>
        /// Null or empty input turns the marker off. Otherwise the bytes are decoded to T and a
        /// private copy is kept: the caller's array if its length matches the type size, else the
        /// re-encoded bytes. For byte, the input {7, 9} is decoded from its first byte and stored
        /// as {7}.
        /// </summary>
        public void SetBinaryNoValueValue(byte[] binaryNoValueValue)
        {
            if (binaryNoValueValue == null || binaryNoValueValue.Length == 0)
            {
                isNoValueUsed = false;
                this.binaryNoValueValue = null;
            }
            else
            {
                noValueValue = typeOperation.ConvertBinaryToStoreType(binaryNoValueValue);

                byte[] intrinsicBinaryNoValueValue = typeOperation.ConvertStoreTypeToBinary(noValueValue);
                int sizeType = intrinsicBinaryNoValueValue.Length;
                // Cloning keeps later changes to the caller's array from altering the stored
                // marker.
                if (sizeType == binaryNoValueValue.Length)
                    this.binaryNoValueValue = (byte[])binaryNoValueValue.Clone();
                else
                    this.binaryNoValueValue = (byte[])(intrinsicBinaryNoValueValue.Clone());

                isNoValueUsed = true;
            }
        }

        /// <summary>
        /// While a marker is in use this returns its stored bytes, otherwise the type's intrinsic
        /// default, which is null for byte. Enumerators check for null before decoding the result.
        /// </summary>
        public byte[] GetBinaryNoValueValue()
        {
            if (isNoValueUsed)
                return binaryNoValueValue;

            return typeOperation.IntrinsicBinaryNoValueValue;
        }

        /// <summary>
        /// Sets the marker from a double and turns it on. For byte, the double is rounded as in
        /// ConvertDoubleToStoreType.
        /// </summary>
        public void SetNoValueValue(double noValueValue)
        {
            this.noValueValue = typeOperation.ConvertDoubleToStoreType(noValueValue);
            binaryNoValueValue = typeOperation.ConvertStoreTypeToBinary(this.noValueValue);
            isNoValueUsed = true;
        }

        /// <summary>
        /// Converts the field even when no marker is in use. For a byte store whose marker was
        /// never set, this gives 0.
        /// </summary>
        public double GetNoValueValue()
        {
            return typeOperation.ConvertStoreTypeToDouble(noValueValue);
        }
        #endregion

        #region FUNCTION: ImplicitStartValue
        /// <summary>
        /// Provides the start value which is used for implicit valueStores.
        /// </summary>
        public virtual double ImplicitStartValue
        {
            // NaN means the store has no implicit start. Only the implicit store overrides this
            // and the delta below.
            get { return Double.NaN; }
        }
        #endregion

        #region FUNCTION: ImplicitDeltaValue
        /// <summary>
        /// Provides the delta value which is used for implicit valueStores.
        /// </summary>
        public virtual double ImplicitDeltaValue
        {
            get { return Double.NaN; }
        }
        #endregion

        #region PROPERTY IsBinaryConsistent
        public bool IsBinaryConsistent
        {
            get { return true; }
        }
        #endregion

        #region PROPERTY IsThreadedAccessQualified
        public virtual bool IsThreadedAccessQualified
        {
            get { return true; }
        }
        #endregion

        #region ElementSize
        /// <summary>
        /// Provides the size of the element in bytes.
        /// </summary>
        public virtual int ElementSize
        {
            // Taken from the type operation, which is 1 for byte. The stream store reports its
            // on-disk elementSize instead.
            get { return typeOperation.SizeOfStoreType(); }
        }
        #endregion

        #region ReferenceCounter
        /// <summary>
        /// Starts at 1, and the setter clamps anything at or below 1 to 1. Setting 0 or -3 yields
        /// 1, while 4 stays 4.
        /// </summary>
        private int referenceCounter = 1;
        public int ReferenceCounter
        {
            get { return referenceCounter; }
            set
            {
                if (value <= 1)
                    referenceCounter = 1;
                else
                    referenceCounter = value;
            }
        }
        #endregion

        #region METHOD: AbsoluteTimeCorrection(double correctionValue)
        /// <summary>
        /// Subtracts the correction from every element through a double round-trip. For byte, value
        /// 10 with correction 3 becomes 7, while value 2 would become -1 and the byte conversion
        /// throws. On stores whose setter ignores writes, nothing changes.
        /// </summary>
        public virtual void AbsoluteTimeCorrection(double correctionValue)
        {
            for (int index = 0; index < this.Count; index++)
            {
                double temp = typeOperation.ConvertStoreTypeToDouble(this[index]);
                temp -= correctionValue;
                this[index] = typeOperation.ConvertDoubleToStoreType(temp);
            }
        }
        #endregion

        #region METHOD: IsFullFileMapped
        public virtual bool IsFullFileMapped
        {
            get { return true; }
        }
        #endregion

        #region METHOD: IDisposable Members

        /// <summary>
        /// This flag lets Clear run at most once, whether Dispose is called again or the finalizer
        /// runs afterwards. The disposing argument does not change what is done.
        /// </summary>
        bool disposed = false;
        protected void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                this.Clear();
            }
            this.disposed = true;
        }

        #region METHOD: Dispose()
        public void Dispose()
        {
            Dispose(true);
            // Suppressing finalization after an explicit Dispose stops the finalizer from running
            // Dispose(false) later.
            GC.SuppressFinalize(this);
        }
        #endregion
        #endregion

        #region Methods to implement for abstract INumericValueStore
        /// <summary>
        /// Each storage variant supplies the count, element access, enumeration, cloning and
        /// clearing, and the members above are built on these.
        /// </summary>
        public abstract int Count { get; }

        public abstract IEnumerator GetEnumerator();

        public abstract IEnumerator GetEnumerator(int startIndex, int endIndex, int increment);

        public abstract T this[int index] { get; set; }

        public abstract INumericValueStore Clone();

        public abstract void Clear();
        #endregion
    }
    #endregion

    #region CLASS: NumericArrayValueStore<T>
    /// <summary>
    /// Specialized data storage holding numeric data of primitive value type.
    /// The values are held in an array.
    /// </summary>
    /// <typeparam name="T">Type parameter for the value store type.</typeparam>
    public abstract class NumericArrayValueStore<T> : NumericValueStore<T> where T : struct, IEquatable<T>
    {
        /// <summary>
        /// Backing array. Count reports its length, not the count field.
        /// </summary>
        private T[] valueArray = null;

        private int count;

        #region CONSTRUCTOR: NumericArrayValueStore(int count)
        /// <summary>
        /// Creates a zero-filled array of the given length.
        /// </summary>
        protected NumericArrayValueStore(int count)
        { 
            valueArray = new T[count];
            this.count = count;
        }
        #endregion

        #region CONSTRUCTOR: NumericArrayValueStore(NumericArrayValueStore<T> source)
        protected NumericArrayValueStore(NumericArrayValueStore<T> source) : base(source)
        {
            // Deep-copies the array so the clone and the source change independently. The no-value
            // settings come from the base copy constructor.
            this.valueArray = source.valueArray.Clone() as T[];
        }
        #endregion

        #region CONSTRUCTOR: NumericArrayValueStore(T[] values)
        /// <summary>
        /// Takes the caller's array by reference, so later writes by either side are shared.
        /// </summary>
        protected NumericArrayValueStore(T[] values)
        {
            this.valueArray = values;
        }
        #endregion

        #region METHOD: public ArrayNumericEnumerator NumericEnumerator
        /// <summary>
        /// Provides the array holding the values of the storage.
        /// </summary>
        internal T[] ValueArray
        {
            get { return valueArray; }
        }
        #endregion


        #region METHODS implementation for INumericValueStore
        #region METHOD GetEnumerator()
        public override IEnumerator GetEnumerator()
        {
            // Enumerates indices 0 to Length-1. For an empty array endIndex is -1, so the first
            // MoveNext returns false.
            return this.GetEnumerator(0, valueArray.Length - 1, 1);
        }
        #endregion

        #region METHOD GetEnumeratorsStartIndexEndIndexSkipToSkipEndIndexEndTo()
        public override IEnumerator GetEnumerator(int startIndex, int endIndex, int increment)
        {
            // The enumerator captures the current array reference. After Clear replaces it, an
            // existing enumerator still walks the old array.
            return new ArrayNumericEnumerator<T>(this, typeOperation, startIndex, endIndex, increment);
        }
        #endregion

        #region GET PROPERTY Count
        public override int Count
        {
            get { return valueArray.Length; }
        }
        #endregion

        #region GET/SET PROPERTY this[int index]
        /// <summary>
        /// Provides the value access at the selected index in the storage.
        /// </summary>
        public override T this[int index]
        {
            // Direct array access, so an out-of-range index throws IndexOutOfRangeException.
            get { return valueArray[index]; }
            set { valueArray[index] = value; }
        }
        #endregion

        #region METHOD: Clear()
        public override void Clear()
        {
            // Replaces the array with an empty one rather than zeroing it, so Count drops to 0.
            valueArray = new T[0];
        }
        #endregion

        #region METHOD: CanCreateWritableInsertableCopy
        public override bool CanCreateWritableInsertableCopy
        {
            get { return true; }
        }
        #endregion
        #endregion
    }

    /// <summary>
    /// Specialized data storage holding numeric data of byte value type.
    /// The values are held in a byte array.
    /// </summary>
    public class ArrayByteValueStore : NumericArrayValueStore<byte>
    {
        #region CONSTRUCTOR: ArrayByteValueStore(int count)
        public ArrayByteValueStore(int count) : base(count) { }
        #endregion

        #region CONSTRUCTOR: ArrayByteValueStore(ArrayByteValueStore source)
        public ArrayByteValueStore(ArrayByteValueStore source) : base(source) { }
        #endregion

        #region METHOD: public override INumericValueStore Clone()
        public override INumericValueStore Clone()
        {
            return new ArrayByteValueStore(this);
        }
        #endregion

        #region METHOD: CreateWritableInsertableCopy()
        public override INumericValueStore CreateWritableInsertableCopy()
        {
            // Builds a list store from this store's elements and no-value settings. Any exception
            // during the copy yields null instead of being thrown.
            try
            {
                if (!CanCreateWritableInsertableCopy)
                    return null;

                return new ListByteValueStore(this);
            }
            catch
            {
                return null;
            }
        }
        #endregion
    }
    #endregion

    #region CLASS: NumericListValueStore<T>
    /// <summary>
    /// Specialized data storage holding numeric data of primitive value type.
    /// The values are held in a list, so values can be added, inserted and removed.
    /// </summary>
    /// <typeparam name="T">Type parameter for the value store type.</typeparam>
    public abstract class NumericListValueStore<T> : NumericValueStore<T> where T : struct, IEquatable<T>
    {
        private List<T> valueList;

        #region CONSTRUCTOR: NumericListValueStore()
        protected NumericListValueStore()
        {
            valueList = new List<T>();
        }
        #endregion

        #region CONSTRUCTOR: NumericListValueStore(NumericListValueStore<T> source)
        protected NumericListValueStore(NumericListValueStore<T> source) : base(source)
        {
            // Copies the source list's elements into a new list, so the clone can grow or shrink
            // on its own.
            valueList = new List<T>(source.valueList.ToArray());
        }
        #endregion

        #region CONSTRUCTOR: NumericListValueStore(NumericValueStore<T> source)
        protected NumericListValueStore(NumericValueStore<T> source) : base(source)
        {
            // Accepts any store of the same T, such as an array or stream store, and copies its
            // elements through ToList along with its no-value settings.
            valueList = source.ToList();
        }
        #endregion

        internal List<T> ValueList
        {
            get { return valueList; }
        }

        #region METHODS implementation of INumericStore
        #region METHOD: Add(T item)
        public override void Add(T item)
        {
            valueList.Add(item);
        }
        #endregion

        #region METHOD: Clear()
        public override void Clear()
        {
            // The list is null only if construction failed before this field was assigned, and the
            // finalizer can still reach Clear in that case.
            if (valueList != null)
            {
                valueList.Clear();
            }
        }
        #endregion

        #region METHOD GetCount()
        public override int Count
        {
            get { return valueList.Count; }
        }
        #endregion

        #region METHOD GetEnumerator()
        public override IEnumerator GetEnumerator()
        {
            return this.GetEnumerator(0, valueList.Count - 1, 1);
        }
        #endregion

        #region METHOD: GetEnumerator(int startIndex, int endIndex, int skip)
        public override IEnumerator GetEnumerator(int startIndex, int endIndex, int increment)
        {
            // Unlike the array enumerator, this one clamps the range to the list's bounds and
            // reads the live list.
            return new ListNumericEnumerator<T>(this, typeOperation, startIndex, endIndex, increment);
        }
        #endregion

        #region METHOD: Insert(int index, T item)
        public override void Insert(int index, T item)
        {
            valueList.Insert(index, item);
        }
        #endregion

        #region METHOD: IsFixedSize
        public override bool IsFixedSize
        {
            get { return false; }
        }
        #endregion

        #region METHOD: RemoveAt(int index)
        public override void RemoveAt(int index)
        {
            valueList.RemoveAt(index);
        }
        #endregion

        #region PROPERTY: this[int index]
        public override T this[int index]
        {
            get { return valueList[index]; }
            set { valueList[index] = value; }
        }
        #endregion
        #endregion
    }

    /// <summary>
    /// Specialized data storage holding numeric data of byte value type.
    /// The values are held in a byte list.
    /// </summary>
    public class ListByteValueStore : NumericListValueStore<byte>
    {
        #region CONSTRUCTOR: ListByteValueStore()
        public ListByteValueStore() { }
        #endregion

        #region CONSTRUCTOR: ListByteValueStore(ListByteValueStore source)
        public ListByteValueStore(ListByteValueStore source) : base(source) { }
        #endregion

        #region CONSTRUCTOR: ListByteValueStore(NumericValueStore<byte> source)
        /// <summary>
        /// Used by CreateWritableInsertableCopy of the array and stream byte stores to turn a fixed
        /// store into one that supports Add, Insert and RemoveAt.
        /// </summary>
        public ListByteValueStore(NumericValueStore<byte> source) : base(source) { }
        #endregion

        #region METHOD: public override INumericValueStore Clone()
        public override INumericValueStore Clone()
        {
            return new ListByteValueStore(this);
        }
        #endregion
    }
    #endregion

    #region CLASS: ImplicitNumericValueStore<T>
    /// <summary>
    /// Specialized implicit data storage holding numeric data of primitive value type.
    /// The value is represented by an linear equation (y-intercept and an fixed value as slope).
    /// </summary>
    /// <typeparam name="T">Type parameter for the value store type.</typeparam>
    public abstract class ImplicitNumericValueStore<T> : NumericValueStore<T> where T : struct, IEquatable<T>
    {
        /// <summary>
        /// Element i is computed as start plus i times increment by the type operation; no values
        /// are stored.
        /// </summary>
        private T implicitStartValue;
        private T implicitIncrementValue;

        private int valueCount;

        #region CONSTRUCTOR: public ImplicitNumericValueStore(int valueCount, T implicitStartValue, T implicitIncrementValue)
        protected ImplicitNumericValueStore(int valueCount, T implicitStartValue, T implicitIncrementValue)
        {
            this.implicitStartValue = implicitStartValue;
            this.implicitIncrementValue = implicitIncrementValue;
            this.valueCount = valueCount;
        }
        #endregion

        #region CONSTRUCTOR: ImplicitNumericValueStore(ImplicitNumericStore<T> source)
        protected ImplicitNumericValueStore(ImplicitNumericValueStore<T> source) : base(source) 
        {
            this.implicitStartValue = source.implicitStartValue;
            this.implicitIncrementValue = source.implicitIncrementValue;
            this.valueCount = source.valueCount;
        }
        #endregion


        #region GET PROPERTIES FOR VALUES
        internal T ImplicitStartValueT
        {
            get { return implicitStartValue; }
        }
        internal T ImplicitIncrementValueT
        {
            get { return implicitIncrementValue; }
        }
        #endregion

        #region METHODS implementation for INumericValueStore
        #region METHOD GetEnumerator()
        public override IEnumerator GetEnumerator()
        {
            return this.GetEnumerator(0, valueCount - 1, 1);
        }
        #endregion

        #region METHOD GetEnumerator(StartIndex...)
        public override IEnumerator GetEnumerator(int startIndex, int endIndex, int increment)
        {
            return new ImplicitNumericEnumerator<T>(this, typeOperation, startIndex, endIndex, increment);
        }
        #endregion

        #region METHOD GetCount()
        public override int Count
        {
            get { return valueCount; }
        }
        #endregion

        #region METHOD IsReadOnly
        public override bool IsReadOnly
        {
            get { return true; }
        }
        #endregion

        #region METHOD: IsImplicit
        public override bool IsImplicit
        {
            get { return true; }
        }
        #endregion

        #region METHOD: GetIndex(int index)
        public override T this[int index]
        {
            get
            {
                // Checks the range itself because no array backs the values. After Clear, every
                // index fails.
                if (index < 0 || index >= this.valueCount)
                    throw new System.IndexOutOfRangeException();

                // For byte, start 10 and increment 3 give 22 for element 4. Results wrap modulo
                // 256 in the byte operation.
                return typeOperation.ImplicitCalculation(index, implicitStartValue, implicitIncrementValue);
            }
            // Writes are ignored, and the store reports IsReadOnly as true.
            set
            {

            }
        }
        #endregion

        #region METHOD implementation for IImplicitNumericValueStore<T>
        #region PROPERTY ImplicitStartValue
        public override double ImplicitStartValue
        {
            get { return typeOperation.ConvertStoreTypeToDouble(implicitStartValue); }
        }
        #endregion

        #region PROPERTY: ImplicitIncrementValue
        public override double ImplicitDeltaValue
        {
            get { return typeOperation.ConvertStoreTypeToDouble(implicitIncrementValue); }
        }
        #endregion

        #endregion

        #region METHOD: Clear()
        public override void Clear()
        {
            // Only the count is reset, so the store becomes empty while the start and increment
            // are kept.
            valueCount = 0;
        }
        #endregion

        #region METHOD: AbsoluteTimeCorrection(double correctionValue)
        /// <summary>
        /// Shifts the whole sequence by moving only the start. With start 10, increment 2 and
        /// correction 4, the start becomes 6 and element 3 becomes 12.
        /// </summary>
        public override void AbsoluteTimeCorrection(double correctionValue)
        {
            double temp = typeOperation.ConvertStoreTypeToDouble(implicitStartValue);
            temp -= correctionValue;
            implicitStartValue = typeOperation.ConvertDoubleToStoreType(temp);
        }
        #endregion
        #endregion
    }

    public class ImplicitByteValueStore : ImplicitNumericValueStore<byte>
    {
        #region CONSTRUCTOR: public ImplicitByteValueStore(int valueCount, byte implicitStartValue, byte implicitIncrementValue)
        public ImplicitByteValueStore(int valueCount, byte implicitStartValue, byte implicitIncrementValue) :
            base(valueCount, implicitStartValue, implicitIncrementValue)
        { }
        #endregion

        #region CONSTRUCTOR: ImplicitByteValueStore(ImplicitByteValueStore source)
        public ImplicitByteValueStore(ImplicitByteValueStore source) : base(source) { }
        #endregion

        #region METHOD: public override INumericValueStore Clone()
        public override INumericValueStore Clone()
        {
            return new ImplicitByteValueStore(this);
        }
        #endregion
    }
    #endregion

    #region CLASS: StreamNumericValueStore<T>
    /// <summary>
    /// Specialized memory stream based data storage holding numeric data of value type struct.
    /// This store can be a replacement for Arrays and Lists. <br/>
    /// Please refer to class NumericValueStore for further information.
    /// </summary>
    /// <typeparam name="T">Type parameter for the value store type.</typeparam>
    public abstract class StreamNumericValueStore<T> : NumericValueStore<T> where T : struct, IEquatable<T>
    {
        protected Stream dataStream;

        /// <summary>
        /// Number of bytes read per element, at most 8 so that it fits the 8-byte read buffers.
        /// </summary>
        private int elementSize;

        /// <summary>
        /// Element i starts at offsetFirstElement plus i times incrementNextElement, both counted
        /// in bytes from the start of the stream.
        /// </summary>
        protected long offsetFirstElement;
        protected long incrementNextElement;

        private int elementCount;

        /// <summary>
        /// Shift, mask and signBitMask go to the type operation to extract a value from a packed
        /// element. When all three are zero, the plain decoding path is chosen.
        /// </summary>
        private int shift;

        private ulong mask;

        private int sizeOfStoreType;
        /// <summary>
        /// Length captured at construction. The bounds checks use this snapshot, not the live
        /// stream length.
        /// </summary>
        private long streamLength;

        private ulong signBitMask;

        #region CONSTRUCTOR: StreamNumericValueStore(int valueCount, ushort elementSize, long offsetFirstElement, long offsetNextElement, ulong mask, int shift, ulong signBitMask, MemoryMappedFileStream dataStream)
        protected StreamNumericValueStore(int elementCount, ushort elementSize, long offsetFirstElement, long offsetDeltaNextElement, ulong mask, int shift, ulong signBitMask, Stream dataStream)
        {
            // Rejects elements wider than 8 bytes, the size of the buffers used by the indexer and
            // the enumerators.
            if (elementSize > 8)
                throw new System.ArgumentOutOfRangeException();

            this.elementCount = elementCount;
            this.elementSize = elementSize;
            this.offsetFirstElement = offsetFirstElement;
            this.incrementNextElement = offsetDeltaNextElement;
            this.mask = mask;
            this.shift = shift;
            this.signBitMask = signBitMask;
            this.dataStream = dataStream;

            // The implicit base constructor call runs first, so the reflected operation is already
            // looked up here.
            this.sizeOfStoreType = typeOperation.SizeOfStoreType();
            this.streamLength = 0;

            if (this.dataStream != null)
                this.streamLength = this.dataStream.Length;
        }
        #endregion

        #region CONSTRUCTOR: StreamNumericValueStore(StreamNumericValueStore<T> source)
        protected StreamNumericValueStore(StreamNumericValueStore<T> source)
            : base(source)
        {
            elementCount = source.elementCount;
            elementSize = source.elementSize;
            offsetFirstElement = source.offsetFirstElement;
            incrementNextElement = source.incrementNextElement;
            mask = source.mask;
            shift = source.shift;
            signBitMask = source.signBitMask;

            // Opens a new mapping of the source's file instead of reusing the source stream
            // object. The source stream must be a MemoryMappedFileStream, because its file name is
            // read from it.
            dataStream = FileReferenceHandler.Instance.CreateFileMapping((source.DataStream as MemoryMappedFileStream).FileName, true);
            sizeOfStoreType = typeOperation.SizeOfStoreType();
            streamLength = 0;

            if (dataStream != null)
                streamLength = dataStream.Length;
        }
        #endregion

        #region FUNCTION OffsetFirstElement
        public long OffsetFirstElement
        {
            get { return offsetFirstElement; }
        }
        #endregion

        #region FUNCTION IncrementNextElement
        public long IncrementNextElement
        {
            get { return incrementNextElement; }
        }
        #endregion

        #region FUNCTION DataStream
        public Stream DataStream
        {
            get { return this.dataStream; }
        }
        #endregion

        #region FUNCTION Mask
        public ulong Mask
        {
            get { return mask; }
        }
        #endregion

        #region FUNCTION Shift
        public int Shift
        {
            get { return shift; }
        }
        #endregion

        #region FUNCTION SignBitMask
        public ulong SignBitMask
        {
            get { return signBitMask; }
        }
        #endregion

        #region FUNCTION ElementSize
        public override int ElementSize
        {
            get { return elementSize; }
        }
        #endregion

        #region METHODS implementation for IReadNumericStore
        #region METHOD GetEnumerator()
        public override IEnumerator GetEnumerator()
        {
            return this.GetEnumerator(0, elementCount - 1, 1);
        }
        #endregion

        #region METHOD GetEnumerator(StartIndex...)
        public override IEnumerator GetEnumerator(int startIndex, int endIndex, int increment)
        {
            // Generic enumerator. StreamByteValueStore replaces it with its byte variant.
            return new StreamNumericValueStoreEnumerator<T>(this, typeOperation, startIndex, endIndex, increment);
        }
        #endregion

        #region METHOD GetCount()
        public override int Count
        {
            get { return elementCount; }
        }
        #endregion

        #region METHOD GetGetIsFixedSize()
        public override bool IsFixedSize
        {
            get { return true; }
        }
        #endregion

        #region METHOD IsReadOnly
        public override bool IsReadOnly
        {
            get { return true; }
        }
        #endregion

        #region METHOD: this[int index]
        public override T this[int index]
        {
            get
            {
                // Byte position of the element: first 16, increment 6 and index 3 give 34. The
                // read must also end inside the stream, so 34 plus elementSize may not exceed the
                // length snapshot.
                long index64 = offsetFirstElement + incrementNextElement * index;
                if (index < 0 || index >= elementCount || index64 + elementSize > streamLength)
                    throw new System.IndexOutOfRangeException();

                T value = noValueValue;
                // A new 8-byte buffer is allocated on each access. Only the first elementSize
                // bytes are filled, and the rest stay zero.
                byte[] elementBuffer = new byte[8];

                dataStream.Seek(index64, SeekOrigin.Begin);
                dataStream.Read(elementBuffer, 0, elementSize);

                // Decodes plainly when nothing needs masking and the element is no wider than T.
                // Otherwise the type operation extracts the value using the mask, the shift and
                // the sign mask.
                if ((mask == 0) && (shift == 0) && (signBitMask == 0) && (elementSize <= sizeOfStoreType))
                    value = typeOperation.ConvertBinaryToStoreType(elementBuffer);
                else
                    value = typeOperation.ConvertBinaryToStoreType(elementBuffer, mask, shift, signBitMask);

                return value;
            }
            // Writes are ignored; the stream store is read-only.
            set
            {

            }
        }
        #endregion
        #endregion

        #region METHOD: GetValueAsBinaryArray(int offset)
        /// <summary>
        /// On the plain path the raw element bytes are returned. Otherwise the value is decoded
        /// with mask and shift and re-encoded, so the result has the store type's size rather than
        /// elementSize.
        /// </summary>
        public override byte[] GetBinaryElement(int index)
        {
            long index64 = offsetFirstElement + incrementNextElement * index;
            if (index < 0 || index >= elementCount || index64 + elementSize > streamLength)
                throw new System.IndexOutOfRangeException();

            byte[] elementBuffer = new byte[elementSize];

            dataStream.Seek(index64, SeekOrigin.Begin);
            dataStream.Read(elementBuffer, 0, elementSize);

            if ((mask == 0) && (shift == 0) && (signBitMask == 0) && (elementSize <= sizeOfStoreType))
                return elementBuffer;

            T temp = typeOperation.ConvertBinaryToStoreType(elementBuffer, mask, shift, signBitMask);
            return typeOperation.ConvertStoreTypeToBinary(temp);
        }
        #endregion

        #region METHOD: Clear()
        public override void Clear()
        {
            // Sets the count to zero and releases the mapping through FileReferenceHandler. After
            // this the indexer throws for every index. A stream that is not memory-mapped is
            // passed on as null.
            elementCount = 0;
            if (dataStream != null)
            {
                FileReferenceHandler.Instance.CloseFileMapping(dataStream as MemoryMappedFileStream);
                dataStream = null;
            }
        }
        #endregion

        #region METHOD: IsThreadedAccessQualified
        public override bool IsThreadedAccessQualified
        {
            // True only for a fully mapped memory-mapped stream. Any other stream, or no stream
            // after Clear, reports false.
            get { return dataStream is MemoryMappedFileStream && ((dataStream as MemoryMappedFileStream).IsFullFileMapped == true); }
        }
        #endregion

        #region METHOD CanCreateWritableInsertableCopy
        public override bool CanCreateWritableInsertableCopy
        {
            get { return true; }
        }
        #endregion

        #region METHOD IsFullFileMapped
        public override bool IsFullFileMapped
        {
            get { return (dataStream as MemoryMappedFileStream == null) ? false : (dataStream as MemoryMappedFileStream).IsFullFileMapped; }
        }
        #endregion
    }

    /// <summary>
    /// Specialized data storage holding numeric data of byte value type.
    /// The values are read from a data stream.
    /// </summary>
    public class StreamByteValueStore : StreamNumericValueStore<byte>
    {
        #region CONSTRUCTOR: StreamByteValueStore(int valueCount, ushort elementSize, long offsetFirstElement, long offsetNextElement, ulong mask, int shift, MemoryMappedFileStream dataStream)
        public StreamByteValueStore(int elementCount, ushort elementSize, long offsetFirstElement, long offsetDeltaNextElement, ulong mask, int shift, ulong signBitMask, Stream dataStream) :
            base(elementCount, elementSize, offsetFirstElement, offsetDeltaNextElement, mask, shift, signBitMask, dataStream) { }
        #endregion

        #region CONSTRUCTOR: StreamByteValueStore(StreamByteValueStore source)
        public StreamByteValueStore(StreamByteValueStore source)
            : base(source)
        {
        }
        #endregion

        #region METHOD: public override INumericValueStore Clone()
        public override INumericValueStore Clone()
        {
            return new StreamByteValueStore(this);
        }
        #endregion

        #region METHODS: GetEnumerator(int startIndex, int endIndex, int skip)
        /// <summary>
        /// Provides an object where the numeric data of the byte storage can be read.
        /// </summary>
        public override IEnumerator GetEnumerator(int startIndex, int endIndex, int increment)
        {
            // Returns the byte-specialised enumerator, which reads single bytes directly when no
            // unpacking is needed.
            return new StreamByteValueStoreEnumerator(this, typeOperation, startIndex, endIndex, increment);
        }
        #endregion

        #region METHOD: CreateWritableInsertableCopy()
        public override INumericValueStore CreateWritableInsertableCopy()
        {
            // Reads every element from the stream into a list store. A failure on any read yields
            // null.
            try
            {
                if (!CanCreateWritableInsertableCopy)
                    return null;

                return new ListByteValueStore(this);
            }
            catch
            {
                return null;
            }
        }
        #endregion
    }
    #endregion

    #region CLASS: ArrayNumericStoreEnumerator<T>
    /// <summary>
    /// Forward enumerator over an index range with a stride. Reset puts the position one stride
    /// before startIndex, so the first MoveNext lands on it. With start 2, end 6 and increment 2 it
    /// visits 2, 4 and 6, and 8 ends it. The range is not clamped to the array.
    /// </summary>
    public class ArrayNumericEnumerator<T> : IEnumerator<double> where T : struct, IEquatable<T>
    {
        private int startIndex;
        private int endIndex;
        private int increment;

        protected int currentIndex;

        protected T[] dataSource;

        /// <summary>
        /// Static and reassigned by every constructor, so all enumerators of one T share the
        /// operation passed in last.
        /// </summary>
        protected static IStoreTypeOperation<T> typeOperation;

        protected T noValueValue;
        protected bool isNoValueUsed;

        #region CONSTRUCTOR: ArrayNumericEnumerator(NumericArrayValueStore<T> store, int startOffset, int endOffset, int skip)
        public ArrayNumericEnumerator(NumericArrayValueStore<T> store, IStoreTypeOperation<T> storeTypeOperation, int startIndex, int endIndex, int increment)
        {
            this.startIndex = startIndex;
            this.endIndex = endIndex;
            this.increment = increment;
            this.dataSource = store.ValueArray;
            typeOperation = storeTypeOperation;
            this.isNoValueUsed = store.IsNoValueUsed;
            // For a byte store without a marker this is null. noValueValue then stays 0, but it is
            // never compared because isNoValueUsed is false.
            byte[] binaryValue = store.GetBinaryNoValueValue();
            if (binaryValue != null)
            {
                this.noValueValue = typeOperation.ConvertBinaryToStoreType(store.GetBinaryNoValueValue());
            }
            Reset();
        }
        #endregion

        #region FUNCTION Current
        public virtual double Current
        {
            get
            {
                // Valid only after MoveNext has returned true. Before that, the position is one
                // stride before startIndex.
                T currentValue = dataSource[currentIndex];
                if (this.isNoValueUsed && currentValue.Equals(this.noValueValue))
                    return Double.NaN;

                return typeOperation.ConvertStoreTypeToDouble(currentValue);
            }
        }
        #endregion

        #region FUNCTION Dispose()
        public void Dispose()
        {
            //Nothing to do
        }
        #endregion

        #region FUNCTION Current
        object IEnumerator.Current
        {
            get { return this.Current; }
        }
        #endregion

        #region FUNCTION MoveNext()
        public bool MoveNext()
        {
            currentIndex += increment;

            // Assumes a positive increment, since only the upper end is tested.
            if (currentIndex > endIndex)
                return false;
            else
                return true;
        }
        #endregion

        #region FUNCTION Reset()
        public void Reset()
        {
            currentIndex = startIndex - increment;
        }
        #endregion
    }

    /// <summary>
    /// Specialized enumerator for typed store.
    /// It specialises the enumerator to Byte type so evaluations can be avoided.
    /// </summary>
    public class ArrayByteValueStoreEnumerator : ArrayNumericEnumerator<byte>
    {
        #region CONSTRUCTOR: ArrayByteValueStoreEnumerator(NumericArrayValueStore<byte> store, int startOffset, int endOffset, int skip)
        public ArrayByteValueStoreEnumerator(NumericArrayValueStore<byte> store, IStoreTypeOperation<byte> storeTypeOperation, int startIndex, int endIndex, int increment) : base(store, storeTypeOperation, startIndex, endIndex, increment) { }
        #endregion

        #region FUNCTION Current
        public override double Current
        {
            get
            {
                // Skips the type operation: a byte converts to double implicitly, and the marker
                // is compared with ==.
                byte currentValue = dataSource[currentIndex];
                if (this.isNoValueUsed && currentValue == this.noValueValue)
                    return Double.NaN;

                return currentValue;
            }
        }
        #endregion
    }
    #endregion

    #region CLASS: ListNumericStoreEnumerator

    public class ListNumericEnumerator<T> : IEnumerator<double> where T : struct, IEquatable<T>
    {
        private int startIndex;
        private int endIndex;
        private int increment;

        protected int currentIndex;

        protected List<T> dataSource;

        protected static IStoreTypeOperation<T> typeOperation;

        protected T implicitStartValue;

        protected T implicitIncrementValue;

        protected T noValueValue;
        protected bool isNoValueUsed;

        #region CONSTRUCTOR: ListNumericEnumerator(NumericListValueStore<T> store, int startOffset, int endOffset, int skip)
        public ListNumericEnumerator(NumericListValueStore<T> store, IStoreTypeOperation<T> storeTypeOperation, int startIndex, int endIndex, int increment)
        {
            // Clamps the range to the list's bounds at construction, so start -3 and end 99 on 10
            // elements become 0 and 9. Later size changes do not move these bounds.
            this.startIndex = Math.Max(startIndex, 0);
            this.endIndex = Math.Min(endIndex, store.Count - 1);
            this.increment = increment;
            this.dataSource = store.ValueList;
            // Overwrites the static operation shared by all list enumerators of this T.
            typeOperation = storeTypeOperation;
            this.isNoValueUsed = store.IsNoValueUsed;
            byte[] binaryValue = store.GetBinaryNoValueValue();
            if (binaryValue != null)
            {
                this.noValueValue = typeOperation.ConvertBinaryToStoreType(store.GetBinaryNoValueValue());
            }
            Reset();
        }
        #endregion

        #region FUNCTION Current
        public virtual double Current
        {
            get
            {
                // Reads the live list, so element changes made after construction are seen.
                T currentValue = dataSource[currentIndex];
                if (this.isNoValueUsed && currentValue.Equals(this.noValueValue))
                    return Double.NaN;

                return typeOperation.ConvertStoreTypeToDouble(currentValue);
            }
        }
        #endregion

        #region FUNCTION Dispose()
        public void Dispose()
        {
            //Nothing to do
        }
        #endregion

        #region FUNCTION Current
        object IEnumerator.Current
        {
            get { return this.Current; }
        }
        #endregion

        #region FUNCTION MoveNext()
        public bool MoveNext()
        {
            currentIndex += increment;

            if (currentIndex > endIndex)
                return false;
            else
                return true;
        }
        #endregion

        #region FUNCTION Reset()
        public void Reset()
        {
            currentIndex = startIndex - increment;
        }
        #endregion
    }


    /// <summary>
    /// Specialized enumerator for typed store.
    /// It specialises the enumerator to Byte type so evaluations can be avoided.
    /// </summary>
    public class ListByteValueStoreEnumerator : ListNumericEnumerator<byte>
    {
        #region CONSTRUCTOR: ListByteValueStorEnumerator(NumericListValueStore<byte> store, int startOffset, int endOffset, int skip)
        public ListByteValueStoreEnumerator(NumericListValueStore<byte> store, IStoreTypeOperation<byte> storeTypeOperation, int startIndex, int endIndex, int increment) : base(store, storeTypeOperation, startIndex, endIndex, increment) { }
        #endregion

        #region FUNCTION Current
        public override double Current
        {
            get
            {
                // Same shortcut as the array byte enumerator: no operation call, just an implicit
                // byte-to-double conversion.
                byte currentValue = dataSource[currentIndex];
                if (this.isNoValueUsed && currentValue == this.noValueValue)
                    return Double.NaN;

                return currentValue;
            }
        }
        #endregion
    }
    #endregion

    #region CLASS StreamNumericStoreEnumerator

    #region PARTIALCLASS: StreamNumericStoreEnumerator

    /// <summary>
    /// Walks a stream store by byte offset instead of by index, reading the element at the current
    /// offset each time Current is read.
    /// </summary>
    public class StreamNumericValueStoreEnumerator<T> : IEnumerator<double> where T : struct, IEquatable<T>
    {
        protected MemoryMappedFileStream dataSource;

        protected long offsetFirstElement;
        protected long currentOffset;

        protected long incrementNextElement;

        protected long maxOffset;

        protected byte[] elementBuffer = new byte[8];

        protected int elementSize;

        protected bool isDirectReadPossible;

        /// <summary>
        /// Operation handle for conversion to double
        /// </summary>
        protected static IStoreTypeOperation<T> typeOperation;

        protected ulong mask;

        #region MEMBER: shift
        protected int shift;
        #endregion

        #region MEMBER: signBitMask
        protected ulong signBitMask;
        #endregion

        #region MEMBER: noValueValue
        protected T noValueValue;
        #endregion

        #region MEMBER: isNoValueUsed
        protected bool isNoValueUsed;
        #endregion

        #region CONSTRUCTOR: StreamNumericStoreEnumerator(MemoryMappedFileStream dataSource, int startOffset, int endOffset, int skip)
        public StreamNumericValueStoreEnumerator(StreamNumericValueStore<T> store, IStoreTypeOperation<T> storeTypeOperation, int startIndex, int endIndex, int increment)
        {
            StreamNumericValueStoreEnumerator<T>.typeOperation = storeTypeOperation;
            // Precomputes byte positions. Store first offset 16, increment 6, startIndex 2 and
            // increment 1 give a first offset of 28 and a step of 6.
            this.offsetFirstElement = store.OffsetFirstElement + startIndex * store.IncrementNextElement;
            this.incrementNextElement = store.IncrementNextElement * increment;
            this.elementSize = store.ElementSize;

            this.mask = store.Mask;
            this.shift = store.Shift;
            this.signBitMask = store.SignBitMask;

            // Requires a MemoryMappedFileStream; any other stream type makes this cast throw.
            this.dataSource = (MemoryMappedFileStream)store.DataStream;
            // Last permitted offset, limited so that a whole element still fits in the stream.
            // With endIndex 5 in the example above the limit is 46, so offsets 28, 34, 40 and 46
            // are visited.
            this.maxOffset = Math.Min(store.OffsetFirstElement + endIndex * store.IncrementNextElement, dataSource.Length - elementSize);
            // Direct decoding requires no masking and an element at least as wide as T.
            this.isDirectReadPossible = (elementSize >= storeTypeOperation.SizeOfStoreType()) && (mask == 0) && (shift == 0) && (signBitMask == 0);
            this.isNoValueUsed = store.IsNoValueUsed;
            byte[] binaryValue = store.GetBinaryNoValueValue();
            if (binaryValue != null)
            {
                this.noValueValue = typeOperation.ConvertBinaryToStoreType(store.GetBinaryNoValueValue());
            }

            Reset();
        }
        #endregion

        #region FUNCTION Current
        public virtual double Current
        {
            get
            {
                // Reads the stream into the shared 8-byte buffer on every access, so reading
                // Current twice reads the stream twice.
                dataSource.Read(currentOffset, elementBuffer, elementSize);

                T currentValue;
                if (isDirectReadPossible)
                {
                    currentValue = typeOperation.ConvertBinaryToStoreType(elementBuffer);
                }
                else
                {
                    currentValue = typeOperation.ConvertBinaryToStoreType(elementBuffer, mask, shift, signBitMask);
                }

                if (this.isNoValueUsed && currentValue.Equals(this.noValueValue))
                    return Double.NaN;

                return typeOperation.ConvertStoreTypeToDouble(currentValue);
            }
        }
        #endregion

        #region FUNCTION Dispose()
        public void Dispose()
        {
            //Nothing to do
        }
        #endregion

        #region FUNCTION Current
        object IEnumerator.Current
        {
            get { return this.Current; }
        }
        #endregion

        #region FUNCTION MoveNext()
        public bool MoveNext()
        {
            currentOffset += incrementNextElement;

            // Ends once the offset passes maxOffset, so offsets beyond the end index, or too close
            // to the stream end, are never read.
            if (currentOffset > maxOffset)
                return false;

            return true;
        }
        #endregion

        #region FUNCTION Reset()
        public void Reset()
        {
            currentOffset = offsetFirstElement - incrementNextElement;
        }
        #endregion
    }

    #region CLASS: StreamByteValueStoreEnumerator
    /// <summary>
    /// Specialized enumerator for typed store.
    /// It specialises the enumerator to Byte type so evaluations can be avoided.
    /// </summary>
    public class StreamByteValueStoreEnumerator : StreamNumericValueStoreEnumerator<byte>
    {
        #region CONSTRUCTOR: StreamByteValueStoreEnumerator(MemoryMappedFileStream dataSource, int startOffset, int endOffset, int skip)
        public StreamByteValueStoreEnumerator(StreamNumericValueStore<byte> store, IStoreTypeOperation<byte> storeTypeOperation, int startIndex, int endIndex, int increment) :
            base(store, storeTypeOperation, startIndex, endIndex, increment) { }
        #endregion

        public override double Current
        {
            get
            {
                // With direct reading, one byte is fetched at the offset, with no buffer and no
                // operation. If elementSize is larger, only its first byte is used.
                if (isDirectReadPossible)
                {
                    byte currentValue = dataSource.ReadByte(currentOffset);

                    if (this.isNoValueUsed && currentValue == this.noValueValue)
                        return Double.NaN;

                    return currentValue;
                }
                else
                    return base.Current;
            }
        }
    }
    #endregion
    #endregion
    #endregion

    #region STRUCT ByteStoreOperation
    /// <summary>
    /// Byte conversions for the byte stores and enumerators. Being a struct, it is created boxed
    /// when the store base instantiates it through Activator.
    /// </summary>
    public struct ByteStoreOperation : IStoreTypeOperation<byte>
    {
        public byte[] ConvertStoreTypeToBinary(byte value)
        {
            // Each call allocates a new one-byte array.
            return new byte[] { value };
        }

        public byte ConvertBinaryToStoreType(byte[] value)
        {
            // Uses only the first byte: longer input is ignored, and empty input throws.
            return value[0];
        }

        public unsafe byte ConvertBinaryToStoreType(byte[] value, ulong mask, int shift, ulong signBitMask)
        {
            // Pins the buffer so its address can be passed to ValueStoreHelper.Transform. The
            // signBitMask argument is not passed on, 0 goes in its place, and the result is
            // truncated to a byte.
            fixed (byte* sourceDataPtr = &value[0])
            {
                return (byte)ValueStoreHelper.Transform(sourceDataPtr, mask, shift, 0);
            }
        }

        public byte ConvertDoubleToStoreType(double value)
        {
            // Rounds half up, so 41.5 gives 42 and 41.49 gives 41. Results outside 0..255, and
            // NaN, make Convert.ToByte throw OverflowException.
            return Convert.ToByte(Math.Floor(value + 0.5));
        }

        public byte ConvertLongToStoreType(long value)
        {
            // In an unchecked context this keeps only the low 8 bits, so 300 becomes 44 and -1
            // becomes 255, with no range check.
            return (byte)value;
        }

        public double ConvertStoreTypeToDouble(byte value)
        {
            return value;
        }

        public long ConvertStoreTypeToLong(byte value)
        {
            return value;
        }

        /// <summary>
        /// Provides the type value.
        /// Size of byte is always 1.
        /// </summary>
        public int SizeOfStoreType()
        {
            return 1;
        }

        public byte ImplicitCalculation(int index, byte baseValue, byte incrementValue)
        {
            // Computed in int and then truncated, so it wraps: base 250, increment 3 and index 3
            // give 259, which becomes 3.
            return (byte)(baseValue + index * incrementValue);
        }

        #region PROPERTY: byte[] IntrinsicBinaryNoValueValue
        public byte[] IntrinsicBinaryNoValueValue
        {
            // Null means byte has no built-in marker, so a byte store without a marker reports
            // null marker bytes.
            get { return null; }
        }
        #endregion
    }
    #endregion
    #endregion
}
