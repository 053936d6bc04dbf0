using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Text;

using CALVETIX.IPEmotion.DataPool.Properties;
using CALVETIX.Shared;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.Base;


namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Realisiert einen Textvektor.
    /// </summary>
    public class TextVector : BlockVector, IList, ICollection, IEnumerable
    {
        private static Dictionary<string, string> commands;
        private static bool commandListInited = false;

        #region Konstruktoren
        /// <summary>
        /// Standardkonstruktor.
        /// </summary>
        public TextVector()
        {
            // Ist der Vektor nicht mit bekannter Länge initialisiert, 
            // so gibt es keinen Grund den valueStore als nicht veränderbar zu markieren,
            // da aus einem veränderbaren Store heraus wieder ein unveränderbarer gebildet
            // werden kann, um beispielsweise ein Mapping zum Disk herzustellen.
            valueStore = new ListBlockValueStore();
            dataFormatType = DataType.TEXT;
        }


        /// <summary>
        /// Konstruktor, mit dem viele Byte-Felder mit Größe 0 vorbelegt werden. Diese können mit GoTo bearbeitet werden.
        /// </summary>
        /// <param name="Count">Anzahl der Bytefelder</param>
        public TextVector(int Count)
        {
            valueStore = new ArrayBlockValueStore(Count);
            dataFormatType = DataType.TEXT;
        }

        /// <summary>
        /// Konstruktor bei dem die Datenvector im Speicher NICHT sicher liegt.
        /// </summary>
        /// <param name="Count">Anzahl der Bytefelder</param>
        /// <param name="DataStream">Wert Stream</param>
        /// <param name="elementSize">Größe der einzelenen Felder</param>
        public TextVector(int Count, System.IO.Stream DataStream, ushort elementSize, long offsetFirstElement, long offsetDeltaNextElement)
        {
            valueStore = new StreamBlockValueStore(Count, elementSize, offsetFirstElement, offsetDeltaNextElement, DataStream);
            dataFormatType = DataType.TEXT_FIXED;
        }

        /// <summary>
        /// Konstruktor für beliebigen Texttyp mit Übergabe des Speicherobjektes.
        /// </summary>
        /// <param name="dataType">Datentyp</param>
        /// <param name="valueStore">zu verwendendes Speicherobjekt</param>
        public TextVector(DataType dataType, BlockValueStore valueStore)
        {
            this.valueStore = valueStore;
            dataFormatType = dataType;
        }
        #endregion

        #region Datenzugriff

        /// <summary>
        /// Stellt indiziierten Lese-/Schreibzugriff zur Verfügung.
        /// </summary>
        public string this[int index]
        {
            [ToBeDone("JU", "FJ", "IndexOf('\0') kann -1 sein.")]
            get 
            {
                byte[] data = valueStore[index];
                if (data != null && data.Length > 0)
                {
                    // Text is stored as UTF-16LE bytes. Everything from the first null character
                    // on is dropped.
                    string tmp = Encoding.Unicode.GetString(valueStore[index]);
                    // Abschneiden eines abschliessenden Nullbytes.
                    if (tmp.LastIndexOf('\0') >= 0)
                        return tmp.Substring(0, tmp.IndexOf('\0'));
                    else
                        return tmp;
                }
                return string.Empty;
            }
            set
            {
                // When the store is read-only, it is swapped for a writable copy first. If no copy
                // can be made, the value is silently left as it was.
                if (!CanEditValues) return;
                if (valueStore.IsReadOnly)
                {
                    IBlockValueStore newValueStore = valueStore.CreateWritableInsertableCopy();
                    if (newValueStore != null)
                    {
                        valueStore = newValueStore;
                    }
                }
                if (!valueStore.IsReadOnly)
                {
                    ((IValueStore<byte[]>)valueStore)[index] = Encoding.Unicode.GetBytes(value);
                    // -->> Änderungen lokal publizieren
                    RegisterChangeForNotification(DataNode.Change.CreateForModification(new DataNode.DataModificationDetails(DataNode.DataModificationCategory.Editing, index, index)));

                    RecordSetValue("Item", new KeyValuePair<int, object>(index, value));
                }
            }
        }
        #endregion

        #region Modifikationsmethoden (New value or delete values)

        object System.Collections.IList.this[int index]
        {
            get
            {
                return this[index];
            }
            set
            {

                // A null value throws here.
                this[index] = value.ToString();
            }
        }


        /// <summary>
        /// Fügt einen neuen Wert an der Stelle Index ein.
        /// </summary>
        /// <param name="index">Einfügeindex</param>
        /// <param name="value">einzufügender Wert</param>
        public override void Insert(int index, object value)
        {
            if (!CanInsertDeleteValues) return;
            // A fixed-size store must first be replaced by an insertable copy. Without one, the
            // insert is silently dropped.
            if (valueStore.IsFixedSize)
            {
                IBlockValueStore newValueStore = valueStore.CreateWritableInsertableCopy();
                if (newValueStore != null)
                {
                    valueStore = newValueStore;
                }
            }
            if (!valueStore.IsFixedSize)
            {
                string tmp = value.ToString();
                // Byte arrays are decoded as UTF-16LE, so they are stored as given and not as
                // their type name.
                if (value is byte[])
                    tmp = Encoding.Unicode.GetString(value as byte[]);
                valueStore.Insert(index, System.Text.Encoding.Unicode.GetBytes(tmp));

                // -->> Änderungen lokal publizieren
                RegisterChangeForNotification(DataNode.Change.CreateForModification(new DataNode.DataModificationDetails(DataNode.DataModificationCategory.Insertion, index, index)));

                // The original value is recorded, not the converted string.
                RecordCommand("InsertValue", new object[] { index, value });
            }
        }

        /// <summary>
        /// Gibt den formatierten Wert für das angegebene Element des Vektors zurück.
        /// </summary>
        /// <param name="index">Index</param>
        /// <returns>Formatierter Wert</returns>
        public override string GetFormattedValue(int index)
        {
            if (IsNoValue(index))
            {
                return Resources.NO_VALUE;
            }

            return this[index];
        }

        #endregion // Modifikationsmethoden (New value or delete values)
        
        #region Schnittstelle ITextVector
        /// <summary>
        /// Bestimmt ob Editieren von Zeichenketten möglich ist
        /// </summary>
        public override bool CanEditValues
        {
            get
            {
                if (!valueStore.IsReadOnly ||
                    valueStore.CanCreateWritableInsertableCopy)
                {
                    // Einfügen und Editieren möglich
                    return true;
                }
                // Einfügen und Editieren nicht möglich
                return false;
            }
        }

        /// <summary>
        ///  Bestimmt ob Einfügen von Zeichenketten möglich ist
        /// </summary>
        public override bool CanInsertDeleteValues
        {
            get
            {
                // Insertion needs a store that is neither fixed-size nor read-only, unless a
                // writable copy can be made.
                if ((!valueStore.IsFixedSize &&
                     !valueStore.IsReadOnly) ||
                    valueStore.CanCreateWritableInsertableCopy)
                {
                    // Einfügen und Editieren möglich
                    return true;
                }
                // Einfügen und Editieren nicht möglich
                return false;
            }
        }
        #endregion

        #region Schnittstelle IElementStorage

        /// <summary>
        /// Erweitert den Vektor um die Länge 1 und fügt an Stelle "index" den Wert ein.
        /// </summary>
        /// <param name="index">interne Speicherposition, na welcher eingefügt werden soll</param>
        /// <param name="value">einzufügender Wert</param>
        public override void InsertAt(int index, object value)
        {
            Insert(index, value);
            // Insert only registers the change, and FireNodeChange then notifies listeners.
            FireNodeChange();
        }


        /// <summary>
        /// Gibt den Wert des Elementes mit dem übergebnen Index zurück.
        /// </summary>
        /// <param name="index">interner, nativer Index des zu löschenden Elementes</param>
        /// <returns>Wert des Elementes</returns>
        public override object GetValueObject(int index)
        {
            return this[index];
        }

        /// <summary>
        /// fügt einen Wert in den VALUE-Vektor an der stelle INDEX ein
        /// </summary>
        /// <param name="index">interner, nativer Index des zu löschenden Elementes</param>
        /// <param name="value">einzufügender Wert</param>
        public override void SetValueObject(int index, object value)
        {
            string tmp = value.ToString();
            if (value is byte[])
            {
                tmp = Encoding.Unicode.GetString(value as byte[]);
            }
            this[index] = tmp;
            FireNodeChange();
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Gibt das Symbol zu diesem Kanalsmit zurück.
        /// </summary>
        protected override Image DefaultSymbol
        {
            get { return CachedBitmapResources.TextChannel16; }
        }

        /// <summary>
        /// Alle von Element unterstützten und benötigten "Eigenschaften-Befehle":
        /// Dictionary(key=propertyName, value=command)
        /// </summary>
        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                // The static cache is built on first access from the base properties of the first
                // instance and then shared by every TextVector. The lazy setup has no locking.
                if (!commandListInited)
                {
                    commands = new Dictionary<string, string>(base.KnownProperties);
                    commands["SpecialTask"] = "";
                    commands["Item"] = "Item";
                    commandListInited = true;
                }
                return commands;
            }
        }

        #endregion // Overrides

        #region Script-Generierung und -Ausführung

        /// <summary>
        /// Gibt den VBScript-Pfad dieses Elementes relativ zu seinem Kontext zurück.
        /// (Nur das Element selbst, nicht sein Inhalt.)
        /// </summary>
        public override string HierarchieToScriptCode()
        {
            ScriptLanguage scriptLanguage = ScriptRecorder.Language;
            // Hierarchy paths are produced only for VBScript. Every other language gets an empty
            // string.
            switch (scriptLanguage)
            {
                case ScriptLanguage.VBScript:
                    if (DataGroup != null)
                    {
                        string hierarchyString = DataGroup.HierarchieToScriptCode();
                        if (string.IsNullOrEmpty(hierarchyString))
                        {
                            return string.Empty;
                        }

                        // Zählt die Anzahl der Textkanäle in der Datengruppe
                        int textSignalCounter = -1;
                        // Zählt die Anzahl der Textvektoren in der Datengruppe (analog zu textSignalCounter)
                        int textVectorCounter = -1;

                        foreach (var channel in DataGroup)
                        {
                            BlockSignal signal = channel as BlockSignal;
                            TextVector textVector = channel as TextVector;

                            if (signal != null)
                            {
                                if (signal.DataFormatType.IsText())
                                {
                                    // ein Text-Kanal gefunden!
                                    textSignalCounter++;
                                    // A text signal whose Y vector is this vector is addressed
                                    // through TextSignals, not as a standalone vector.
                                    if (signal.Y == this)
                                    {
                                        // Dieser Textkanal ist der der Text im angegebenen Index enthält
                                        return hierarchyString + ".TextSignals.Item(" + textSignalCounter + ").YVector";
                                    }
                                }
                            }
                            else if (textVector != null)
                            {
                                textVectorCounter++;
                                if (textVector == this)
                                {
                                    return hierarchyString + ".TextVectors.Item(" + textVectorCounter + ")";
                                }
                            }
                        }
                    }

                    break;
            }

            return String.Empty;
        }

        /// <summary>
        /// Gibt an, ob das Setzen von Eigenschaftswerten unterstützt wird.
        /// </summary>
        public override bool SupportsSetPropertyValue
        {
            get { return false; }
        }

        /// <summary>
        /// Gibt den VBScript-Code für einen Befehl zurück.
        /// </summary>
        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            switch (command)
            {
                case "InsertValue":
                    return "Call " + hier + ".InsertValue(" +
                                    ValueToVBScriptCode("", parameter[0]) + ", " +
                                    ValueToVBScriptCode("", parameter[1]) + ")";
                default:
                    return base.CommandToVBScriptCode(command, parameter, hier);
            }
        }

        #endregion // Script-Generierung und -Ausführung
    }
}
