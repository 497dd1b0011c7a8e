using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using Infragistics.Controls.Menus.Primitives;

namespace Infragistics.Controls.Menus
{
    /// <summary>
    /// Shows the key tips of the active <see cref="IKeyTipContainer"/> over the application and
    /// matches the typed keys against them. Activating a key tip activates its provider; a provider
    /// that stays active opens its own container, whose key tips replace the parent's until Escape
    /// steps back.
    /// </summary>
    public class KeyTipManager
    {
        #region Member Variables

        /// <summary>Milliseconds between pressing the key tip key and the tips appearing.</summary>
        private const int ShowDelay = 500;

        private readonly IKeyTipContainer _rootContainer;
        private readonly XamRibbon _ribbon;
        private readonly List<IKeyTipContainer> _activeContainers = new List<IKeyTipContainer>();
        private readonly List<KeyTip> _keyTips = new List<KeyTip>();
        private readonly Dictionary<string, double> _keyTipWidths = new Dictionary<string, double>();
        private string _currentKeyTipValue = string.Empty;
        private DispatcherTimer _showTimer;
        private Popup _popup;
        private Canvas _canvas;
        private bool _isDisplaying;
        private bool _isHiding;

        #endregion //Member Variables

        #region Constructor

        internal KeyTipManager(IKeyTipContainer rootContainer, XamRibbon ribbon)
        {
            _rootContainer = rootContainer;
            _ribbon = ribbon;
        }

        #endregion //Constructor

        #region Properties

        /// <summary>
        /// The keys typed so far inside the active container; key tips that do not start with it are hidden.
        /// </summary>
        public string CurrentKeyTipValue
        {
            get { return _currentKeyTipValue; }
            set
            {
                _currentKeyTipValue = value ?? string.Empty;
                this.UpdateKeyTipVisibility();
            }
        }

        /// <summary>
        /// True while a container is active, that is while key tips are shown or about to be.
        /// </summary>
        public bool IsActive
        {
            get { return _activeContainers.Count > 0; }
        }

        private IKeyTipContainer ActiveContainer
        {
            get { return _activeContainers.Count > 0 ? _activeContainers[_activeContainers.Count - 1] : null; }
        }

        #endregion //Properties

        #region Methods

        /// <summary>
        /// Makes the root container active and shows its key tips once the delay has passed,
        /// unless a key has ended the pending state before then.
        /// </summary>
        public void ShowKeyTipsAfterDelay()
        {
            if (!this.IsActive)
                _activeContainers.Add(_rootContainer);

            if (_showTimer == null)
            {
                _showTimer = new DispatcherTimer();
                _showTimer.Interval = TimeSpan.FromMilliseconds(ShowDelay);
                _showTimer.Tick += this.ShowTimer_Tick;
            }

            _showTimer.Stop();
            _showTimer.Start();
        }

        /// <summary>
        /// Shows the root container's key tips at once (F10 skips the delay of
        /// <see cref="ShowKeyTipsAfterDelay"/>) and, as the key tip key does, clears the typed keys and
        /// focuses the ribbon's key navigation box, so the keys typed next reach the key tips.
        /// </summary>
        public void ShowKeyTips()
        {
            _ribbon.ClearKeyInput();
            _ribbon.KeyNavTextBox.Focus();
            this.StopTimer();

            if (!this.IsActive)
                _activeContainers.Add(_rootContainer);

            this.DisplayKeyTips();
        }

