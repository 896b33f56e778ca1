/*
 * Drives a tutorial slide show built from the steps of the user's first gamification campaign.
 * Each step row shows up to eight pictures. The row list is rebuilt from the current userspace
 * state at construction and again on every userspace state event, and each rebuild selects the
 * first unfinished row, or else the first enabled one. Selecting a row loads its pictures into
 * fixed slots and restarts a timer that steps to the next picture every 4.75 seconds until
 * deactivation cancels it. ScrollToOffset follows the selected picture in steps of 512.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Google.Protobuf.Collections;
using Zenlavo.AsyncCore.ManagedWrapper;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Model.Commands;
using WinGuiV5.MarkupExtensions;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.Utilities.CollectionExtensions;

namespace WinGuiV5.ViewModel.Gamification
{
    public class GamificationViewModel : ViewModelBase, IDisposable
    {
        private readonly ICoreService coreService;
        private GamificationRowViewModel _selectedRow;
        private int _selectedImage;
        private int countOfImages;
        /// <summary>
        /// There are eight fixed picture slots; a row with more than eight steps leaves the extra
        /// pictures unassigned.
        /// </summary>
        private ImageSource imageSource01;
        private ImageSource imageSource02;
        private ImageSource imageSource03;
        private ImageSource imageSource04;
        private ImageSource imageSource05;
        private ImageSource imageSource06;
        private ImageSource imageSource07;
        private ImageSource imageSource08;

        /// <summary>
        /// Resolves the picture through MultiDpiExtension, with the step number shown one-based in
        /// the file name. For example, section "Intro" and number 0 give
        /// "../Images/gamification/Intro - 1.png".
        /// </summary>
        private static ImageSource ImageSource(string section, int number, string path = "../Images/gamification")
        {
            return new MultiDpiExtension($"{path}/{section} - {number + 1}.png").MyProvideValue();
        }

        public GamificationRowViewModel SelectedRow
        {
            get { return _selectedRow; }
            // Loading images and restarting the timer happen only on a real change, so assigning
            // the same row again does not restart the slide show.
            set
            {
                if (Equals(_selectedRow, value))
                {
                    return;
                }
                _selectedRow = value;
                NotifyPropertyChanged();
                UpdateRow();
                ResetAnimation();
            }
        }


        public int SelectedImage
        {
            get => _selectedImage;
            set
            {
                // ScrollToOffset derives from this value, so it is notified as well.
                // ResetAnimation gives a manual pick a full 4.75-second interval before the next
                // automatic step.
                if (_selectedImage == value)
                    return;
                _selectedImage = value;
                NotifyPropertyChanged(nameof(ScrollToOffset));
                NotifyPropertyChanged();
                ResetAnimation();
            }
        }

        public int CountOfImages
        {
            get => countOfImages;
            set
            {
                if (countOfImages == value)
                    return;
                countOfImages = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Grows by 512 per picture index: index 2 gives 1024.
        /// </summary>
        public double ScrollToOffset => SelectedImage * 512;
        public ObservableCollection<GamificationRowViewModel> Items { get; } = new ObservableCollection<GamificationRowViewModel>();
        public ICommand SelectImageCommand { get; }
        public ICommand ActivatedCommand { get; }
        public ICommand DeactivatedCommand { get; }
        public ICommand StepForwardCommand { get; }
        public ICommand StepBackwarkCommand { get; }

        public ImageSource ImageSource01
        {
            get { return imageSource01; }
            set
            {
                if (Equals(imageSource01, value))
                    return;
                imageSource01 = value;
                NotifyPropertyChanged();
            }
        }

        public ImageSource ImageSource02
        {
            get { return imageSource02; }
            set
            {
                if (Equals(imageSource02, value))
                    return;
                imageSource02 = value;
                NotifyPropertyChanged();
            }
        }

        public ImageSource ImageSource03
        {
            get { return imageSource03; }
            set
            {
                if (Equals(imageSource03, value))
                    return;
                imageSource03 = value;
                NotifyPropertyChanged();
            }
        }

        public ImageSource ImageSource04
        {
            get { return imageSource04; }
            set
            {
                if (Equals(imageSource04, value))
                    return;
                imageSource04 = value;
                NotifyPropertyChanged();
            }
        }
        public ImageSource ImageSource05
        {
            get { return imageSource05; }
            set
            {
                if (Equals(imageSource05, value))
                    return;
                imageSource05 = value;
                NotifyPropertyChanged();
            }
        }

        public ImageSource ImageSource06
        {
            get { return imageSource06; }
            set
            {
                if (Equals(imageSource06, value))
                    return;
                imageSource06 = value;
                NotifyPropertyChanged();
            }
        }

        public ImageSource ImageSource07
        {
            get { return imageSource07; }
            set
            {
                if (Equals(imageSource07, value))
                    return;
                imageSource07 = value;
                NotifyPropertyChanged();
            }
        }

        public ImageSource ImageSource08
        {
            get { return imageSource08; }
            set
            {
                if (Equals(imageSource08, value))
                    return;
                imageSource08 = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// CountOfImages is set first because both the loop bound and Step's wrap-around read it.
        /// Slot i gets the picture numbered i + 1, and slots past the new count keep whatever an
        /// earlier row put there.
        /// </summary>
        private void UpdateRow()
        {
            if (SelectedRow == null)
            {
                return;
            }
            CountOfImages = SelectedRow.CountOfSteps;
            for (int i = 0; i < CountOfImages; i++)
            {
                SetImageSource(i, ImageSource(SelectedRow.NameOfSection, i));
            }
            Task.Run(() => { return SelectedImage = 0; });
        }

        private void SetImageSource(int number, ImageSource source)
        {
            // Index 0 maps to ImageSource01, and so on up to index 7; any other index is ignored.
            switch (number)
            {
                case 0:
                    ImageSource01 = source;
                    break;
                case 1:
                    ImageSource02 = source;
                    break;
                case 2:
                    ImageSource03 = source;
                    break;
                case 3:
                    ImageSource04 = source;
                    break;
                case 4:
                    ImageSource05 = source;
                    break;
                case 5:
                    ImageSource06 = source;
                    break;
                case 6:
                    ImageSource07 = source;
                    break;
                case 7:
                    ImageSource08 = source;
                    break;
                default: break;
            }
        }

        /// <summary>
        /// An empty list does not count as completed, so the completed title appears only when at
        /// least one row exists and every row is done.
        /// </summary>
        public bool IsCompleted => !Items.IsEmpty() && Items.All(a => a.IsDone);

        public string WindowTitle => IsCompleted ? Resources.MasteringZenlavo_CompletedWindowTitle : Resources.MasteringZenlavo_WindowTitle;
        /// <summary>
        /// Holds the pending auto-advance delay: ResetAnimation replaces it, DeactivatedCommand
        /// cancels it and Dispose disposes it.
        /// </summary>
        private CancellationTokenSource cancellationTokenSourceAnimation = new CancellationTokenSource();

        public GamificationViewModel(ICoreService coreService, IUserSpecificObjectsService userSpecificObjectsService)
        {
            this.coreService = coreService;
            SelectImageCommand = new DelegateCommand(a => { if (a is int number) SelectedImage = number; });
            // Activation restarts the timer and shows the first picture; if the index actually
            // changes, setting SelectedImage restarts the timer once more.
            ActivatedCommand = new DelegateCommand(_ =>
            {
                ResetAnimation();
                SelectedImage = 0;
            });

            StepForwardCommand = new DelegateCommand(_ =>
            {
                Step(true);
            });

            StepBackwarkCommand = new DelegateCommand(_ =>
            {
                Step(false);
            });


            DeactivatedCommand = new DelegateCommand(_ =>
            {
                cancellationTokenSourceAnimation?.Cancel();
            });
            // The subscription is removed in Dispose. The initial list comes from the state held
            // by the user-specific objects service, so it does not wait for the first event.
            coreService.Core.UserspaceStateEvent += UserspaceStateEventHandler;
            Initialize(GetGamificationSteps(userSpecificObjectsService.UserSpecificObjects.UserspaceState.GamificationCampaign));
        }

        /// <summary>
        /// Leaves every command null and subscribes to nothing, so Items stays empty.
        /// </summary>
        protected GamificationViewModel()
        {
        }

        private void UserspaceStateEventHandler(CoreBase core, ProtoWrapper<UserspaceState> arg)
        {
            // Initialize changes Items and its collection view, so it runs on the GUI thread;
            // exceptions are handled by ErrorHandlerUtils instead of reaching the event's raiser.
            ErrorHandlerUtils.HandleExceptions(() =>
            {
                DispatcherExtensions.RunOnGui(() =>
                {
                    Initialize(GetGamificationSteps(arg.Proto.GamificationCampaign));
                });
            });
        }

        private UserspaceState.Types.GamificationCampaign.Types.Step[] GetGamificationSteps(RepeatedField<UserspaceState.Types.GamificationCampaign> campaign)
        {
            // Only the first campaign counts. No campaign, or a null step list, yields an empty
            // array, which Initialize turns into an empty row list.
            return campaign.FirstOrDefault()?.Step?.ToArray() ?? new UserspaceState.Types.GamificationCampaign.Types.Step[0];
        }

        private void ResetAnimation()
        {
            // Cancels and disposes the previous delay before replacing it, so the older timer no
            // longer fires. The delayed Step(true) sets SelectedImage, and that setter calls back
            // into this method, which chains the automatic advance every 4.75 seconds. Cancelling
            // the token ends the chain.
            cancellationTokenSourceAnimation?.Cancel();
            cancellationTokenSourceAnimation?.Dispose();
            cancellationTokenSourceAnimation = new CancellationTokenSource();
            var token = cancellationTokenSourceAnimation.Token;
            TaskUtilities.FireAndForgetUnsafeAsync(Task.Run(async () =>
                {
                    await Task.Delay(TimeSpan.FromSeconds(4.75), token);
                    // Catches a cancel that arrives just after the delay completes but before Step
                    // runs.
                    token.ThrowIfCancellationRequested();
                    Step(true);
                }, token)
            );
        }

        private void Step(bool forward)
        {
            // With no pictures there is nothing to step through, and this keeps zero out of
            // CommonUtils.Mod. With 5 pictures, stepping forward from index 4 passes 5 and 5, and
            // stepping backward from 0 passes -1 and 5.
            if (CountOfImages == 0)
                return;
            SelectedImage = CommonUtils.Mod(SelectedImage + (forward ? 1 : -1), CountOfImages);
        }

        private void ResetSelection()
        {
            SelectedImage = 0;

            // Rows are ordered by Number here because only the collection view is sorted, not
            // Items itself. The first row not done wins, then the first row not disabled; if
            // neither exists, the current SelectedRow is kept.
            var ordered = Items.OrderBy(a => a.Number).ToList();

            var row = ordered.FirstOrDefault(a => !a.IsDone) ?? ordered.FirstOrDefault(a => !a.IsDisabled);
            if (row != null)
                SelectedRow = row;
        }

        internal void Initialize(UserspaceState.Types.GamificationCampaign.Types.Step[] gamificationStep)
        {
            // Virtual events are skipped and steps without a view model are dropped. Because the
            // rows go into a hash set, row equality decides which rows are kept, removed or added.
            var viewModels = gamificationStep.Where(step => !step.IsVirtualGamificationEvent()).SelectNotNull(step => step.ToViewModel()).ToHashSet();
            var tobeAdded = viewModels.Except(Items).ToList();

            // Rows no longer present are removed and new ones are appended, so unchanged rows
            // remain the same objects.
            foreach (var item in Items.Except(viewModels).ToList())
            {
                Items.Remove(item);
            }
            foreach (var item in tobeAdded)
            {
                Items.Remove(item);
            }
            tobeAdded.ForEach(Items.Add);
            // The default view is sorted by Number because appended rows land at the end of Items.
            var collectionView = (ListCollectionView)CollectionViewSource.GetDefaultView(Items);
            collectionView.SortDescriptions.Clear();
            collectionView.SortDescriptions.Add(new SortDescription(nameof(GamificationRowViewModel.Number), ListSortDirection.Ascending));

            // Runs after every rebuild, so a userspace state event can move the selection to a
            // different row.
            ResetSelection();
        }

        public void Dispose()
        {
            // Releases the timer source and detaches from the core event, so the core no longer
            // calls into this instance.
            cancellationTokenSourceAnimation?.Dispose();
            coreService.Core.UserspaceStateEvent -= UserspaceStateEventHandler;
        }
    }
}
