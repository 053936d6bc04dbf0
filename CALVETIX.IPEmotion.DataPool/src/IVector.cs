/*
 * Declares the base contract for indexed data vectors. It covers count, per-index no-value checks,
 * binary and formatted element access, and untyped object get, set, insert and remove.
 * CanEditValues and CanInsertDeleteValues report on editing and on inserting or deleting.
 */
using CALVETIX.IPEmotion.Acquisition.Base;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.DataPool
{
    public interface IVector : IDataObject
    {
        int Count
        {
            get;
        }

        bool IsNoValueUsed
        {
            get;
        }

        bool IsNoValue(int index);

        DataType DataFormatType
        {
            get;
        }

        byte[] GetBinaryNoValueValue();

        byte[] GetBinaryElement(int index);

        string GetFormattedValue(int index);

        void Clear();

        bool CanEditValues
        {
            get;
        }

        bool CanInsertDeleteValues
        {
            get;
        }


        /// <summary>
        /// Takes the value as object, so the vector decides how to convert it.
        /// </summary>
        void InsertAt(int index, object value);

        void RemoveAt(int index);

        object GetValueObject(int index);

        void SetValueObject(int index, object value);

    }
}
