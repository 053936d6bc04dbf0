/*
 * Declares the metadata every data object carries. Name, comment, unit and special task can be
 * read and set. Reference, storage rate information and count text are read only.
 */
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.DataPool
{
	/// <summary>
	/// Zusammenfassung für IDataObject.
	/// </summary>
	public interface IDataObject
	{
		string Name
		{
			get;
			set;
		}

		string Comment
		{
			get;
			set;
		}

		string Unit
		{
			get;
			set;
		}

		string Reference
		{
			get;
		}

		SpecialTask SpecialTask
		{
			get;
			set;
		}

        string StorageRateInfo
        {
            get;
        }

        string CountString
        {
            get;
        }
    }
}
