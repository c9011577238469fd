/*
 * Turns a workflow component into the short text shown for where it sends its output. Convert
 * tests the first bound value against each known component type in turn and returns on the first
 * match. For PDF generation it reads a third bound value as a Preset to name the save target. For
 * the other types it returns the component's destination or recipient view properties, or a
 * localized label from App._resources. Unmatched or missing values give an empty string.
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
using System.Linq;
using System.Security.Policy;
using System.Windows;
using System.Windows.Data;
using WAFramework;

namespace ProfileManager
{
    public class ToConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Only the first two values are checked for being set; a third is read only for PDF
            // generation.
            if (values != null && values[0] != DependencyProperty.UnsetValue && values[1] != DependencyProperty.UnsetValue)
            {
                var c = values[0] as Component;            
                
                if (c is GeneratePDFComponent)
                {
                    // values[2] is indexed here, so a binding that reaches a generation component
                    // must supply at least three values; a third value that is not a Preset falls
                    // back to PresetNameView.
                    var preset = values[2] as Preset;
                    if (preset != null)
                    {
                        if (preset.References != null)
                        {
                            if (preset.References.ContainsKey(Semantics.SAVE))
                            {
                                // Only the first preset registered under the save reference is
                                // used.
                                var sPreset = preset.References[Semantics.SAVE][0] as SaveOptionsPreset;
                                if (!sPreset.IsTemporary)
                                {
                                    // Outside vendor mode, a preset name that is also a resource
                                    // key is shown localized; in vendor mode, or with no such key,
                                    // the raw name is shown.
                                    if (!App.VendorMode && App._resources.Contains(sPreset.Metadata.Name))
                                    {
                                        return App._resources[sPreset.Metadata.Name].ToString();
                                    }
                                    else
                                    {
                                        return sPreset.Metadata.Name;
                                    }
                                }
                                else
                                {
                                    // For a temporary save preset the selected folder is shown
                                    // instead of a name.
                                    return sPreset.SelectedFolder;
                                }
                            }
                        }
                    }

                    return (c as GeneratePDFComponent).PresetNameView;
                }

                if (c is OpenViewerComponent)
                {
                    return App._resources["DefaultViewer"].ToString();
                }

                if (c is AfterSaveActionComponent)
                {
                    return (c as AfterSaveActionComponent).ApplicationFileView;
                }

                if (c is AfterSaveCopyComponent)
                {
                    if ((c as AfterSaveCopyComponent).UseOriginalDestinationFileView)
                        return App._resources["OriginalPDF"].ToString();
                    else
                        return (c as AfterSaveCopyComponent).CustomDestinationFolderView;
                }

                if (c is AfterSaveDeleteComponent)
                {
                    return "-";
                }

                if (c is EmailMapiComponent)
                {
                    return (c as EmailMapiComponent).ToAddressView;
                }

                if (c is EmailSmtpComponent)
                {
                    return (c as EmailSmtpComponent).ToAddressView;
                }

                if (c is EmailOutlookComponent)
                {
                    return (c as EmailOutlookComponent).ToAddressView;
                }

                if (c is EmailOAuthComponent)
                {
                    return (c as EmailOAuthComponent).ToAddressView;
                }

                if (c is FTPComponent)
                {
                    return (c as FTPComponent).UsernameView + "@" + "ftp." + (c as FTPComponent).ServerView + ":" + (c as FTPComponent).PortView + @"\" + (c as FTPComponent).DestinationFolderView;
                }

                if (c is SFTPComponent)
                {
                    return (c as SFTPComponent).UsernameView + "@" + "sftp." + (c as SFTPComponent).ServerView + ":" + (c as SFTPComponent).PortView + @"\" + (c as SFTPComponent).DestinationFolderView;
                }

                return String.Empty;
            }

            return String.Empty;
        }

        /// <summary>
        /// Returns two nulls rather than reversing the text, so the conversion works in one
        /// direction only.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetType, object parameter, CultureInfo culture)
        {
            return new object[2];
        }
    }
}
