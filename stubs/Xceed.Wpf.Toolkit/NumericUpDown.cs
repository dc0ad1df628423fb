// Stand-in for Xceed.Wpf.Toolkit (Extended WPF Toolkit), which cannot be had here: the shared base
// of IntegerUpDown and DoubleUpDown, a small numeric input written from the program's use of them
// (nullable Value, Minimum, Maximum, ValueChanged).
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]

namespace Xceed.Wpf.Toolkit
{
    /// <summary>
    /// A text box with up and down buttons holding a nullable number. Empty text is null; the value
    /// is kept between Minimum and Maximum when they are set; the buttons step it by one.
    /// </summary>
    public abstract class NumericUpDown<T> : UserControl where T : struct
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(T?), typeof(NumericUpDown<T>),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged, CoerceValue));

        /// <summary>
        /// Minimum and Maximum start as null here, so Value has no bounds until one is set; in the
        /// toolkit, IntegerUpDown and DoubleUpDown start them at the type's MinValue and MaxValue.
        /// </summary>
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register(
            "Minimum", typeof(T?), typeof(NumericUpDown<T>), new PropertyMetadata(null, OnLimitChanged));

        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register(
            "Maximum", typeof(T?), typeof(NumericUpDown<T>), new PropertyMetadata(null, OnLimitChanged));

        public static readonly RoutedEvent ValueChangedEvent = EventManager.RegisterRoutedEvent(
            "ValueChanged", RoutingStrategy.Bubble,
            typeof(RoutedPropertyChangedEventHandler<object>), typeof(NumericUpDown<T>));

        private readonly TextBox textBox = new TextBox();
        private bool showingValue;

        protected NumericUpDown()
        {
            var up = new RepeatButton() { Content = "\u25B2", FontSize = 7 };
            var down = new RepeatButton() { Content = "\u25BC", FontSize = 7 };
            // Each click always steps by one, from 0 when Value is null; the toolkit steps by its
            // Increment property, which this stub does not have.
            up.Click += (s, e) => Value = Step(Value ?? default(T), 1);
            down.Click += (s, e) => Value = Step(Value ?? default(T), -1);
            var buttons = new UniformGrid() { Rows = 2 };
            buttons.Children.Add(up);
            buttons.Children.Add(down);
            DockPanel.SetDock(buttons, Dock.Right);
            textBox.TextChanged += textBox_TextChanged;
            textBox.LostFocus += (s, e) => ShowValue();
            var panel = new DockPanel();
            panel.Children.Add(buttons);
            panel.Children.Add(textBox);
            Content = panel;
        }

        public T? Value
        {
            get { return (T?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public T? Minimum
        {
            get { return (T?)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        public T? Maximum
        {
            get { return (T?)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        /// <summary>Raised with the old and new Value (null when the box was emptied).</summary>
        public event RoutedPropertyChangedEventHandler<object> ValueChanged
        {
            add { AddHandler(ValueChangedEvent, value); }
            remove { RemoveHandler(ValueChangedEvent, value); }
        }

        protected abstract bool TryParse(string text, out T value);

        protected abstract T Step(T value, int direction);

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var upDown = (NumericUpDown<T>)d;
            // The text being typed is left alone while it reads as the new value (e.g. "1," on the
            // way to "1,5").
            if (!upDown.TextIs((T?)e.NewValue))
            {
                upDown.ShowValue();
            }
            upDown.RaiseEvent(new RoutedPropertyChangedEventArgs<object>(e.OldValue, e.NewValue, ValueChangedEvent));
        }

        private static object CoerceValue(DependencyObject d, object value)
        {
            var upDown = (NumericUpDown<T>)d;
            if (value != null && upDown.Minimum != null && Comparer<T>.Default.Compare((T)value, upDown.Minimum.Value) < 0)
            {
                return upDown.Minimum;
            }
            if (value != null && upDown.Maximum != null && Comparer<T>.Default.Compare((T)value, upDown.Maximum.Value) > 0)
            {
                return upDown.Maximum;
            }
            return value;
        }

        private static void OnLimitChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            d.CoerceValue(ValueProperty);
        }

        private void textBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            T parsed;
            if (showingValue)
            {
                return;
            }
            if (textBox.Text.Trim().Length == 0)
            {
                Value = null;
            }
            else if (TryParse(textBox.Text, out parsed))
            {
                Value = parsed;
            }
        }

        private bool TextIs(T? value)
        {
            T parsed;
            if (textBox.Text.Trim().Length == 0)
            {
                return value == null;
            }
            return value != null && TryParse(textBox.Text, out parsed) && parsed.Equals(value.Value);
        }

        private void ShowValue()
        {
            showingValue = true;
            textBox.Text = Value == null ? "" : Value.Value.ToString();
            showingValue = false;
        }
    }
}
