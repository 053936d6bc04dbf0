using System;

namespace CALVETIX.IPEmotion.Model
{
    /// <summary>
    /// Proeprty eines Knotens mit allen Informationen für die Anzeige.
    /// </summary>
    public class IpeMotionNodeProperty
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="fieldName">Feldname im Knoten</param>
        /// <param name="caption">Angezeigter Titel</param>
        /// <param name="description">Beschreibung der Property.</param>
        public IpeMotionNodeProperty(String fieldName,
                                          String caption,
                                          String description)
            : this(fieldName, fieldName, caption, description)
        {
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="name">Interner Name</param>
        /// <param name="fieldName">Feldname im Knoten</param>
        /// <param name="caption">Angezeigter Titel</param>
        /// <param name="description">Beschreibung der Property.</param>
        public IpeMotionNodeProperty(String name,
                                       String fieldName,
                                       String caption,
                                       String description)
        {
            // All other constructors end up here. The three-argument constructor passes fieldName
            // twice, so Name equals FieldName there. ControlType and Hidden keep their type
            // defaults unless a longer overload sets them.
            Name = name;
            FieldName = fieldName;
            Caption = caption;
            Description = description;
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="name">Interner Name</param>
        /// <param name="fieldName">Feldname im Knoten</param>
        /// <param name="caption">Angezeigter Titel</param>
        /// <param name="controlType">Type der Kontrollierung</param>
        /// <param name="description">Beschreibung der Property.</param>
        public IpeMotionNodeProperty(String name,
                                       String fieldName,
                                       String caption,
                                       String description,
                                       ControlType controlType)
            : this(name, fieldName, caption, description)
        {
            ControlType = controlType;
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="name">Interner Name</param>
        /// <param name="fieldName">Feldname im Knoten</param>
        /// <param name="caption">Angezeigter Titel</param>
        /// <param name="controlType">Type der Kontrollierung</param>
        /// <param name="description">Beschreibung der Property.</param>
        /// <param name="hidden">Wird die Property versteckt?</param>
        public IpeMotionNodeProperty(String name,
                                       String fieldName,
                                       String caption,
                                       String description,
                                       ControlType controlType,
                                       bool hidden)
            : this(name, fieldName, caption, description, controlType)
        {
            Hidden = hidden;
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="name">Interner Name</param>
        /// <param name="fieldName">Feldname im Knoten</param>
        /// <param name="caption">Angezeigter Titel</param>
        /// <param name="description">Beschreibung der Property.</param>
        /// <param name="hidden">Wird die Property versteckt?</param>
        public IpeMotionNodeProperty(String name,
                                       String fieldName,
                                       String caption,
                                       String description,
                                       bool hidden)
            : this(name, fieldName, caption, description)
        {
            // Same as the overload with controlType, except that ControlType keeps its default
            // value.
            Hidden = hidden;
        }

        /// <summary>
        /// Interner Name der Property.
        /// </summary>
        public String Name
        {
            get; set;
        }

        /// <summary>
        /// Feldname im Knoten
        /// </summary>
        public String FieldName
        {
            // FieldName addresses the value inside the node. Name is the key under which the
            // display settings are saved and read.
            get; set;
        }

        /// <summary>
        /// Angezeigte Description.
        /// </summary>
        public String Caption
        {
            get; set;
        }

        /// <summary>
        /// Beschreibung der Property im Knotenkontext.
        /// </summary>
        public String Description
        {
            get; set;
        }

        /// <summary>
        /// Setzt die Property auf Hidden.
        /// </summary>
        public bool Hidden
        {
            // Read from and written to the property set's settings file under the entry hidden.
            get; set;
        }

        /// <summary>
        /// Gibt den Controltyp an.
        /// </summary>
        public ControlType ControlType
        {
            get; set;
        }

        /// <summary>
        /// In the base class Setable always reads false and drops any assignment. Setting it on a
        /// plain property, as ReadFromFile does for every property, therefore has no effect. Only
        /// IpeMotionNodePropertySetable stores the value.
        /// </summary>
        public virtual bool Setable
        {
            get
            {
                return false;
            }
            set
            {
            }
        }
    }

    /// <summary>
    /// A property whose Setable flag is kept when assigned. WriteToFile recognizes it by this type.
    /// </summary>
    public class IpeMotionNodePropertySetable : IpeMotionNodeProperty
    {
        public IpeMotionNodePropertySetable(String fieldName,
                                                 String caption,
                                                 String description)
            : base(fieldName, caption, description)
        {
        }

        public IpeMotionNodePropertySetable(String name,
                                                  String fieldName,
                                                  String caption,
                                                  String description)
            : base(name, fieldName, caption, description)
        {
        }

        public IpeMotionNodePropertySetable(String name,
                                                  String fieldName,
                                                  String caption,
                                                  String description,
                                                  ControlType controlType)
            : base(name, fieldName, caption, description, controlType)
        {
        }

        public IpeMotionNodePropertySetable(String name,
                                                  String fieldName,
                                                  String caption,
                                                  String description,
                                                  ControlType controlType,
                                                  bool hidden)
            : base(name, fieldName, caption, description, controlType, hidden)
        {
        }

        public IpeMotionNodePropertySetable(String name,
                                                  String fieldName,
                                                  String caption,
                                                  String description, bool hidden)
            : base(name, fieldName, caption, description, hidden)
        {
        }

        /// <summary>
        /// An auto-property that actually keeps the value. It starts as false until it is set.
        /// </summary>
        public override bool Setable
        {
            get;
            set;
        }
    }
}
