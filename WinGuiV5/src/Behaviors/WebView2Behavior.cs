/*
 * Attaches to a WebView2 control and, on each Loaded, creates a browser environment with overlay
 * scrollbars, initializes the core on it, disables web messages, exposes HostObject to page script
 * as "bridge", and then runs CommandOnWebView2CoreInitialized. Three bindable properties act on
 * the live control later. Reload reloads the page when set to true, Script runs its text as
 * JavaScript whenever it changes, and a new HostObject is registered again as "bridge". These
 * callbacks do nothing until the control is loaded, and for Script and HostObject, until its core
 * exists.
 */
using Microsoft.Xaml.Behaviors;
using Microsoft.Web.WebView2.Wpf;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using WinGuiV5.Utilities;

namespace WinGuiV5.Behaviors
{
    public class WebView2Behavior : Behavior<WebView2>
    {
        public static readonly DependencyProperty CommandOnWebView2CoreInitializedProperty = DependencyProperty.Register("CommandOnWebView2CoreInitialized", typeof(ICommand), typeof(WebView2Behavior), new PropertyMetadata(null));

        public ICommand CommandOnWebView2CoreInitialized
        {
            get => (ICommand)GetValue(CommandOnWebView2CoreInitializedProperty);
            set => SetValue(CommandOnWebView2CoreInitializedProperty, value);
        }

        public static readonly DependencyProperty HostObjectProperty = DependencyProperty.Register("HostObject", typeof(object), typeof(WebView2Behavior), new PropertyMetadata(null, OnHostObjectChanged));

        public object HostObject
        {
            get => GetValue(HostObjectProperty);
            set => SetValue(HostObjectProperty, value);
        }

        public static readonly DependencyProperty ReloadProperty = DependencyProperty.Register("Reload", typeof(bool), typeof(WebView2Behavior), new PropertyMetadata(false, OnReload));

        public bool Reload
        {
            get => (bool)GetValue(ReloadProperty);
            set => SetValue(ReloadProperty, value);
        }

        /// <summary>
        /// Acts only on a change to true; since the callback fires only on a change, the bound
        /// value must go back to false before another reload.
        /// </summary>
        private static void OnReload(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is not WebView2Behavior behavior) return;
            if (e.NewValue is not bool value) return;
            if (behavior.AssociatedObject is not WebView2 webView) return;
            if (!webView.IsLoaded) return;
            if (value) webView.Reload();
        }

        public static readonly DependencyProperty ScriptProperty = DependencyProperty.Register("Script", typeof(string), typeof(WebView2Behavior), new PropertyMetadata(null, OnScriptChanged));

        public string Script
        {
            get => (string)GetValue(ScriptProperty);
            set => SetValue(ScriptProperty, value);
        }

        private static void OnScriptChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is not WebView2Behavior behavior) return;
            // The same script set twice runs once, since only changes reach here; the task is
            // passed to FireAndForgetQuietAsync, so this returns before the script finishes.
            if (e.NewValue is not string script) return;
            if (behavior.AssociatedObject is not WebView2 webView) return;
            if (!webView.IsLoaded) return;
            if (webView.CoreWebView2 == null) return;
            webView.CoreWebView2.ExecuteScriptAsync(script).FireAndForgetQuietAsync(null);
        }

        private static void OnHostObjectChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is not WebView2Behavior behavior) return;
            if (behavior.AssociatedObject is not WebView2 webView) return;
            if (!webView.IsLoaded) return;
            if (webView.CoreWebView2 == null) return;
            // Null is ignored, so clearing HostObject leaves the earlier object registered as
            // "bridge".
            if (e.NewValue == null) return;
            webView.CoreWebView2.AddHostObjectToScript("bridge", e.NewValue);
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.Loaded += OnLoaded;
            AssociatedObject.Unloaded += OnUnloaded;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.Loaded -= OnLoaded;
            AssociatedObject.Unloaded -= OnUnloaded;
            base.OnDetaching();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (sender is not WebView2 webView2) return;
            OnLoadAsync(webView2).FireAndForgetQuietAsync(null);
        }

        /// <summary>
        /// Runs again on every Loaded, each time with a newly created environment.
        /// </summary>
        private async Task OnLoadAsync(WebView2 webView2)
        {
            var options = new Microsoft.Web.WebView2.Core.CoreWebView2EnvironmentOptions(
                additionalBrowserArguments: "--enable-features=OverlayScrollbar"
            );

            // Null folders give WebView2's default user data location and the installed runtime.
            var env = await Microsoft.Web.WebView2.Core.CoreWebView2Environment.CreateAsync(
                userDataFolder: null,
                browserExecutableFolder: null,
                options: options
            );

            // Ensure the CoreWebView2 is initialized with the environment that has the overlay scrollbar setting
            await webView2.EnsureCoreWebView2Async(env);
            webView2.CoreWebView2.Settings.IsWebMessageEnabled = false;
            // Covers a HostObject bound before the core existed, which OnHostObjectChanged
            // skipped.
            if (HostObject != null) webView2.CoreWebView2.AddHostObjectToScript("bridge", HostObject);
            // Executed with a null parameter and no CanExecute check, so a command must be bound
            // by the time initialization finishes.
            CommandOnWebView2CoreInitialized.Execute(null);
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
