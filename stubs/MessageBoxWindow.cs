// Stand-in for the maker's CustomControls library: a plain message box, built in code, with the
// members that the program calls.
using System.Windows;
using System.Windows.Controls;

namespace CustomControls
{
    public class MessageBoxWindow : Window
    {
        public enum MessageType { Information, Error }

        public enum BoxType { OK }

        private readonly TextBlock messageTextBlock = new TextBlock { TextWrapping = TextWrapping.Wrap, MaxWidth = 350, Margin = new Thickness(0, 0, 0, 10) };

        public MessageBoxWindow(MessageType messageType, BoxType boxType)
        {
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;

            Button okButton = new Button { Content = "OK", Width = 80, IsDefault = true, HorizontalAlignment = HorizontalAlignment.Right };
            okButton.Click += (sender, e) => Close();

            StackPanel panel = new StackPanel { Margin = new Thickness(10) };
            panel.Children.Add(messageTextBlock);
            panel.Children.Add(okButton);
            Content = panel;
        }

        public string MessageCaption
        {
            get { return Title; }
            set { Title = value; }
        }

        public string MessageText
        {
            get { return messageTextBlock.Text; }
            set { messageTextBlock.Text = value; }
        }
    }
}
