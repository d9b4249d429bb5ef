// Stand-in for the toolkit's IntegerUpDown and DecimalUpDown, whose package is not served by the
// registry here. Written from the program's own use of them: a text box that holds a number, typed
// in or stepped with the Up and Down arrow keys.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]

namespace Xceed.Wpf.Toolkit
{
    /// <summary>
    /// A text box holding a number. Typing a number or pressing Up or Down changes Value; text that
    /// is not a number leaves Value as it was.
    /// </summary>
    public abstract class UpDownBase<T> : TextBox where T : struct
    {
        private T? _value;

        /// <summary>
        /// The number held. Setting it also writes it into the text.
        /// </summary>
        public T? Value
        {
            get { return _value; }
            set
            {
                Change(value);
                Text = Convert.ToString(_value, CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// Keeps a new value within the control's bounds.
        /// </summary>
        protected virtual T? Hold(T? value)
        {
            return value;
        }

        /// <summary>
        /// Called each time Value changes.
        /// </summary>
        protected virtual void OnValueChanged(T? oldValue, T? newValue)
        {
        }

        /// <summary>
        /// Reads a number in the current culture.
        /// </summary>
        protected abstract bool TryParse(string text, out T value);

        /// <summary>
        /// Adds a whole step to a value.
        /// </summary>
        protected abstract T Add(T value, int step);

        private void Change(T? value)
        {
            T? old = _value;
            _value = Hold(value);
            if (!Nullable.Equals(old, _value))
                OnValueChanged(old, _value);
        }

        /// <summary>
        /// Typed text that reads as a number becomes the value.
        /// </summary>
        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            T typed;
            if (TryParse(Text, out typed))
                Change(typed);
        }

        /// <summary>
        /// Up adds one to the value and Down takes one away.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            if ((e.Key == Key.Up || e.Key == Key.Down) && _value.HasValue)
            {
                Value = Add(_value.Value, e.Key == Key.Up ? 1 : -1);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Leaving the box shows the value held, in place of text that was not taken.
        /// </summary>
        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);
            Value = _value;
        }
    }

    /// <summary>
    /// A whole number spinner with a lower bound.
    /// </summary>
    public class IntegerUpDown : UpDownBase<int>
    {
        private int? _minimum;

        /// <summary>
        /// The smallest value allowed: a smaller one is raised to it.
        /// </summary>
        public int? Minimum
        {
            get { return _minimum; }
            set
            {
                _minimum = value;
                Value = Value;
            }
        }

        /// <summary>
        /// Raised with the old and the new value each time Value changes.
        /// </summary>
        public event RoutedPropertyChangedEventHandler<object> ValueChanged;

        protected override int? Hold(int? value)
        {
            return (value < _minimum) ? _minimum : value;
        }

        protected override void OnValueChanged(int? oldValue, int? newValue)
        {
            ValueChanged?.Invoke(this, new RoutedPropertyChangedEventArgs<object>(oldValue, newValue));
        }

        protected override bool TryParse(string text, out int value)
        {
            return int.TryParse(text, NumberStyles.Integer, CultureInfo.CurrentCulture, out value);
        }

        protected override int Add(int value, int step)
        {
            return value + step;
        }
    }

    /// <summary>
    /// A decimal number spinner.
    /// </summary>
    public class DecimalUpDown : UpDownBase<decimal>
    {
        protected override bool TryParse(string text, out decimal value)
        {
            return decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out value);
        }

        protected override decimal Add(decimal value, int step)
        {
            return value + step;
        }
    }
}
