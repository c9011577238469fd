/*
 * Turns a workflow component into the short text shown for where its output or input comes from.
 * Convert tests the first bound value against each known component type in turn and returns on the
 * first match. For a component that uses the original PDF or a default it returns a localized
 * label from App._resources, and otherwise one of the component's own view properties. The second
 * bound value is only checked for being set. Anything unmatched, or any missing value, yields an
 * empty string.
 */
using NovaPDFComponent.AfterSaveActionComponentNamespace;
using NovaPDFComponent.AfterSaveCopyComponentNamespace;
using NovaPDFComponent.AfterSaveDeleteComponentNamespace;
using NovaPDFComponent.EmailMapiComponentNamespace;
using NovaPDFComponent.EmailOAuthComponentNamespace;
using NovaPDFComponent.EmailOutlookComponentNamespace;
using NovaPDFComponent.EmailSmtpComponentNamespace;
using NovaPDFComponent.FTPComponentNamespace;
using NovaPDFComponent.GeneratePDFComponent;
using NovaPDFComponent.OpenViewerComponentNamespace;
using NovaPDFComponent.SaveOptionsComponentNamespace;
using NovaPDFComponent.SFTPComponentNamespace;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using WAFramework;

namespace ProfileManager
{
    public class FromConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Both of the first two values must be set before anything is shown, and the array
            // needs at least two elements because both are indexed; a null array gives an empty
            // string.
            if (values != null && values[0] != DependencyProperty.UnsetValue && values[1] != DependencyProperty.UnsetValue)
            {
                // The as cast gives null for a value that is not a Component, and null fails every
                // type test below, so such a value ends at the empty string.
                var c = values[0] as Component;

                if (c is GeneratePDFComponent)
                {
                    return "N/A";
                }

                if (c is OpenViewerComponent)
                {
                    if ((c as OpenViewerComponent).OpenOriginalFileView)
                        return App._resources["OriginalPDF"].ToString();
                    else
                        return (c as OpenViewerComponent).CustomFileView;
                }

                if (c is AfterSaveActionComponent)
                {
                    return App._resources["OriginalPDF"].ToString();
                }

                if (c is AfterSaveCopyComponent)
                {
                    if ((c as AfterSaveCopyComponent).UseOriginalSourceFileView)
                        return App._resources["OriginalPDF"].ToString();
                    else
                        return (c as AfterSaveCopyComponent).CustomSourceFileView;
                }

                if (c is AfterSaveDeleteComponent)
                {
                    if ((c as AfterSaveDeleteComponent).DeleteOriginalFileView)
                        return App._resources["OriginalPDF"].ToString();
                    else
                        return (c as AfterSaveDeleteComponent).CustomFileView;
                }

                if (c is EmailMapiComponent)
                {
                    return App._resources["DefaultEmail"].ToString();
                }

                if (c is EmailSmtpComponent)
                {
                    // With authentication the sender is built from account and server, so account
                    // 'a' on server 's' shows 'a@s'; without it the configured from address is
                    // shown.
                    if ((c as EmailSmtpComponent).AuthenticationRequiredView)
                        return (c as EmailSmtpComponent).AccountView + "@" + (c as EmailSmtpComponent).ServerView;
                    else
                        return (c as EmailSmtpComponent).FromAddressView;
                }

                if (c is EmailOutlookComponent)
                {
                    return (c as EmailOutlookComponent).FromAddressView;
                }

                if (c is EmailOAuthComponent)
                {
                    // The account name is shown only when the same-account option is on and the
                    // name is non-empty; otherwise the localized no-account label is shown.
                    if ((c as EmailOAuthComponent).SameAccountView && !String.IsNullOrEmpty((c as EmailOAuthComponent).AccountNameView))
                        return (c as EmailOAuthComponent).AccountNameView;
                    else
                        return App._resources["NoAccountLabel"].ToString();
                }

                if (c is FTPComponent)
                {
                    if ((c as FTPComponent).UseOriginalSourceFileView)
                        return App._resources["OriginalPDF"].ToString();
                    else
                        return (c as FTPComponent).SourceFileView;
                }

                if (c is SFTPComponent)
                {
                    if ((c as SFTPComponent).UseOriginalSourceFileView)
                        return App._resources["OriginalPDF"].ToString();
                    else
                        return (c as SFTPComponent).SourceFileView;
                }

                return String.Empty;
            }

            return String.Empty;
        }

        /// <summary>
        /// Conversion works in one direction only: this returns a two-element array of nulls
        /// instead of recovering the component from text.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetType, object parameter, CultureInfo culture)
        {
            return new object[2];
        }
    }
}
