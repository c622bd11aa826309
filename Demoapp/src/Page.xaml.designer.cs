namespace Demoapp {
    
    
    /// <summary>
    /// Page
    /// </summary>
    public partial class Page : System.Windows.Controls.UserControl {
        
        /// <summary>
        /// LayoutRoot-nimiön Grid-kontrolli.
        /// </summary>
        internal System.Windows.Controls.Grid LayoutRoot;
        
        /// <summary>
        /// sound-nimiön MediaElement-kontrolli.
        /// </summary>
        internal System.Windows.Controls.MediaElement sound;
        
        /// <summary>
        /// drop-nimiön MediaElement-kontrolli.
        /// </summary>
        internal System.Windows.Controls.MediaElement drop;
        
        /// <summary>
        /// canvas-nimiön Canvas-kontrolli.
        /// </summary>
        internal System.Windows.Controls.Canvas canvas;
        
        private bool _contentLoaded;
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/Demoapp;component/Page.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.sound = ((System.Windows.Controls.MediaElement)(this.FindName("sound")));
            this.drop = ((System.Windows.Controls.MediaElement)(this.FindName("drop")));
            this.canvas = ((System.Windows.Controls.Canvas)(this.FindName("canvas")));
        }
    }
}