        /// <summary>
        /// Whether a key typed while the tips are still pending starts one of the root container's key tips.
        /// </summary>
        public bool EvaluateKeyDuringPendingShow(char key)
        {
            IKeyTipContainer container = this.ActiveContainer ?? _rootContainer;
            string typed = char.ToUpper(key, System.Globalization.CultureInfo.CurrentCulture).ToString();

            foreach (KeyValuePair<IKeyTipProvider, string> entry in this.ResolveKeyTips(container))
            {
                if (entry.Value.StartsWith(typed, StringComparison.Ordinal))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Adds the key to the typed value. A complete key tip activates its provider; a key that
        /// starts no key tip is rejected and false is returned. keyTipsShown tells whether the key
        /// came while key tips were active rather than pending; either way the tips are shown
        /// from here on.
        /// </summary>
        public bool ProcessKey(char key, bool keyTipsShown)
        {
            this.StopTimer();

            if (!this.IsActive)
                _activeContainers.Add(_rootContainer);

            if (!_isDisplaying)
                this.DisplayKeyTips();

            string typed = _currentKeyTipValue + char.ToUpper(key, System.Globalization.CultureInfo.CurrentCulture);
            IKeyTipProvider match = null;
            bool isPrefix = false;

            foreach (KeyTip keyTip in _keyTips)
            {
                string value = keyTip.ValueResolved;
                if (!keyTip.Provider.IsVisible || !value.StartsWith(typed, StringComparison.Ordinal))
                    continue;

                if (value == typed)
                    match = keyTip.Provider;
                else
                    isPrefix = true;
            }

            if (match != null)
            {
                if (!match.IsKeyTipEnabled)
                    return false;

                this.CurrentKeyTipValue = string.Empty;
                this.ActivateKeyTipProvider(match, true);
                return true;
            }

            if (!isPrefix)
                return false;

            this.CurrentKeyTipValue = typed;
            return true;
        }

        /// <summary>
        /// Escape first clears what was typed, then steps back to the parent container; stepping
        /// back from the root hides the key tips. Returns false when no key tips were active.
        /// </summary>
        public bool ProcessEscKey()
        {
            if (!this.IsActive)
                return false;

            if (_currentKeyTipValue.Length > 0)
            {
                this.CurrentKeyTipValue = string.Empty;
                return true;
            }

            IKeyTipContainer container = this.ActiveContainer;
            _activeContainers.RemoveAt(_activeContainers.Count - 1);

            if (container != _rootContainer)
                container.Deactivate();

            if (this.IsActive)
                this.DisplayKeyTips();
            else
                this.HideKeyTips();

            return true;
        }

        /// <summary>
        /// Activates the provider and, when it stays active, makes its container the active one.
        /// </summary>
        public void ActivateKeyTipProvider(IKeyTipProvider provider)
        {
            this.ActivateKeyTipProvider(provider, true);
        }

        /// <summary>
        /// Makes the provider's container the active one. With activate false the provider is
        /// taken as already active (for example an application menu that is already open).
        /// </summary>
        public void ActivateKeyTipProvider(IKeyTipProvider provider, bool activate)
        {
            if (provider == null)
                return;

            if (!this.IsActive)
                _activeContainers.Add(_rootContainer);

            IKeyTipContainer parent = this.ActiveContainer;

            if (activate && !provider.Activate())
            {
                // The provider did its work and ended; it may already have hidden the key tips.
                if (this.IsActive && this.ActiveContainer == parent && provider.GetContainer() == null)
                    this.HideKeyTips();
                return;
            }

            IKeyTipContainer container = provider.GetContainer();
            if (container == null)
            {
                this.HideKeyTips();
                return;
            }

            if (provider.DeactivateParentContainersOnActivate)
            {
                // The parents stay on the stack so Escape can return to them; only their tips go.
                this.ClearKeyTips();
            }

            if (this.ActiveContainer != container)
                _activeContainers.Add(container);

            if (_isDisplaying || _ribbon.GetMode() != RibbonMode.KeyTipsPending)
                this.DisplayKeyTips();
        }

        /// <summary>
        /// Ends the given container and every container opened from it. Ending the root hides the key tips.
        /// </summary>
        public void DeactivateKeyTipContainer(IKeyTipContainer container)
        {
            int index = _activeContainers.IndexOf(container);
            if (index < 0)
            {
                if (container == _rootContainer)
                    this.HideKeyTips();
                return;
            }

            for (int i = _activeContainers.Count - 1; i >= index; i--)
            {
                IKeyTipContainer active = _activeContainers[i];
                _activeContainers.RemoveAt(i);
                if (active != _rootContainer)
                    active.Deactivate();
            }

            _currentKeyTipValue = string.Empty;

            if (this.IsActive)
                this.DisplayKeyTips();
            else
                this.HideKeyTips();
        }

        /// <summary>
        /// Removes all key tips and forgets the active containers, then tells the ribbon.
        /// </summary>
        public void HideKeyTips()
        {
            if (_isHiding)
                return;

            _isHiding = true;
            try
            {
                this.StopTimer();
                this.ClearKeyTips();
                _activeContainers.Clear();
                _currentKeyTipValue = string.Empty;
                // The ribbon goes back to Normal only when the tips end while it still shows them,
                // not when it hides them itself on changing mode (for example to arrow-key
                // navigation).
                _ribbon.OnKeyTipsHidden(false, _ribbon.IsDisplayingKeyTips);
            }
            finally
            {
                _isHiding = false;
            }
        }

        /// <summary>
        /// The width a key tip showing the text takes, so providers can centre it.
        /// </summary>
        public double GetKeyTipWidth(string text)
        {
            text = text ?? string.Empty;

            double width;
            if (!_keyTipWidths.TryGetValue(text, out width))
            {
                KeyTip keyTip = new KeyTip();
                keyTip.Value = text;
                if (_ribbon.KeyTipStyle != null)
                    keyTip.Style = _ribbon.KeyTipStyle;
                keyTip.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                width = keyTip.DesiredSize.Width;
                _keyTipWidths[text] = width;
            }

            return width;
        }

        #endregion //Methods

        #region Private Methods

        private void ShowTimer_Tick(object sender, EventArgs e)
        {
            this.StopTimer();

            if (_ribbon.GetMode() == RibbonMode.KeyTipsPending)
            {
                _ribbon.SetMode(RibbonMode.KeyTipsActive);
                if (!this.IsActive)
                    _activeContainers.Add(_rootContainer);
                this.DisplayKeyTips();
            }
        }

        private void StopTimer()
        {
            if (_showTimer != null)
                _showTimer.Stop();
        }

        /// <summary>
        /// Gives each provider of the container its key tip: its own KeyTipValue, or one made from
        /// its mnemonic, caption or default prefix, numbered where two would be the same.
        /// </summary>
        private List<KeyValuePair<IKeyTipProvider, string>> ResolveKeyTips(IKeyTipContainer container)
        {
            List<KeyValuePair<IKeyTipProvider, string>> result = new List<KeyValuePair<IKeyTipProvider, string>>();
            HashSet<string> used = new HashSet<string>();
            IKeyTipProvider[] providers = container.GetKeyTipProviders() ?? new IKeyTipProvider[0];

            List<IKeyTipProvider> generated = new List<IKeyTipProvider>();
            foreach (IKeyTipProvider provider in providers)
            {
                string value = provider.KeyTipValue;
                if (string.IsNullOrEmpty(value) && container.ReuseParentKeyTips)
                    value = provider.KeyTipValueResolved;

                if (!string.IsNullOrEmpty(value))
                {
                    value = value.ToUpper(System.Globalization.CultureInfo.CurrentCulture);
                    used.Add(value);
                    provider.KeyTipValueResolved = value;
                    result.Add(new KeyValuePair<IKeyTipProvider, string>(provider, value));
                }
                else if (provider.CanAutoGenerateKeyTip)
                {
                    generated.Add(provider);
                }
            }

            foreach (IKeyTipProvider provider in generated)
            {
                string stem = provider.AutoGeneratePrefix ?? string.Empty;
                char c = provider.Mnemonic;
                if (c == '\0')
                {
                    string caption = provider.Caption ?? string.Empty;
                    foreach (char candidate in caption)
                    {
                        if (char.IsLetterOrDigit(candidate))
                        {
                            c = candidate;
                            break;
                        }
                    }
                }
                if (c == '\0')
                    c = provider.DefaultPrefix;

                stem = (stem + c).ToUpper(System.Globalization.CultureInfo.CurrentCulture);
                string value = stem;
                for (int n = 1; used.Contains(value); n++)
                    value = stem + n.ToString(System.Globalization.CultureInfo.InvariantCulture);

                used.Add(value);
                provider.KeyTipValueResolved = value;
                result.Add(new KeyValuePair<IKeyTipProvider, string>(provider, value));
            }

            return result;
        }

        private void DisplayKeyTips()
        {
            this.ClearKeyTips();

            IKeyTipContainer container = this.ActiveContainer;
            if (container == null)
                return;

            UIElement root = Application.Current != null ? Application.Current.RootVisual : null;
            if (_popup == null)
            {
                _canvas = new Canvas();
                _popup = new Popup();
                _popup.Child = _canvas;
                _popup.AllowsTransparency = true;
                _popup.Placement = PlacementMode.Relative;
            }
            _popup.PlacementTarget = root;
            if (root != null)
            {
                // A Canvas has no size of its own; the popup takes the size of the area the key tips cover.
                _canvas.Width = root.RenderSize.Width;
                _canvas.Height = root.RenderSize.Height;
            }

            foreach (KeyValuePair<IKeyTipProvider, string> entry in this.ResolveKeyTips(container))
            {
                KeyTip keyTip = new KeyTip(this, entry.Key);
                if (_ribbon.KeyTipStyle != null)
                    keyTip.Style = _ribbon.KeyTipStyle;
                keyTip.Value = entry.Value;
                keyTip.ValueResolved = entry.Value;

                Point location = ResolveKeyTipLocation(entry.Key);
                Canvas.SetLeft(keyTip, location.X);
                Canvas.SetTop(keyTip, location.Y);

                _keyTips.Add(keyTip);
                _canvas.Children.Add(keyTip);
            }

            _isDisplaying = true;
            this.UpdateKeyTipVisibility();
            _popup.IsOpen = true;
        }

        /// <summary>
        /// The provider's KeyTipLocation relates it to the root visual. A provider inside a popup
        /// (a menu, a collapsed group's drop-down) shares no visual tree with the root in WPF, so
        /// its tip is then placed at its adorned element, found through screen coordinates.
        /// </summary>
        private static Point ResolveKeyTipLocation(IKeyTipProvider provider)
        {
            try
            {
                return provider.KeyTipLocation;
            }
            catch (InvalidOperationException)
            {
                UIElement element = provider.AdornedElement;
                return element != null ? element.TransformToHost().Transform(new Point()) : new Point();
            }
        }

        private void ClearKeyTips()
        {
            _keyTips.Clear();
            if (_canvas != null)
                _canvas.Children.Clear();
            if (_popup != null)
                _popup.IsOpen = false;
            _isDisplaying = false;
        }

        private void UpdateKeyTipVisibility()
        {
            foreach (KeyTip keyTip in _keyTips)
            {
                bool visible = keyTip.Provider.IsVisible &&
                    keyTip.ValueResolved.StartsWith(_currentKeyTipValue, StringComparison.Ordinal);
                keyTip.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        #endregion //Private Methods
    }
}
