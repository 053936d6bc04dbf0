namespace CALVETIX.Bootstrapper
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using MSBA = Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.5.2.19110")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.installer.example/Bootstrapper.xsd")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class FeatureType : System.ComponentModel.INotifyPropertyChanged, IDetailsHtmlPage
    {
        
        private string displayNameField;
        
        private string detailsHtmlPageField;
        
        private string activeConditionField;
        
        private int installationDurationInMinutesField;
        
        private System.Collections.Generic.List<FeatureType> featuresField;
        
        private string nameField;
        
        private bool visibleField;
        
        private bool requiredField;
        
        private bool includeInTypicalInstallField;

        public FeatureType()
        {
            this.featuresField = new System.Collections.Generic.List<FeatureType>();
            this.activeConditionField = "";
            this.installationDurationInMinutesField = 0;
            this.visibleField = true;
            this.requiredField = false;
            this.includeInTypicalInstallField = false;
        }
        
        /// <remarks/>
        public string DisplayName {
            get {
                return this.displayNameField;
            }
            set {
                this.displayNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="anyURI")]
        public string DetailsHtmlPage {
            get {
                return this.detailsHtmlPageField;
            }
            set {
                this.detailsHtmlPageField = value;
            }
        }
        
        /// <remarks/>
        [System.ComponentModel.DefaultValueAttribute("")]
        public string ActiveCondition {
            get {
                return this.activeConditionField;
            }
            set {
                this.activeConditionField = value;
            }
        }
        
        /// <remarks/>
        [System.ComponentModel.DefaultValueAttribute(0)]
        public int InstallationDurationInMinutes {
            get {
                return this.installationDurationInMinutesField;
            }
            set {
                this.installationDurationInMinutesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Feature", IsNullable=false)]
        public System.Collections.Generic.List<FeatureType> Features {
            get {
                return this.featuresField;
            }
            set {
                this.featuresField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool Visible {
            get {
                return this.visibleField;
            }
            set {
                this.visibleField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool Required {
            get {
                return this.requiredField;
            }
            set {
                this.requiredField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool IncludeInTypicalInstall {
            get {
                return this.includeInTypicalInstallField;
            }
            set {
                this.includeInTypicalInstallField = value;
            }
        }

        private static System.Xml.Serialization.XmlSerializer serializer;
        
        private static System.Xml.Serialization.XmlSerializer Serializer {
            get {
                if ((serializer == null)) {
                    serializer = new System.Xml.Serialization.XmlSerializer(typeof(FeatureType));
                }
                return serializer;
            }
        }
        
        #region Serialize/Deserialize
        /// <summary>
        /// Serializes current FeatureType object into an XML document
        /// </summary>
        /// <returns>string XML value</returns>
        public virtual string Serialize() {
            System.IO.StreamReader streamReader = null;
            System.IO.MemoryStream memoryStream = null;
            try {
                memoryStream = new System.IO.MemoryStream();
                Serializer.Serialize(memoryStream, this);
                memoryStream.Seek(0, System.IO.SeekOrigin.Begin);
                streamReader = new System.IO.StreamReader(memoryStream);
                return streamReader.ReadToEnd();
            }
            finally {
                if ((streamReader != null)) {
                    streamReader.Dispose();
                }
                if ((memoryStream != null)) {
                    memoryStream.Dispose();
                }
            }
        }
        
        /// <summary>
        /// Deserializes workflow markup into an FeatureType object
        /// </summary>
        /// <returns></returns>
        public static bool Deserialize(string xml, out FeatureType obj, out System.Exception exception) {
            exception = null;
            obj = null;
            try {
                obj = Deserialize(xml);
                return true;
            }
            catch (System.Exception ex) {
                exception = ex;
                return false;
            }
        }
        
        public static bool Deserialize(string xml, out FeatureType obj) {
            System.Exception exception = null;
            return Deserialize(xml, out obj, out exception);
        }
        
        public static FeatureType Deserialize(string xml) {
            System.IO.StringReader stringReader = null;
            try {
                stringReader = new System.IO.StringReader(xml);
                return ((FeatureType)(Serializer.Deserialize(System.Xml.XmlReader.Create(stringReader))));
            }
            finally {
                if ((stringReader != null)) {
                    stringReader.Dispose();
                }
            }
        }

        /// <summary>
        /// Deserializes workflow markup into an FeatureType object
        /// </summary>
        /// <param name="s">Stream to read the XML document from.</param>
        /// <returns>Returns a new FeatureType object</returns>
        public static FeatureType Deserialize(System.IO.Stream s) {
            return ((FeatureType)(Serializer.Deserialize(s)));
        }
        
        /// <summary>
        /// Serializes current FeatureType object into file
        /// </summary>
        /// <param name="fileName">full path of outupt xml file</param>
        /// <param name="exception">output Exception value if failed</param>
        /// <returns>true if can serialize and save into file; otherwise, false</returns>
        public virtual bool SaveToFile(string fileName, out System.Exception exception) {
            exception = null;
            try {
                SaveToFile(fileName);
                return true;
            }
            catch (System.Exception e) {
                exception = e;
                return false;
            }
        }

        /// <summary>
        /// Serializes current FeatureType object into file
        /// </summary>
        /// <param name="fileName">Name of the file</param>
        public virtual void SaveToFile(string fileName) {
            System.IO.StreamWriter sw = null;
            try {
                string xmlString = Serialize();
                System.IO.FileInfo xmlFile = new System.IO.FileInfo(fileName);
                sw = xmlFile.CreateText();
                sw.WriteLine(xmlString);
                sw.Close();
            }
            finally {
                if ((sw != null)) {
                    sw.Dispose();
                }
            }
        }

        /// <summary>
        /// Deserializes xml markup from file into an FeatureType object
        /// </summary>
        /// <param name="fileName">string xml file to load and deserialize</param>
        /// <param name="obj">Output FeatureType object</param>
        /// <param name="exception">output Exception value if deserialize failed</param>
        /// <returns>true if this XmlSerializer can deserialize the object; otherwise, false</returns>
        public static bool LoadFromFile(string fileName, out FeatureType obj, out System.Exception exception) {
            exception = null;
            obj = null;
            try {
                obj = LoadFromFile(fileName);
                return true;
            }
            catch (System.Exception ex) {
                exception = ex;
                return false;
            }
        }
        
        public static bool LoadFromFile(string fileName, out FeatureType obj) {
            System.Exception exception = null;
            return LoadFromFile(fileName, out obj, out exception);
        }
        
        public static FeatureType LoadFromFile(string fileName) {
            System.IO.FileStream file = null;
            System.IO.StreamReader sr = null;
            try {
                file = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                sr = new System.IO.StreamReader(file);
                string xmlString = sr.ReadToEnd();
                sr.Close();
                file.Close();
                return Deserialize(xmlString);
            }
            finally {
                if ((file != null)) {
                    file.Dispose();
                }
                if ((sr != null)) {
                    sr.Dispose();
                }
            }
        }
        #endregion
        #region GenerateExtension
        public void Initialize()
        {
            if (!HasChildren)
            {
                _isChecked = InstallState;
            }
            else
            {
                _isChecked = null;
                foreach (FeatureType child in Features)
                {
                    child._parent = this;
                    child.Initialize();
                }

                VerifyCheckState();
            }
        }

    [XmlIgnore]
    public bool Active { get { return _activeField; } }

    [XmlIgnore]
    public bool? IsChecked
    {
        get { return _isChecked; }
        set { SetIsChecked(value, true, true); }
    }

    private void SetIsChecked(bool? value, bool updateChildren, bool updateParent)
    {
        if (value == _isChecked)
            return;

        if (!IsReadOnly)
            _isChecked = value;

        if (updateChildren && _isChecked.HasValue)
            foreach (FeatureType feature in this.Features)
                feature.SetIsChecked(_isChecked, true, false);

        if (updateParent && _parent != null)
            _parent.VerifyCheckState();

        OnPropertyChanged("IsChecked");
    }

    private void VerifyCheckState()
    {
        bool? state = null;
        for (int i = 0; i < Features.Count; ++i)
        {
            bool? current = Features[i].IsChecked;
            if (i == 0)
            {
                state = current;
            }
            else if (state != current)
            {
                state = null;
                break;
            }
        }
        SetIsChecked(state, false, true);
    }

    [XmlIgnore]
    public bool InstallState
    {
        get { return (_isChecked.HasValue && _isChecked.Value) || Required; }
    }

    [XmlIgnore]
    public bool HasChildren
    {
        get { return Features.Count != 0; }
    }

    [XmlIgnore]
    public bool IsReadOnly
    {
        get { return Required && !HasChildren; }
    }

        public int GetVisibleCount()
        {
            int visibleCount = 0;

            if (Visible)
                visibleCount++;

            if (HasChildren)
            {
                foreach (FeatureType child in Features)
                {
                    visibleCount += child.GetVisibleCount();
                }
            }

            return visibleCount;
        }

        public int GetOptionalCount()
        {
            int optionalCount = 0;

            if (Visible && !Required)
                optionalCount++;

            if (HasChildren)
            {
                foreach (FeatureType child in Features)
                {
                    optionalCount += child.GetOptionalCount();
                }
            }

            return optionalCount;
        }

        public void SetOptionalFeatureCheckedState(string feature, bool checkedState)
        {
            if (!string.IsNullOrWhiteSpace(feature))
            {
                if (Visible && !Required && string.Compare(Name, feature) == 0)
                    IsChecked = checkedState;

                if (HasChildren)
                {
                    foreach (FeatureType child in Features)
                    {
                        child.SetOptionalFeatureCheckedState(feature, checkedState);
                    } // foreach
                } // if
            }
        }

        //
        // check whether the user installation state was requested via command line
        // and accept the explicitly wanted overwriting of the state
        //
        private bool GetCommandLineRequestInstallState(bool defaultState)
        {
            bool newState = defaultState;
 
            if (Bootstrapper.RootModel.CommandLineRequestInstallState.ContainsKey(Name))
            {
                if (!Required)
                {
                    newState = Bootstrapper.RootModel.CommandLineRequestInstallState[Name];
                    if (newState != defaultState)
                    {
                        string Message = string.Format("Set checked state of package / feature '{0}' to '{1}' due to explicit setting with command line parameter.", Name, newState); 
                        Bootstrapper.Model.Engine.Log(MSBA.LogLevel.Verbose, Message);
                    }
                }
                else
                {
                    if (!Bootstrapper.RootModel.CommandLineRequestInstallState[Name])
                    {
                        string Message = string.Format("Ignoring explicit unchecking package / feature '{0}' by command line since it is marked as being required.", Name);
                        Bootstrapper.Model.Engine.Log(MSBA.LogLevel.Verbose, Message);
                    }
                } // if
            }

            return newState;
        }

        /// <summary>
        /// Apply the user configure installation option which was requested with the command line
        /// </summary>
        public void ApplyCommandLineRequestInstallState()
        {
            if (HasChildren)
            {
                Features.ForEach(x => x.ApplyCommandLineRequestInstallState());
            }
            else
            {
                try
                {
                    bool defaultState = (bool)IsChecked;
                    bool newState = GetCommandLineRequestInstallState(defaultState);
                    IsChecked = newState;
                }
                catch (Exception)
                {
                    string Message = string.Format("Actual requested state of package / feature '{0}' is neither 'Present' nor 'Absent' ", Name); 
                    Bootstrapper.Model.Engine.Log(MSBA.LogLevel.Verbose, Message);
                }
            }
        }

        /// <summary>
        /// set the feature state requested by the user (via Command Line) to install all features ("Full Installation"))
        /// </summary>
        public void SetFullContent()
        {
            if (HasChildren)
            {
                Features.ForEach(x => x.SetFullContent());
            }
            else
            {
                bool defaultState = true;
                bool newState = GetCommandLineRequestInstallState(defaultState);
                IsChecked = newState;
            }
        }

        /// <summary>
        /// set the feature state requested by the user (via Command Line) to install the most common features ("Typical Installation")
        /// </summary>
        public void SetTypicalContent()
        {
            if (HasChildren)
            {
                Features.ForEach(x => x.SetTypicalContent());
            }
            else
            {
                bool defaultState = (IncludeInTypicalInstall || Required);
                bool newState = GetCommandLineRequestInstallState(defaultState);
                IsChecked = newState;
            }
        }

        public void SelectInstallationLanguage(FeatureType loadedFeature)
        {
            if (string.Compare(Name, loadedFeature.Name, false) == 0)
            {
                // update the feature properties using the loaded data
                DisplayName = loadedFeature.DisplayName;
                DetailsHtmlPage = loadedFeature.DetailsHtmlPage;

                if (HasChildren && loadedFeature.HasChildren)
                {
                    foreach (FeatureType child in Features)
                    {
                        if (!string.IsNullOrEmpty(child.Name))
                        {
                            foreach (FeatureType loaded_child in loadedFeature.Features)
                            {
                                if (string.Compare(child.Name, loaded_child.Name, false) == 0)
                                {
                                    child.SelectInstallationLanguage(loaded_child);
                                    break;
                                }
                            } // foreach
                        } // if
                    } // foreach
                } // if
            }
        }

        public List<string> GetSubFeaturesNames()
        {
            List<string> featureNames = new List<string>();

            if (HasChildren)
            {
                foreach (FeatureType child in Features)
                {
                    featureNames.AddRange(child.GetFeaturesNames());
                }
            }

            return featureNames;
        }

        public List<string> GetFeaturesNames()
        {
            List<string> featureNames = new List<string>();

            featureNames.Add(Name);
            featureNames.AddRange(GetSubFeaturesNames());

            return featureNames;
        }

        /// <summary>
        ///  If the condition in the active attribute evaluated to FALSE then the distinction is active="no",
        ///  otherwise attribute is active="yes". The difference between attribute values active="no" and
        ///  the newly introduced Visible="no" is that the Visible attribute only governs whether an optional
        ///  feature is shown in the user interface, whereas the active attribute will totally eliminate the
        ///  optional feature from the bootstrapper although it is explicitly requested through the command line.
        /// </summary>
        /// <returns></returns>
        private bool IsFeatureActive()
        {
            bool evaluatedFeatureActive = true;  // per default a feature is active ...
            string condition = this.ActiveCondition;

            if (!string.IsNullOrWhiteSpace(condition))
            {
                evaluatedFeatureActive = Bootstrapper.Model.Engine.EvaluateCondition(condition);
                string s = string.Format("Evaluating 'active' condition of feature '{0}'. Condition '{1}' evaluates to '{2}'", this.Name, condition, evaluatedFeatureActive);
                Bootstrapper.Model.Engine.Log(MSBA.LogLevel.Verbose, s);
            }

            return evaluatedFeatureActive;
        }

        public void EvaluateActiveConditions()
        {
            _activeField = IsFeatureActive();

            if (this.Active && HasChildren)
            {
                foreach (FeatureType child in Features)
                {
                    child.EvaluateActiveConditions();
                }
            }
        }

        public List<FeatureType> RemoveInactiveSubFeatures()
        {
            List<FeatureType> removedFeatures = new List<FeatureType>();
            List<FeatureType> retainedFeatures = new List<FeatureType>();

            if (HasChildren)
            {
                // scan all features if they are inactive ...
                foreach (FeatureType child in Features)
                {
                    if (child.Active)
                    {
                        // child node is active, process subfeatures recursive ...

                        retainedFeatures.AddRange(child.RemoveInactiveSubFeatures());
                    }
                    else
                    {
                        // child node is not active, collect inactive features in list ... 
                        removedFeatures.Add(child);
                    }
                } // foreach

                // physically remove the inactive features ...
                if (removedFeatures.Count > 0)
                {
                    foreach (FeatureType removedFeature in removedFeatures)
                    {
                        Features.Remove(removedFeature);
                    }

                    retainedFeatures.AddRange(removedFeatures);
                } // if
            } // if

            return retainedFeatures;
        }


        /// <summary>
        /// This method looks for a feature by its unique FeatureID and 
        /// returns that or null
        /// </summary>
        /// <param name="featureId">The feature's unique name.</param>
        /// <returns>A feature or null.</returns>
        public FeatureType GetFeatureById(string featureId)
        {
            FeatureType Feature = null;

            if (!featureId.IsNullOrEmpty())
            {
                foreach (FeatureType lFeature in Features)
                {
                    if (lFeature != null)
                    {
                        if (lFeature.Name == featureId)
                        {
                            Feature = lFeature;
                        }
                        else
                        {
                            Feature = lFeature.GetFeatureById(featureId);
                        }
                        if (Feature != null)
                        {
                            break;
                        }
                    }
                }
            }

            return Feature;
        }
        #endregion


        bool _activeField;
        private bool? _isChecked;
        private FeatureType _parent;

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                PropertyChangedEventArgs e = new PropertyChangedEventArgs(propertyName);
                this.PropertyChanged(this, e);
            }
        }
    }
}
