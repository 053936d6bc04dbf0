using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Stellt ein BlockSignal (Blockmesskanal) als BlockSignal zur Verfügung. Die Werte beider Vektoren kommen
    /// jedoch nicht aus dem BlockSignal selbst, sondern aus einem anderen BlockSignal, auf welchen verlinkt wird 
    /// (unsichtbarer Inneren BlockSignal). Die Elemente des X-Vektors sind jedoch von dem X-Vektor des Inneren Blocks entliehen.
    /// </summary>
    public class IndirectIndexedBlockSignal : DataObject, IBlockSignal
    {

        protected readonly NumericVector vectorX;
        protected readonly BlockSignal block;
        protected readonly SearchType roundMode;

        public INumericVector X
        {
            get { return vectorX; }
        }
        public IBlockVector Y
        {
            get { return this; }
        }

        public BlockSignal InnerBlock{get{return block;}}


        /// <summary>
        /// Verschachtelung der Änderungen aus dem InnerBlock weiterleitung über die Hülle
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="changedEventArgs"></param>
        private void OnInnerBlockChanged(object sender, DataNode.ChangedEventArgs changedEventArgs)
        {
            // Every inner change is registered again on the wrapper itself, so listeners of this
            // signal see edits made to the inner block.
            foreach (DataNode.Change c in changedEventArgs.Changes)
                    RegisterChangeForNotification(c);
        }

        public override Image Symbol
        {
            get { return InnerBlock.Symbol; }
        }

        /// <summary>
        /// Freigabe unmanaged Ressourcen. Schedule Device Item zugriff freigeben
        /// </summary>
        /// <param name="disposing">disposing</param>
        protected override void Dispose(bool disposing)
        {
            // This runs before base disposal and whatever the value of disposing, so no later
            // inner change reaches a disposed wrapper.
            block.Changed -= OnInnerBlockChanged;
            base.Dispose(disposing);
        }

        internal IndirectIndexedBlockSignal(NumericVector x, BlockSignal block, bool round)
        {
            // When round is false, SearchType.Equals is passed. Which inner X values count as a
            // match in either mode is decided by IndexOf.
            roundMode = round ? SearchType.CrossingNearest : SearchType.Equals;
            vectorX = x;
            this.block = block;
            // DataGroup is copied once here; a later change of the inner block's group is not
            // followed.
            this.DataGroup = block.DataGroup;
            // The wrapper relays the inner block's changes, so this subscription must stay paired
            // with the unsubscribe in Dispose. Otherwise the inner block keeps a reference to the
            // wrapper through the handler.
            this.block.Changed += OnInnerBlockChanged;
        }

        internal IndirectIndexedBlockSignal(NumericVector x, BlockSignal block)
            : this(x, block, false)
        { 
        }
        /// <summary>
        /// -+ Weiterleitung einer Änderung. Wird vom Master Knoten angestossen.
        /// Für BlockSignal
        /// </summary>
        internal override void NotifyPendingChangesRecursively()
        {
            base.NotifyPendingChangesRecursively();
            // Pending changes of the inner block are pushed after the wrapper's own, since its
            // changes are relayed through this wrapper.
            InnerBlock.NotifyPendingChangesRecursively();
            
        }

        /// <summary>
        /// <see cref="DataNode.ModifiedEntitiesTypes"/>.
        /// </summary>
        internal protected override ModifiedEntityType ModifiedEntitiesTypes
        {
            get
            {
                // Both sets are combined, so a change in the inner block also shows the wrapper as
                // modified.
                return base.ModifiedEntitiesTypes | InnerBlock.ModifiedEntitiesTypes;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the change tracking is enabled or not.
        /// </summary>
        internal override bool IsChangeTrackingEnabled
        {
            set
            {
                base.IsChangeTrackingEnabled = value;
                                
                // Tracking is switched on both nodes to keep the wrapper and the inner block in
                // the same state.
                this.InnerBlock.IsChangeTrackingEnabled = value;
            }
        }

        /// <summary>
        /// Deletes all tracked changes. Can be used to set all detected changes to status unchanged.
        /// Only the own change set will be cleared; sub children have to be cleared explicitly if needed.
        /// </summary>
        public override void MarkAsUnmodified()
        {
            base.MarkAsUnmodified();
          
            // The inner block is reset as well, because its changes are reported through this
            // wrapper.
            this.InnerBlock.MarkAsUnmodified();

        }



        #region IBlockVector Members

        byte[] IBlockVector.this[int index]
        {
            get { return this[index]; }
        }
        #endregion

        #region IBlockSignal Members

        /// <summary>
        /// Absolute Pfad und Dateiname zur value store datei
        /// </summary>
        public string ValueStoreFile
        {
            get
            {
                return InnerBlock.Y.ValueStoreFile;
            }
        }

        /// <summary>
        /// Liefert die Bytes für den Eintrag index, dazu muss für den X der gesuchte Wert im Inneren X Vektor gesucht werden. 
        /// Ohne diese Suche (Indixierung) würde der Wert aus dem Index X für den Wert aus dem Index des inneren X verwendet werden.
        /// </summary>
        /// <param name="index">The 0 based index.</param>
        /// <returns>Die Bytes für den Eintrag index. Kann null sein, wenn ein non value vorliegt.</returns>
        public byte[] this[int index]
        {
            get
            {
                // Each outer index is resolved through its X value: X[index] is looked up in the
                // inner X vector using roundMode, and the inner sample found there is returned. A
                // result outside 0..InnerBlock.Count-1 means no inner sample matches, and the
                // entry reads as null. Example: outer X is [0, 0.5, 1] and inner X is [0, 1]; if
                // IndexOf finds no entry for 0.5, index 1 returns null, while indices 0 and 2
                // return inner samples 0 and 1.
                int innerIndexBeneathX = InnerBlock.X.IndexOf(X[index], roundMode);
                if (innerIndexBeneathX >= 0 && innerIndexBeneathX < InnerBlock.Count)
                    return InnerBlock[innerIndexBeneathX];
                else
                    return null;
            }
        }


        /// <summary>
        /// Get/Set the name of the signal
        /// </summary>
        public override string Name
        {
            get
            {
                return InnerBlock.Name;
            }
            set
            {
                // The name is stored on both objects, but the getter reads only the inner block,
                // so the inner name is the one shown.
                base.Name = value;
                InnerBlock.Name = value;
            }
        }

        /// <summary>
        /// Get the number of elements in the signal
        /// </summary>
        public int Count
        {
            get
            {
                // The signal has one entry per outer X value, whatever the inner block's count.
                // Entries without a matching inner X value read as no value.
                return vectorX.GetValueCount();
            }
        }

        /// <summary>
        /// Get number of elements in the signal
        /// </summary>
        /// <returns>number of element</returns>
        public int GetValueCount()
        {
            return Count;
        }

        /// <summary>
        /// Get/Set the comment of the signal
        /// </summary>
        public override string Comment
        {
            get
            {
                return InnerBlock.Comment;
            }
            set
            {
                // Comment, Unit, Reference, SpecialTask and ExtendedPhysicalDimension are written
                // to the inner block only. Setting them here changes the inner block for every
                // other user of it as well.
                InnerBlock.Comment = value;
            }
        }

        /// <summary>
        /// Liefert den formatierten Wert.
        /// </summary>
        /// <param name="index">The 0 based index.</param>
        /// <returns>Der formatierte Wert. NO_VALUE bei no value.</returns>
        public string GetFormattedValue(int index)
        {
            string nv = Properties.Resources.NO_VALUE;
            int innerIndexBeneathX = InnerBlock.X.IndexOf(X[index], roundMode);
            if (innerIndexBeneathX >= 0 && innerIndexBeneathX < InnerBlock.Count)
                nv = InnerBlock.GetFormattedValue(innerIndexBeneathX);
            return nv;
        }

        /// <summary>
        /// Determines whether this Signal carries a time or something else. 
        /// </summary>
        public bool IsTimeFormat
        {
            get { return InnerBlock.X.IsTimeFormat; }
        }

        /// <summary>
        /// Liefert true wenn es sich um ein relatives Freemat (Relative Sekunden) handelt. Ansonsten wird angenommen, dass es
        /// sich um ein absolutes Freemat handelt. This method is valid only if <see cref="IsTimeFormat"/> delivers true.
        /// </summary>
        public bool IsRelativeTime
        {
            get { return InnerBlock.X.IsRelativeTime; }
        }

        /// <summary>
        /// Get true when the signal is of kind implicit.
        /// </summary>
        public bool IsImplicit
        {
            // The signal always has an explicit X vector, so the implicit start and delta values
            // below are NaN.
            get { return false; }
        }

        /// <summary>
        /// Get the start value of an implicit signal. Make sure you know what you do! This might be NaN! 
        /// </summary>
        public double ImplicitStartValue
        {
            get { return double.NaN; }
        }

        /// <summary>
        /// Get the delta time value of an implicit signal. Make sure you know what you do! This might be NaN! 
        /// </summary>
        public double ImplicitDeltaValue
        {
            get { return double.NaN; }
        }



        /// <summary>
        /// Get or set the  physical unit of the signal.
        /// </summary>
        public override string Unit
        {
            get
            {
                return InnerBlock.Unit;
            }
            set
            {
                InnerBlock.Unit = value;
            }
        }

        /// <summary>
        /// Reference
        /// </summary>
        public override string Reference
        {
            get
            {
                return InnerBlock.Reference;
            }
            set
            {
                InnerBlock.Reference = value;
            }
        }

        /// <summary>
        /// Returns the value as DateTime, 
        /// only makes senes with absolute time axis.
        /// </summary>
        public DateTime GetValueAsDateTime(int index)
        {
            // The result is the inner X value at the matched index. With rounding it can differ
            // from the outer X[index]. MinValue stands for no match.
            DateTime valueAsDateTime = DateTime.MinValue;
            int innerIndexBeneathX = InnerBlock.X.IndexOf(X[index], roundMode );
            if (innerIndexBeneathX >=0 && innerIndexBeneathX < InnerBlock.Count)
                    valueAsDateTime = InnerBlock.X.GetValueAsDateTime(innerIndexBeneathX);
            return valueAsDateTime;
        }

        /// <summary>
        /// Returns the value as DateTime, 
        /// only makes senes with absolute time axis.
        /// </summary>
        public DateTime GetValueAsDisplayDateTime(int index)
        {
	        DateTime valueAsDisplayDateTime = DateTime.MinValue;
            int innerIndexBeneathX = InnerBlock.X.IndexOf(X[index], roundMode);
            if (innerIndexBeneathX >=0 && innerIndexBeneathX < InnerBlock.Count)
                        valueAsDisplayDateTime = InnerBlock.X.GetValueAsDisplayDateTime(innerIndexBeneathX);

	        return valueAsDisplayDateTime;
        }

        /// <summary>
        /// Returns the value as time span,
        /// only makes senes with relative time axis.
        /// </summary>
        public double GetValueAsRelativeSeconds(int index)
        {
            double valueAsRelativeSeconds = double.NaN;
            int innerIndexBeneathX = InnerBlock.X.IndexOf(X[index], roundMode);
            if (innerIndexBeneathX >=0 && innerIndexBeneathX < InnerBlock.Count)
                valueAsRelativeSeconds = InnerBlock.X.GetValueAsRelativeSeconds(innerIndexBeneathX);

            return valueAsRelativeSeconds;
        }

        /// <summary>
        /// Gibt den Null-Zeitpunkt einer relativen Zeitachse bzw. eines Vektors (z.B. Media Vektor) zurück.
        /// </summary>
        public DateTime RelativeTimeZeroPoint
        {
            get { return InnerBlock.X.RelativeTimeZeroPoint; }
        }

        /// <summary>
        /// Always true: no values are used by this signal.
        /// </summary>
        public bool IsNoValueUsed
        {
            // Always true, because indices without a matching inner sample are reported as no
            // value.
            get { return true; }
        }

        /// <summary>
        /// Überprüft den NoValue Wert an der angegebenen index-Position. 
        /// </summary>
        /// <param name="index">index</param>                
        /// <returns>true, for no value.</returns>
        public bool IsNoValue(int index)
        {
            int innerIndexBeneathX = InnerBlock.X.IndexOf(X[index], roundMode);
            if (innerIndexBeneathX >= 0 && innerIndexBeneathX < InnerBlock.Count)
                return InnerBlock.Y.IsNoValue(innerIndexBeneathX);
            return true;
        }

        #endregion

        #region IValueStore<byte[]> Members

        /// <summary>
        /// IValueStore
        /// </summary>
       DataType IVector.DataFormatType
        {
            get { return this.DataFormatType; }
        }

        /// <summary>
        /// Liefert den NoValue Wert.
        /// </summary>       
        /// <returns>NoValue Wert.</returns>
        public byte[] GetBinaryNoValueValue()
        {
            return InnerBlock.GetBinaryNoValueValue();
        }

        /// <summary>
        /// Return the internal representation of the value store.
        /// </summary>
        public DataType DataFormatType
        {
            get { return InnerBlock.DataFormatType; }
        }

        /// <summary>
        /// Indexzugriff auf den Messwert.
        /// </summary>
        /// <param name="index">Index.</param>
        /// <returns>Messwert.</returns>
        public byte[] GetBinaryElement(int index)
        {
            // For an unmatched index the default is the inner block's no-value pattern, or an
            // empty array when the inner block has none.
            byte[] element = GetBinaryNoValueValue() ?? new byte[0];
            int innerIndexBeneathX = InnerBlock.X.IndexOf(X[index], roundMode);
            if (innerIndexBeneathX >=0 && innerIndexBeneathX < InnerBlock.Count)
                element = InnerBlock.GetBinaryElement(innerIndexBeneathX);
            return element;
        }

        #endregion

        /// <summary>
        /// Removes all common values. Takes the no value value to setup a new empty signal.
        /// Retains the physical dimension settings and all other parameters are reseted.
        /// </summary>
        public override void Clear()
        {
        }


        /// <summary>
        /// Get or sets the special purpose data such as side channel data or ID signal
        /// </summary>
        public override SpecialTask SpecialTask
        {
            get
            {
                return InnerBlock.SpecialTask;
            }
            set
            {
                InnerBlock.SpecialTask = value;
            }
        }

        /// <summary>
        /// Gets a info about the storage rate.
        /// </summary>
        public override string StorageRateInfo
        {
            get
            {
                // The storage rate information comes from the outer X, while the values come from
                // the inner block.
                return X.StorageRateInfo;
            }
        }
        /// <summary>
        /// Get the Count as string
        /// </summary>
        public override string CountString
        {
           get
            {
                return Count.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Physical dimension as expended base phsicaldimension
        /// </summary>
        public override ExtendedPhysicalDimension ExtendedPhysicalDimension
        {
            get { return InnerBlock.ExtendedPhysicalDimension; }
            set { InnerBlock.ExtendedPhysicalDimension  = value; }
        }

        /// <summary>
        /// Liefert ob der Inhalt zurzeit geändert werden kann. Handelt es sich bspw. um eine BlockSignal->X Im vergleich
        /// zu einer RAW_DATA/BLOCK_DATA->Y besteht hier die Einschränkung des nicht editierbar Inhalts.
        /// </summary>
        public virtual bool CanEditValues
        {
            get { return InnerBlock.CanEditValues; }
        }

        /// <summary>
        /// Liefert ob das Einfügen einen Elements an einer beliebierigen Position möglich 
        /// 
        /// Einschränkungen sind im SampleStep oder VideoSignal implementiert
        /// </summary>
        public virtual bool CanInsertDeleteValues
        {
            get { return false; }
        }

        /// <summary>
        ///  Fügt ein Element an einer bestimmten Stelle ein 
        /// </summary>
        /// <param name="index">index</param>
        /// <param name="value">wert.</param>
        public virtual void InsertAt(int index, object value)
        {
            InnerBlock.InsertAt(index, value);
        }

        /// <summary>
        /// Löscht ein Element an einer bestimmten Stelle
        /// </summary>
        /// <param name="index">index</param>      
        public virtual void RemoveAt(int index)
        {
            InnerBlock.RemoveAt(index);
        }

        /// <summary>
        /// Liefert das Element an der Stelle index
        /// </summary>
        /// <param name="index">index</param> 
        /// <returns>Messwert bzw. Element</returns>
        public virtual object GetValueObject(int index)
        {
            return this[index];
        }

        /// <summary>
        /// Setzt eine Element an einer bestimmten Stelle
        /// </summary>
        /// <param name="index">index</param> 
        /// <param name="value">Messwert bzw. Element</param> 
        public virtual void SetValueObject(int index, object value)
        {
            // The value is written to the inner sample matched through X. An index without a match
            // is ignored.
            int innerIndexBeneathX = InnerBlock.X.IndexOf(X[index], roundMode);
            if (innerIndexBeneathX >=0 && innerIndexBeneathX < InnerBlock.Count)
                InnerBlock.SetValueObject(innerIndexBeneathX, value);
        }

        /// <summary>
        /// Gibt einen Skript-Code für die Sammlung von Objekten, die dem Signal zugeodnet sind, zurück.
        /// </summary>
        /// <returns></returns>
        public override string HierarchieToScriptCode()
        {
            return string.Empty;
        }

        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                // A new empty dictionary is returned on every call, so additions to it are not
                // kept.
                return new Dictionary<string, string>();
            }
        }

        /// <summary>
        /// Ruft Kommandos für skriptfähige Objekte auf.
        /// </summary>
        /// <param name="command">Kommanostring.</param>
        /// <param name="parameter">Kommandoparameter.</param>
        /// <param name="hierarchie">Knotenhierarchie.</param>
        protected override string CommandToVBScriptCode(string command, object[] parameter, string hierarchie)
        {
            return string.Empty;
        }
    }


    /// <summary>
    /// Besondererheit des IndirectIndexedMotionSignal ist Zugriff auf das Bild
    /// </summary>
    public class IndirectIndexedMotionSignal : IndirectIndexedBlockSignal
    {
        private readonly MotionVideoVector videoVector;

        internal IndirectIndexedMotionSignal(NumericVector x, BlockSignal block, bool round)
            : base(x, block, round)
        {
            // The inner Y must be a MotionVideoVector, because images are read from it directly at
            // the matched inner index.
            if ((block.Y is MotionVideoVector) == false)
                throw new ApplicationException("DataTpye not supported.");

            videoVector = (MotionVideoVector)block.Y;
        }

        internal IndirectIndexedMotionSignal(NumericVector x, BlockSignal block)
            : base(x, block)
        {
            if ((block.Y is MotionVideoVector) == false)
                throw new ApplicationException("DataTpye not supported.");

            videoVector = (MotionVideoVector)block.Y;
        }

        /// <summary>
        /// Bild am Index index.
        /// </summary>
        new public Image this[int index]
        {
            // new hides the byte[] indexer only when the static type is
            // IndirectIndexedMotionSignal. Through IndirectIndexedBlockSignal or IBlockVector, the
            // inherited byte[] indexer runs instead.
            get
            {
                Image image = null;
                int innerIndexBeneathX = InnerBlock.X.IndexOf(X[index], roundMode);
                if (innerIndexBeneathX >=0 && innerIndexBeneathX < InnerBlock.Count)
                        image = videoVector[innerIndexBeneathX];

                return image;
            }
        }
    }
}
