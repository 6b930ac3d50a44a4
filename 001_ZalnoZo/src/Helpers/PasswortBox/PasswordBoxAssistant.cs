using System;
using System.Windows;
using System.Windows.Controls;

namespace ZalnoZo.Helpers.PasswortBox
{
    /// <summary>
    /// Lets a PasswordBox take part in data binding. Set BindPassword to true first; until then,
    /// changes to BoundPassword are ignored.
    /// </summary>
    public static class PasswordBoxAssistant
    {
        // An attached dependency property which provides a string
        // bindable property for PasswordBox.

        public static readonly DependencyProperty
            BoundPassword =
                DependencyProperty.RegisterAttached(
                "BoundPassword",
                typeof(string),
                typeof(PasswordBoxAssistant),
                new PropertyMetadata(String.Empty, OnBoundPasswordChanged));


        // An attached dependency property which indicates whether 
        // password binding is active.

        public static readonly DependencyProperty BindPassword =
            DependencyProperty.RegisterAttached(
            "BindPassword", typeof(bool),
            typeof(PasswordBoxAssistant),
            new PropertyMetadata(false, OnBindPasswordChanged));

        // Private dependency property which tracks whether the PasswordBox.Password property is updating.
        private static readonly DependencyProperty
            UpdatingPassword =
                DependencyProperty.RegisterAttached("UpdatingPassword",
            typeof(bool), typeof(PasswordBoxAssistant), new PropertyMetadata(false));


        static void OnBoundPasswordChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // when the BoundPassword attached property is set then 
            // subscribe to its PasswordChanged event

            System.Windows.Controls.PasswordBox box = d as System.Windows.Controls.PasswordBox;

            // Without BindPassword the attached value is stored but never copied into the box.
            if (box == null || !GetBindPassword(d))
            {
                return;
            }

            // avoid recursive updating by ignoring the box's changed event
            box.PasswordChanged -= HandlePasswordChanged;

            // The handler is removed before Password is assigned, so that assignment cannot raise
            // PasswordChanged and push the value back again. Removing and re-adding also keeps at
            // most one subscription.
            string newPassword = (string)e.NewValue;

            // UpdatingPassword is true only while HandlePasswordChanged writes the box's own text
            // back. Skipping the assignment then avoids resetting the box, and its caret, to the
            // value it already has.
            if (!GetUpdatingPassword(box))
            {
                box.Password = newPassword;
            }

            box.PasswordChanged += HandlePasswordChanged;
        }

        static void OnBindPasswordChanged(DependencyObject dp, DependencyPropertyChangedEventArgs e)
        {
            // when the BindPassword attached property is set then 
            // subscribe to the PasswordBox.PasswordChanged event

            System.Windows.Controls.PasswordBox box = dp as System.Windows.Controls.PasswordBox;

            if (box == null)
            {
                return;
            }

            bool wasBound = (bool)(e.OldValue);
            bool needToBind = (bool)(e.NewValue);

            // Detaching on the old value and attaching on the new one keeps the handler subscribed
            // exactly once, whichever way the flag changes.
            if (wasBound)
            {
                box.PasswordChanged -= HandlePasswordChanged;
            }

            if (needToBind)
            {
                box.PasswordChanged += HandlePasswordChanged;
            }
        }

        /// <summary>
        /// The flag is set around the write so that OnBoundPasswordChanged can tell this change
        /// came from the box and not from the view model.
        /// </summary>
        static void HandlePasswordChanged(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.PasswordBox box = sender as System.Windows.Controls.PasswordBox;

            // set a flag to indicate that we're updating the password
            SetUpdatingPassword(box, true);
            // push the new password into the BoundPassword property
            SetBoundPassword(box, box.Password);
            SetUpdatingPassword(box, false);
        }

        public static void SetBindPassword(DependencyObject dp, bool value)
        {
            dp.SetValue(BindPassword, value);
        }

        public static bool GetBindPassword(DependencyObject dp)
        {
            return (bool)dp.GetValue(BindPassword);
        }

        public static string GetBoundPassword(DependencyObject dp)
        {
            return (string)dp.GetValue(BoundPassword);
        }

        public static void SetBoundPassword(DependencyObject dp, string value)
        {
            dp.SetValue(BoundPassword, value);
        }

        private static bool GetUpdatingPassword(DependencyObject dp)
        {
            return (bool)dp.GetValue(UpdatingPassword);
        }

        private static void SetUpdatingPassword(DependencyObject dp, bool value)
        {
            dp.SetValue(UpdatingPassword, value);
        }
    }
}
