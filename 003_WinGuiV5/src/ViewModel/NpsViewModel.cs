using System;
using System.Windows.Input;
using WinGuiV5.Windows;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// The satisfaction survey (NpsWindow): a rating, an optional opinion text and the commands
    /// NpsModel assigns to send or postpone it.
    /// </summary>
    public class NpsViewModel : ViewModelBase
    {
        private int _selectedRating;
        private string _opinionText;
        private bool _sendingResponse;
        private bool _closingWindow;

        public int SelectedRating { get => _selectedRating; set => SetField(ref _selectedRating, value); }

        public string OpinionText { get => _opinionText; set => SetField(ref _opinionText, value); }

        /// <summary>
        /// True while the answer is being sent.
        /// </summary>
        public bool SendingResponse { get => _sendingResponse; set => SetField(ref _sendingResponse, value); }

        /// <summary>
        /// True while the postponed survey is being reported before the window closes.
        /// </summary>
        public bool ClosingWindow { get => _closingWindow; set => SetField(ref _closingWindow, value); }

        /// <summary>
        /// Set by the window; closes the dialog with the given result.
        /// </summary>
        public Action<ModalDialogResult> Close { get; set; }

        public ICommand CloseAfterRatedCommand { get; set; }
        public ICommand LaterCommand { get; set; }
        public ICommand SendFeedbackCommand { get; set; }
        public ICommand ExitOnFeedbackCommand { get; set; }
        public ICommand ExitOnRatingCommand { get; set; }
    }
}
