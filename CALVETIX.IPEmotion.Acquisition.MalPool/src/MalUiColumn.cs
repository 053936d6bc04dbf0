using System;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    /// Class defining a column for the configuration
    /// </summary>
    public class MalUiColumn : MalPoolObject
    {
        #region constants

        /// <summary>
        /// string for parameter caption
        /// </summary>
        public const string PARAMETER_CAPTION = "caption";
        /// <summary>
        /// string for parameter description
        /// </summary>
        public const string PARAMETER_DESCRIPTION = "description";
        /// <summary>
        /// string for parameter parameter
        /// </summary>
        public const string PARAMETER_PARAMETER = "parameter";
        /// <summary>
        /// string for parameter column data type
        /// </summary>
        public const string PARAMETER_COLUMN_DATA_TYPE = "columnDataType";
        /// <summary>
        /// string for parameter control type
        /// </summary>
        public const string PARAMETER_CONTROL_TYPE = "controlType";
        /// <summary>
        /// string for parameter width
        /// </summary>
        public const string PARAMETER_WIDTH = "width";
        /// <summary>
        /// string for parameter line count (For combobox)
        /// </summary>
        public const string PARAMETER_LINE_COUNT = "lineCount";
        /// <summary>
        /// string for parameter read only
        /// </summary>
        public const string PARAMETER_READ_ONLY = "readOnly";
        /// <summary>
        /// string for parameter visible
        /// </summary>
        public const string PARAMETER_VISIBLE = "visible";

        #endregion
        #region member data

        /// <summary>
        /// Equals true if column is global
        /// </summary>
        private readonly bool global;

        #endregion
        #region public fields

        /// <summary>
        /// Default line count
        /// </summary>
        public int defaultLineCount = 1;

        #endregion
        #region public constructors

        /// <summary>
        /// Constructs a new column
        /// </summary>
        public MalUiColumn()
        {
        }

        /// <summary>
        /// Constructs a new column
        /// </summary>
        /// <param name="global"> true if column is global</param>
        public MalUiColumn(bool global)
        {
            // Fixed at construction and not stored as a parameter, so it is not part of the
            // persisted values. The parameterless constructor leaves it false.
            this.global = global;
        }

        #endregion
        #region properties

        /// <summary>
        /// verify if column is global
        /// </summary>
        public bool Global
        {
            get
            {
                return global;
            }
        }

        /// <summary>
        /// caption property
        /// </summary>
        public string Caption
        {
            get
            {
                return GetValue(PARAMETER_CAPTION, string.Empty);
            }

            set
            {
                ChangeValue(PARAMETER_CAPTION, value);
            }
        }

        /// <summary>
        /// description property
        /// </summary>
        public string Description
        {
            get
            {
                return GetValue(PARAMETER_DESCRIPTION, string.Empty);
            }

            set
            {
                ChangeValue(PARAMETER_DESCRIPTION, value);
            }
        }

        /// <summary>
        /// Parameter property
        /// </summary>
        public string Parameter
        {
            get
            {
                return GetValue(PARAMETER_PARAMETER, string.Empty);
            }

            set
            {
                ChangeValue(PARAMETER_PARAMETER, value);
            }
        }

        /// <summary>
        /// Column data type. (See ColumnDataType)
        /// </summary>
        public ColumnDataType ColumnDataType
        {
            get
            {
                // An unset data type defaults to Object, and an unset control type defaults to
                // Edit.
                return GetValue(PARAMETER_COLUMN_DATA_TYPE, ColumnDataType.Object);
            }

            set
            {
                ChangeValue(PARAMETER_COLUMN_DATA_TYPE, value);
            }
        }

        /// <summary>
        /// Column control type. (See ColumnControlType)
        /// </summary>
        public ColumnControlType ControlType
        {
            get
            {
                return GetValue(PARAMETER_CONTROL_TYPE, ColumnControlType.Edit);
            }

            set
            {
                ChangeValue(PARAMETER_CONTROL_TYPE, value);
            }
        }

        /// <summary>
        /// verify if a display value is required for this control type
        /// </summary>
        public bool DisplayValueRequired
        {
            get
            {
                // Only edit and drop-edit columns need a display value. Every other control type
                // returns false.
                return ControlType == ColumnControlType.Edit || ControlType == ColumnControlType.DropEdit;
            }
        }

        /// <summary>
        /// Column width.
        /// </summary>
        public int Width
        {
            get
            {
                // An unset width defaults to 150, the same as the default X offset of input
                // controls.
                return GetValue(PARAMETER_WIDTH, 150);
            }

            set
            {
                ChangeValue(PARAMETER_WIDTH, value);
            }
        }

        /// <summary>
        /// Column Line count for multi-line edits. (default: 1)
        /// </summary>
        public int LineCount
        {
            get
            {
                return GetValue(PARAMETER_LINE_COUNT, defaultLineCount);
            }

            set
            {
                ChangeValue(PARAMETER_LINE_COUNT, value);
            }
        }

        /// <summary>
        /// Flag if this column is readonly.
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return GetValue(PARAMETER_READ_ONLY, false);
            }

            set
            {
                ChangeValue(PARAMETER_READ_ONLY, value);
            }
        }

        /// <summary>
        /// visible flag property
        /// </summary>
        public bool Visible
        {
            get
            {
                // An explicitly stored value always takes precedence over the structural default
                // below.
                if (HasValue(PARAMETER_VISIBLE))
                {
                    return (bool)GetValue(PARAMETER_VISIBLE);
                }
                
                // Without a stored value, a column is visible only when its great-grandparent is a
                // MalTemplate, for example template, then configuration node, then column list,
                // then column. Columns placed anywhere else default to hidden.
                return parent != null && parent.Parent != null && parent.Parent.Parent != null && 
                    parent.Parent.Parent is MalTemplate;
            }

            set
            {
                ChangeValue(PARAMETER_VISIBLE, value);
            }
        }

        /// <summary>
        /// Condition property
        /// </summary>
        public MalUiCondition UiCondition
        {
            // Reading this property on a column without a condition adds an empty one as a child
            // without calling SetModified.
            get
            {
                foreach (ParamObject pObj in ChildList)
                {
                    MalUiCondition malUiCondition = pObj as MalUiCondition;
                    if (malUiCondition != null)
                    {
                        return malUiCondition;
                    }
                }

                MalUiCondition newMalUiCondition = new MalUiCondition();
                childList.Add(newMalUiCondition);
                return newMalUiCondition;
            }

            set
            {
                // remove old condition
                if (UiCondition != null)
                {
                    childList.Remove(UiCondition);
                }

                // add new condition
                childList.Add(value);
                SetModified();
            }
        }

        #endregion
    }
}
