// Stands in for Infragistics.Controls.Interactions.XamDialogWindow and WindowState, which nothing in the
// first commit defines: a window drawn inside the page (header, close button, content; its look is in
// Themes/Generic.xaml) that shows while its WindowState is not Hidden. ElbeTra opens its chart dialogs by
// setting WindowState to Normal.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Infragistics.Controls.Interactions
{
    public enum WindowState { Normal, Hidden }

    [TemplatePart(Name = "CloseButton", Type = typeof(ButtonBase))]
    public class XamDialogWindow : HeaderedContentControl
    {
        public static readonly DependencyProperty WindowStateProperty = DependencyProperty.Register("WindowState",
            typeof(WindowState), typeof(XamDialogWindow), new PropertyMetadata(WindowState.Normal,
                (d, e) => ((XamDialogWindow)d).Visibility = (WindowState)e.NewValue == WindowState.Hidden ? Visibility.Collapsed : Visibility.Visible));

        static XamDialogWindow()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(XamDialogWindow), new FrameworkPropertyMetadata(typeof(XamDialogWindow)));
        }

        public WindowState WindowState
        {
            get { return (WindowState)GetValue(WindowStateProperty); }
            set { SetValue(WindowStateProperty, value); }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (GetTemplateChild("CloseButton") is ButtonBase close)
                close.Click += (s, e) => WindowState = WindowState.Hidden;
        }
    }
}
