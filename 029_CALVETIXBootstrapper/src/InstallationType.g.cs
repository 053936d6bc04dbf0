// Written in the form of the markup compiler's output for InstallationType.xaml beside it, which was shipped without it.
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
    /// InstallationType
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public partial class InstallationType : System.Windows.Controls.Page, System.Windows.Markup.IComponentConnector {
        
        
        #line 15 "InstallationType.xaml"
        internal System.Windows.Controls.WebBrowser DetailsHtmlView;
        
        #line default
        #line hidden
        

        #line 20 "InstallationType.xaml"
        internal System.Windows.Controls.TextBlock InstallationTypeHeadline;
        
        #line default
        #line hidden
        

        #line 21 "InstallationType.xaml"
        internal ERGOSIGN.XControls.XRadioButton Full_Content;
        
        #line default
        #line hidden
        

        #line 22 "InstallationType.xaml"
        internal ERGOSIGN.XControls.XRadioButton Typical_Content;
        
        #line default
        #line hidden
        

        #line 23 "InstallationType.xaml"
        internal ERGOSIGN.XControls.XRadioButton Custom_Content;
        
        #line default
        #line hidden
        

        #line 24 "InstallationType.xaml"
        internal System.Windows.Controls.TextBlock InstallationScopeHeadline;
        
        #line default
        #line hidden
        

        #line 25 "InstallationType.xaml"
        internal ERGOSIGN.XControls.XRadioButton PerMachine_Installation;
        
        #line default
        #line hidden
        

        #line 26 "InstallationType.xaml"
        internal ERGOSIGN.XControls.XRadioButton PerUser_Installation;
        
        #line default
        #line hidden
        

        #line 27 "InstallationType.xaml"
        internal System.Windows.Controls.TextBlock InstalledVersions_Headline;
        
        #line default
        #line hidden
        

        #line 28 "InstallationType.xaml"
        internal ERGOSIGN.XControls.XRadioButton InstalledVersions_Keep;
        
        #line default
        #line hidden
        

        #line 29 "InstallationType.xaml"
        internal ERGOSIGN.XControls.XRadioButton InstalledVersions_Remove;
        
        #line default
        #line hidden
        

        #line 30 "InstallationType.xaml"
        internal CALVETIX.Bootstrapper.BrowseForFile BrowserForPath;
        
        #line default
        #line hidden
        

        #line 33 "InstallationType.xaml"
        internal ERGOSIGN.XControls.XButton Back;
        
        #line default
        #line hidden
        

        #line 34 "InstallationType.xaml"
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
            System.Uri resourceLocater = new System.Uri("/CALVETIX.Bootstrapper;component/views/installationtype.xaml", System.UriKind.Relative);
            
            #line 1 "InstallationType.xaml"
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
            
            #line 18 "InstallationType.xaml"
            this.DetailsHtmlView.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.DetailsHtmlView_PreviewKeyDown);
            
            #line default
            #line hidden
            return;
            case 2:
            this.InstallationTypeHeadline = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 3:
            this.Full_Content = ((ERGOSIGN.XControls.XRadioButton)(target));
            return;
            case 4:
            this.Typical_Content = ((ERGOSIGN.XControls.XRadioButton)(target));
            return;
            case 5:
            this.Custom_Content = ((ERGOSIGN.XControls.XRadioButton)(target));
            return;
            case 6:
            this.InstallationScopeHeadline = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 7:
            this.PerMachine_Installation = ((ERGOSIGN.XControls.XRadioButton)(target));
            return;
            case 8:
            this.PerUser_Installation = ((ERGOSIGN.XControls.XRadioButton)(target));
            return;
            case 9:
            this.InstalledVersions_Headline = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 10:
            this.InstalledVersions_Keep = ((ERGOSIGN.XControls.XRadioButton)(target));
            return;
            case 11:
            this.InstalledVersions_Remove = ((ERGOSIGN.XControls.XRadioButton)(target));
            return;
            case 12:
            this.BrowserForPath = ((CALVETIX.Bootstrapper.BrowseForFile)(target));
            return;
            case 13:
            this.Back = ((ERGOSIGN.XControls.XButton)(target));
            return;
            case 14:
            this.Next = ((ERGOSIGN.XControls.XButton)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
