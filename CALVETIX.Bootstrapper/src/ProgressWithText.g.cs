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
    /// ProgressWithText
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public partial class ProgressWithText : System.Windows.Controls.Page, System.Windows.Markup.IComponentConnector {
        
        
        #line 29 "..\..\..\Views\ProgressWithText.xaml"
        internal System.Windows.Controls.ProgressBar ProgressBar;
        
        #line default
        #line hidden
        

        #line 97 "..\..\..\Views\ProgressWithText.xaml"
        internal ERGOSIGN.XControls.XButton Cancel;
        
        #line default
        #line hidden
        

        #line 106 "..\..\..\Views\ProgressWithText.xaml"
        internal ERGOSIGN.XControls.XButton Exit;
        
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
            System.Uri resourceLocater = new System.Uri("/CALVETIX.Bootstrapper;component/views/progresswithtext.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\Views\ProgressWithText.xaml"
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
            this.ProgressBar = ((System.Windows.Controls.ProgressBar)(target));
            return;
            case 2:
            this.Cancel = ((ERGOSIGN.XControls.XButton)(target));
            return;
            case 3:
            this.Exit = ((ERGOSIGN.XControls.XButton)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
