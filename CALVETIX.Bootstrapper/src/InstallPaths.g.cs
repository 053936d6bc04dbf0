#pragma warning disable 1591

namespace CALVETIX.Bootstrapper {
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;
    using System.Windows.Threading;
    using ERGOSIGN.XControls;
    using CALVETIX.Bootstrapper;
    
    
    /// <summary>
    /// InstallPaths
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public partial class InstallPaths : System.Windows.Controls.Page, System.Windows.Markup.IComponentConnector {
        
        
        #line 33 "..\..\..\Views\InstallPaths.xaml"
        internal System.Windows.Controls.WebBrowser DetailsHtmlView;
        
        #line default
        #line hidden
        

        #line 39 "..\..\..\Views\InstallPaths.xaml"
        internal System.Windows.Controls.TextBlock InstallPathHeadline;
        
        #line default
        #line hidden
        

        #line 45 "..\..\..\Views\InstallPaths.xaml"
        internal System.Windows.Controls.ListBox FolderListBox;
        
        #line default
        #line hidden
        

        #line 65 "..\..\..\Views\InstallPaths.xaml"
        internal ERGOSIGN.XControls.XButton Back;
        
        #line default
        #line hidden
        

        #line 71 "..\..\..\Views\InstallPaths.xaml"
        internal ERGOSIGN.XControls.XButton Install;
        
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
            System.Uri resourceLocater = new System.Uri("/CALVETIX.Bootstrapper;component/views/installpaths.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\Views\InstallPaths.xaml"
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
            this.DetailsHtmlView = ((System.Windows.Controls.WebBrowser)(target));
            
            #line 38 "..\..\..\Views\InstallPaths.xaml"
            this.DetailsHtmlView.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.DetailsHtmlView_PreviewKeyDown);
            
            #line default
            #line hidden
            return;
            case 2:
            this.InstallPathHeadline = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 3:
            this.FolderListBox = ((System.Windows.Controls.ListBox)(target));
            return;
            case 4:
            this.Back = ((ERGOSIGN.XControls.XButton)(target));
            return;
            case 5:
            this.Install = ((ERGOSIGN.XControls.XButton)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
