// Stand-in for the maker's NovaPDFComponent library: the step components, with the view
// properties that the from/to converters read, and the save options preset.
using WAFramework;

namespace NovaPDFComponent.GeneratePDFComponent
{
    public class GeneratePDFComponent : Component
    {
        public string PresetNameView { get; set; }
    }
}

namespace NovaPDFComponent.OpenViewerComponentNamespace
{
    public class OpenViewerComponent : Component
    {
        public bool OpenOriginalFileView { get; set; }
        public string CustomFileView { get; set; }
    }
}

namespace NovaPDFComponent.AfterSaveActionComponentNamespace
{
    public class AfterSaveActionComponent : Component
    {
        public string ApplicationFileView { get; set; }
    }
}

namespace NovaPDFComponent.AfterSaveCopyComponentNamespace
{
    public class AfterSaveCopyComponent : Component
    {
        public bool UseOriginalSourceFileView { get; set; }
        public string CustomSourceFileView { get; set; }
        public bool UseOriginalDestinationFileView { get; set; }
        public string CustomDestinationFolderView { get; set; }
    }
}

namespace NovaPDFComponent.AfterSaveDeleteComponentNamespace
{
    public class AfterSaveDeleteComponent : Component
    {
        public bool DeleteOriginalFileView { get; set; }
        public string CustomFileView { get; set; }
    }
}

namespace NovaPDFComponent.EmailMapiComponentNamespace
{
    public class EmailMapiComponent : Component
    {
        public string ToAddressView { get; set; }
    }
}

namespace NovaPDFComponent.EmailSmtpComponentNamespace
{
    public class EmailSmtpComponent : Component
    {
        public bool AuthenticationRequiredView { get; set; }
        public string AccountView { get; set; }
        public string FromAddressView { get; set; }
        public string ServerView { get; set; }
        public string ToAddressView { get; set; }
    }
}

namespace NovaPDFComponent.EmailOutlookComponentNamespace
{
    public class EmailOutlookComponent : Component
    {
        public string FromAddressView { get; set; }
        public string ToAddressView { get; set; }
    }
}

namespace NovaPDFComponent.EmailOAuthComponentNamespace
{
    public class EmailOAuthComponent : Component
    {
        public bool SameAccountView { get; set; }
        public string AccountNameView { get; set; }
        public string ToAddressView { get; set; }
    }
}

namespace NovaPDFComponent.FTPComponentNamespace
{
    public class FTPComponent : Component
    {
        public bool UseOriginalSourceFileView { get; set; }
        public string SourceFileView { get; set; }
        public string UsernameView { get; set; }
        public string ServerView { get; set; }
        public string PortView { get; set; }
        public string DestinationFolderView { get; set; }
    }
}

namespace NovaPDFComponent.SFTPComponentNamespace
{
    public class SFTPComponent : Component
    {
        public bool UseOriginalSourceFileView { get; set; }
        public string SourceFileView { get; set; }
        public string UsernameView { get; set; }
        public string ServerView { get; set; }
        public string PortView { get; set; }
        public string DestinationFolderView { get; set; }
    }
}

namespace NovaPDFComponent.SaveOptionsComponentNamespace
{
    public class SaveOptionsPreset : Preset
    {
        public bool IsTemporary { get; set; }
        public string SelectedFolder { get; set; }
    }
}
