#pragma warning disable 1591

namespace CALVETIX.Bootstrapper {
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Ink;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;
    using System.Windows.Threading;
    using ERGOSIGN.XControls;
    using CALVETIX.Bootstrapper;
    
    
    /// <summary>
    /// LanguageSelection
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public partial class LanguageSelection : System.Windows.Controls.Page, System.Windows.Markup.IComponentConnector {
        
        
        #line 33 "..\..\..\Views\LanguageSelection.xaml"
        internal System.Windows.Controls.TextBlock optionTitle;
        
        #line default
        #line hidden
        

        #line 39 "..\..\..\Views\LanguageSelection.xaml"
        internal System.Windows.Controls.TextBlock LanguageSelectionHeadline;
        
        #line default
        #line hidden
        

        #line 45 "..\..\..\Views\LanguageSelection.xaml"
        internal System.Windows.Controls.ComboBox SelectionList;
        
        #line default
        #line hidden
        

        #line 75 "..\..\..\Views\LanguageSelection.xaml"
        internal ERGOSIGN.XControls.XButton Back;
        
        #line default
        #line hidden
        

        #line 81 "..\..\..\Views\LanguageSelection.xaml"
        internal ERGOSIGN.XControls.XButton Next;
        
        #line default
        #line hidden
        
        private bool _contentLoaded;
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/CALVETIX.Bootstrapper;component/views/languageselection.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\Views\LanguageSelection.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        internal System.Delegate _CreateDelegate(System.Type delegateType, string handler) {
            return System.Delegate.CreateDelegate(delegateType, this, handler);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.optionTitle = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 2:
            this.LanguageSelectionHeadline = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 3:
            this.SelectionList = ((System.Windows.Controls.ComboBox)(target));
            
            #line 45 "..\..\..\Views\LanguageSelection.xaml"
            this.SelectionList.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.SelectionList_SelectionChanged);
            
            #line default
            #line hidden
            return;
            case 4:
            this.Back = ((ERGOSIGN.XControls.XButton)(target));
            return;
            case 5:
            this.Next = ((ERGOSIGN.XControls.XButton)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
