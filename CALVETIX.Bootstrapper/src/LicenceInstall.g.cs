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
    /// LicenceInstall
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public partial class LicenceInstall : System.Windows.Controls.Page, System.Windows.Markup.IComponentConnector {
        
        
        #line 33 "..\..\..\Views\LicenceInstall.xaml"
        internal System.Windows.Controls.RichTextBox LicenceDisplay;
        
        #line default
        #line hidden
        

        #line 57 "..\..\..\Views\LicenceInstall.xaml"
        internal ERGOSIGN.XControls.XCheckBox AcceptLicence;
        
        #line default
        #line hidden
        

        #line 65 "..\..\..\Views\LicenceInstall.xaml"
        internal ERGOSIGN.XControls.XButton Back;
        
        #line default
        #line hidden
        

        #line 71 "..\..\..\Views\LicenceInstall.xaml"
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
            System.Uri resourceLocater = new System.Uri("/CALVETIX.Bootstrapper;component/views/licenceinstall.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\Views\LicenceInstall.xaml"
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
            this.LicenceDisplay = ((System.Windows.Controls.RichTextBox)(target));
            return;
            case 2:
            this.AcceptLicence = ((ERGOSIGN.XControls.XCheckBox)(target));
            return;
            case 3:
            this.Back = ((ERGOSIGN.XControls.XButton)(target));
            return;
            case 4:
            this.Next = ((ERGOSIGN.XControls.XButton)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
