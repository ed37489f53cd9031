/*
 * Attached properties that let a PasswordBox's Password, which is not a dependency property, be
 * bound through PasswordBehaviour.Password. Setting Attach to true subscribes PasswordChanged, so
 * typing copies the box's text into the attached Password. Changes to the attached Password coming
 * from a binding are written into the box. The private IsUpdating flag marks a copy that started
 * in the box, so the resulting property change is not written back.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace ZenlaNia.Citavi.DbServer.Management.Shell;

public static class PasswordBehaviour
{
    public static readonly DependencyProperty PasswordProperty =
        DependencyProperty.RegisterAttached("Password", typeof(string), typeof(PasswordBehaviour),
            new FrameworkPropertyMetadata(string.Empty, OnPasswordPropertyChanged));

    public static readonly DependencyProperty AttachProperty =
        DependencyProperty.RegisterAttached("Attach", typeof(bool), typeof(PasswordBehaviour), new PropertyMetadata(false, Attach));

    private static readonly DependencyProperty IsUpdatingProperty =
        DependencyProperty.RegisterAttached("IsUpdating", typeof(bool), typeof(PasswordBehaviour));


    public static void SetAttach(DependencyObject dp, bool value)
    {
        dp.SetValue(AttachProperty, value);
    }

    public static bool GetAttach(DependencyObject dp)
    {
        return (bool)dp.GetValue(AttachProperty);
    }

    public static string GetPassword(DependencyObject dp)
    {
        return (string)dp.GetValue(PasswordProperty);
    }

    public static void SetPassword(DependencyObject dp, string value)
    {
        dp.SetValue(PasswordProperty, value);
    }

    private static bool GetIsUpdating(DependencyObject dp)
    {
        return (bool)dp.GetValue(IsUpdatingProperty);
    }

    private static void SetIsUpdating(DependencyObject dp, bool value)
    {
        dp.SetValue(IsUpdatingProperty, value);
    }

    private static void OnPasswordPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
    {
        var passwordBox = sender as PasswordBox;
        // The handler is removed while the box is written to, so setting Password does not raise
        // PasswordChanged and copy the value straight back. Removing it first also keeps it from
        // being subscribed twice.
        passwordBox.PasswordChanged -= PasswordChanged;

        // Skipped when the change came from PasswordChanged, because the box already holds that
        // value.
        if (!GetIsUpdating(passwordBox))
        {
            passwordBox.Password = (string)e.NewValue;
        }

        // Re-added unconditionally, so assigning Password also subscribes the handler even if
        // Attach was never set.
        passwordBox.PasswordChanged += PasswordChanged;
    }

    private static void Attach(DependencyObject sender, DependencyPropertyChangedEventArgs e)
    {
        // On any element other than a PasswordBox, Attach does nothing.
        if (sender is not PasswordBox passwordBox)
        {
            return;
        }

        if ((bool)e.OldValue)
        {
            passwordBox.PasswordChanged -= PasswordChanged;
        }

        if ((bool)e.NewValue)
        {
            passwordBox.PasswordChanged += PasswordChanged;
        }
    }

    private static void PasswordChanged(object sender, EventArgs e)
    {
        var passwordBox = (PasswordBox)sender;
        // The flag is raised around SetPassword so that OnPasswordPropertyChanged, which runs
        // synchronously inside it, leaves the box untouched.
        SetIsUpdating(passwordBox, true);
        SetPassword(passwordBox, passwordBox.Password);
        SetIsUpdating(passwordBox, false);
    }
}
