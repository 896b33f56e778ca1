/*
 * One choice in a list of ways to send a link. Each one has a display name, an image and the
 * command that runs when it is picked.
 */
using System.Windows.Input;
using System.Windows.Media;

namespace WinGuiV5.ViewModel.SignRequest
{
    public class SendMethodListItemViewModel : ViewModelBase
    {
        public ICommand SelectCommand { get; }

        public SendMethodListItemViewModel(string name, ImageSource imageUrl, ICommand selectCommand)
        {
            Name = name;
            ImageUrl = imageUrl;
            SelectCommand = selectCommand;
        }

        public string Name { get; }
        public ImageSource ImageUrl { get; }
    }
}
